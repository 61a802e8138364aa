/*
 * Encodes a message into a MemoryStream in the layout BinaryStreamReader expects, walking the same
 * metaData in the same order. Writing starts at the stream's current position, and the reader
 * always rewinds to 0, so a message must start at the beginning of the buffer. If an exception is
 * thrown part way, the bytes already written stay in the stream.
 */
using System;
using System.IO;
using System.Text;

namespace PKit
{
    public sealed class BinaryStreamWriter
    {
        public BinaryStreamWriter(MemoryStream buf)
        {
            _buffer = buf;
            _writer = new BinaryWriter(_buffer);
        }

        public void WriteMessage(Message obj)
        {
            if (obj == null) {
                throw new Exception("[PKit] read/write on null object");
            }

            _writer.Write((byte)DataType.MESSAGE);
            // messageID() returns ushort, so this writes 2 bytes, which matches the reader's
            // ReadUInt16.
            _writer.Write(obj.messageID());
            // A 32-bit zero that the reader skips.
            _writer.Write((uint)0);

            WriteObject(obj, false);
        }

        private void WriteObject(ObjectK obj, bool isArray)
        {
            if (obj == null) {
                throw new Exception("[PKit] read/write on invalid object");
            }

            var oType = obj.GetType();

            if (!isArray) {
                // The version hash comes from the instance here, while the reader compares it with
                // the instance it created.
                _writer.Write(obj.versionHash());
            }

            var meta = obj.metaData();

            var metaLen = meta.Length;
            var metaIndex = 0;
            while (metaIndex < metaLen) {
                bool isMetaArray = false;
                byte dType = (byte)meta[metaIndex];
                if (dType == (byte)DataType.ARRAY) {
                    isMetaArray = true;
                    dType = (byte)meta[++metaIndex];
                    // The ARRAY tag is emitted before the field lookup, in the same order the
                    // reader checks it.
                    _writer.Write((byte)DataType.ARRAY);
                }

                string fieldName = (string)meta[metaIndex + 1];

                var field = oType.GetField(fieldName);
                if (field == null) {
                    throw new Exception("[PKit] field(" + fieldName + ") not found");
                }

                var ft = field.FieldType;
                if (isMetaArray && !ReflectionHelper.IsList(ft)) {
                    throw new Exception("[PKit] field(" + fieldName + ") is not an array");
                }

                Type dType0 = null;
                if (dType == (byte)DataType.STRUCT) {
                    dType0 = (Type)meta[metaIndex + 2];
                    metaIndex += 3;
                } else {
                    metaIndex += 2;
                }

                object value = field.GetValue(obj);
                if (value == null) {
                    // Every member must be non-null. An empty list or an empty string is still
                    // accepted.
                    throw new Exception("[PKit] read/write null member <" + fieldName + ">");
                }

                if (isMetaArray) {
                    var d = (System.Collections.IList)value;
                    WriteArrayObject(d, dType, dType0);
                } else {
                    WriteSingleObject(value, dType);
                }
            }
        }

        private void WriteArrayObject(System.Collections.IList d_array, byte d_type, Type d_type0)
        {
            var len = d_array.Count;
            if (len > 0x7FFF) {
                throw new Exception("[PKit] Array too large");
            }

            // Counts up to 0x7FFF fit in Int16 without a sign change, and the reader takes the
            // same bits as UInt16.
            _writer.Write((Int16)len);

            _writer.Write(d_type);
            if (d_type == (byte)DataType.STRUCT) {
                // The array's version hash comes from the element type's static field, not from
                // the elements. A null element makes WriteObject throw.
                _writer.Write(ReflectionHelper.GetVersionHash(d_type0));
                for (int i = 0; i < len; ++i) {
                    WriteObject((ObjectK)d_array[i], true);
                }
            } else {
                for (int i = 0; i < len; ++i) {
                    WritePOD(d_array[i], d_type);
                }
            }
        }

        private void WriteSingleObject(object d_val, byte d_type)
        {
            // The tag comes first, then the value.
            _writer.Write(d_type);

            if (d_type == (byte)DataType.STRUCT) {
                WriteObject((ObjectK)d_val, false);
            } else {
                WritePOD(d_val, d_type);
            }
        }

        private void WritePOD(object d_val, byte d_type)
        {
            switch (d_type) {
            case (byte)DataType.BOOL:
                // A bool is written as a 2-byte 1 or 0.
                _writer.Write((Int16)((bool)d_val ? 1 : 0));
                break;

            case (byte)DataType.INT16:
                // Unboxing requires the exact type. An int field tagged INT16 throws
                // InvalidCastException, and likewise for every POD case.
                _writer.Write((Int16)d_val);
                break;

            case (byte)DataType.UINT16:
                _writer.Write((UInt16)d_val);
                break;

            case (byte)DataType.INT32:
            case (byte)DataType.DATETIME:
                // A DATETIME field must hold an Int32 value.
                _writer.Write((Int32)d_val);
                break;

            case (byte)DataType.UINT32:
                _writer.Write((UInt32)d_val);
                break;

            case (byte)DataType.INT64:
                _writer.Write((Int64)d_val);
                break;

            case (byte)DataType.UINT64:
                _writer.Write((UInt64)d_val);
                break;

            case (byte)DataType.FLOAT:
                _writer.Write((float)d_val);
                break;

            case (byte)DataType.DOUBLE:
                _writer.Write((double)d_val);
                break;

            case (byte)DataType.STRING:
                {
                    // The length is the UTF-8 byte count: "ab中" encodes to 5 bytes, because "中"
                    // takes 3.
                    var bytes = Encoding.UTF8.GetBytes((string)d_val);
                    var len = bytes.LongLength;
                    if (len > 0x7FFF) {
                        throw new Exception("[PKit] String too large");
                    }
                    _writer.Write((Int16)len);
                    _writer.Write(bytes);
                }
                break;

            case (byte)DataType.BLOB:
                {
                    var bytes = (byte[])d_val;
                    var len = bytes.LongLength;
                    if (len > 0x7FFFFFFF) {
                        throw new Exception("[PKit] Blob too large");
                    }
                    // The blob length is written in 4 bytes, so it can be read back as UInt32.
                    _writer.Write((Int32)len);
                    _writer.Write(bytes);
                }
                break;

            default:
                throw new Exception("[PKit] unknown DataType " + d_type);
            }
        }

        private MemoryStream _buffer;
        private BinaryWriter _writer;
    }
}
