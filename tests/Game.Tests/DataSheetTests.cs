using System;
using System.Collections.Generic;
using System.IO;
using DataSheet;
using Xunit;

namespace Game.Tests
{
    /// <summary>Writes tables in the format BinarySheet reads.</summary>
    public static class SheetWriter
    {
        public static void WriteSheet(BinaryWriter2 w, string[] columns, byte[] types, object[][] rows)
        {
            w.Write((short)columns.Length);
            for (int i = 0; i < columns.Length; i++) { w.Write(columns[i]); w.Write(types[i]); }
            var pool = new List<string>();
            foreach (object[] row in rows)
                foreach (object cell in row)
                    if (cell is string && !pool.Contains((string)cell)) pool.Add((string)cell);
            w.Write(pool.Count);
            foreach (string s in pool) w.Write(s);
            w.Write(rows.Length);
            foreach (object[] row in rows)
                for (int j = 0; j < row.Length; j++)
                {
                    switch (types[j])
                    {
                        case BinarySheet.COLUMN_TYPE_INT: w.Write7BitEncodedInt((int)row[j]); break;
                        case BinarySheet.COLUMN_TYPE_LONG: w.Write((long)row[j]); break;
                        case BinarySheet.COLUMN_TYPE_FLOAT: w.Write((float)row[j]); break;
                        default: w.Write7BitEncodedInt(pool.IndexOf((string)row[j])); break;
                    }
                }
        }

        public static byte[] Package(params object[] nameColumnsTypesRows)
        {
            var mem = new MemoryStream();
            var w = new BinaryWriter2(mem);
            w.Write(nameColumnsTypesRows.Length / 4);
            for (int i = 0; i < nameColumnsTypesRows.Length; i += 4)
            {
                w.Write((string)nameColumnsTypesRows[i]);
                WriteSheet(w, (string[])nameColumnsTypesRows[i + 1], (byte[])nameColumnsTypesRows[i + 2], (object[][])nameColumnsTypesRows[i + 3]);
            }
            return mem.ToArray();
        }
    }

    public class DataSheetTests
    {
        public class Row { public int id; public long big; public float rate; public string name; public int key { get { return id; } } }
        public class Other { public string text; }

        [Fact]
        public void PackageOfTwoSheetsReadsBackCellForCell()
        {
            byte[] bytes = SheetWriter.Package(
                "ITEMS", new[] { "id", "big", "rate", "name", "unused" },
                new[] { BinarySheet.COLUMN_TYPE_INT, BinarySheet.COLUMN_TYPE_LONG, BinarySheet.COLUMN_TYPE_FLOAT, BinarySheet.COLUMN_TYPE_STRING, BinarySheet.COLUMN_TYPE_STRING },
                new[] { new object[] { 1, 5000000000L, 0.5f, "刀", "x" }, new object[] { 300, -1L, 2f, "剑", "x" } },
                "TEXTS", new[] { "text" }, new[] { BinarySheet.COLUMN_TYPE_STRING }, new[] { new object[] { "hello" } });
            var package = new BinarySheetPackage();
            package.Load(bytes);

            var dict = new Dictionary<int, Row>();
            package.Fetch("items").Serialize(dict);
            Assert.Equal(2, dict.Count);
            Assert.Equal(5000000000L, dict[1].big);
            Assert.Equal(0.5f, dict[1].rate);
            Assert.Equal("刀", dict[1].name);
            Assert.Equal("剑", dict[300].name);
            Assert.Equal(-1L, dict[300].big);

            var list = new List<Other>();
            package.Fetch("TEXTS").Serialize(list);
            Assert.Equal("hello", Assert.Single(list).text);
        }

        [Fact]
        public void BadSheets()
        {
            var sheet = new BinarySheet();
            // No columns.
            Assert.False(sheet.Load(new MemoryStream(new byte[] { 0, 0 })));
            // A string id outside the pool stops the load.
            var mem = new MemoryStream();
            var w = new BinaryWriter2(mem);
            w.Write((short)1); w.Write("name"); w.Write(BinarySheet.COLUMN_TYPE_STRING);
            w.Write(0); w.Write(1); w.Write7BitEncodedInt(5);
            mem.Position = 0;
            Assert.False(new BinarySheet().Load(mem));
            // A row type without a key property can't fill a dictionary.
            byte[] ok = SheetWriter.Package("T", new[] { "text" }, new[] { BinarySheet.COLUMN_TYPE_STRING }, new[] { new object[] { "a" } });
            var package = new BinarySheetPackage();
            package.Load(ok);
            Assert.Throws<NotImplementedException>(() => package.Fetch("T").Serialize(new Dictionary<int, Other>()));
            Assert.Null(package.Fetch("missing"));
        }
    }
}
