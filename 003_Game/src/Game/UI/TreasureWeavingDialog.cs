/*
 * Builds the multi-page spell window and several of its pages. SpellDialog creates the page
 * components from named children, registers them with its PageDialog base, and forwards tab, close
 * and tooltip events to SpellLogic. SpellLogic then fills the pages through the Get accessors.
 * SpellPage shows spell pages in a list control whose rows are reset for reuse. Each SpellPageItem
 * row holds up to four SpellItem slots, filled from a pooled SpellPageItemData and its
 * SpellItemData entries and keyed by page number. ThinkingSkillPage shows a thinking skill's name,
 * costs, reward item and success particles, and forwards its button clicks to SpellLogic.
 */
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI
{
    public class SpellDialog : PageDialog
    {
        private UIButton m_DetailSpellExpButton;
        private UILabel m_SpellExpTitleLabel;
        private UILabel m_SpellExpLabel;
        private UIButton m_CloseButton;
        private UIButton m_SpellDetailButton;

        private SpellPage m_SpellPage;
        private SpellDetailPage m_SpellDetailPage;
        private SkillConfigPage m_SkillConfigPage;
        private JobSkillPage m_JobSkillPage;
        private ThinkingSkillPage m_ThinkingSkillPage;
        private ResearchSkillPage m_ResearchSkillPage;
        private CopySkillPage m_CopySkillPage;
        private SkillTreePage m_SkillTreePage;

        protected override void Awake()
        {
            // Called ahead of base.Awake; keep this order when editing.
            SetPageCount(6);
            base.Awake();

            m_SpellExpLabel = GetChild<UILabel>("SpellExp");
            m_SpellExpTitleLabel = GetChild<UILabel>("SpellExpTitle");
            m_DetailSpellExpButton = GetChild<UIButton>("DetailSpellExp");
            m_CloseButton = GetChild<UIButton>("CloseButton");
            m_SpellDetailButton = GetChild<UIButton>("SpellDetailButton");
            m_SpellPage = AddComponentToChild<SpellPage>("SpellPage");
            m_SpellDetailPage = AddComponentToChild<SpellDetailPage>("SpellDetailPage");
            m_SkillConfigPage = AddComponentToChild<SkillConfigPage>("SkillConfigPage");
            m_JobSkillPage = AddComponentToChild<JobSkillPage>("JobSpellPage", true);
            m_ResearchSkillPage = AddComponentToChild<ResearchSkillPage>("ResearchSkillPage", true);
            m_CopySkillPage = AddComponentToChild<CopySkillPage>("CopySpellPage", true);
            m_ThinkingSkillPage = AddComponentToChild<ThinkingSkillPage>("ThinkingSkillPage", true);
            m_SkillTreePage = AddComponentToChild<SkillTreePage>("SkillTreePage", true);

            AddPage(m_SpellPage);
            AddPage(m_SkillConfigPage);
            AddPage(m_JobSkillPage);
            AddPage(m_ResearchSkillPage);
            AddPage(m_CopySkillPage);
            AddPage(m_SkillTreePage);
            AddPage(m_SpellDetailPage);
            AddPage(m_ThinkingSkillPage);

            if (null != m_SpellDetailButton)
            {
                EventDelegate.Add(m_SpellDetailButton.onClick, OnTriggerDetailButton);
            }

            if (null != m_DetailSpellExpButton)
            {
                // Hooked through toolTipHandle rather than onClick, so this button shows the fixed
                // spell-exp tooltip entry instead of running a click action.
                m_DetailSpellExpButton.toolTipHandle += OnTriggerDetailSpellExpButtonToolTip;
            }
            if (null != m_CloseButton)
            {
                EventDelegate.Add(m_CloseButton.onClick, OnCloseSpellDialog);
            }
        }

        private void OnTriggerDetailSpellExpButtonToolTip()
        {
            ToolTipLogic.Instance().ShowToolTip(Data.GlobalValueData.SPELL_PUBLIC_SPELL_EXP_TIPSID);
        }

        private void OnTriggerDetailButton()
        {
            // The SpellDetailButton closes the detail page through SpellLogic.
            SpellLogic.Instance().CloseSpellDetailPage();
        }

        private void OnCloseSpellDialog()
        {
            SpellLogic.Instance().OnClickCloseButton();
        }

        protected override void OnClickPageButton(int index)
        {
            // Base page switching runs first, then SpellLogic receives the same index.
            base.OnClickPageButton(index);
            SpellLogic.Instance().OnClickTab(index);
        }

        public SpellPage GetSpellPage()
        {
            return m_SpellPage;
        }

        public SpellDetailPage GetSpellDetailPage()
        {
            return m_SpellDetailPage;
        }

        public JobSkillPage GetJobSkillPage()
        {
            return m_JobSkillPage;
        }

        public ThinkingSkillPage GetThinkingSkillPage()
        {
            return m_ThinkingSkillPage;
        }

        public ResearchSkillPage GetResearchSkillPage()
        {
            return m_ResearchSkillPage;
        }

        public CopySkillPage GetCopySkillPage()
        {
            return m_CopySkillPage;
        }

        /// <summary>
        /// Returns the page built from the SkillConfigPage child.
        /// </summary>
        public SkillConfigPage GetSkillPage()
        {
            return m_SkillConfigPage;
        }

        public SkillTreePage GetSkillTreePage()
        {
            return m_SkillTreePage;
        }

        /// <summary>
        /// Shows or hides the spell exp header's button, title and value together.
        /// </summary>
        public void SetSpellExpVisible(bool visible)
        {
            if(null != m_DetailSpellExpButton)
            {
                m_DetailSpellExpButton.isVisible = visible;
            }

            if (null != m_SpellExpTitleLabel)
            {
                m_SpellExpTitleLabel.isVisible = visible;
            }

            if (null != m_SpellExpLabel)
            {
                m_SpellExpLabel.isVisible = visible;
            }
        }

        public void SetSpellExp(string sExp)
        {
            if(null != m_SpellExpLabel)
            {
                m_SpellExpLabel.text = sExp;
            }
        }

        protected override void OnTabBarChange(int tabBarIndex)
        {
            // Tab bar changes go to SpellLogic only; this override does not call the base handler.
            SpellLogic.Instance().OnSelTabChange(tabBarIndex);
        }
    }

    #region SpellPage

    public class SpellPage : UIPage
    {
        private UIButton m_LeftButton;
        private UIButton m_RightButton;
        private UILabel m_PageCount;
        /// <summary>
        /// Read from the same PageValue child that pageValue_slider is added to. The bar holds the
        /// value and raises onChange, while the tween component animates it.
        /// </summary>
        private UIProgressBar pageValue_progressBar;

        private Engine.UI.UITweenProgressBar pageValue_slider;
        private Engine.UI.UIListCtrl m_ListCtrl;

        protected override void Awake()
        {
            base.Awake();

            m_LeftButton = GetChild<UIButton>("LeftButton");
            m_RightButton = GetChild<UIButton>("RightButton");
            m_PageCount = GetChild<UILabel>("PageCount");
            pageValue_progressBar = GetChild<UIProgressBar>("PageValue");
            pageValue_slider = AddComponentToChild<UITweenProgressBar>("PageValue");
            m_ListCtrl = AddComponentToChild<UIListCtrl>("SubPanel/Grid");

            if (null != m_ListCtrl)
            {
                // Turns off the list's auto scroll to top; positioning is left to ScrollToItem.
                m_ListCtrl.SetAutoScrollTop(false);
            }

            // The SpellPageItem child is the row template given to the list listener, which pairs
            // SpellPageItem rows with SpellPageItemData.
            GameObject itemTemplate = GetChildObject("SubPanel/Grid/SpellPageItem");
            if (null != m_ListCtrl)
            {
                m_ListCtrl.SetListener(new ListCtrlListener<SpellPageItem, SpellPageItemData>(itemTemplate, m_ListCtrl.gameObject));
            }

            if (null != pageValue_progressBar)
            {
                EventDelegate.Add(pageValue_progressBar.onChange, OnPageValueChange);
            }

            if (null != m_LeftButton)
            {
                EventDelegate.Add(m_LeftButton.onClick, OnTriggerLeftButton);
            }

            if (null != m_RightButton)
            {
                EventDelegate.Add(m_RightButton.onClick, OnTriggerRightButton);
            }
        }

        private void OnTriggerLeftButton()
        {
            // Both arrow buttons send the bar's current value, not a page number; SpellLogic works
            // out the target from it.
            SpellLogic.Instance().OnLeftButtonClicked(pageValue_progressBar.value);
        }

        private void OnTriggerRightButton()
        {
            SpellLogic.Instance().OnRightButtonClicked(pageValue_progressBar.value);
        }

        private void OnPageValueChange()
        {
            // Fires on every change of the bar's value, so SpellLogic sees each new position.
            SpellLogic.Instance().OnPageValueChange(pageValue_progressBar.value);
        }

        public void AddSpellPageItem(SpellPageItemData itemData)
        {
            if(null != m_ListCtrl)
            {
                // Rows are keyed by page number, and SpellPageItemData.IsUserDataEqual compares
                // against the same value, so each page number should appear only once.
                m_ListCtrl.AddItem(itemData, itemData.page);
            }
        }

        /// <summary>
        /// index is the row's position in the list, not the page number used as its key.
        /// </summary>
        public void UpdateSpellPageItem(int index, SpellPageItemData itemData)
        {
            if (null != m_ListCtrl)
            {
                m_ListCtrl.UpdateItemAt(index, itemData);
            }
        }

        public void RemoveAllSpellPageItem()
        {
            if (null != m_ListCtrl)
            {
                m_ListCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// Moves the bar through the tween component, whereas SetPageValue sets the bar's value
        /// directly.
        /// </summary>
        public void SetTweenPageValue(float pageValue)
        {
            if (null != pageValue_slider)
            {
                pageValue_slider.SetValue(pageValue);
            }
        }

        public void SetPageValue(float pageValue)
        {
            if (null != pageValue_progressBar)
            {
                pageValue_progressBar.value = pageValue;
            }  
        }

        public void SetPageInfo(string pageCount)
        {
            if (null != m_PageCount)
            {
                m_PageCount.text = pageCount;
            }      
        }

        public void ScrollToItem(int index)
        {
            if (null != m_ListCtrl)
            {
                m_ListCtrl.ScrollToItem(index);
            }
        }
    }

    public class SpellPageItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<SpellPageItemData>
    {
        /// <summary>
        /// Up to four slots. A slot whose child is missing is never added, so the count can be
        /// lower.
        /// </summary>
        private List<SpellItem> m_SpellItems;

        protected override void Awake()
        {
            base.Awake();

            m_SpellItems = new List<SpellItem>();

            AddSpellItem(1, "SpellItem1");
            AddSpellItem(2, "SpellItem2");
            AddSpellItem(3, "SpellItem3");
            AddSpellItem(4, "SpellItem4");
        }

        /// <summary>
        /// Each slot is reset and hidden when it is created, so a new row starts with no spell
        /// shown.
        /// </summary>
        private void AddSpellItem(int index, string sName)
        {
            var spellItem = AddComponentToChild<SpellItem>(sName);
            if(null == spellItem)
            {
                return;
            }

            spellItem.Reset();
            spellItem.visible = false;
            m_SpellItems.Add(spellItem);
        }

        /// <summary>
        /// Slot i shows allSpellItemData[i]. Slots past the data count, or with a null entry, are
        /// left untouched, so they stay hidden only if AddSpellItem or Reset hid them. For example,
        /// three entries fill slots 0 to 2 and slot 3 keeps its previous state.
        /// </summary>
        public void Assign(SpellPageItemData itemData)
        {
            // The page number becomes the row's user data, the key used by AddSpellPageItem and
            // IsUserDataEqual.
            SetUserData(itemData.page);

            List<SpellItemData> allSpellItemData = itemData.allSpellItemData;
            for (int i = 0; i < m_SpellItems.Count; ++i)
            {
                var spellItem = m_SpellItems[i];
                if(null == spellItem)
                {
                    continue;
                }

                if (i < allSpellItemData.Count)
                {
                    var spellData = allSpellItemData[i];
                    if (null != spellData)
                    {
                        spellItem.visible = true;
                        // templateID is stored as a ushort. SpellItem unboxes it with a ushort
                        // cast on click and tooltip, so the stored type must stay ushort.
                        spellItem.SetUserData(spellData.templateID);
                        spellItem.SetSpellIcon(spellData.spellIcon);
                        spellItem.SetSpellName(spellData.spellName);
                        spellItem.SetMaskVisible(spellData.showMask);
                        spellItem.SetRedPointVisible(spellData.showRedPoint);
                        spellItem.SetQuality(spellData.quality);
                        spellItem.SetSpellIntroduce(spellData.spellIntroduce);
                    }
                }
            }
        }

        public override IPool Reset()
        {
            // Only visible slots are reset, because hidden ones were already reset when
            // AddSpellItem or an earlier Reset hid them. Every slot is hidden before the base
            // reset runs.
            foreach(var spellItem in m_SpellItems)
            {
                if(null == spellItem || false == spellItem.visible)
                {
                    continue;
                }

                spellItem.Reset();
                spellItem.visible = false;
                
            }

            return base.Reset();
        }
    }

    public class SpellItem : UIComponent
    {
        private UISprite m_SpellIconSprite;
        private UILabel m_SpellNameLabel;
        private UISprite m_RedPointSprite;
        private UILabel m_Info;
        private UISprite m_QualitySprite;

        private UIButton m_DetailButton;
        /// <summary>
        /// The main click target, which opens the spell detail page for the stored template ID.
        /// </summary>
        private UIButton m_Button;

        protected override void Awake()
        {
            base.Awake();

            m_Button = GetChild<UIButton>("Button");
            m_SpellIconSprite = GetChild<UISprite>("SpellIcon");
            m_SpellNameLabel = GetChild<UILabel>("SpellName");
            m_RedPointSprite = GetChild<UISprite>("RedPoint");
            m_Info = GetChild<UILabel>("Info");
            m_QualitySprite = GetChild<UISprite>("Quality");
            // Optional. When present, it carries the spell tooltip and is shown only while the
            // mask is on.
            m_DetailButton = GetChild<UIButton>("DetailButton", false);

            if(null != m_Button)
            {
                EventDelegate.Add(m_Button.onClick, OnTriggerDetailSpell);
            }

            if (null != m_DetailButton)
            {
                m_DetailButton.toolTipHandle += OnTriggerToolTip;
            }
        }

        private void OnTriggerDetailSpell()
        {
            // The (ushort) cast unboxes the user data set in SpellPageItem.Assign. It throws
            // InvalidCastException for any other boxed type and NullReferenceException when the
            // data is null.
            SpellLogic.Instance().ShowSpellDetailPage((ushort)GetUserData());
        }

        private void OnTriggerToolTip()
        {
            ToolTipLogic.Instance().HandleSpellToolTip((ushort)GetUserData());
        }  

        public void SetSpellIcon(string sIcon)
        {
            if(null != m_SpellIconSprite)
            {
                m_SpellIconSprite.spriteName = sIcon;
            }
        }

        public void SetSpellName(string sName)
        {
            if(null != m_SpellNameLabel)
            {
                m_SpellNameLabel.text = sName;
            }
        }

        public void SetRedPointVisible(bool bIsVisible)
        {
            if(null != m_RedPointSprite)
            {
                m_RedPointSprite.isVisible = bIsVisible;
            } 
        }

        /// <summary>
        /// A visible mask disables the main button, so no detail page opens, and shows the detail
        /// button with its tooltip. Turning the mask off reverses both.
        /// </summary>
        public void SetMaskVisible(bool bIsVisible)
        {
            if (null != m_Button)
            {
                m_Button.enabled = !bIsVisible;
            }

            if (null != m_DetailButton)
            {
                m_DetailButton.isVisible = bIsVisible;
            }
        }

        public void SetSpellIntroduce(string sIntroduce)
        {
            if(null != m_Info)
            {
                m_Info.text = sIntroduce;
            }
        }

        public void SetQuality(string sQuality)
        {
            if (null != m_QualitySprite)
            {
                m_QualitySprite.spriteName = sQuality;
            }
        }

        /// <summary>
        /// Clears the icon, name and quality sprite and turns the mask and red point off. The
        /// introduce label keeps its text until the next Assign sets it.
        /// </summary>
        public void Reset()
        {
            SetSpellIcon(string.Empty);
            SetSpellName(string.Empty);
            SetQuality(string.Empty);

            SetMaskVisible(false);
            SetRedPointVisible(false);
        }
    }

    /// <summary>
    /// Row data recycled through SimplePool. It owns its SpellItemData entries and returns them to
    /// their own pool in Reset.
    /// </summary>
    public class SpellPageItemData : SimplePool<SpellPageItemData>, IPool<SpellPageItemData>, IListItemDataListener
    {
        public int page;
        public List<SpellItemData> allSpellItemData = new List<SpellItemData>();

        /// <summary>
        /// Returns every child entry to the SpellItemData pool before clearing the list. An entry
        /// must therefore not be shared with another page or kept after this row data is pooled.
        /// </summary>
        public SpellPageItemData Reset()
        {
            foreach(var spellData in allSpellItemData)
            {
                if(null == spellData)
                {
                    continue;
                }

                SpellItemData.ToPool(spellData);
            }

            allSpellItemData.Clear();;
            page = 0;

            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData is the page number stored for a row. The int cast throws if a value of
            // another type is passed.
            return page == (int)userData;
        }

        public void ToPool()
        {
            SpellPageItemData.ToPool(this);
        }
    }

    public class SpellItemData : SimplePool<SpellItemData>
    {
        public ushort templateID;
        public string spellIcon;
        public string spellName;
        public string spellIntroduce;
        public string quality;
        public bool showRedPoint;
        public bool showMask;

        /// <summary>
        /// Puts each field back to its empty value, so a pooled instance carries nothing over from
        /// its last use.
        /// </summary>
        public SpellItemData Reset()
        {
            templateID = 0;
            spellIcon = string.Empty;
            spellName = string.Empty;
            spellIntroduce = string.Empty;
            quality = string.Empty;
            showMask = false;
            showRedPoint = false;

            return this;
        }
    }


    #endregion

    #region ThinkingSpell


    public class ThinkingSkillPage : UIPage
    {
        private UILabel m_ThinkingSkillName;
        private UILabel m_ThinkingSkillInfo;
        private UILabel m_ThinkingSkillCreatorName;
        private UILabel m_RepeatConsumeEFLabel;

        private UILabel m_NoSkillText;
        private UILabel m_RepeatConsumeMoneyLabel;

        /// <summary>
        /// Holds every particle system under the optional SuccessFX child. It stays null when that
        /// child is missing, which ShowSuccessFX checks.
        /// </summary>
        private ParticleSystem[] m_ThinkingSuccessFXGo;

        private UISprite m_SkillIconSprite;
        private UILabel m_SkillText;
        private UIItemSlot m_RewardItem;
        private UIButton m_AllocSkillResearchPointButton;

        private UILabel m_RuleInfoLabel;

        private UIButton m_RepeatThinkingButton;
        private UIButton m_OpenResearchSkillButton;

        protected override void Awake()
        {
            base.Awake();

            m_ThinkingSkillName = GetChild<UILabel>("SkillInfoBg/SkillName");
            m_ThinkingSkillInfo = GetChild<UILabel>("SkillInfoBg/SkillInfo");
            m_ThinkingSkillCreatorName = GetChild<UILabel>("SkillCreatorName");
            m_RepeatConsumeEFLabel = GetChild<UILabel>("ThinkingConsumeEF");
            m_NoSkillText = GetChild<UILabel>("NoSkillText");
            m_RepeatConsumeMoneyLabel = GetChild<UILabel>("ThinkingConsumeMoney/Label");
            m_SkillIconSprite = GetChild<UISprite>("SkillIcon");
            m_SkillText = GetChild<UILabel>("SkillText");
            // The reward slot's user data holds the item template ID stored by SetRewardItemInfo.
            m_RewardItem = AddComponentToChild<UIItemSlot>("RewardItem");
            m_AllocSkillResearchPointButton = GetChild<UIButton>("AddButton");

            m_RuleInfoLabel = GetChild<UILabel>("RuleInfo");
            GameObject go = GetChildObject("SuccessFX", false);
            if(null != go)
            {
                m_ThinkingSuccessFXGo = go.GetComponentsInChildren<ParticleSystem>();
            }

            if (null != m_AllocSkillResearchPointButton)
            {
                EventDelegate.Add(m_AllocSkillResearchPointButton.onClick, OnAllocSkillResearchButton);
            }

            if(null != m_RewardItem)
            {
                EventDelegate.Add(m_RewardItem.onClick, OnTriggerRewardItemButton);
            }

            m_RepeatThinkingButton = GetChild<UIButton>("MeditationButton");
            if(null != m_RepeatThinkingButton)
            {
                EventDelegate.Add(m_RepeatThinkingButton.onClick, OnTriggerRepeatThinkingButton);
            }

            m_OpenResearchSkillButton = GetChild<UIButton>("ResearchSkillButton");
            if(null != m_OpenResearchSkillButton)
            {
                EventDelegate.Add(m_OpenResearchSkillButton.onClick, OnTriggerResearchSkillButton);
            }
        }

        private void OnTriggerRewardItemButton()
        {
            object templateID = m_RewardItem.GetUserData();
            // Null user data means no reward has been assigned, and the click is ignored.
            if(null == templateID)
            {
                return;
            }

            // Unboxed as ushort, matching the templateID parameter of SetRewardItemInfo.
            ItemDetailLogic.Instance().ShowItemDetail((ushort)templateID);
        }

        public void ShowSuccessFX()
        {
            // Plays every collected particle system together; does nothing when SuccessFX was not
            // found.
            if(null != m_ThinkingSuccessFXGo)
            {
                foreach(var fx in m_ThinkingSuccessFXGo)
                {
                    fx.Play();
                }
            }
        }

        private void OnAllocSkillResearchButton()
        {
            // The AddButton child forwards to AddPublicSpellExp.
            SpellLogic.Instance().AddPublicSpellExp();
        }

        private void OnTriggerRepeatThinkingButton()
        {
            SpellLogic.Instance().OnTriggerThinkingSkill();
        }

        private void OnTriggerResearchSkillButton()
        {
            // The ResearchSkillButton sends true to RequestSelfCreateSkillResearchOperate.
            SpellLogic.Instance().RequestSelfCreateSkillResearchOperate(true);
        }

        public void SetSkillName(string sName)
        {
            if(null != m_ThinkingSkillName)
            {
                m_ThinkingSkillName.text = sName;
            }
        }

        public void SetSkillInfo(string sInfo)
        {
            if(null != m_ThinkingSkillInfo)
            {
                m_ThinkingSkillInfo.text = sInfo;
            }
        }

        public void SetRuleInfo(string ruleInfo)
        {
            if(null != m_RuleInfoLabel)
            {
                m_RuleInfoLabel.text = ruleInfo;
            }
        }

        public void SetFirstCreate(string createName)
        {
            if(null != m_ThinkingSkillCreatorName)
            {
                m_ThinkingSkillCreatorName.text = createName;
            }
        }

        /// <summary>
        /// Changes only the creator label's visibility; SetFirstCreate sets its text.
        /// </summary>
        public void SetFirstCreateVisible(bool bVisible)
        {
            if(null != m_ThinkingSkillCreatorName)
            {
                m_ThinkingSkillCreatorName.isVisible = bVisible;
            }
        }

        public void SetComsueOfEF(string sEFName)
        {
            if(null != m_RepeatConsumeEFLabel)
            {
                m_RepeatConsumeEFLabel.text = sEFName;
            }
        }

        public void SetComsueMoney(string sMoneyName)
        {
            if(null != m_RepeatConsumeMoneyLabel)
            {
                m_RepeatConsumeMoneyLabel.text = sMoneyName;
            }
        }

        /// <summary>
        /// Fills the reward slot's visuals and stores templateID as its user data. It does not
        /// change the slot's visibility, which SetRewardItemisVisible controls.
        /// </summary>
        public void SetRewardItemInfo(UIAtlas atlas, string icon, string count, string quality, string qualityFX, ushort templateID)
        {
            if(null == m_RewardItem)
            {
                return;
            }

            m_RewardItem.SetAtlas(atlas);
            m_RewardItem.SetIcon(icon);
            m_RewardItem.SetQuality(quality);
            m_RewardItem.SetCount(count);
            m_RewardItem.SetQualityFX(qualityFX);
            m_RewardItem.SetUserData(templateID);
        }

        public void SetRewardItemisVisible(bool visible)
        {
            if(null != m_RewardItem)
            {
                m_RewardItem.visible = visible;
            }
        }

        public void SetSkillIcon(string sSpriteName)
        {
            if(null != m_SkillIconSprite)
            {
                m_SkillIconSprite.spriteName = sSpriteName;
            }
        }

        public void SetOpenResearchSkillBtn(bool visible)
        {
            if(null != m_OpenResearchSkillButton)
            {
                m_OpenResearchSkillButton.isVisible = visible;
            }
        }

        /// <summary>
        /// The skill text and the no-skill text are set to opposite states, so exactly one is
        /// visible when both exist.
        /// </summary>
        public void SetSkillTextVisible(bool bVisible)
        {
            if (null != m_SkillText)
            {
                m_SkillText.isVisible = bVisible;
            }
            if (null != m_NoSkillText)
            {
                m_NoSkillText.isVisible = !bVisible;
            }
        }

        /// <summary>
        /// Empties the name, info and creator, shows the no-skill text, and hides the creator,
        /// reward slot and research button. The rule info, icon and cost labels keep their values.
        /// </summary>
        public void ClearCreateSkillInfo()
        {
            SetSkillName(string.Empty);
            SetSkillInfo(string.Empty);
            SetFirstCreate(string.Empty);
            SetSkillTextVisible(false);
            SetFirstCreateVisible(false);
            SetRewardItemisVisible(false);
            SetOpenResearchSkillBtn(false);
        }
    }


    #endregion
}
