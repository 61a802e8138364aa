/*
 * Loads several sheets stored back to back in one stream and indexes them by name. The layout is
 * an Int32 sheet count, then, for each sheet, a length-prefixed name followed directly by that
 * sheet's BinarySheet data in the same stream.
 */
using System.Collections.Generic;
using System.IO;

namespace DataSheet
{
    public class BinarySheetPackage
    {
        private Dictionary<string, BinarySheet> _data = new Dictionary<string, BinarySheet>(64);

        public BinarySheetPackage()
        {
        }

        public BinarySheet Fetch(string name)
        {
            BinarySheet o;
            // Lookups upper-case the name, matching the upper-cased names that Load stores.
            if (_data.TryGetValue(name.ToUpperInvariant(), out o))
            {
                return o;
            }
            return null;
        }

        public void Clear()
        {
            _data.Clear();
        }

        public void Load(byte[] buffer)
        {
            MemoryStream stream = new MemoryStream(buffer);
            Load(stream);
        }

        public void Load(Stream input)
        {
            // Sheets from an earlier load are dropped even when the new stream holds none.
            _data.Clear();
            BinaryReader reader = new BinaryReader(input);

            int sheetCount = reader.ReadInt32();
            if (sheetCount <= 0)
            {
                return;
            }

            for (int i = 0; i < sheetCount; ++i)
            {
                string filename = reader.ReadString();
                BinarySheet sheet = new BinarySheet();
                // The sheet reads on from the stream's current position, right after its name; a
                // sheet whose Load returns false is not stored.
                if (sheet.Load(input))
                {
                    // Names are stored upper-cased with the invariant culture, so lookups ignore
                    // case and a repeated name replaces the earlier sheet.
                    _data[filename.ToUpperInvariant()] = sheet;
                }
            }
        }
    }
}
