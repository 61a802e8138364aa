/*
 * Computes a table-driven CRC-32 with the reflected polynomial 0xEDB88320, an all-ones start value
 * and a final inversion. The seed bytes are hashed first, so the result equals the CRC of the seed
 * followed by the data slice.
 */
namespace Engine
{
	public static class HashHelper
	{
		private static readonly uint[] _table = MakeTable();

		private static uint[] MakeTable()
		{
			var table = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint c = i;
				for (int k = 0; k < 8; k++)
				{
					// Each entry is one byte's CRC after eight shift steps.
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				table[i] = c;
			}
			return table;
		}

		/// <summary>CRC32 of the seed bytes followed by data[offset..offset+length).</summary>
		public static uint CRC32(byte[] data, byte[] seed, int offset, int length)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in seed)
			{
				crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			for (int i = offset; i < offset + length; i++)
			{
				crc = _table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return ~crc;
		}
	}
}
