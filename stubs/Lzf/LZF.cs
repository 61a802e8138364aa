// Stand-in for the LZF compression library (namespace Lzf) that the asset downloader calls: a small
// working LZF codec. A block is a run of chunks: a control byte below 32 is followed by that many
// plus one literal bytes; otherwise its top three bits (7 meaning "add the next byte") give the
// match length less two, and its low five bits with the next byte give the distance back less one.
using System;
using System.Collections.Generic;

namespace Lzf
{
    public class LZF
    {
        private const int MaxLiteral = 32;
        private const int MaxOffset = 8192;
        private const int MaxMatch = 264;

        /// <summary>Compresses input[0..inputLength) into output; returns the length written, or 0 if it does not fit.</summary>
        public int Compress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            var table = new Dictionary<int, int>();
            int ip = 0, op = 0, litStart = 0;
            while (ip < inputLength)
            {
                int matchLen = 0, offset = 0;
                if (ip + 2 < inputLength)
                {
                    int key = input[ip] << 16 | input[ip + 1] << 8 | input[ip + 2];
                    int cand;
                    if (table.TryGetValue(key, out cand) && ip - cand <= MaxOffset)
                    {
                        offset = ip - cand;
                        int max = Math.Min(MaxMatch, inputLength - ip);
                        while (matchLen < max && input[cand + matchLen] == input[ip + matchLen]) matchLen++;
                    }
                    table[key] = ip;
                }
                if (matchLen >= 3)
                {
                    if (!FlushLiterals(input, litStart, ip, output, ref op, outputLength)) return 0;
                    int len = matchLen - 2, off = offset - 1;
                    if (op + (len >= 7 ? 3 : 2) > outputLength) return 0;
                    if (len < 7) output[op++] = (byte)((len << 5) | (off >> 8));
                    else { output[op++] = (byte)((7 << 5) | (off >> 8)); output[op++] = (byte)(len - 7); }
                    output[op++] = (byte)off;
                    ip += matchLen;
                    litStart = ip;
                }
                else ip++;
            }
            if (!FlushLiterals(input, litStart, inputLength, output, ref op, outputLength)) return 0;
            return op;
        }

        private static bool FlushLiterals(byte[] input, int from, int to, byte[] output, ref int op, int outputLength)
        {
            while (from < to)
            {
                int n = Math.Min(MaxLiteral, to - from);
                if (op + 1 + n > outputLength) return false;
                output[op++] = (byte)(n - 1);
                Buffer.BlockCopy(input, from, output, op, n);
                op += n;
                from += n;
            }
            return true;
        }

        /// <summary>Decompresses input[0..inputLength) into output; returns the length written, or 0 on bad or oversized data.</summary>
        public int Decompress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            int ip = 0, op = 0;
            while (ip < inputLength)
            {
                int ctrl = input[ip++];
                if (ctrl < 32)
                {
                    int n = ctrl + 1;
                    if (op + n > outputLength || ip + n > inputLength) return 0;
                    Buffer.BlockCopy(input, ip, output, op, n);
                    ip += n;
                    op += n;
                    continue;
                }
                int len = ctrl >> 5;
                if (len == 7)
                {
                    if (ip >= inputLength) return 0;
                    len += input[ip++];
                }
                if (ip >= inputLength) return 0;
                int back = op - ((ctrl & 0x1f) << 8) - input[ip++] - 1;
                len += 2;
                if (back < 0 || op + len > outputLength) return 0;
                for (int i = 0; i < len; i++) output[op++] = output[back++];
            }
            return op;
        }
    }
}
