/*
 * Makes BinaryReader's 7-bit variable-length integer reader public; int cells and string-pool
 * indices are read with it.
 */
using System.IO;

namespace DataSheet
{
    public class BinaryReader2 : BinaryReader
    {
        public BinaryReader2(Stream stream) : base(stream)
        {
        }

        public new int Read7BitEncodedInt()
        {
            return base.Read7BitEncodedInt();
        } 
    }
}
