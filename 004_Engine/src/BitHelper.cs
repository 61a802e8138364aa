/// <summary>
/// Static bit helpers over int, uint, ushort, short and ulong values. Set and Clear variants change
/// the value in place through ref. Check variants return the masked bits rather than a bool, so any
/// non-zero result means at least one tested bit is set. Index variants build the mask by shifting
/// 1 left by index; for example, CheckBitIndex(10, 3) returns 8 and CheckBitIndex(10, 2) returns 0.
/// C# masks the shift count to 5 bits for 32-bit operands and 6 bits for 64-bit ones. Masks for
/// ushort values are cast down, so bits above 15 are dropped.
/// </summary>
public sealed class BitHelper
{
	public static void SetBit(ref int value, uint bitmask) { value |= (int)bitmask; }
	public static void SetBit(ref uint value, uint bitmask) { value |= bitmask; }
	public static void SetBit(ref ushort value, uint bitmask) { value |= (ushort)bitmask; }
	public static void ClearBit(ref int value, uint bitmask) { value &= (int)~bitmask; }
	public static void ClearBit(ref uint value, uint bitmask) { value &= ~bitmask; }
	public static void ClearBit(ref ushort value, uint bitmask) { value &= (ushort)~bitmask; }

	public static int CheckBit(ushort value, int bitmask) { return value & bitmask; }
	public static int CheckBit(short value, int bitmask) { return value & bitmask; }
	public static int CheckBit(int value, int bitmask) { return value & bitmask; }
	public static uint CheckBit(uint value, uint bitmask) { return value & bitmask; }

	public static void SetBitIndex(ref int value, int index) { value |= (1 << index); }
	public static void SetBitIndex(ref uint value, int index) { value |= ((uint)1 << index); }
	public static void SetBitIndex(ref ulong value, int index) { value |= ((ulong)1 << index); }

	public static void ClearBitIndex(ref int value, int index) { value &= ~(1 << index); }
	public static void ClearBitIndex(ref uint value, int index) { value &= (uint)~(1 << index); }
	public static void ClearBitIndex(ref ulong value, int index) { value &= ~((ulong)1 << index); }

	public static int CheckBitIndex(int value, int index) { return value & ((1 << index)); }
	public static uint CheckBitIndex(uint value, int index) { return (value & ((uint)1 << index)); }
	public static ulong CheckBitIndex(ulong value, int index) { return value & ((ulong)1 << index); }
}
