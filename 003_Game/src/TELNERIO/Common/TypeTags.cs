using PKit;

namespace TELNERIO.Common
{
    /// <summary>
    /// Tag names some generated defs write in __META__ as (byte)OP.X; same values as PKit.DataType.
    /// </summary>
    public enum OP : byte
    {
        BOOLEAN = DataType.BOOL,
        I16 = DataType.INT16,
        UI16 = DataType.UINT16,
        I32 = DataType.INT32,
        UI32 = DataType.UINT32,
        UI64 = DataType.UINT64,
        F32 = DataType.FLOAT,
        STRING = DataType.STRING,
        STRUCT_REF = DataType.STRUCT,
        ARRAY_REF = DataType.ARRAY,
    }
}

namespace Ark4
{
    /// <summary>
    /// Tag names the Public*Def and Quest defs write in __META__ as T.X; same values as PKit.DataType.
    /// </summary>
    public static class T
    {
        public const byte UnsignedInt16 = (byte)DataType.UINT16;
        public const byte Int32 = (byte)DataType.INT32;
        public const byte UInt32 = (byte)DataType.UINT32;
        public const byte ArrayStruct = (byte)DataType.ARRAY;
    }
}

namespace SCPacket
{
    /// <summary>
    /// Tag names the ExamDef protocols write in __META__ as CPPType.X; same values as PKit.DataType.
    /// </summary>
    public static class CPPType
    {
        public const byte kbBoolean = (byte)DataType.BOOL;
        public const byte kbVar16 = (byte)DataType.UINT16;
        public const byte kbVarS32 = (byte)DataType.INT32;
        public const byte kbVar32 = (byte)DataType.UINT32;
        public const byte kbVar64 = (byte)DataType.UINT64;
        public const byte kbString = (byte)DataType.STRING;
        public const byte kbStruct = (byte)DataType.STRUCT;
        public const byte kbVector = (byte)DataType.ARRAY;
    }
}
