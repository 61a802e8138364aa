/*
 * Copies an int into integer fields of several widths through ref parameters. Narrowing uses
 * unchecked casts, so out-of-range values keep their low bits instead of throwing.
 */
using ProtocolBuffer;
using Ark;
using Sheath;
using UnityEngine;

namespace World.AoI
{
    internal class PropertyAssignHelper
    {
        public static void Assign(ref int to, int from)
        {
            to = from;
        }

        public static void Assign(ref uint to, int from)
        {
            to = unchecked((uint)from);
        }

        public static void Assign(ref byte to, int from)
        {
            // For example, 300 becomes 44 and -1 becomes 255.
            to = unchecked((byte)from);
        }

        public static void Assign(ref short to, int from)
        {
            to = unchecked((short)from);
        }

        public static void Assign(ref ushort to, int from)
        {
            to = unchecked((ushort)from);
        }
    }
}
