/*
 * Reads and writes bit fields packed into 64-bit item values. The hole fields are three 12-bit
 * slots, with hole i in bits 12*(i-1) to 12*i-1. In each, 0 means closed, 0x0FFF means open and
 * empty, and any other value is a mounted gem ID. Punch opens the first closed hole, Mount fills
 * the first open empty hole, and Pick removes a gem and slides later gems down so gems stay at the
 * front. Other helpers read bits 36-43 and 44-49 and single flags at bits 50-55 of their argument.
 */
using UnityEngine;
using TELNERIO.Common.ItemDataDef;

namespace World.Item
{
    public class ItemAdvanceProHelper
    {
        /// <summary>
        /// 0x0FFF fills all 12 bits of a hole, so gem IDs that fit a hole run from 1 to 0x0FFE.
        /// </summary>
        public const ushort EQUIP_OPEN_HOLE_MASK = 0x0FFF;
        public static int MAX_EQUIP_HOLE_COUNT = 3;
        public static int SPECIAL_HOLE_START_INDEX = 4;
        public const int MAX_ATTACH_STAR_COUNT = 8;
        public const int MAX_IDENTIFY_PROPERTY_COUNT = 6; 

        /// <summary>
        /// 设置单个 可镶嵌宝石位
        /// </summary>
        /// <param name="hole_index">   起始 数字 </param>
        /// <param name="val">0-->关闭  0x0FFF-->开启  其他-->宝石ID </param>
        public static void SetHoleValue(ref ulong data, int hole_index, ushort val)
        {
            // Hole i is written to the 12 bits just below bit 12*i, e.g. hole 2 covers bits 12-23.
            // Values wider than 12 bits are cut to their low 12 bits by SetBitsValue.
            int nBase = 12 * hole_index;
            data = SetBitsValue(data, nBase, 12, val);
        }
        public static ushort GetHoleValue(ulong data, int hole_index)
        {
            int nBase = 12 * hole_index;
            return (ushort) GetBitsValue(data, nBase, 12);
        }

        public static bool CanPunch(ulong data)
        {
            // Hole indices run from 1 to MAX_EQUIP_HOLE_COUNT in every loop here, never from 0.
            for(int i = 1; i<=MAX_EQUIP_HOLE_COUNT; ++i)
            {
                if (!CanPunch(data, i))
                    continue;
                return true;
            }
            return false;
        }

        public static bool CanPunch(ulong data, int hole_index)
        {
            return GetHoleValue(data, hole_index) == 0;
        }

        public static void Punch(ref ulong data)
        {
            for(int i = 1; i<=MAX_EQUIP_HOLE_COUNT; ++i)
            {
                if (!CanPunch(data, i))
                    continue;
                // Only the first closed hole is opened, so holes open in the order 1, 2, 3. With
                // none closed, data is left unchanged.
                Punch(ref data, i, EQUIP_OPEN_HOLE_MASK);
                break;
            }
        }

        public static void Punch(ref ulong data, int hole_index, ushort val)
        {
            SetHoleValue(ref data, hole_index, val);
        }

        public static bool CanMount(ulong data)
        {
            for (int i = 1; i <= MAX_EQUIP_HOLE_COUNT; i++)
            {
                if (CanMount(data, i))
                    return true;
            }
            return false;
        }
        public static bool CanMount(ulong data, int hole_index)
        {
            // A hole takes a gem only when it is open and empty; closed holes and holes holding a
            // gem both refuse.
            return GetHoleValue(data, hole_index) == EQUIP_OPEN_HOLE_MASK;
        }

        public static void Mount(ref ulong data, ushort val)
        {
            // Fills only the first open empty hole; with none available, data is left unchanged.
            for (int i = 1; i <= MAX_EQUIP_HOLE_COUNT; i++)
            {
                if (!CanMount(data, i))
                    continue;
                SetHoleValue(ref data, i, val);
                break;
            }
        }

        public static ushort GetMountID(ulong data, int hole_index)
        {
            ushort val = GetHoleValue(data, hole_index);
            // Both non-gem states map to 0, so a return of 0 means no gem.
            if (val == 0 || val == EQUIP_OPEN_HOLE_MASK)
                return 0;
            return val;
        }

        public static bool CanPick(ulong data, int hole_index)
        {
            ushort val = GetHoleValue(data, hole_index);
            if (val == 0 || val == EQUIP_OPEN_HOLE_MASK)
                return false;
            return true;
        }

        public static ushort Pick(ref ulong data, int hole_index)
        {
            ushort val = GetHoleValue(data, hole_index);
            if (val == 0 || val == EQUIP_OPEN_HOLE_MASK)
                return 0;

            // The picked hole becomes open and empty before the compaction below.
            SetHoleValue(ref data, hole_index, EQUIP_OPEN_HOLE_MASK);

            // Slides later gems down one hole until the next hole holds no gem. Example: gems A,
            // B, C in holes 1-3, then Pick(1) returns A and leaves B, C, open. With A, B, closed,
            // Pick(1) leaves B, open, closed.
            for (int i = hole_index; i < MAX_EQUIP_HOLE_COUNT; i++)
            {
                int next = i +1;
                if (next > MAX_EQUIP_HOLE_COUNT)
                    break;
                ushort middle = GetMountID(data, next);
                if (middle == 0)
                    break;
                SetHoleValue(ref data, i, middle);
                SetHoleValue(ref data, next, EQUIP_OPEN_HOLE_MASK);
            }

            return val;
        }
        
        //根据play_info字段值获取附灵星星参数的起始额msg_id
        public static int GetAttachStartID(ulong playInfo)
        {
            int nBase = 44;
            // Reads the 8 bits below bit 44, i.e. bits 36-43.
            return (int)GetBitsValue(playInfo, nBase, 8);
        }

        //根据play_info字段值获取套装的id
        public static  ushort GetSuitID(ulong playInfo)
        {
            int nBase = 50;
            // Reads bits 44-49, a value from 0 to 63.
            return (ushort)GetBitsValue(playInfo, nBase, 6);
        }

        public static void SetIdentifyPro(ref ulong identifyPro, int index)
        {
            // Index 0-5 maps to bits 50-55, e.g. index 2 sets bit 52; no other bit changes.
            identifyPro = SetBitsValue(identifyPro, 50 + index + 1, 1, 1);
        }

        public static void ClearIdentifyPro(ref ulong identifyPro)
        {           
            // Clears bits 50-55, the same six flags that SetIdentifyPro and IsProIdentify use.
            identifyPro = SetBitsValue(identifyPro, 56, 6, 0);
        }

        public static bool IsProIdentify(ulong identifyPro, int index)
        {
            ulong val = GetBitsValue(identifyPro, 50 + index + 1, 1);
            return (val == 1);
        }
       
        
        // 获取bit位置的值
        private static ulong GetBitsValue(ulong data, int nBase, int nBits)
        {
            // Shifts the field down to bit 0 and keeps its low nBits bits, using the mask
            // ~(0xffffffff << nBits), e.g. 0xFFF for 12 bits.
            return (data >> (nBase - nBits)) & ~(0xffffffff << nBits);
        }

        // 设置bit位置的值
        private static ulong SetBitsValue(ulong srcData, int nBase, int nBits, ulong data)
        {
            ulong hData, SrcFilter;
            // Trims the value to nBits, shifts it into place, builds a mask with zeros over the
            // target bits, clears those bits in the source and ORs the value in. Example: nBase 24
            // with nBits 12 rewrites bits 12-23 and leaves every other bit as it was.
            ulong myData = data & ~(0xffffffff << nBits);
            hData = myData << ((nBase) - nBits);
            SrcFilter = ~(ulong.MaxValue << nBits);
            SrcFilter = SrcFilter << ((nBase) - nBits);
            SrcFilter = ~SrcFilter;
            ulong myData1 = srcData & SrcFilter;

            srcData = hData | myData1;
            return srcData;
        }

    }
}
