// Stands in for the game's table tool: it turns each plain-text table <source>/<Name>.txt into the
// binary sheet <out>/<Name>.csv that DataSheet.BinarySheet reads (column count, each column's name
// and type, the string pool, then the rows). A text table is tab-separated: the first line names
// the columns as "name:type" (type int, long, float or string), each further line is a row, an
// empty cell is 0 or "", "\n" in a string is a line break; lines starting with # are comments.
// Empty.txt names, one a line, the tables that have no rows: each becomes an empty sheet (one int
// column "ID", no rows), unless a <Name>.txt gives it rows. A <Name>.csv in the source (Localization.csv) is copied as it is.
// Compose.txt, the entity compositions, becomes <out>/../Compose.bin, the format
// Engine.EntityDataCache reads: a line "NAME lifeTime" starts an entity, each indented line under
// it is one part: "type alias resource parentComponent parentNode lifeTime delayTime x y z rx ry
// rz rw scale xParam" ("-" for an empty string).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DataSheet;

namespace TableTool
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: TableTool <text tables dir> <binary tables dir>");
                return 2;
            }
            Directory.CreateDirectory(args[1]);
            int count = 0;
            foreach (string file in Directory.GetFiles(args[0], "*.txt"))
            {
                if (Path.GetFileName(file) == "Compose.txt" || Path.GetFileName(file) == "Empty.txt") continue;
                try
                {
                    byte[] sheet = Convert(File.ReadAllLines(file));
                    File.WriteAllBytes(Path.Combine(args[1], Path.GetFileNameWithoutExtension(file) + ".csv"), sheet);
                    count++;
                }
                catch (FormatException e)
                {
                    Console.Error.WriteLine(file + ": " + e.Message);
                    return 1;
                }
            }
            string empty = Path.Combine(args[0], "Empty.txt");
            if (File.Exists(empty))
                foreach (string line in File.ReadAllLines(empty))
                {
                    string name = line.Trim();
                    if (name.Length == 0 || name.StartsWith("#") || File.Exists(Path.Combine(args[0], name + ".txt"))) continue;
                    File.WriteAllBytes(Path.Combine(args[1], name + ".csv"), Convert(new[] { "ID:int" }));
                    count++;
                }
            foreach (string file in Directory.GetFiles(args[0], "*.csv"))
                File.Copy(file, Path.Combine(args[1], Path.GetFileName(file)), true);
            string compose = Path.Combine(args[0], "Compose.txt");
            try
            {
                if (File.Exists(compose))
                    File.WriteAllBytes(Path.Combine(args[1], "..", "Compose.bin"), Compose(File.ReadAllLines(compose)));
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine(compose + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("[TableTool] " + count + " tables from " + args[0] + " to " + args[1]);
            return 0;
        }

        private static byte[] Convert(string[] lines)
        {
            var rows = new List<string[]>();
            foreach (string line in lines)
                if (line.Trim().Length > 0 && !line.StartsWith("#")) rows.Add(line.Split('\t'));
            if (rows.Count == 0) throw new FormatException("no header line");
            string[] header = rows[0];
            var types = new byte[header.Length];
            var mem = new MemoryStream();
            var w = new BinaryWriter2(mem);
            w.Write((short)header.Length);
            for (int i = 0; i < header.Length; i++)
            {
                string[] nameType = header[i].Trim().Split(':');
                if (nameType.Length != 2) throw new FormatException("column " + header[i] + " is not name:type");
                switch (nameType[1])
                {
                    case "int": types[i] = BinarySheet.COLUMN_TYPE_INT; break;
                    case "long": types[i] = BinarySheet.COLUMN_TYPE_LONG; break;
                    case "float": types[i] = BinarySheet.COLUMN_TYPE_FLOAT; break;
                    case "string": types[i] = BinarySheet.COLUMN_TYPE_STRING; break;
                    default: throw new FormatException("column " + header[i] + ": unknown type");
                }
                w.Write(nameType[0]);
                w.Write(types[i]);
            }
            var pool = new List<string>();
            var index = new Dictionary<string, int>();
            for (int r = 1; r < rows.Count; r++)
                for (int j = 0; j < header.Length; j++)
                    if (types[j] == BinarySheet.COLUMN_TYPE_STRING)
                    {
                        string s = Cell(rows[r], j).Replace("\\n", "\n");
                        if (!index.ContainsKey(s)) { index[s] = pool.Count; pool.Add(s); }
                    }
            w.Write(pool.Count);
            foreach (string s in pool) w.Write(s);
            w.Write(rows.Count - 1);
            for (int r = 1; r < rows.Count; r++)
            {
                if (rows[r].Length > header.Length) throw new FormatException("row " + r + " has more cells than columns");
                for (int j = 0; j < header.Length; j++)
                {
                    string cell = Cell(rows[r], j);
                    string num = cell.Trim().Length == 0 ? "0" : cell.Trim();
                    try
                    {
                        switch (types[j])
                        {
                            case BinarySheet.COLUMN_TYPE_INT: w.Write7BitEncodedInt(int.Parse(num, CultureInfo.InvariantCulture)); break;
                            case BinarySheet.COLUMN_TYPE_LONG: w.Write(long.Parse(num, CultureInfo.InvariantCulture)); break;
                            case BinarySheet.COLUMN_TYPE_FLOAT: w.Write(float.Parse(num, CultureInfo.InvariantCulture)); break;
                            default: w.Write7BitEncodedInt(index[cell.Replace("\\n", "\n")]); break;
                        }
                    }
                    catch (Exception e) when (e is FormatException || e is OverflowException)
                    {
                        throw new FormatException("row " + r + " column " + header[j] + ": bad value " + cell);
                    }
                }
            }
            w.Flush();
            return mem.ToArray();
        }

        private static byte[] Compose(string[] lines)
        {
            var entities = new List<KeyValuePair<string[], List<string[]>>>();
            foreach (string line in lines)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] f = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (!char.IsWhiteSpace(line[0])) entities.Add(new KeyValuePair<string[], List<string[]>>(f, new List<string[]>()));
                else if (entities.Count == 0 || f.Length != 16) throw new FormatException("Compose.txt: bad part line " + line.Trim());
                else entities[entities.Count - 1].Value.Add(f);
            }
            var mem = new MemoryStream();
            var w = new BinaryWriter(mem);
            w.Write(entities.Count);
            foreach (var e in entities)
            {
                w.Write(e.Key[0].ToUpperInvariant());
                w.Write(e.Key.Length > 1 ? float.Parse(e.Key[1], CultureInfo.InvariantCulture) : 0f);
                w.Write((short)e.Value.Count);
                foreach (string[] f in e.Value)
                {
                    w.Write(short.Parse(f[0], CultureInfo.InvariantCulture));
                    for (int i = 1; i <= 4; i++) w.Write(f[i] == "-" ? "" : f[i]);
                    for (int i = 5; i <= 14; i++) w.Write(float.Parse(f[i], CultureInfo.InvariantCulture));
                    w.Write(int.Parse(f[15], CultureInfo.InvariantCulture));
                }
            }
            w.Flush();
            return mem.ToArray();
        }

        private static string Cell(string[] row, int j) { return j < row.Length ? row[j] : ""; }
    }
}
