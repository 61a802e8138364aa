/*
 * Decodes one table from a binary stream and turns its rows into objects. Load reads the column
 * header, then a StringPool, then every row into a jagged array of boxed cells. The Serialize
 * overloads copy each row into a new instance by matching column names to public fields. They fill
 * either a list or a dictionary keyed by the instance's key property, and they rely on a prior
 * successful Load.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace DataSheet
{
    public class BinarySheet
    {
        //必须和表格工具里的一致
        public const byte COLUMN_TYPE_INT = 0;
        public const byte COLUMN_TYPE_LONG = 1;
        public const byte COLUMN_TYPE_FLOAT = 2;
        public const byte COLUMN_TYPE_STRING = 3;

        /// <summary>
        /// Column names, also used as the field names Serialize looks up; this array runs parallel
        /// to _columnTypes, with one entry per column.
        /// </summary>
        private string[] _columns;
        private byte[] _columnTypes;
        /// <summary>
        /// One array per row, each holding exactly one boxed value per column in column order: an
        /// int, long, float or string.
        /// </summary>
        private object[][] _data;
        private BinaryReader2 _reader;
        private StringPool _pool;

        public BinarySheet()
        {

        }

        /// <summary>
        /// Only drops the references so they can be collected; the stream given to Load is not
        /// closed here.
        /// </summary>
        public void Dispose()
        {
            _columns = null;
            _columnTypes = null;
            _data = null;
            _reader = null;
            _pool = null;
        }

        public void Load(byte[] buffer)
        {
            MemoryStream stream = new MemoryStream(buffer);
            Load(stream);
        }

        //读取二进制形式的数据文件
        public bool Load(Stream input)
        {
            if (input == null)
            {
                return false;
            }
            // Layout read below: an Int16 column count, then a length-prefixed name and a type
            // byte for each column, then the string pool, then an Int32 row count and the cells
            // row by row. Reading past the end of the stream throws EndOfStreamException.
            _reader = new BinaryReader2(input);

            //表格字段
            int columnCount = _reader.ReadInt16();
            // The count is a signed 16-bit value, so a table holds at most 32767 columns; a count
            // of zero or less fails the load.
            if (columnCount <= 0)
            {
                return false;
            }
            _columns = new string[columnCount];
            _columnTypes = new byte[columnCount];
            for (int i = 0; i < columnCount; ++i)
            {
                _columns[i] = _reader.ReadString();
                _columnTypes[i] = _reader.ReadByte();
            }

            //字符串
            _pool = new StringPool();
            // The pool has to be loaded before the rows, because string cells hold only indices
            // into it.
            _pool.Load(_reader);

            //数据
            int rowCount = _reader.ReadInt32();
            // Zero rows is allowed and gives an empty table; only a negative count fails.
            if (rowCount < 0)
            {
                return false;
            }
            _data = new object[rowCount][];
            for (int i = 0; i < rowCount; ++i)
            {
                object[] record = new object[columnCount];
                for (int j = 0; j < columnCount; ++j)
                {
                    object value = ReadCell(_columnTypes[j]);
                    // A null cell means either an unknown type byte or a string index outside the
                    // pool. Loading stops there, and the rows finished so far stay in _data.
                    if (value == null)
                    {
                        return false;
                    }
                    record[j] = value;
                }
                _data[i] = record;
            }

            return true;
        }

        //读取每个类型的数据
        private object ReadCell(byte colType)
        {
            // Int cells and string indices use the 7-bit variable-length form; for example, the
            // bytes 0xAC 0x02 give 300. Longs take a fixed 8 bytes and floats 4. A string cell
            // returns the pooled string, or null when its index is out of range.
            switch (colType)
            {
                case COLUMN_TYPE_INT:
                    return _reader.Read7BitEncodedInt();
                case COLUMN_TYPE_LONG:
                    return _reader.ReadInt64();
                case COLUMN_TYPE_FLOAT:
                    return _reader.ReadSingle();
                case COLUMN_TYPE_STRING:
                    return _pool.GetString(_reader.Read7BitEncodedInt());
            }
            return null;
        }

        public void Serialize<T>(List<T> list)
        {
            System.Type objType = typeof(T);
            // Holds one FieldInfo per column, null where T has no public field with exactly that
            // name; those columns are skipped.
            var fields = ReflectionHelper.GetFields(objType, _columns);
            int columnCount = _columns.Length;
            int rowCount = _data.Length;
            list.Clear();
            // Capacity is set up front because exactly one instance is added per row.
            list.Capacity = rowCount;
            for (int i = 0; i < rowCount; ++i)
            {
                object[] line = _data[i];
                // For reference types, T needs a public parameterless constructor, because the
                // instance comes from Activator.CreateInstance.
                var instance = (T)ReflectionHelper.CreateInstance(objType);
                for (int j = 0; j < columnCount; ++j)
                {
                    FieldInfo field = fields[j];
                    if (field != null)
                    {                       
                        // Convert.ChangeType adapts the stored boxed type to the field's type; for
                        // example, an int cell of 7 becomes 7f in a float field. A cell that
                        // cannot be converted throws.
                        field.SetValue(instance, System.Convert.ChangeType(line[j], field.FieldType));
					}
                }
                list.Add(instance);
            }
        }

        public void Serialize<K, V>(Dictionary<K, V> dict)
        {
            System.Type objType = typeof(V);
            var fields = ReflectionHelper.GetFields(objType, _columns);
            // The key comes from a public property named exactly "key", which is read only after
            // all of the row's fields have been set.
            PropertyInfo p = ReflectionHelper.GetProperty(objType, "key");
            if (p == null)
            {
                throw new System.NotImplementedException("BinarySheet.Serialize<K,V>() no key property of " + objType.FullName);
            }

            int columnCount = _columns.Length;
            int rowCount = _data.Length;
            dict.Clear();
            for (int i = 0; i < rowCount; ++i)
            {
                object[] line = _data[i];
                var instance = (V)ReflectionHelper.CreateInstance(objType);
                for (int j = 0; j < columnCount; ++j)
                {
                    FieldInfo field = fields[j];
                    if (field != null)
                    {
						field.SetValue(instance, System.Convert.ChangeType(line[j], field.FieldType));
					}
                }
                K key = (K)p.GetValue(instance, null);
                // Uses indexer assignment, so a later row with the same key replaces the earlier
                // one instead of throwing.
                dict[key] = instance;
            }
        }
    }
}
