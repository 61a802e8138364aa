/*
 * Client-side mirror of the server's shortcut bar: slot and group records keyed by index, rebuilt
 * whole by InitData and patched by UpdateSlotInfo. Slots 0–2 hold normal attacks, 3–6 the main
 * skills and 7–10 the aid skills. Slot 11 is a sign: an obj_id equal to SKILL_AID_SIGN switches
 * the configurable set from the main row to the aid row. Most lookups map a 0–3 index onto the
 * active row through GetConfigSkillStartSlotIndex and decide locking from the slot's openSkill
 * flag or a level table. Changes go to the optional listener, and flipping the sign starts a
 * countdown that Update drains each frame.
 */
using System;
using System.Collections.Generic;

namespace World
{
    public class ShortCutManager : WorldSingleton<ShortCutManager>
    {
        public const ushort SKILL_NORMAL_1 = 0;
        public const ushort SKILL_NORMAL_2 = 1;
        public const ushort SKILL_NORMAL_3 = 2;

        public const ushort SKILL_ACTIVE_1 = 3;
        public const ushort SKILL_ACTIVE_2 = 4;
        public const ushort SKILL_ACTIVE_3 = 5;
        public const ushort SKILL_ACTIVE_4 = 6;

        public const ushort SKILL_AID_ACTIVE_1 = 7;
        public const ushort SKILL_AID_ACTIVE_2 = 8;
        public const ushort SKILL_AID_ACTIVE_3 = 9;
        public const ushort SKILL_AID_ACTIVE_4 = 10;

        public const ushort SKILL_MARTIAL_SIGN = 11;  //只能用于判断武学/助力状态

        /// <summary>
        /// This value is compared against the obj_id held in slot SKILL_MARTIAL_SIGN, not against a
        /// slot index, so it sharing a value with SKILL_NORMAL_2 has no meaning.
        /// </summary>
        public const ushort SKILL_AID_SIGN = 1;  //获取武学/助力状态的SkillDef

        //ushort定义
        public const ushort SKILL_NORMAL_COUNT = 3;
        public const ushort SKILL_ACTIVE_COUNT = 4;
        /// <summary>
        /// Equals 11, the number of skill slots 0–10; the sign slot sits just past them.
        /// </summary>
        public const ushort SKILL_SLOT_COUNT = SKILL_MARTIAL_SIGN;

        /// <summary>
        /// Remaining martial switch cooldown. It is set from MARTIAL_SWITCH_CD divided by 1000,
        /// drained by Update, and zero when idle.
        /// </summary>
        private float switchTime;

        /// <summary>
        /// Pooled slot records keyed by slot index. The records go back to SlotInfoData's pool
        /// whenever the map is rebuilt.
        /// </summary>
        private Dictionary<ushort, SlotInfoData> mSlotInfoDatas = new Dictionary<ushort, SlotInfoData>();
        private Dictionary<ushort, GroupInfoData> mGroupInfoDatas = new Dictionary<ushort, GroupInfoData>();

        ISkillSlotListener listener = null;
        public ShortCutManager()
        {
        }

        public void Clear()
        {

        }

        public override void Update(float elapsedTime)
        {
            // Counts down only while a cooldown is running. When it passes below zero it is pinned
            // at 0 and the listener is told the cooldown ended.
            if (switchTime > 0)
            {
                switchTime -= elapsedTime;
                if (switchTime < 0)
                {
                    switchTime = 0;
                    if (listener != null)
                    {
                        listener.OnMartialSwitchCDEnd();
                    }
                }
            }
        }

        public void SetSkillSlotListener(ISkillSlotListener _l)
        {
            listener = _l;
        }

        /// <summary>
        /// Pooled records are handed back before Clear; otherwise they would be left for the
        /// garbage collector instead of being reused.
        /// </summary>
        private void ClearSlotInfoDatas()
        {
            foreach (var item in mSlotInfoDatas)
            {
                SlotInfoData sid = item.Value;
                if(sid != null)
                    SlotInfoData.ToPool(sid);
            }
            mSlotInfoDatas.Clear();
        }

        private void ClearGroupInfoDatas()
        {
            foreach (var item in mGroupInfoDatas)
            {
                GroupInfoData gid = item.Value;
                if (gid != null)
                    GroupInfoData.ToPool(gid);
            }
            mGroupInfoDatas.Clear();
        }

        //初始化所有槽位信息 = 登录后收到该协议 & 槽位/组合排布改变时重新收到该协议 --- ShortcutDef/NotifyShortcutInit

        public void InitData(TELNERIO.Proto.SS2C_Shortcut.NotifyShortcutInit InitData)
        {
            // Both maps are emptied first because the message replaces the whole layout.
            // Dictionary.Add below throws ArgumentException on an index already present, which
            // includes a slot index repeated within the message.
            ClearSlotInfoDatas();
            ClearGroupInfoDatas();

            foreach (TELNERIO.Common.ShortcutDef.SlotInfo sinfo in InitData.slots)
            {
                if (sinfo == null) continue;

                SlotInfoData slotdata = SlotInfoData.FromPool();
                slotdata.Assign(sinfo);
                mSlotInfoDatas.Add(sinfo.slot_idx, slotdata);

                // Called with isInit true and old id 0. A sign slot holding the aid value still
                // fires OnMartialSwitch, but no cooldown starts at login.
                SetSkillSlotChgInfo(slotdata, 0, true);
            }
            // Called once, after every slot is in place, so it sees the complete new layout.
            WorldSingleton<SkillInstManager>.Instance().UpdateActiveAttack();

            foreach (TELNERIO.Common.ShortcutDef.GroupInfo ginfo in InitData.groups)
            {
                if (ginfo == null) continue;

                GroupInfoData groupdata = GroupInfoData.FromPool();
                groupdata.Assign(ginfo);
                mGroupInfoDatas.Add(ginfo.group_idx, groupdata);
            }
        }

        /// <summary>
        /// 更新槽位信息 = 新增 & 删除 & 更改
        /// </summary>
        /// <param name="slotinfo"></param>
        public void UpdateSlotInfo(TELNERIO.Common.ShortcutDef.SlotInfo slotinfo)
        {
            if (slotinfo == null) return;

            // The old id stays 0 for a slot not seen before. A sign slot first arriving with the
            // aid value therefore counts as a switch and starts the cooldown.
            ulong oldobjid = 0;

            SlotInfoData slotdata;
            mSlotInfoDatas.TryGetValue(slotinfo.slot_idx, out slotdata);
       
            if (slotdata == null)
            {
                slotdata = SlotInfoData.FromPool();
                slotdata.Assign(slotinfo);
                mSlotInfoDatas.Add(slotinfo.slot_idx, slotdata);
            }
            else
            {
                // Captured before Assign overwrites it, so the listener and the sign comparison
                // see the prior object. Assign leaves openSkill untouched, so an opened slot stays
                // open.
                oldobjid = slotdata.obj_id;
                slotdata.Assign(slotinfo);
            }

            SetSkillSlotChgInfo(slotdata, oldobjid);

        }

        /// <summary>
        /// Slots 0–10 are reported to the listener with the old object id cast to ushort. The sign
        /// slot fires OnMartialSwitch only when its aid state flips: old 0 to new 1 compares false
        /// with true and fires, while old 1 to new 1 does not.
        /// </summary>
        private void SetSkillSlotChgInfo(SlotInfoData slotdata, ulong oldobjid, bool isInit = false)
        {
            if (slotdata.slot_idx >= SKILL_NORMAL_1 &&
                slotdata.slot_idx <= SKILL_AID_ACTIVE_4)
            {
                if (listener != null)
                {
                    listener.OnSkillSlotUpdate(slotdata, (ushort)oldobjid);
                }
            }

            if (slotdata.slot_idx == SKILL_MARTIAL_SIGN &&
                IsAidSkillSign((ushort)oldobjid) != IsAidSkillSign((ushort)slotdata.obj_id))
            {
                // Outside init, the flip also starts the cooldown. For example, a
                // MARTIAL_SWITCH_CD of 3000 gives 3.0.
                if (!isInit)
                    switchTime = Data.GlobalValueData.MARTIAL_SWITCH_CD / 1000f;

                if (listener != null)
                {
                    listener.OnMartialSwitch();
                }

            }
        }

        public bool IsInMartialSwitchCD()
        {
            return switchTime > 0;
        }

        /// <summary>
        /// Truncates toward zero, so 0.4 remaining reads as 0 while IsInMartialSwitchCD still
        /// returns true.
        /// </summary>
        public int GetMartialSwitchCD()
        {
            return (int)switchTime;
        }

        /// <summary>
        /// Main mode is the default: a missing sign slot, or any obj_id other than SKILL_AID_SIGN,
        /// counts as main.
        /// </summary>
        public bool IsConfigMainSkill()
        {
            SlotInfoData slotdata = GetSlotInfoBySlotIndex(SKILL_MARTIAL_SIGN);
            return slotdata == null || !IsAidSkillSign((ushort)slotdata.obj_id);
        }

        public bool IsAidSkillSign(ushort skillid)
        {
            return skillid == SKILL_AID_SIGN;
        }

        public bool IsNormalSkill(ushort skillid)
        {
            return skillid >= SKILL_NORMAL_1 && skillid <= SKILL_NORMAL_3;
        }

        public bool IsMainSkill(ushort skillid)
        {
            return skillid >= SKILL_ACTIVE_1 && skillid <= SKILL_ACTIVE_4;
        }

        public bool IsAidSkill(ushort skillid)
        {
            return skillid >= SKILL_AID_ACTIVE_1 && skillid <= SKILL_AID_ACTIVE_4;
        }

        /// <summary>
        /// Returns 3 in main mode and 7 in aid mode; configurable index i maps to this value plus
        /// i.
        /// </summary>
        public ushort GetConfigSkillStartSlotIndex()
        {
            ushort slotindex;

            if (IsConfigMainSkill())
            {
                slotindex = SKILL_ACTIVE_1;
            }
            else
            {
                slotindex = SKILL_AID_ACTIVE_1;
            }

            return slotindex;
        }

        //没有记录slot的Open状态,则UI等级表没等级; 主助力技能槽是按slot index来的,与玩家选择的主助力无关
        /// <summary>
        /// 可配置技能是否已经解锁
        /// </summary>
        /// <param name="index"></param> index可以从0开始
        /// <returns></returns>
        public bool IsUnLockConfigSkill(int index)
        {
            // Index 0–3 resolves against the active row; for example, index 2 in aid mode checks
            // slot 9. An openSkill flag on that slot unlocks it outright; otherwise the player's
            // level must reach CONFIG_SKILL_UNLOCK_LEVEL[index]. A level table too short for the
            // index logs an error and treats the slot as unlocked.
            if (index < 0 || index >= SKILL_ACTIVE_COUNT) return false;

            ushort skillgroupstartindex = GetConfigSkillStartSlotIndex();
            ushort slotindex = (ushort)(skillgroupstartindex + index);

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata != null && slotdata.openSkill) return true;

            if (Data.GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL.Length <= index)
            {
                Module.Log.Error("ShortCutManager.IsUnLockOfConfigSkill() no find unlock level" + index);
                return true;
            }

            ushort unlocklevel = Data.GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL[index];
            return unlocklevel <= AoI.MainPlayer.Instance().GetLevel();
        }

        public bool IsUnLockSkillSlot(ushort slotindex)
        {
            //非可配置技能槽
            if (slotindex < SKILL_ACTIVE_1 || slotindex > SKILL_AID_ACTIVE_4)
            {
                return true;
            }

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata != null && slotdata.openSkill) return true;

            // Both rows share one level table: slot 8 gives (8 - 3) % 4 = 1, the same entry as
            // slot 4.
            int index = (slotindex - SKILL_ACTIVE_1) % SKILL_ACTIVE_COUNT;

            if (Data.GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL.Length <= index)
            {
                Module.Log.Error("ShortCutManager.IsUnLockOfConfigSkill() no find unlock level" + index);
                return true;
            }

            ushort unlocklevel = Data.GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL[index];
            return unlocklevel <= AoI.MainPlayer.Instance().GetLevel();
        }

        public ushort GetConfigSkillID(int index, bool bcheckopen = true)
        {
            // Returns 0 for an index outside 0–3 or for an empty slot. The unlock test runs only
            // when bcheckopen is false; with the default true, a locked slot's stored id is still
            // returned.
            if (index < 0 || index >= SKILL_ACTIVE_COUNT)
                return 0;

            if (!bcheckopen && !IsUnLockConfigSkill(index)) return 0;

            ushort skillgroupstartindex = GetConfigSkillStartSlotIndex();
            ushort slotindex = (ushort)(skillgroupstartindex + index);

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata == null) return 0;

            return (ushort)slotdata.obj_id;
        }

        /// <summary>
        /// 根据武学的SkillDef获取index
        /// </summary>
        /// <param name="skillid"></param>
        /// <returns></returns>
        public int GetConfigSkillIndex(ushort skillid, bool bcheckopen = true)
        {
            // Returns the first index 0–3 whose id matches, or -1. Searching for 0 finds the first
            // empty or missing slot.
            for (ushort i = 0; i < SKILL_ACTIVE_COUNT; i++)
            {
                ushort sid = GetConfigSkillID(i, bcheckopen);
                if (sid == skillid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 根据武学的SkillDef获取SlotIndex
        /// </summary>
        /// <param name="skillid"></param>
        /// <returns></returns>
        public int GetConfigSkillSlotIndex(ushort skillid, bool bcheckopen = true)
        {
            // Converts the row index to a slot index; for example, index 1 in main mode gives slot
            // 4. A result of -1 passes through unchanged.
            int index = GetConfigSkillIndex(skillid, bcheckopen);
            if (index == -1) return index;

            ushort skillgroupstartindex = GetConfigSkillStartSlotIndex();
            return skillgroupstartindex + index;
        }

        /// <summary>
        /// return null = not open & no data
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ushort GetMainSkillID(int index, bool bcheckopen=true)
        {
            if (index < 0 || index >= SKILL_ACTIVE_COUNT)
                return 0;

            // Reads the fixed main row 3–6 whatever the current mode, unlike GetConfigSkillID. It
            // returns 0 for an out-of-range index, for a slot that fails the unlock test when that
            // test runs, or for a missing slot.
            ushort slotindex = (ushort)(SKILL_ACTIVE_1 + index);

            if (!bcheckopen && !IsUnLockSkillSlot(slotindex)) return 0;

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata == null) return 0;

            return (ushort)slotdata.obj_id;
        }

        /// <summary>
        /// 根据武学的SkillDef获取index
        /// </summary>
        /// <param name="skillid"></param>
        /// <returns></returns>
        public int GetMainSkillIndex(ushort skillid, bool bcheckopen = true)
        {
            for (ushort i = 0; i < SKILL_ACTIVE_COUNT; i++)
            {
                ushort sid = GetMainSkillID(i, bcheckopen);
                if (sid == skillid)
                {
                    return i;
                }
            }
            return -1;
        }

        public ushort GetAidSkillID(int index, bool bcheckopen=true)
        {
            if (index < 0 || index >= SKILL_ACTIVE_COUNT)
                return 0;

            // Reads the fixed aid row 7–10 regardless of mode, with the same 0 results and the
            // same bcheckopen rule as GetMainSkillID.
            ushort slotindex = (ushort)(SKILL_AID_ACTIVE_1 + index);

            if (!bcheckopen && !IsUnLockSkillSlot(slotindex)) return 0;

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata == null) return 0;

            return (ushort)slotdata.obj_id;
        }

        public int GetAidSkillIndex(ushort skillid, bool bcheckopen = true)
        {
            for (ushort i = 0; i < SKILL_ACTIVE_COUNT; i++)
            {
                ushort sid = GetAidSkillID(i, bcheckopen);
                if (sid == skillid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// return null = no data
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ushort GetNormalSkillID(int index)
        {
            if (index < 0 || index >= SKILL_NORMAL_COUNT)
                return 0;

            // Normal attacks sit in slots 0–2 and have no lock check.
            ushort slotindex = (ushort)(SKILL_NORMAL_1 + index);

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata == null) return 0;

            return (ushort)slotdata.obj_id;
        }

        /// <summary>
        /// 根据普通攻击的SkillDef获取index
        /// </summary>
        /// <param name="skillid"></param>
        /// <returns></returns>
        public int GetNormalSkillIndex(ushort skillid)
        {
            for (int i = 0; i < SKILL_NORMAL_COUNT; i++)
            {
                ushort sid = GetNormalSkillID(i);
                if (sid == skillid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取当前Index下一个普通攻击的SkillDef
        /// </summary>
        /// <param name="normalid"></param>
        /// <returns>return 0 means failed</returns>
        public ushort GetNextNormalSkillID(ushort normalid)
        {
            // Steps through the three normal attacks in a ring: a skill in slot 2 yields slot 0's
            // id. Returns 0 if normalid is not on the bar or if the next slot is empty.
            int nowindex = GetNormalSkillIndex(normalid);
            if (nowindex != -1)
            {
                nowindex++;
                if (nowindex >= SKILL_NORMAL_COUNT)
                {
                    nowindex = 0;
                }
                ushort skillid = GetNormalSkillID(nowindex);
                return skillid;
            }
            return 0;
        }

        /// <summary>
        /// //根据技能的SkillDef获取槽位SlotIndex;bcheckopen == false && No Open == !IsUnLockSkillSlot
        /// </summary>
        /// <param name="skillid"></param>
        /// <returns></returns>
        public int GetSkillSlotIndex(ushort skillid, bool bcheckopen = true)
        {
            // Scans slots 0–10 in order and returns the first one holding skillid; the sign slot
            // is never searched. With bcheckopen false, locked slots are skipped.
            for (ushort i = ShortCutManager.SKILL_NORMAL_1, j = ShortCutManager.SKILL_AID_ACTIVE_4; i <= j; i++)
            {
                if (!bcheckopen && !IsUnLockSkillSlot(i)) continue;

                SlotInfoData slotdata = GetSlotInfoBySlotIndex(i);
                if (slotdata != null && slotdata.obj_id == skillid)
                {
                    return i;
                }
            }
            return -1;
        }

        public int GetEmptySkillSlotIndex()
        {
            // For example, a first free index of 2 in aid mode gives slot 9.
            int index = GetEmptySkillIndex();
            if (index == -1) return index;

            ushort skillgroupstartindex = GetConfigSkillStartSlotIndex();
            return skillgroupstartindex + index;
        }

        public int GetEmptySkillIndex()
        {
            for (int i = 0; i < SKILL_ACTIVE_COUNT; i++)
            {
                // Locked indexes are skipped, so an empty but locked slot is never offered. The id
                // lookup uses the default bcheckopen.
                if (!IsUnLockConfigSkill(i)) continue;

                ushort skillid = GetConfigSkillID(i);
                if (skillid == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 关闭未解锁的槽位
        /// </summary>
        /// <param name="slotindex"></param>
        public void CloseSkillSlot(ushort slotindex)
        {
            // Only slots 0–10 are handled; the sign slot and other bars are ignored.
            if (slotindex < ShortCutManager.SKILL_NORMAL_1 ||
                slotindex > ShortCutManager.SKILL_AID_ACTIVE_4)
            {
                return;
            }

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata == null)
            {
                // A slot the server never sent gets a placeholder with slot_type 2, so it counts
                // as a skill slot in GetSlotInfoBySlotType.
                slotdata = SlotInfoData.FromPool();
                slotdata.slot_idx = slotindex;
                slotdata.slot_type = 2;
                mSlotInfoDatas.Add(slotindex, slotdata);
            }
            slotdata.openSkill = false;
            // Passes the current id as the old id, so the listener sees only the flag change and
            // no change of object. The sign check never fires here because the sign slot is
            // excluded above.
            SetSkillSlotChgInfo(slotdata, slotdata.obj_id);
        }

        /// <summary>
        /// 打开未解锁的槽位
        /// </summary>
        /// <param name="slotindex"></param>
        public void OpenSkillSlot(ushort slotindex)
        {
            if (slotindex < ShortCutManager.SKILL_NORMAL_1 ||
                slotindex > ShortCutManager.SKILL_AID_ACTIVE_4)
            {
                return;
            }

            SlotInfoData slotdata = GetSlotInfoBySlotIndex(slotindex);
            if (slotdata == null)
            {
                slotdata = SlotInfoData.FromPool();
                slotdata.slot_idx = slotindex;
                slotdata.slot_type = 2;
                mSlotInfoDatas.Add(slotindex, slotdata);
            }
            slotdata.openSkill = true;
            SetSkillSlotChgInfo(slotdata, slotdata.obj_id);
        }

        /// <summary>
        /// Returns null when the index has no record.
        /// </summary>
        public SlotInfoData GetSlotInfoBySlotIndex(ushort slotindex)
        {
            SlotInfoData slotdata;
            mSlotInfoDatas.TryGetValue(slotindex, out slotdata);
            return slotdata;
        }

        /// <summary>
        /// Builds a new list on each call: type 1 returns item-template slots, 2 skill slots, 3
        /// menu slots and 4 item slots. Type 0 and any other value yield an empty list. Results are
        /// ordered by ascending slot index.
        /// </summary>
        public List<SlotInfoData> GetSlotInfoBySlotType(int type)
        {
            List<SlotInfoData> lslotinfo = new List<SlotInfoData>();
            foreach (var item in mSlotInfoDatas)
            {
                SlotInfoData sid = item.Value;
                if (sid == null) continue;

                switch (type)
                {
                    case 0:
                        {
                            break;
                        }
                    case 1:
                        {
                            if (sid.IsItemTemplateSlot())
                            {
                                lslotinfo.Add(sid);
                            }
                            break;
                        }
                    case 2:
                        {
                            if (sid.IsSkillSlot())
                            {
                                lslotinfo.Add(sid);
                            }
                            break;
                        }
                    case 3:
                        {
                            if (sid.IsMenuSlot())
                            {
                                lslotinfo.Add(sid);
                            }
                            break;
                        }
                    case 4:
                        {
                            if (sid.IsItemSlot())
                            {
                                lslotinfo.Add(sid);
                            }
                            break;
                        }
                }
            }
            lslotinfo.Sort(SortSlotInfo);
            return lslotinfo;
        }

        private int SortSlotInfo(SlotInfoData a, SlotInfoData b)
        {
            // Negative when a has the lower slot index, which gives ascending order.
            return a.slot_idx - b.slot_idx;
        }
    }
}
