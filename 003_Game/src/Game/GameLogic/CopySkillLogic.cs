/*
 * Drives the skill-copy page: it lists every learned skill instance, shows the selected skill's
 * introduction, costs and requirements, and sends a copy request when the copy button is pressed.
 * The selection is held in curSkillTemplateID, set through SetCurSkillID, and each info refresh
 * re-reads the matching learned skill into curSkillInstEx, which the button handler then uses. A
 * page must be attached with SetCurPage first; every page update returns early while no page is
 * set. When money is short, an auto-buy is started instead of the request, and its listener calls
 * SpellLogic's OnTriggerCopySkill once the purchase finishes.
 */
using UnityEngine;
using Engine.Utility;
using Engine.Pool;
using EngineDebug = UnityEngine.Debug;
using Game.UI;
using Common;
using System.Collections.Generic;
using Data;
using World;
using World.Skill;
using Network;
using World.Net;
using Network.Packets;

namespace Game.GameLogic
{
    public class CopySkillLogic : SpellCore
    {
        /// <summary>
        /// Page being driven; while it is null every update method returns without doing anything.
        /// </summary>
        CopySkillPage curPage;
        /// <summary>
        /// Key passed to GetLearnSkillInstByID to find the selected learned skill;
        /// UpdateCopySkillPage sets it back to 0.
        /// </summary>
        ushort curSkillTemplateID = 0;
        /// <summary>
        /// Cached by UpdateSkillIntroduce and UpdateCopySkillInfo; OnTriggerCopySkillBtn reads this
        /// cached value rather than looking the skill up again, so it acts on whatever the last
        /// refresh found.
        /// </summary>
        World.SkillInstEx curSkillInstEx;

        /// <summary>
        /// One listener instance, reused for every auto-buy this logic starts.
        /// </summary>
        CopySkillAutoBuy autoBuy = new CopySkillAutoBuy();

        public CopySkillLogic()
        {

        }

        public void SetCurPage(CopySkillPage page)
        {
            curPage = page;
        }

        public void SetCurSkillID(ushort id)
        {
            curSkillTemplateID = id;
        }

        /// <summary>
        /// The introduction and info are built from the selection held before this call; only
        /// afterwards are the stored id and the page's selection reset to 0.
        /// </summary>
        public void UpdateCopySkillPage()
        {
            UpdateSkillInstList();
            UpdateSkillIntroduce();
            UpdateCopySkillInfo();
            SetCurSkillID(0);
            if (curPage != null)
                curPage.SetCurSkill(0);
        }

        public void UpdateSkillInstList()
        {
            if (curPage == null)
            {
                return;
            }

            // The list is cleared first so that rebuilding it from the learn data does not leave
            // duplicate items.
            curPage.RemoveAllSkillItem();

            SkillInstManager manager = WorldSingleton<SkillInstManager>.Instance();
            // One page item per learned entry, always appended because add is true.
            foreach (KeyValuePair<ushort, World.SkillInstEx> pair in manager.GetLearnData())
            {
                World.SkillInstEx instEx = pair.Value;
                UpdateOneCopyInst(instEx, true);
            }
        }

        /// <summary>
        /// Builds display data for one instance; add true appends it with AddSkillItem, false hands
        /// it to UpdateSkillInst instead.
        /// </summary>
        public void UpdateOneCopyInst(World.SkillInstEx instEx, bool add = true)
        {
            if (curPage == null)
            {
                return;
            }
            // The item data is taken from SimplePool before the template check, so it is fetched
            // even when the method then returns because no template is found.
            CopySkillItemData itemData = SimplePool<CopySkillItemData>.FromPool();
            SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(instEx.skillTemplate.SkillTemplateBase, true);
            if (skillTemplate == null)
            {
                return;
            }

            itemData.id = instEx.id;
            itemData.skillIcon = skillTemplate.Icon;
            itemData.skillName = skillTemplate.Name;
            if (add)
            {
                curPage.AddSkillItem(itemData);
            }
            else
            {
                curPage.UpdateSkillInst(itemData);
            }
        }

        public void UpdateSkillIntroduce()
        {
            if (curPage != null)
            {
                curSkillInstEx = GetCurSkillInstEx();
                if (curSkillInstEx == null)
                {
                    return;
                }
                //根据技能ID和级别匹配目标技能
                CopyTemplate copyTemplate = CopyTemplateData.Instance().GetCopyTemplate(curSkillInstEx.skillTemplate.SkillTemplateBase, true);
                if (copyTemplate == null)
                {
                    return;
                }
                string introduce = string.Empty;
                if (curSkillInstEx != null)
                {
                    // The introduction comes from the skill template at the copy template's
                    // CopyTargetLevel, not from the instance's own template.
                    SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(curSkillInstEx.skillTemplate.SkillTemplateBase, copyTemplate.CopyTargetLevel);
                    introduce = skillTemplate.Introduction;
                }
                curPage.SetIntroduce(introduce);
            }
        }
        
        public World.SkillInstEx GetCurSkillInstEx()
        {
            World.SkillInstEx instEx = WorldSingleton<SkillInstManager>.Instance().GetLearnSkillInstByID(curSkillTemplateID, false);
            return instEx;
        }

        public void UpdateCopySkillInfo()
        {
            if (curPage == null)
            {
                return;
            }

            curSkillInstEx = GetCurSkillInstEx();

            // Resets the page to the has-skill state before deciding which state applies.
            curPage.SetNoSkillCopyText(string.Empty);
            curPage.SetSkillInfo(true);

            // No learned skill matches the current id: the info block is hidden and the
            // NO_COPY_SKILL text is shown instead.
            if (curSkillInstEx == null)
            {
                curPage.SetSkillInfo(false);
                curPage.SetNoSkillCopyText(GlobalStringData.NO_COPY_SKILL);
                return;
            }

            curPage.SetNoSkillCopyText(string.Empty);

            CopyTemplate copyTemplate = CopyTemplateData.Instance().GetCopyTemplate(curSkillInstEx.skillTemplate.SkillTemplateBase, true);
            if (copyTemplate == null)
            {
                return;
            }

            // Money cost is shown as a plain number and coloured with CONSUME_LESS_COLOR only when
            // it exceeds the player's money; a cost of 500 with 300 on hand is coloured, while 500
            // with 500 is not.
            string str = string.Format("{0}", copyTemplate.CopyRequiredMoney);
            if (copyTemplate.CopyRequiredMoney > World.AoI.MainPlayer.Instance().GetMoney())
                str = GlobalStringData.FormatColorText(str, GlobalStringData.CONSUME_LESS_COLOR);
            curPage.SetConsumeMoney(str);
            str = string.Format("{0}", copyTemplate.CopyTargetLevel);            
            UIAtlas itemAtlas = UIAssets.GetItemAtlas();
            // Each consume slot is filled only when its item template is found, so slots 0 and 1
            // are set independently of each other.
            ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(copyTemplate.CopyConsumeItem1, true);
            int itemCount = 0;
            string itemQualitySprite = string.Empty;
            string itemQualityFx = string.Empty;
            if (itemTemplate != null)
            {
                itemCount = World.Item.BagManager.Instance().GetItemCountByTemplateID((ushort)copyTemplate.CopyConsumeItem1);
                // Shown as owned against required through TWO_VALUE_FORMAT; with 2 owned and 3
                // required the text is coloured.
                str = string.Format(GlobalStringData.TWO_VALUE_FORMAT, itemCount, copyTemplate.CopyConsumeCount1);
                if (copyTemplate.CopyConsumeCount1 > itemCount)
                    str = GlobalStringData.FormatColorText(str, GlobalStringData.CONSUME_LESS_COLOR);
                // The item quality is cast to int and used as an index into both the quality
                // sprite table and the quality effect table.
                itemQualitySprite = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality];
                itemQualityFx = GlobalStringData.ITEM_QUALITY_FX[(int)itemTemplate.Quality];
                curPage.SetConsumeItemInfo(0, itemAtlas, itemTemplate.Icon, str, itemQualitySprite, itemQualityFx, (ushort)copyTemplate.CopyConsumeItem1, itemTemplate.GetLevelSpriteIndex());
            }
            ItemTemplate itemTemplate2 = ItemTemplateData.Instance().GetItemTemplate(copyTemplate.CopyConsumeItem2, false);
            if (itemTemplate2 != null)
            {
                itemCount = World.Item.BagManager.Instance().GetItemCountByTemplateID((ushort)copyTemplate.CopyConsumeItem2);
                str = string.Format(GlobalStringData.TWO_VALUE_FORMAT, itemCount, copyTemplate.CopyConsumeCount2);
                if (copyTemplate.CopyConsumeCount2 > itemCount)
                    str = GlobalStringData.FormatColorText(str, GlobalStringData.CONSUME_LESS_COLOR);
                itemQualitySprite = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate2.Quality];
                itemQualityFx = GlobalStringData.ITEM_QUALITY_FX[(int)itemTemplate2.Quality];
                curPage.SetConsumeItemInfo(1, itemAtlas, itemTemplate2.Icon, str, itemQualitySprite, itemQualityFx, (ushort)copyTemplate.CopyConsumeItem2, itemTemplate2.GetLevelSpriteIndex());
            }

            curPage.SetSkillLevel(string.Format(GlobalStringData.FEW_LEVEL, copyTemplate.CopyTargetLevel));
            // CD is divided by 1000 before it is formatted with FEW_SECOND, so a CD of 3000 is
            // shown as 3.
            curPage.SetSkillCD(string.Format(GlobalStringData.FEW_SECOND, curSkillInstEx.skillTemplate.CD / 1000));
            // SkillType is used as a 1-based value: type 1 reads entry 0 of SKILL_TYPE.
            curPage.SetSkillType(GlobalStringData.SKILL_TYPE[curSkillInstEx.skillTemplate.SkillType - 1]);
            // The level requirement is coloured when the main player's level is below
            // SKILL_MIN_COPY_LEVEL.
            str = TextParser.GetLevelText(GlobalValueData.SKILL_MIN_COPY_LEVEL);
            if (World.AoI.MainPlayer.Instance().GetLevel() < GlobalValueData.SKILL_MIN_COPY_LEVEL)
                str = GlobalStringData.FormatColorText(str, GlobalStringData.CONSUME_LESS_COLOR);
            curPage.SetPreRoleLevel(string.Format("{0}", str));

            //谁学会的该技能
            CreateSkillInst csInst = WorldSingleton<CreateSkillManager>.Instance().GetCreateSkillInst(curSkillInstEx.skillTemplate.SkillTemplateBase);
            // A single space is shown when there is no create-skill record or no first creator.
            str = " ";            
            if (csInst != null)
            {
                SkillCreator sc = csInst.GetFirstCreator();
                if (sc != null)
                    str = sc.roleName;
            }

            curPage.SetCreatorName(str);
        }

        /// <summary>
        /// Acts on the skill cached by the last info refresh, not on the current id.
        /// </summary>
        public void OnTriggerCopySkillBtn()
        {
            if (curSkillInstEx == null)
            {
                return;
            }

            CopyTemplate copyTemplate = CopyTemplateData.Instance().GetCopyTemplate(curSkillInstEx.skillTemplate.SkillTemplateBase, true);
            if (copyTemplate == null)
            {
                return;
            }

            // Client-side checks run only when the pre-check is on, in this order: level, first
            // item, second item, a free bag slot, money; the first failure shows a system message
            // and returns.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (World.AoI.MainPlayer.Instance().GetLevel() < GlobalValueData.SKILL_MIN_COPY_LEVEL)
                {
                    SystemInfoArgs infoArgs = new SystemInfoArgs(1);
                    infoArgs.SetValue(0, GlobalValueData.SKILL_MIN_COPY_LEVEL);
                    // Message 43 is shown with the minimum copy level as its single argument.
                    SystemInfoManager.Instance().ShowSystemInfo(43, infoArgs);
                    return;
                }

                if (curSkillInstEx == null)
                {
                    return;
                }
                int count = World.Item.BagManager.Instance().GetItemCountByTemplateID((ushort)copyTemplate.CopyConsumeItem1);
                if (count < copyTemplate.CopyConsumeCount1)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1009);
                    return;
                }
                count = World.Item.BagManager.Instance().GetItemCountByTemplateID((ushort)copyTemplate.CopyConsumeItem2);
                if (count < copyTemplate.CopyConsumeCount2)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1009);
                    return;
                }
                // At least one empty bag slot is required before the request can go out.
                if (World.Item.BagManager.Instance().GetEmptySlotCount() <= 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7003);
                    return;
                }
                if (copyTemplate.CopyRequiredMoney > World.AoI.MainPlayer.Instance().GetMoney())
                {
                    // The auto-buy asks only for the shortfall: a cost of 500 with 300 on hand
                    // requests 200, with autoBuy as the listener.
                    int needMoney = copyTemplate.CopyRequiredMoney - World.AoI.MainPlayer.Instance().GetMoney();
                    AutoBuyLogic.Instance().AutoBuyMoney(needMoney, autoBuy);
                    return;
                }
            }

            // Reached when the client pre-check is off or every check above passed. The
            // money-shortfall branch starts an auto-buy and returns, so the request is not
            // sent on that path.
            SpellLogic.Instance().RequestCopySkill(copyTemplate);
        }

        /// <summary>
        /// Receives the end of an auto-buy started by this logic and passes control back to
        /// SpellLogic's OnTriggerCopySkill.
        /// </summary>
        class CopySkillAutoBuy : IAutoBuyListener
        {
            public void OnBuyFinish()
            {
                SpellLogic.Instance().OnTriggerCopySkill();
            }
        }
    }
}
