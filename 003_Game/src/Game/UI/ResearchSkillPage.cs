/*
 * Drives the research screen for a self-created skill. Awake finds the labels, the icon, the
 * slider, the buttons and the reward slot by fixed child paths, and wires their click handlers. It
 * also stops the success particle systems so they wait for ShowSuccessFX. Game logic fills the
 * screen through the public setters, and each setter does nothing when its widget was not found.
 * Buying an extra research count checks the paid-count limit, then hands _BuyResearchCount as the
 * callback to a consume notice. Leaving the page shows a confirmation whose callback sends the
 * abort request.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;
using World;
using World.AoI;
using LimitPropertyType = TELNERIO.Common.RoleDef.LimitPropertyType;
using PublicActionType = TELNERIO.Common.PublicActionDef.PublicActionType;

namespace Game.UI
{
    public class ResearchSkillPage : UIPage
    {
        private UILabel _skillName;
        private UILabel _skillInfo;
        private UILabel _fisrtCreateName;
        private UILabel _consumeEF;
        private UILabel _consumeMoney;
        private UILabel _curEFValue;
        private UISprite _skillIcon;
        private UIButton _resultBtn;
        private UIButton _returnBtn;
        private UIItemSlot _rewardItemSlot;
        private UILabel _researchCount;
        private UIButton _addSPButton;
        private UISlider _sliderComponent;
        private UIButton _buyResearchCountBtn;
        private UILabel _ruleInfoLabel;

        /// <summary>
        /// Stays null when there is no SuccessFX child, and ShowSuccessFX checks for that before
        /// playing.
        /// </summary>
        private ParticleSystem[] FXPoolObj = null;

        protected override void Awake()
        {
            base.Awake();
            _curEFValue = GetChild<UILabel>("EXPBarValue");
            _skillName = GetChild<UILabel>("SkillInfoBg/SkillName");
            _skillInfo = GetChild<UILabel>("SkillInfoBg/SkillInfo");
            _fisrtCreateName = GetChild<UILabel>("SkillCreatorName");
            _researchCount = GetChild<UILabel>("ResearchCount");
            _sliderComponent = GetChild<UISlider>("ResearchSlider");
            _consumeEF = GetChild<UILabel>("ResearchConsumeEF");
            _consumeMoney = GetChild<UILabel>("ResearchConsumeMoney/Label");
            _skillIcon = GetChild<UISprite>("SkillIcon");
            _buyResearchCountBtn = GetChild<UIButton>("AddResearchCount");
            _addSPButton = GetChild<UIButton>("AddButton");
            _ruleInfoLabel = GetChild<UILabel>("RuleInfo");

            GameObject fxObj = GetChildObject("SuccessFX", false);
            if (fxObj != null)
            {
                FXPoolObj = fxObj.GetComponentsInChildren<ParticleSystem>();
                // Stopped right after lookup so the effect stays idle until ShowSuccessFX plays
                // it.
                foreach (var item in FXPoolObj)
                {
                    item.Stop();
                }
            }

            if (_addSPButton != null)
            {
                EventDelegate.Add(_addSPButton.onClick, _OnAddSPButtonClicked);
            }

            if (_buyResearchCountBtn != null)
            {
                EventDelegate.Add(_buyResearchCountBtn.onClick, _OnBuyResearchCountClicked);
            }

            // The slot's user data is the item template id stored by SetRewardItemInfo, which
            // _OnClickSlot reads back.
            _rewardItemSlot = AddComponentToChild<UIItemSlot>("RewardItem");
            if (_rewardItemSlot != null)
            {
                EventDelegate.Add(_rewardItemSlot.onClick, _OnClickSlot);
            }

            _resultBtn = GetChild<UIButton>("ResearchButton");
            if (_resultBtn != null)
            {
                EventDelegate.Add(_resultBtn.onClick, _OnResultClicked);
            }

            _returnBtn = GetChild<UIButton>("ReturnThinkingPageButton");
            if (_returnBtn != null)
            {
                EventDelegate.Add(_returnBtn.onClick, _OnReturnThinkingPage);
            }
        }
        
        private void _OnClickSlot()
        {
            object data = _rewardItemSlot.GetUserData();
            // Nothing happens until SetRewardItemInfo has given the slot an item.
            if (data == null)
                return;

            // Unboxing only works because SetRewardItemInfo stores a ushort; any other boxed type
            // would throw InvalidCastException here.
            ushort itemTemplateID = (ushort)data;

            ItemDetailLogic.Instance().ShowItemDetail(itemTemplateID, 0u);
        }

        public void ShowSuccessFX()
        {
            if (FXPoolObj != null)
            {
                foreach (var item in FXPoolObj)
                {
                    item.Play();
                }
            }
        }

        public void SetRuleInfo(string valueInfo)
        {
            if (_ruleInfoLabel != null)
                _ruleInfoLabel.text = valueInfo;
        }

        private void _OnAddSPButtonClicked()
        {
            SpellLogic.Instance().AddPublicSpellExp();
        }

        private void _OnBuyResearchCountClicked()
        {
            // When the client pre-check is off, clicking this button does nothing at all.
            if (DebugLogic.Instance().GetClientPreCheck() == false)
                return;

            // Stops with system info 21 once the paid research count has reached its upper limit.
            if (!CheckPlusResearchCountConsume())
            {
                SystemInfoManager.Instance().ShowSystemInfo(21);
                return;
            }

            // The price depends on which purchase this would be: with 2 counts already bought, the
            // price is looked up for purchase number 3.
            int alreadyPlusCount = RoleLimitManager.Instance().GetRoleLimitData((int)LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_PAYED_COUNT);
            int nextPlusCount = alreadyPlusCount + 1;
            int plusMoneyCount = CommercialLogic.Instance().GetActionConsumeValue((ushort)PublicActionType.BUY_SELF_CREATE_SKILL_COUNT, nextPlusCount);

            // The argument has two slots: slot 0 holds the number of counts bought (1) and slot 1
            // holds the price.
            SystemInfoArgs args = new SystemInfoArgs(2);
            args.SetValue(1, plusMoneyCount);
            args.SetValue(0, 1);

            // True only when the price is strictly below the player's total money, so a price
            // equal to the total gives false.
            var huobi = plusMoneyCount < MainPlayer.Instance().GetTotalMoney();

            ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_BUY_RESEARCH, huobi, SystemInfoID.BUY_RESEARCH, args, _BuyResearchCount);
        }

        private bool CheckPlusResearchCountConsume()
        {
            int alreadyPlusCount = RoleLimitManager.Instance().GetRoleLimitData((int)LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_PAYED_COUNT);
            // Compares the configured upper limit with the counts already bought: with a limit of
            // 3, 2 bought gives true and 3 bought gives false. A missing limit property counts as
            // 0.
            return (Data.RoleLimitData.Instance().GetRoleLimitProperty((int)LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_PAYED_COUNT)?.GetUpperLimitValue() ?? 0) > alreadyPlusCount;
        }

        private void _BuyResearchCount()
        {
            //log action
            // 和SkillLogic 中的发送购买次数请求 中的log-action 一样，以防Logic中代码变动，在这里特意复制一份 
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // Read again here, at callback time, so the price check and the log use the count
                // current when the notice is answered.
                int alreadyPlusCount = RoleLimitManager.Instance().GetRoleLimitData((int)LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_PAYED_COUNT);
                int nextPlusCount = alreadyPlusCount + 1;

                //check 金币够不够
                if (CommercialLogic.Instance().CheckActionConsume((int)PublicActionType.BUY_SELF_CREATE_SKILL_COUNT, nextPlusCount) == false)
                {
                    // Returning here skips both the log and the purchase request.
                    return;
                }
                CommercialLogic.Instance().LogActionEvent(Game.External.SMoneyActionID.ADD_RESEARCH_SKILL, (int)PublicActionType.BUY_SELF_CREATE_SKILL_COUNT, nextPlusCount);
            }

            // Sits outside the pre-check block, so with the pre-check off the request goes out
            // without the money check or the log.
            SpellLogic.Instance().RequestBuyResearchSelfCreateSkillCount();
        }

        private void _OnResultClicked()
        {
            SpellLogic.Instance().OnTriggerResearchSkillBtn();
        }

        private void _OnReturnThinkingPage()
        {
            // The abort request is sent only from the callback passed here, never directly by the
            // button.
            SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.GIVE_UP_THINKING, _AbortReseachSkill);
        }

        private void _AbortReseachSkill()
        {
            SpellLogic.Instance().RequestSelfCreateSkillResearchOperate(false);
        }
                        
        /// <summary>
        /// Like every setter on this page, it silently ignores a widget that Awake did not find.
        /// </summary>
        public void SetSkillName(string name)
        {
            if (_skillName != null)
            {
                _skillName.text = name;
            }
        }

        public void SetSkillInfo(string info)
        {
            if (_skillInfo != null)
            {
                _skillInfo.text = info;
            }
        }

        public void SetFirstCreate(string createName)
        {
            if (_fisrtCreateName != null)
            {
                _fisrtCreateName.text = createName;
            }
        }

        public void SetComsueOfEF(string efValue)
        {
            if (_consumeEF != null)
            {
                _consumeEF.text = efValue;
            }
        }

        public void SetComsueMoney(string money)
        {
            if (_consumeMoney != null)
            {
                _consumeMoney.text = money;
            }
        }

        public void SetRewardItemInfo(UIAtlas atlas, string iconName, string count, string equipQuality, string qualityFX, ushort itemTemplateID)
        {
            if (_rewardItemSlot == null)
                return;

            _rewardItemSlot.SetAtlas(atlas);
            _rewardItemSlot.SetIcon(iconName);
            _rewardItemSlot.SetQuality(equipQuality);
            _rewardItemSlot.SetCount(count);
            _rewardItemSlot.SetQualityFX(qualityFX);
            // Stored as a ushort, which matches the unboxing cast in _OnClickSlot.
            _rewardItemSlot.SetUserData(itemTemplateID);
        }

        public void SetRewardItemVisible(bool visible)
        {
            if (_rewardItemSlot != null)
            {
                _rewardItemSlot.isVisible = visible;
            }
        }

        public void SetFirstCreaterVisible(bool visible)
        {
            if (_fisrtCreateName != null)
            {
                _fisrtCreateName.isVisible = visible;
            }
        }

        public void SetSkillIcon(string iconName)
        {
            if (_skillIcon != null)
            {
                _skillIcon.spriteName = iconName;
            }
        }

        public void SetResearchCount(string count)
        {
            if (_researchCount != null)
            {
                _researchCount.text = count;
            }
        }

        public void SetResearchSlider(float fValue)
        {
            if (_sliderComponent != null)
            {
                _sliderComponent.value = fValue;
            }
        }

        /// <summary>
        /// Writes the text of the EXPBarValue label; the slider's position is set separately
        /// through SetResearchSlider.
        /// </summary>
        public void SetResearchSliderValue(string value)
        {
            if (_curEFValue != null)
                _curEFValue.text = value;
        }
    }
}
