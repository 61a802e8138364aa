/*
 * Pooled client copies of the protocol's shortcut slot and group records. Each class keeps its own
 * static stack: FromPool pops the most recently returned object or creates a fresh one, and ToPool
 * resets an object and pushes it unless it is already stored. SlotInfoData also carries a
 * client-side openSkill flag, which Assign leaves alone and only Reset clears.
 */
using System.Collections.Generic;

namespace World
{
    public class SlotInfoData : TELNERIO.Common.ShortcutDef.SlotInfo
    {
        public bool openSkill;

        public SlotInfoData() { }

        private static List<SlotInfoData> fromPool = new List<SlotInfoData>();

        /// <summary>
        /// Copies slot_idx, slot_type and obj_id only; openSkill keeps whatever value it had.
        /// </summary>
        public void Assign(TELNERIO.Common.ShortcutDef.SlotInfo r)
        {
            slot_idx = r.slot_idx;
            slot_type = r.slot_type;
            obj_id = r.obj_id;
        }

        public bool IsSkillSlot()//给自动条和技能界面用的,剩余的槽位表示没用
        {
            return slot_type == 2;
        }

        public bool IsItemTemplateSlot()//道具快捷栏、三个菜单
        {
            return slot_type == 1;
        }

        public bool IsItemSlot()//给自动条用的
        {
            return slot_type == 4;
        }

        public bool IsMenuSlot()//给自动条(组队，充值)用的
        {
            return slot_type == 3;
        }

        public static SlotInfoData FromPool()
        {
            SlotInfoData ssd;
            if (fromPool.Count > 0)
            {
                // Takes from the end, so removal does not shift the rest of the list.
                ssd = fromPool[fromPool.Count - 1];
                fromPool.RemoveAt(fromPool.Count - 1);
            }
            else
            {
                ssd = new SlotInfoData();
                ssd.Reset();
            }
            return ssd;
        }

        public static void ToPool(SlotInfoData ssd)
        {
            if (ssd == null) return;

            ssd.Reset();
            // A linear scan keeps the same object from being stored twice and later handed out to
            // two owners. The object is reset either way.
            if (fromPool.IndexOf(ssd) != -1) return;

            fromPool.Add(ssd);
        }

        public void Reset()
        {
            openSkill = false;

            slot_idx = 0;
            slot_type = 0;
            obj_id = 0;
        }
    }

    public class GroupInfoData : TELNERIO.Common.ShortcutDef.GroupInfo
    {
        public GroupInfoData() { }

        private static List<GroupInfoData> fromPool = new List<GroupInfoData>();

        /// <summary>
        /// Copies the group's index, position, visible count, row count and param from the protocol
        /// record.
        /// </summary>
        public void Assign(TELNERIO.Common.ShortcutDef.GroupInfo r)
        {
            group_idx = r.group_idx;
            posx = r.posx;
            posy = r.posy;

            visible_count = r.visible_count;
            row_count = r.row_count;

            param = r.param;
        }

        public static GroupInfoData FromPool()
        {
            GroupInfoData ssd;
            if (fromPool.Count > 0)
            {
                ssd = fromPool[fromPool.Count - 1];
                fromPool.RemoveAt(fromPool.Count - 1);
            }
            else
            {
                ssd = new GroupInfoData();
                ssd.Reset();
            }
            return ssd;
        }

        public static void ToPool(GroupInfoData groupinfo)
        {
            if (groupinfo == null) return;

            groupinfo.Reset();
            // Same duplicate guard as SlotInfoData.ToPool.
            if (fromPool.IndexOf(groupinfo) != -1) return;

            fromPool.Add(groupinfo);
        }

        public void Reset()
        {
            group_idx = 0;

            posx = 0;
            posy = 0;

            visible_count = 0;
            row_count = 0;

            param = 0;
        }
    }

}
