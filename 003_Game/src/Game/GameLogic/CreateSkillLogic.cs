#if UNITY_EDITOR || DEVELOPMENT_BUILD
#define IS_DEBUG
#endif

using UnityEngine;
using System.Collections.Generic;
using Engine.Utility;
using Engine.Pool;
using Engine;
using Data;
using World;
using Game.UI;
using Robot;
using AoI = World.AoI;

namespace Game.GameLogic
{
    public class CreateSkillLogic : SpellCore
    {
        private class AutoBuyThinking : IAutoBuyListener
        {
            private CreateSkillLogic create_skill_logic_;

            public AutoBuyThinking(CreateSkillLogic createSkillLogic)
            {
                create_skill_logic_ = createSkillLogic;
            }
            public void OnBuyFinish()
            {
                if (create_skill_logic_ != null)
                {
                    create_skill_logic_.OnTriggerThinkingBtn();
                }
            }
        }

        private class AutoBuyLearnSkill : IAutoBuyListener
        {
            private CreateSkillLogic create_skill_logic_;
            public AutoBuyLearnSkill(CreateSkillLogic manual)
            {
                create_skill_logic_ = manual;
            }

            public void OnBuyFinish()
            {
                if (create_skill_logic_ != null)
                {
                    create_skill_logic_.OnTriggerRequestLearnBtn();
                }
            }
        }

        public const ushort MAX_RESEARCH_VALUE = 100;
        public ThinkingSkillPage _thinkingSkillPage;
        public ResearchSkillPage _researchSkillPage;

        private AutoBuyLearnSkill auto_buy_learn_skill_;
        private AutoBuyThinking auto_buy_thinking_;
        private UIAtlas gift_atlas_;

        public CreateSkillLogic()
        {
            auto_buy_learn_skill_ = new AutoBuyLearnSkill(this);
            auto_buy_thinking_ = new AutoBuyThinking(this);
        }

        public void PlayThinkingSkillFX()
        {
            if (_thinkingSkillPage != null)
            {
                _thinkingSkillPage.ShowSuccessFX();
            }
        }

        public void PlayResearchSkillFX()
        {
            if (_researchSkillPage != null)
            {
                _researchSkillPage.ShowSuccessFX();
            }
        }

        public void SetCurPage(ThinkingSkillPage thinkingSkillpage, ResearchSkillPage researchSkillPage)
        {
             _thinkingSkillPage = thinkingSkillpage;
             _researchSkillPage = researchSkillPage;
        }

        public void SetThinkingPageAction(bool isActive)
        {
             if (_thinkingSkillPage !=null)
             {
                 _thinkingSkillPage.isVisible = isActive;
             }
        }

        public void SetResearchSkillPage(bool isActive)
        {
            if (_researchSkillPage != null)
            {
                _researchSkillPage.isVisible = isActive;
            }
        }

        public void SetOpenResearchSkillBtnVisible(bool visible)
        {
            if (_thinkingSkillPage != null)
            {
                _thinkingSkillPage.SetOpenResearchSkillBtn(visible);
            }
        }

        public void UpdateThinkingSkillPage()
        {
            SetThinkingPageAction(true);
            SetResearchSkillPage(false);

            if (_thinkingSkillPage == null)
            {
                return;
            }

            _thinkingSkillPage.SetRuleInfo(GlobalStringData.SKILL_THINKING_INTRODUCE);

            UpdateThinkingConsume();

            ushort skillID = SpellLogic.Instance().GetCurCreateSkillID();
            if (skillID == 0)
            {
               ClearCreateSkillInfo();
               return;
            }
            _thinkingSkillPage.SetSkillTextVisible(true);


            SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(skillID, true);
            if (template == null)
            {
                return;
            }
            _thinkingSkillPage.SetSkillInfo(template.Introduction);
            _thinkingSkillPage.SetSkillName(template.Name);
            _thinkingSkillPage.SetSkillIcon(template.Icon);

            bool speller = SystemParamLogic.Instance().IsShowSpellCreater();
            bool spellReward = SystemParamLogic.Instance().IsShowSpellReward();

            CreateSkillInst spellInst = WorldSingleton<CreateSkillManager>.Instance().GetCreateSkillInst(template.SkillTemplateBase);
            if (spellInst != null)
            {
                World.SkillCreator skillCreator = spellInst.GetFirstCreator();
                if (skillCreator != null)
                {
                    _thinkingSkillPage.SetFirstCreateVisible(true && speller);
                    _thinkingSkillPage.SetRewardItemisVisible(false);
                    _thinkingSkillPage.SetFirstCreate(skillCreator.roleName);
                    return;
                }
            }
            _thinkingSkillPage.SetRewardItemisVisible(true && speller);

            _thinkingSkillPage.SetFirstCreateVisible(false);

            Data.WorldTechTemplate worldTechTemplate = WorldTechData.Instance().GetWorldTechTemplate(template.SkillTemplateBase);
            if (worldTechTemplate == null)
            {
                return;
            }


            UIAtlas actionAtlas = UIAssets.GetItemAtlas();
            string icon = string.Empty;
            string actionQuality = string.Empty; //品质背景框
            string effect = string.Empty;
            string count = string.Empty;
            uint itemID = 0;

            GetItemGiftData((ushort)worldTechTemplate.RewardSMoney, ref icon, ref actionQuality, ref effect, ref count, ref itemID);

            _thinkingSkillPage.SetRewardItemInfo(gift_atlas_ != null ? gift_atlas_ : actionAtlas, icon, count,actionQuality, effect, (ushort)itemID);
        }


        //获取仙法洞天奖励
        public void GetItemGiftData(ushort rewardID,ref string iconName,ref string spriteName,ref string effect,ref string count,ref uint itemID)
        {
           gift_atlas_ = null;
           ItemGiftTemplate itemGift = ItemGiftTemplateData.Instance().GetItemGiftTemplate(rewardID, AoI.MainPlayer.Instance().GetJob());
           if (itemGift == null)
           {
               return;
           }

           List<ItemGiftDetail> giftDetail = itemGift.GetGiftDetail();

           GiftBaseItemData tempData = SimplePool<GiftBaseItemData>.FromPool();
           UIAtlas actionAtlas = null;
           foreach (ItemGiftDetail item in giftDetail)
           {
               if (item.giftValue == 0 || item.giftType == 0)
               {
                   continue;
               }

               iconName = spriteName = effect = count = string.Empty;
               count = string.Format("{0}", item.giftValue);
               switch (item.giftType)
               {
                   case TELNERIO.Common.ItemGiftDef.GiftType.PUBLIC_SPELL_EXP:
                       break;

                   default:
                       {
                           uint itemIDTemp = World.Item.RewardItemHelper.GetGiftItemID(item.giftType);
                           ItemTemplate cpyTemplate = ItemTemplateData.Instance().GetItemTemplate(itemIDTemp);
                           if (cpyTemplate == null)
                           {
                               continue;
                           }
                           iconName = cpyTemplate.Icon;
                           spriteName = GlobalStringData.ITEM_QUALITY_SPRITE[cpyTemplate.Quality];
                           itemID = itemIDTemp;
                       }
                       break;

                   case TELNERIO.Common.ItemGiftDef.GiftType.ITEM :  // 道具
                   case TELNERIO.Common.ItemGiftDef.GiftType.LOOT :  //  装备
                       {
                           ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(item.giftID, true);
                           if (itemTemplate == null)
                           {
                               continue;
                           }
                           iconName = itemTemplate.Icon;
                           spriteName = GlobalStringData.ITEM_QUALITY_SPRITE[itemTemplate.Quality];
                           effect = GlobalStringData.ITEM_QUALITY_FX[itemTemplate.Quality];
                           itemID = item.giftID;
                           actionAtlas = UIAssets.GetItemAtlas(itemTemplate);
                           gift_atlas_ = actionAtlas;
                       }
                       break;
               }
               return;
           }
        }

        public void ClearCreateSkillInfo()
        {
            if (_thinkingSkillPage != null)
            {
                _thinkingSkillPage.SetSkillIcon(string.Empty);
                _thinkingSkillPage.ClearCreateSkillInfo();
            }
        }

        //显示消耗
        public void UpdateResearchConsume()
        {
            if (_researchSkillPage == null)
            {
                return;
            }

            ConsumeTemplate template = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplate.BaseType.RESEARCH_CONSUME, AoI.MainPlayer.Instance().GetLevel());
            if (template == null)
            {
                return;
            }

            string consume = string.Format(GlobalStringData.TWO_VALUE_FORMAT, WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp(), template.GetConsumeCount((int)ConsumeTemplate.StuffType.EF));
            if (template.GetConsumeCount((int)ConsumeTemplate.StuffType.EF) > WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp())
            {
                consume = GlobalStringData.FormatColorText(consume, GlobalStringData.CONSUME_LESS_COLOR);
            }
            _researchSkillPage.SetComsueOfEF(consume);


            consume = string.Format("{0}", template.GetConsumeCount((int)ConsumeTemplate.StuffType.MONEY));
            if (AoI.MainPlayer.Instance().GetMoney() < template.GetConsumeCount((int)ConsumeTemplate.StuffType.MONEY))
            {
                consume = GlobalStringData.FormatColorText(consume, GlobalStringData.CONSUME_LESS_COLOR);
            }
            _researchSkillPage.SetComsueMoney(consume);

        }

        public void UpdateResearchSkillPage()
        {
            SetThinkingPageAction(false);
            SetResearchSkillPage(true);

            UpdateResearchConsume();

            UpdateResearchCount();

            UpdateResearchCountBar();

            if (_researchSkillPage == null)
            {
                return;
            }

            _researchSkillPage.SetRuleInfo(GlobalStringData.SKILL_RESEARCH_INTRODUCE);

            ushort skillID = SpellLogic.Instance().GetCurCreateSkillID();
            if (skillID == 0)
            {
                ClearCreateSkillInfo();
                return;
            }

            SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(skillID, true);
            if (template == null)
            {
                return;
            }
            _researchSkillPage.SetSkillInfo(template.Introduction);
            _researchSkillPage.SetSkillName(template.Name);
            _researchSkillPage.SetSkillIcon(template.Icon);

            bool speller = SystemParamLogic.Instance().IsShowSpellCreater();
            bool spellReward = SystemParamLogic.Instance().IsShowSpellReward();

            CreateSkillInst spellInst = WorldSingleton<CreateSkillManager>.Instance().GetCreateSkillInst(skillID);
            if (spellInst != null)
            {
                World.SkillCreator skillCreator = spellInst.GetFirstCreator();
                if (skillCreator != null)
                {
                    _researchSkillPage.SetFirstCreate(skillCreator.roleName);
                    _researchSkillPage.SetRewardItemVisible(false);
                    _researchSkillPage.SetFirstCreaterVisible(speller && true);
                    return;
                }
            }
            _researchSkillPage.SetRewardItemVisible(spellReward && true);
            _researchSkillPage.SetFirstCreaterVisible(false);

            WorldTechTemplate worldTechTemplate = WorldTechData.Instance().GetWorldTechTemplate(template.SkillTemplateBase);
            if (worldTechTemplate == null)
            {
                return;
            }

            UIAtlas actionAtlas = UIAssets.GetItemAtlas();
            string icon = string.Empty;
            string actionQuality = string.Empty; //品质背景框
            string effect = string.Empty;
            string count = string.Empty;
            uint itemID = 0;

            GetItemGiftData((ushort)worldTechTemplate.RewardSMoney, ref icon, ref actionQuality, ref effect, ref count, ref itemID);

            _researchSkillPage.SetRewardItemInfo(gift_atlas_ != null ? gift_atlas_ : actionAtlas, icon, count, actionQuality, effect, (ushort)itemID);
        }
        #region 研究仙法

        public void UpdateThinkingConsume()
        {
            if (_thinkingSkillPage == null)
            {
                return;
            }

            ConsumeTemplate template = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplate.BaseType.THINKING_CONSUME, AoI.MainPlayer.Instance().GetLevel());
            if (template == null)
            {
                return;
            }

            string consume = string.Format(GlobalStringData.TWO_VALUE_FORMAT, WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp(), template.GetConsumeCount((int)ConsumeTemplate.StuffType.EF));
            if (template.GetConsumeCount((int)ConsumeTemplate.StuffType.EF) > WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp())
            {
                consume = GlobalStringData.FormatColorText(consume, GlobalStringData.CONSUME_LESS_COLOR);
            }
            _thinkingSkillPage.SetComsueOfEF(consume);

            int count = template.GetConsumeCount((int)ConsumeTemplate.StuffType.MONEY);

            consume = string.Format("{0}", count);
            if (AoI.MainPlayer.Instance().GetMoney() < template.GetConsumeCount((int)ConsumeTemplate.StuffType.MONEY))
            {
                consume = GlobalStringData.FormatColorText(consume, GlobalStringData.CONSUME_LESS_COLOR);
            }
            _thinkingSkillPage.SetComsueMoney(consume);
        }

        public void OnTriggerThinkingBtn()
        {
            SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.THINKING_SKILL_TIP, new Callback(OnThinkingBtnOKClick));
        }

        void OnThinkingBtnOKClick()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (AoI.MainPlayer.Instance().GetLevel() < GlobalValueData.SKILL_THINKING_MIN_LEVEL)
                {
                    World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                    args.SetValue(0, GlobalValueData.SKILL_THINKING_MIN_LEVEL);
                    SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.NEVER_THINKINN_SKILL, args);
                    return;
                }

                if (AoI.MainPlayer.Instance().GetCombatValue() < GlobalValueData.SKILL_MIN_COMBAT_VALUE)
                {
                    World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                    args.SetValue(0, GlobalValueData.SKILL_MIN_COMBAT_VALUE);
                    SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.THINKING_SKILL_NO_COMBAT_VALUE, args);
                    return;
                }

                ConsumeTemplate template = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplate.BaseType.THINKING_CONSUME, AoI.MainPlayer.Instance().GetLevel());
                if (template == null)
                {
                    return;
                }

                if (!AutoBuyLogic.Instance().CanConsume(template, auto_buy_thinking_))
                {
                    return;
                }
            }

            SpellLogic.Instance().RequestThinkingSkill();
        }

        #endregion

        #region 学习仙法
        public void UpdateResearchCountBar()
        {
            if (_researchSkillPage == null)
            {
                return;
            }

            int currValue = 0;
            string countbar = null;
            ushort researchSkillID = SpellLogic.Instance().GetCurCreateSkillID();
            SkillInstEx spellInst = WorldSingleton<SkillInstManager>.Instance().GetSkillInst(researchSkillID, false);

            if (spellInst == null)
            {
                researchSkillID = 0;
                _researchSkillPage.SetResearchSlider(currValue);
                countbar = string.Format(GlobalStringData.TWO_VALUE_FORMAT, currValue, MAX_RESEARCH_VALUE);
                _researchSkillPage.SetResearchSliderValue(countbar);

                return;
            }

            currValue = spellInst.understand_count;
            currValue = (currValue > MAX_RESEARCH_VALUE) ? MAX_RESEARCH_VALUE : currValue;
            float fillAmount = currValue / (float)MAX_RESEARCH_VALUE;

            _researchSkillPage.SetResearchSlider(fillAmount);
            countbar = string.Format(GlobalStringData.TWO_VALUE_FORMAT, currValue, MAX_RESEARCH_VALUE);
            _researchSkillPage.SetResearchSliderValue(countbar);
        }

        public void UpdateResearchCount()
        {
            if (_researchSkillPage == null)
            {
                return;
            }

            int investCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData((ushort)RoleDef.LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT);
            string count = string.Format("{0}", investCount);
            _researchSkillPage.SetResearchCount(count);
        }

        public void OnTriggerRequestLearnBtn()
        {
            if (_researchSkillPage == null)
            {
                return;
            }

            int investCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData((ushort)RoleDef.LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT);
            if (investCount <= 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.RESEARCH_NO_COUNT);
                return;
            }

            ushort studySkillID = SpellLogic.Instance().GetCurCreateSkillID();
            if (WorldSingleton<SkillInstManager>.Instance().HasLearnSkill(studySkillID))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.HAS_RESEARCH_SKILL);
                return;
            }

            ConsumeTemplate template = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplate.BaseType.RESEARCH_CONSUME, AoI.MainPlayer.Instance().GetLevel());
            if (template == null)
            {
                return;
            }

            if (!AutoBuyLogic.Instance().CanConsume(template, auto_buy_learn_skill_))
            {
                return;
            }

            SpellLogic.Instance().RequestResearchSelfCreateSkill();
        }

        #endregion

        public override bool IsShowRedPoint()
        {
            if (WorldSingleton<SkillInstManager>.Instance().IsCreateAllSkill())
            {
                return false;
            }

            if (AoI.MainPlayer.Instance().GetResearchSpellStatus())
            {
                int investCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData((ushort)RoleDef.LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT);
                if (investCount <= 0)
                {
                    return false;
                }

                ushort studySkillID = SpellLogic.Instance().GetCurCreateSkillID();
                if (WorldSingleton<SkillInstManager>.Instance().HasLearnSkill(studySkillID))
                {
                    return false;
                }

                ConsumeTemplate template = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplate.BaseType.RESEARCH_CONSUME, AoI.MainPlayer.Instance().GetLevel());
                if (template == null)
                {
                    return false;
                }

                if (template.CantConsume() != 0)
                {
                    return false;
                }

                return true;
            }
            else
            {
                if (AoI.MainPlayer.Instance().GetLevel() < GlobalValueData.SKILL_THINKING_MIN_LEVEL)
                {
                    return false;
                }

                if (AoI.MainPlayer.Instance().GetCombatValue() < GlobalValueData.SKILL_MIN_COMBAT_VALUE)
                {
                    return false;
                }

                ConsumeTemplate template = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplate.BaseType.THINKING_CONSUME, AoI.MainPlayer.Instance().GetLevel());
                if (template == null)
                {
                    return false;
                }

                if (template.CantConsume() != 0)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
