/*
 * Makes BinaryWriter's 7-bit variable-length integer writer public, in the form BinaryReader2
 * reads back.
 */
using System.IO;

namespace DataSheet
{
    public class BinaryWriter2 : BinaryWriter
    {
        public BinaryWriter2(Stream stream)
            : base(stream)
        {
        }

        public new void Write7BitEncodedInt(int val)
        {
            base.Write7BitEncodedInt(val);
        }
    }
}
