/*
 * Base for nested serializable objects, offering byte aliases for DataType tags. FLOAT, FLOAT32
 * and SINGLE share one tag, so each means a 4-byte float. INT64, DOUBLE, DATETIME and BLOB have no
 * alias here and have to be named through DataType.
 */
namespace PKit
{
    public abstract class Struct : ObjectK
    {
        // Tag names the generated structs write in __META__, bare or as Struct.X.
        public const byte BOOL = (byte)DataType.BOOL;
        public const byte INT16 = (byte)DataType.INT16;
        public const byte UINT16 = (byte)DataType.UINT16;
        public const byte INT32 = (byte)DataType.INT32;
        public const byte UINT32 = (byte)DataType.UINT32;
        public const byte UINT64 = (byte)DataType.UINT64;
        public const byte FLOAT = (byte)DataType.FLOAT;
        public const byte FLOAT32 = (byte)DataType.FLOAT;
        public const byte SINGLE = (byte)DataType.FLOAT;
        public const byte STR = (byte)DataType.STRING;
        public const byte TSTRUCT = (byte)DataType.STRUCT;
        /// <summary>
        /// LIST is the ARRAY marker, which goes in front of the element tag in metadata.
        /// </summary>
        public const byte LIST = (byte)DataType.ARRAY;
    }
}
