/*
 * Decodes one message from a MemoryStream by walking the object's metaData. The layout is: a
 * MESSAGE tag byte, a 16-bit ID and a 32-bit word that is skipped. Then comes the message's 32-bit
 * version hash, and after it each field in metadata order as an optional ARRAY tag, a type tag and
 * the value. Every tag byte read is checked against the metadata, and the first mismatch throws.
 * BinaryStreamWriter walks the same metadata, so both sides have to agree on field order and
 * types.
 */
using System;
using System.IO;
using System.Text;

namespace PKit
{
    /// <summary>
    /// The constructor rewinds the buffer, so a message must begin at position 0. InspectMessageID
    /// only peeks and rewinds again, which lets ReadMessage parse the same bytes from the start.
    /// </summary>
    public sealed class BinaryStreamReader
    {
        public BinaryStreamReader(MemoryStream buf)
        {
            _buffer = buf;
            _buffer.Position = 0;
            _reader = new BinaryReader(_buffer);
        }

        public uint InspectMessageID()
        {
            CheckNextType((byte)DataType.MESSAGE);
            uint messageID = _reader.ReadUInt16();
            // Rewinding here lets MessageCenter pass this same reader straight to a channel's
            // ReadMessage.
            _buffer.Position = 0;
            return messageID;
        }

        public void ReadMessage(Message obj)
        {
            if (obj == null) {
                throw new Exception("[PKit] read/write on null object");
            }

            CheckNextType((byte)DataType.MESSAGE);
            var messageID = _reader.ReadUInt16();
            if (messageID != obj.messageID()) {
                throw new Exception("[PKit] unexpect MessageID for " + obj.GetType().FullName);
            }
            // Skips the 32-bit word that the writer always fills with zero.
            _reader.ReadUInt32();

            ReadObject(obj, false);
        }

        /// <summary>
        /// If isArray is true, the object is an array element whose shared version hash has already
        /// been checked once for the whole array, so no hash precedes it.
        /// </summary>
        private void ReadObject(ObjectK obj, bool isArray)
        {
            if (obj == null) {
                throw new Exception("[PKit] read/write on invalid object");
            }

            var oType = obj.GetType();

            if (!isArray) {
                var versionHash = _reader.ReadUInt32();
                if (versionHash != obj.versionHash()) {
                    throw new Exception("[PKit] invalid version for " + oType.FullName);
                }
            }

            var meta = obj.metaData();

            var metaLen = meta.Length;
            var metaIndex = 0;
            // Metadata is a flat list. For {INT32, "hp", LIST, TSTRUCT, "items", typeof(Item)},
            // index 0 reads "hp" and moves to 2. At index 2 it meets ARRAY, steps to STRUCT at 3,
            // takes the name at 4 and the type at 5, and ends at 6.
            while (metaIndex < metaLen) {
                bool isMetaArray = false;
                byte dType = (byte)meta[metaIndex];
                if (dType == (byte)DataType.ARRAY) {
                    // The stream's ARRAY byte is checked now; the element tag is checked inside
                    // ReadArrayObject.
                    CheckNextType((byte)DataType.ARRAY);
                    isMetaArray = true;
                    dType = (byte)meta[++metaIndex];
                }

                string fieldName = (string)meta[metaIndex + 1];

                // Only public fields are found by name; a missing field throws.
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

                object value = null;
                if (isMetaArray) {
                    // A fresh list is built with the field type's parameterless constructor and
                    // replaces whatever the field held.
                    var d = (System.Collections.IList)ReflectionHelper.CreateInstance(ft);
                    value = ReadArrayObject(d, dType, dType0);
                } else {
                    value = ReadSingleObject(dType, dType0);
                }

                field.SetValue(obj, value);
            }
        }

        private System.Collections.IList ReadArrayObject(System.Collections.IList d_array, byte d_type, Type d_type0)
        {
            // The count is a 16-bit value capped at 0x7FFF (32767), which matches the signed
            // 16-bit count the writer emits.
            var len = _reader.ReadUInt16();
            if (len > 0x7FFF) {
                throw new Exception("[PKit] Array too large");
            }

            // One element tag covers the whole array. For structs a single version hash follows,
            // and then the elements come with no tags or hashes of their own.
            CheckNextType(d_type);
            if (d_type == (byte)DataType.STRUCT) {
                var versionHash = _reader.ReadUInt32();
                if (versionHash != ReflectionHelper.GetVersionHash(d_type0)) {
                    throw new Exception("[PKit] invalid version for " + d_type0.FullName);
                }

                for (int i = 0; i < len; ++i) {
                    var ins = (ObjectK)ReflectionHelper.CreateInstance(d_type0);
                    ReadObject(ins, true);
                    d_array.Add(ins);
                }
            } else {
                for (int i = 0; i < len; ++i) {
                    // Values are added boxed; List<T> rejects a boxed type that differs from T
                    // with an ArgumentException.
                    d_array.Add(ReadPOD(d_type));
                }
            }

            return d_array;
        }

        private object ReadSingleObject(byte d_type, Type d_type0)
        {
            CheckNextType(d_type);

            if (d_type == (byte)DataType.STRUCT) {
                var ins = (ObjectK)ReflectionHelper.CreateInstance(d_type0);
                // A struct field on its own carries its own version hash, unlike array elements.
                ReadObject(ins, false);
                return ins;
            } else {
                return ReadPOD(d_type);
            }
        }

        private object ReadPOD(byte d_type)
        {
            switch (d_type) {
            case (byte)DataType.BOOL:
                // A bool takes 2 bytes, and any nonzero value reads as true.
                return _reader.ReadInt16() != 0;
            case (byte)DataType.INT16:
                return _reader.ReadInt16();
            case (byte)DataType.UINT16:
                return _reader.ReadUInt16();
            case (byte)DataType.INT32:
            // DATETIME is encoded exactly like INT32.
            case (byte)DataType.DATETIME:
                return _reader.ReadInt32();
            case (byte)DataType.UINT32:
                return _reader.ReadUInt32();
            case (byte)DataType.INT64:
                return _reader.ReadInt64();
            case (byte)DataType.UINT64:
                return _reader.ReadUInt64();
            case (byte)DataType.FLOAT:
                return _reader.ReadSingle();
            case (byte)DataType.DOUBLE:
                return _reader.ReadDouble();
            case (byte)DataType.STRING:
                {
                    // The length is the UTF-8 byte count, not the character count, and is capped
                    // at 32767.
                    var len = _reader.ReadUInt16();
                    if (len > 0x7FFF) {
                        throw new Exception("[PKit] String too large");
                    }
                    byte[] bytes = _reader.ReadBytes(len);
                    return Encoding.UTF8.GetString(bytes);
                }
            case (byte)DataType.BLOB:
                {
                    var len = _reader.ReadUInt32();
                    // Capping at 0x7FFFFFFF keeps the cast to int non-negative.
                    if (len > 0x7FFFFFFF) {
                        throw new Exception("[PKit] Blob too large");
                    }
                    return _reader.ReadBytes((int)len);
                }
            }

            throw new Exception("[PKit] unknown DataType " + d_type);
        }

        private void CheckNextType(byte d_type)
        {
            // Consumes exactly one byte; past the end of the stream, ReadByte throws
            // EndOfStreamException.
            var ty = _reader.ReadByte();
            if (ty != d_type) {
                throw new Exception("[PKit] unexpect DataType");
            }
        }

        private MemoryStream _buffer;
        private BinaryReader _reader;
    }
}
