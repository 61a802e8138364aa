using PKit;

namespace TELNERIO.Proto
{
    /// <summary>
    /// Tag names the SS2C_Common messages write in __META__ as BaseType.X; same values as PKit.DataType.
    /// </summary>
    public static class BaseType
    {
        public const byte BL = (byte)DataType.BOOL;
        public const byte SS = (byte)DataType.INT16;
        public const byte US = (byte)DataType.UINT16;
        public const byte SI = (byte)DataType.INT32;
        public const byte UI = (byte)DataType.UINT32;
        public const byte SL = (byte)DataType.INT64;
        public const byte UL = (byte)DataType.UINT64;
        public const byte ST = (byte)DataType.STRING;
        public const byte MB = (byte)DataType.STRUCT;
        public const byte LS = (byte)DataType.ARRAY;
    }

    /// <summary>
    /// Tag names the WS2C and TS2C messages write in __META__ as TFieldType.X; same values as PKit.DataType.
    /// </summary>
    public static class TFieldType
    {
        public const byte FT_bool = (byte)DataType.BOOL;
        public const byte FT_ushort = (byte)DataType.UINT16;
        public const byte FT_int = (byte)DataType.INT32;
        public const byte FT_uint = (byte)DataType.UINT32;
        public const byte FT_ulong = (byte)DataType.UINT64;
        public const byte FT_string = (byte)DataType.STRING;
        public const byte FT_compobj = (byte)DataType.STRUCT;
        public const byte FT_vector = (byte)DataType.ARRAY;
    }
}
