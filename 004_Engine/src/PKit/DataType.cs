namespace PKit
{
    /// <summary>
    /// The type byte that precedes every value on the wire, and that __META__ lists before each field.
    /// </summary>
    public enum DataType : byte
    {
        BOOL = 1,
        INT16 = 11,
        UINT16 = 12,
        INT32 = 13,
        UINT32 = 14,
        INT64 = 15,
        UINT64 = 16,
        FLOAT = 21,
        DOUBLE = 22,
        STRING = 31,
        BLOB = 32,
        MESSAGE = 100,
        DATETIME = 101,
        STRUCT = 102,
        ARRAY = 111,
    }
}
