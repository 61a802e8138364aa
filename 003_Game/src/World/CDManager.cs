/*
 * Holds all cooldowns as one UnitCDGroup per CDGroupType value below INVALID, indexed by that
 * value. AddCD routes each protocol cooldown to its group, and Update passes the frame time in
 * milliseconds to every group. The query methods read remaining time in milliseconds from a
 * group's entries. SetListener is passed down to every group so that the groups report changes
 * themselves. UpdateItemCD copies an item's template and group cooldowns into the item in seconds.
 */
using TELNERIO.Common.UnitCDDef;

namespace World
{
    /// <summary>
    /// 这个管理器是work上的所有CD的管理器
    /// </summary>
    public class CDManager : WorldSingleton<CDManager>
    {
        /// <summary>
        /// CD的监听器
        /// </summary>
        private ICDListener _listener;

        /// <summary>
        /// INVALID serves as the count, so every valid group type has a slot, and the constructor
        /// fills each one.
        /// </summary>
        UnitCDGroup[] _unitCDGroups = new UnitCDGroup[(int) CDGroupType.INVALID];

        public CDManager()
        {
            for (int i = 0; i < (int) CDGroupType.INVALID; i++)
            {
                _unitCDGroups[i] = new UnitCDGroup();
            }
        }
        /// <summary>
        /// 设置数据监听器
        /// </summary>
        /// <param name="listener"></param>
        public void SetListener(ICDListener listener)
        {
            _listener = listener;
            foreach (var group in _unitCDGroups)
            {
                //设置组监听器
                group.SetListener(listener);
            }
        }
        /// <summary>
        /// 添加一个CD消息
        /// </summary>
        /// <param name="cd"></param>
        public void AddCD(ProtoUnitCD cd)
        {
            UnitCDGroup cdGroup = GetUnitCDGroup(cd.type);
            if (cdGroup == null)
            {
                // GetUnitCDGroup has already logged an out-of-range type, and the cooldown is
                // dropped.
                return;
            }
            cdGroup.AddCD(cd);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void Update(float deltaTime)
        {
            // Seconds become whole milliseconds, truncated: 0.02 s gives 20 ms.
            uint deltaTimeMS = (uint) (deltaTime*1000);
            foreach (var cdGroup in _unitCDGroups)
            {
                cdGroup.Update(deltaTimeMS);
            }
        }

         /// <summary>
        /// 移除组cd
        /// </summary>
        public  void RemoveAllCD()
        {
            foreach (UnitCDGroup cd in _unitCDGroups)
            {
                cd.RemoveAllCD();
            }
        }

         /// <summary>
        /// 获取组数据
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public UnitCDGroup GetUnitCDGroup(ushort typeID)
        {
            // Guards the array index. Any typeID at or above INVALID logs an error and returns
            // null, which every caller here checks.
            if (typeID >= (int) CDGroupType.INVALID)
            {
                Module.Log.Error("CDManager.GetUnitCDGroup index out of range:" + typeID);
                return null;
            }
            return _unitCDGroups[typeID];
        }

        public bool IsChannelInCD(uint channelID)
        {
            UnitCDGroup item = GetUnitCDGroup((ushort) CDGroupType.CHANNEL_CD);
            if (item == null)
                return false;
            // True whenever the channel group holds an entry for this ID, whatever its remaining
            // time.
            return item.GetUnitCD(channelID,false) != null;
        }
         /// <summary>
        /// 得到CD剩余时间
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="objID"></param>
        public uint GetUnitCD(ushort ID, ulong objID)
        {
            UnitCDGroup stateCD = GetUnitCDGroup(ID);
            if (stateCD == null)
            {
                return 0;
            }

            UnitCD cd = stateCD.GetUnitCD(objID, false);
            if (cd == null)
            {
                return 0;
            }

            // A bad group and a missing entry both give 0.
            return cd.remain_cd;
        }

        public uint GetMapCD(ushort cdAoiId)
        {
            // Checks the point, field and composite-object groups in that order and returns the
            // first nonzero time. When several groups hold the same ID, the earlier group wins.
            uint cd = GetMapCD((ushort) CDGroupType.MAP_POINT_CD, cdAoiId);
            if (cd > 0)
                return cd;
            cd = GetMapCD((ushort) CDGroupType.MAP_FIELD_CD, cdAoiId);
            if (cd > 0)
                return cd;
            cd = GetMapCD((ushort) CDGroupType.COMPOSITE_OBJ_CD, cdAoiId);
            if (cd > 0)
                return cd;
            return 0;
        }

        public uint GetMapCD(ushort groupID, ushort cdAoiId)
        {
            UnitCDGroup via = GetUnitCDGroup(groupID);
            if (via == null)
                return 0;
            UnitCD unitLifeCD = via.GetUnitCD(cdAoiId,true);
            if (unitLifeCD == null)
                return 0;
            return unitLifeCD.remain_cd;
        }
        /// <summary>
        /// 得到组内第一个CD
        /// </summary>
        /// <param name="ID"></param>
        public UnitCD GetFirstUnitCD(ushort ID)
        {
            UnitCDGroup via = GetUnitCDGroup(ID);
            if (via == null)
            {
                return null;
            }

            // An empty group returns null without asking for its first CD.
            if (via.IsEmpty())
            {
                return null;
            }

            return via.GetFirstCD();
        }
         /// <summary>
        /// 获取CD是否即将开启
        /// </summary>
        /// <returns></returns>
        public bool IsInCD(ushort ID)
        {
            UnitCDGroup via = GetUnitCDGroup(ID);
            if (via == null)
            {
                return false;
            }

            if (via.IsEmpty())
            {
                return false;
            }

            UnitCD cd = via.GetFirstCD();
            if (cd == null)
            {
                return false;
            }
            // Only the group's first entry is checked; other entries with time left do not count.
            return cd.remain_cd != 0;
        }

        public void UpdateItemCD(Item.ItemInst itemInst)
        {
            if (itemInst == null)
                return;
            if (itemInst.itemTemplate == null)
                return;

            // The array is indexed directly here, without the range check in GetUnitCDGroup.
            UnitCDGroup groupTemplate = _unitCDGroups[(int) CDGroupType.ITEM_TEMPLATE_CD];
            if (groupTemplate != null)
            {
                UnitCD cd = groupTemplate.GetUnitCD(itemInst.itemTemplate.ItemTypeID, true);
                if (cd != null)
                {
                    // Milliseconds become seconds for the item: a remaining time of 1500 and a
                    // maximum of 3000 give 1.5 and 3.
                    itemInst.UpdateTemplateCD(((float) cd.remain_cd)/1000, ((float) cd.max_cd)/1000);
                }
            }

            UnitCDGroup groupGroup = _unitCDGroups[(int) CDGroupType.ITEM_GROUP_CD];
            if (groupGroup != null)
            {
                UnitCD cd = groupGroup.GetUnitCD(itemInst.itemTemplate.ItemCDGroup, true);
                if (cd != null)
                {
                    itemInst.UpdateGroupCD(((float)cd.remain_cd) / 1000, ((float)cd.max_cd) / 1000);
                }
            }
        }
    }
}
