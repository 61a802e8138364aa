/*
 * Holds a table's shared strings in read order, so a string cell stores only a position. Load
 * reads an Int32 count, then that many length-prefixed strings, replacing the earlier contents.
 * GetString returns null for an out-of-range id, which BinarySheet treats as a failed load.
 */
using System.Collections.Generic;
using System.IO;

namespace DataSheet
{
    public class StringPool
    {
        private List<string> _pool = new List<string>();

        public StringPool()
        {
        }

        public string GetString(int id)
        {
            if (id < 0 || id >= _pool.Count)
            {
                return null;
            }
            return _pool[id];
        }

        public void Load(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            _pool.Clear();
            _pool.Capacity = count;
            for (int i = 0; i < count; i++)
            {
                _pool.Add(reader.ReadString());
            }
        }
    }
}
