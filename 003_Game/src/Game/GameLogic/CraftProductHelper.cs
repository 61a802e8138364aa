/*
 * Checks whether the main player or a pet can afford, and has the level for, a craft step
 * described by an IProductTemplateListener. It also fills a craft UI with that step's materials,
 * money cost and success rate. Affordability is reported as a bit mask of CANT_ flags, built from
 * bag item counts and the player's money totals. The bool checks test level first, then materials,
 * then money, then the second currency, showing a system message for the first failure when
 * showTip is set. Other helpers open item-source info for a consumed item and list the missing
 * materials with their shortfall.
 */
using System;
using System.Collections.Generic;
using Data;
using World;
using Engine.Pool;
using UnityEngine;

namespace Game.GameLogic
{
    /// <summary>
    /// 额外成功概率计算参数
    /// </summary>
    public class CraftProductParam
    {
        //锤炼失败的次数
        public int FailedCount;
        //设置失败次数
        public void SetFailedCount(int fomlua,ulong rid)
        {
            // Reads the stored failure count for this formula and id. UpdateRemakeConsume adds
            // this count straight onto the success percentage as whole points.
            FailedCount = CraftProductInfoManager.Instance().GetFailedCount(fomlua,rid);
        }
    }
    public class CraftProductHelper
    {
        /// <summary>
        /// Bit flags for the cause mask, where 0 means nothing is missing. CANT_FATAL_ERROR sets
        /// all 16 low bits, so it tests positive for every cause at once.
        /// </summary>
        public const uint CANT_NO_ITEM = 0x0001;
        public const uint CANT_NO_MONEY = 0x0002;
        public const uint CANT_NO_SMONEY = 0x0004;
        public const uint CANT_LOW_LEVEL = 0x0008;
        public const uint CANT_LOW_PET_LEVEL = 0x0010;
        public const uint CANT_NO_SPELLEXP = 0x0020;
        public const uint CANT_LOW_ITEM_LEVEL = 0x0040;
        public const uint CANT_FATAL_ERROR = 0XFFFF;

        //---------------------------------------------------------
        // 检测锤炼消耗是否足够，返回不能锤炼的原因，返回值为0表示可以锤炼
        //---------------------------------------------------------
        private static uint _CantRemakeConsumeCause(IProductTemplateListener l)
        {
            // A null listener returns CANT_FATAL_ERROR, which _IsRemakeConsumeOK reports as
            // missing materials, since that is its first check.
            if (l == null)
                return CANT_FATAL_ERROR;

            uint flag = 0;

            // 检测材料
            List<Data.CraftProductConsume> itemList = l.GetConsume();
            int itemCount = 0;
            // Stops at the first material the bag is short of. The flag does not record which
            // material it was or how many are missing.
            for (int i = 0; i < itemList.Count; ++i)
            {
                itemCount = World.Item.BagManager.Instance().GetItemCountByTemplateID(itemList[i].ReqItemID);
                if (itemCount < itemList[i].ReqItemCount)
                {
                    BitHelper.SetBit(ref flag, CANT_NO_ITEM);
                    break;
                }
            }

            // 检测需求银子
            if (l.GetReqMoney() > (long)World.AoI.MainPlayer.Instance().GetTotalMoney())
            {
                BitHelper.SetBit(ref flag, CANT_NO_MONEY);
            }

            // 检测需求元宝
            if (l.GetReqSMoney() > (long)World.AoI.MainPlayer.Instance().GetTotalSMoney())
            {
                BitHelper.SetBit(ref flag, CANT_NO_SMONEY);
            }

            return flag;
        }

        //---------------------------------------------------------
        // 仅检测材料是否足够，能否进行锤炼
        //---------------------------------------------------------
        private static bool _IsRemakeConsumeOK(IProductTemplateListener l, bool showTip = true)
        {
            // Causes are tested in a fixed order, so only the first failing cause gets a message
            // and decides the result.
            uint cause = _CantRemakeConsumeCause(l);
            if (cause != 0)
            {
                if (BitHelper.CheckBit(cause, CANT_NO_ITEM) != 0)
                {
                    if (showTip)
                        SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NO_MATERIAL);
                    return false;
                }

                if (BitHelper.CheckBit(cause, CANT_NO_MONEY) != 0)
                {
                    if (showTip)
                        SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_ENOUGH_MONEY);
                    return false;
                }

                if (BitHelper.CheckBit(cause, CANT_NO_SMONEY) != 0)
                {
                    if (showTip)
                        SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_ENOUGH_SMONEY);
                    return false;
                }
            }

            return true;
        }

        public static uint CantRemakeConsumeCause(IProductTemplateListener l)
        {
            // Adds CANT_LOW_LEVEL when the required level exceeds the main player's role level.
            // For example, a requirement of 40 at level 35 returns the consume flags with 0x0008
            // added.
            uint flag = _CantRemakeConsumeCause(l);

            // 检测等级
            if (l.GetReqLevel() > World.AoI.MainPlayer.Instance().GetRoleData().level)
            {
                BitHelper.SetBit(ref flag, CANT_LOW_LEVEL);
            }

            return flag;
        }

        public static uint CantRemakeConsumeCause(IProductTemplateListener l, World.PetInst pet)
        {
            // Same as the player variant, except the required level is compared with the pet's
            // level and the cause set is CANT_LOW_PET_LEVEL.
            uint flag = _CantRemakeConsumeCause(l);

            // 检测等级
            if (l.GetReqLevel() > pet.Level)
            {
                BitHelper.SetBit(ref flag, CANT_LOW_PET_LEVEL);
            }
            return flag;
        }

        /// <summary>
        /// Level is checked before any consume test, so an underleveled player sees only the
        /// level-limit message, whatever else is missing.
        /// </summary>
        public static bool CheckRemakeConsume(IProductTemplateListener l, bool showTip = true)
        {
            // 检测等级
            if (l.GetReqLevel() > World.AoI.MainPlayer.Instance().GetRoleData().level)
            {
                if (showTip)
                    RoleDataLogic.ShowLevelLimit(l.GetReqLevel());
                return false;
            }
            if (!_IsRemakeConsumeOK(l, showTip))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pet variant. A pet below the required level gets the PET_REINCARNATE_LOW_LEVEL message
        /// before any material or money check runs.
        /// </summary>
        public static bool CheckRemakeConsume(IProductTemplateListener l, World.PetInst pet, bool showTip = true)
        {
            // 检测等级
            if (l.GetReqLevel() > pet.Level)
            {
                if (showTip)
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.PET_REINCARNATE_LOW_LEVEL);
                return false;
            }
            if (!_IsRemakeConsumeOK(l, showTip))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rewrites the craft panel. All eight material slots are blanked, then listed materials
        /// get their bag count over the required count, with the count in red when short. The money
        /// cost is shown in red when unaffordable, followed by the success rate. Returns false only
        /// for a null UI listener or template.
        /// </summary>
        public static bool UpdateRemakeConsume(ICraftProductUIListener l, IProductTemplateListener t, CraftProductParam param = null)
        {
            if (l == null || t == null)
                return false;

            // 消耗的材料
            for (int consumeIndex = 0; consumeIndex < 8; ++consumeIndex)
            {
                // Blanking every slot first means slots past the current list keep no icons left
                // over from an earlier template.
                l.SetConsumeItemInfo(consumeIndex, null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
            }
            List<CraftProductConsume> list = t.GetConsume();
            int itemCount = list.Count;
            string str = null;
            CraftProductConsume rec;
            int curItemCount;
            ItemTemplate itemTemplate;
            string strCount;
            UIAtlas atlas = null;
            for (int i = 0; i < itemCount; ++i)
            {
                rec = list[i];
                // A material with ID 0, or one without an item template, leaves its slot blank.
                // Slot indexes follow list positions, so such gaps stay where they are.
                if (rec.ReqItemID == 0)
                    continue;

                curItemCount = World.Item.BagManager.Instance().GetItemCountByTemplateID(rec.ReqItemID);
                strCount = string.Format("{0}", curItemCount);
                if (curItemCount < rec.ReqItemCount)
                {
                    strCount = Data.GlobalStringData.FormatColorText(strCount, Data.GlobalStringData.COLOR_RED);
                }

                str = string.Format(Data.GlobalStringData.TWO_VALUE_FORMAT, strCount, rec.ReqItemCount);
                itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(rec.ReqItemID);
                if (itemTemplate == null)
                    continue;
                atlas = UI.UIAssets.GetItemAtlas(itemTemplate);
                l.SetConsumeItemInfo(i, atlas, itemTemplate.Icon, str,
                    Data.GlobalStringData.ITEM_QUALITY_SPRITE[itemTemplate.Quality], Data.GlobalStringData.ITEM_QUALITY_FX[itemTemplate.Quality], 
                    itemTemplate.GetLevelSpriteIndex());
            }

            // 消耗的银子
            string curSMoney = string.Format("{0}", t.GetReqMoney());
            if (t.GetReqMoney() > (long)World.AoI.MainPlayer.Instance().GetTotalMoney())
            {
                curSMoney = Data.GlobalStringData.FormatColorText(curSMoney, Data.GlobalStringData.COLOR_RED);
            }
            l.SetConsumeMoney(curSMoney);

            // The success rate is the template rate plus one point per recorded failure, capped at
            // 100. For example, a rate of 70 with 5 failures shows 75%. The extra-rate note is
            // appended only when the rate is below 100 and the template's extra rate is positive.
            int successValue = t.GetSuccessRate();
            if (param != null)
            {
                successValue += param.FailedCount;
            }
            if (successValue > 100)
            {
                successValue = 100;
            }
            curSMoney = string.Format("{0}% ", successValue);
            if (successValue < 100 && t.GetExtraRate() > 0)
            {
                curSMoney += string.Format(Data.GlobalStringData.FAILED_EXTRA_RATE, t.GetExtraRate());
            }
            l.SetSuccessRate(curSMoney);
            return true;
        }

        public static void ShowConsumeItemDetail(IProductTemplateListener t, int index)
        {
            if (t == null)
                return;
            List<CraftProductConsume> list = t.GetConsume();
            // An index past the end of the list, or a material ID of 0, does nothing.
            if (list == null || index >= list.Count)
                return;

            if (list[index].ReqItemID == 0)
                return;

            ItemSourceLogic.Instance().ShowItemSource((ushort)list[index].ReqItemID);
        }

        public static void ShowConsumeItemDetail(ConsumeTemplate t, int index)
        {
            if (t == null)
                return;
            // An ID of 0 from the template means there is no item at that index, so no source is
            // shown.
            ushort itemID = t.GetConsumeItemByIndex(index);
            if (itemID == 0)
                return;

            ItemSourceLogic.Instance().ShowItemSource((ushort)itemID);
        }

        //----------------------------------------------
        // 获得缺少的材料以及缺少的数量，true表示材料足够，false表示材料不充足
        //----------------------------------------------
        public static bool GetInsufficientItem(IProductTemplateListener t, List<ItemCountInfo> out_list)
        {
            if (t == null)
                return false;

            if (out_list == null)
            {
                Module.Log.Error("CraftProductHelper.GetInsufficientItem null item");
                return false;
            }

            // 消耗的材料
            List<CraftProductConsume> list = t.GetConsume();
            int curItemCount;
            // For each material the bag is short of, one pooled ItemCountInfo is appended whose
            // count is required minus held. For example, needing 10 while holding 4 adds a count
            // of 6.
            for (int i = 0; i < list.Count; ++i)
            {
                curItemCount = World.Item.BagManager.Instance().GetItemCountByTemplateID(list[i].ReqItemID);
                if (curItemCount < list[i].ReqItemCount)
                {
                    ItemCountInfo info = SimplePool<ItemCountInfo>.FromPool();
                    info.itemID = (ushort)list[i].ReqItemID;
                    info.count = list[i].ReqItemCount - curItemCount;
                    out_list.Add(info);
                }
            }

            // The result tests the whole list's count, so entries already in out_list before the
            // call make it return false even when every material is sufficient.
            return out_list.Count == 0;
        }
    }
}
