/*
 * Drives the pet remake screens for reincarnation and star raising. An abstract base refreshes
 * cost and required-level displays on a shared property page whenever the selected pet, role
 * money, bag items or pet level change. Two concrete classes fill their own pages and send
 * requests to the server. Each concrete class must be given its page through its setter before any
 * refresh, because that setter also stores the page, via SetPropertyPage, in the base field that
 * the base refreshes write to. GetProductTemplate, overridden per subclass, picks the craft
 * product template from which costs and required levels are read. Triggering a remake may run a
 * client-side precheck first, then sends a request carrying only the selected pet id, and
 * OnBuyFinish re-runs the trigger.
 */
using System;
using Ark4;
using TELNERIO.Proto.C2SS_Pet;
using World;
using World.AoI;
using Data;
using UnityEngine;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Base for remake screens that show consumption and a required level; _selPetID equal to 0
    /// means no pet is selected, and every refresh below then does nothing.
    /// </summary>
    public abstract class PetRemakeProperty : PetRemakeCoreBase
    {
        protected ushort _consumeType;

        /// <summary>
        /// Page shared by all base refreshes; it stays null until a subclass calls SetPropertyPage,
        /// and within this class only UpdateDeltaPetProperty checks it for null.
        /// </summary>
        private PetPropertyPage _petPropertyPage;

        /// <summary>
        /// Returns the craft product template for the selected pet, or null when none applies; the
        /// base reads consume items and the required level from it.
        /// </summary>
        protected abstract IProductTemplateListener GetProductTemplate();

        protected PetRemakeProperty()
            : base()
        {
        }

        protected void SetPropertyPage(PetPropertyPage page)
        {
            _petPropertyPage = page;
        }

        /// <summary>
        /// Base refresh runs first, then cost and required level are recomputed, so a newly
        /// selected pet shows its own values.
        /// </summary>
        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            UpdateRemakeConsume();
            UpdateRequireLevel();
        }

        public override void OnRoleMoneyChange()
        {
            base.OnRoleMoneyChange();

            UpdateRemakeConsume();
        }

        /// <summary>
        /// Reacts only when the changed pet is the selected one; UpdateSelPetInfo calls
        /// UpdateRequireLevel again, so the required level is written twice on this path.
        /// </summary>
        public override void OnPetLevelChange(PetInst petInst)
        {
            base.OnPetLevelChange(petInst);

            if (_selPetID == petInst.PetInstID)
            {
                UpdateRequireLevel();
                UpdateSelPetInfo();
            }
        }

        /// <summary>
        /// With a pet selected, clears the consume display when there is no template, then passes
        /// the page and the template to CraftProductHelper with null as the third argument.
        /// </summary>
        protected virtual void UpdateRemakeConsume()
        {
            if (_selPetID != 0)
            {
                IProductTemplateListener template = GetProductTemplate();
                if(template==null)
                {
                    _petPropertyPage.ClearConsume();
                }
                CraftProductHelper.UpdateRemakeConsume(_petPropertyPage, template, null);
            }
        }

        protected virtual void UpdateRequireLevel()
        {
            if (_selPetID != 0)
            {
                IProductTemplateListener template = GetProductTemplate();
                if (template != null)
                {
                    // The level text turns red when the requirement exceeds the main player's
                    // level, e.g. a requirement of 60 against a level 55 player.
                    string levelTxt = string.Format("{0}", RoleDataLogic.GetLevelText(template.GetReqLevel()));
                    if (template.GetReqLevel() > MainPlayer.Instance().GetLevel())
                    {
                        levelTxt = GlobalStringData.FormatColorText(levelTxt, GlobalStringData.COLOR_RED);
                    }
                    string strRequire = string.Format(GlobalStringData.REMAKE_REQUIRE_LEVEL, levelTxt);
                    _petPropertyPage.SetRequireLevel(strRequire);
                }
            }
        }

        /// <summary>
        /// Same layout as UpdateRequireLevel, but compares the requirement with the selected pet's
        /// level and uses the pet-level format; it needs both the template and the pet instance.
        /// </summary>
        protected void UpdateRequirePetLevel()
        {
            if (_selPetID != 0)
            {
                PetInst petInst = GetSelectPetInst();
                IProductTemplateListener template = GetProductTemplate();
                if (template != null && petInst != null)
                {
                    string levelTxt = string.Format("{0}", RoleDataLogic.GetLevelText(template.GetReqLevel()));
                    if (template.GetReqLevel() > petInst.Level)
                    {
                        levelTxt = GlobalStringData.FormatColorText(levelTxt, GlobalStringData.COLOR_RED);
                    }
                    string strRequire = string.Format(GlobalStringData.REQUIRE_PET_LEVEL, levelTxt);
                    _petPropertyPage.SetRequireLevel(strRequire);
                }
            }
        }

        public override void OnBagItemChange()
        {
            base.OnBagItemChange();

            UpdateRemakeConsume();
        }

        /// <summary>
        /// index names the consume slot that was clicked and goes unchanged to CraftProductHelper
        /// to show that item's details.
        /// </summary>
        public override void OnTriggerRemakeConsume(int index)
        {
            base.OnTriggerRemakeConsume(index);

            if (_selPetID != 0)
            {
                IProductTemplateListener template = GetProductTemplate();
                if (template != null)
                {
                    CraftProductHelper.ShowConsumeItemDetail(template, index);
                }
            }
        }
       
        /// <summary>
        /// The property list is cleared before the null pet check, so a null pet leaves it empty;
        /// the current and next combat templates come from overridable getters that return null
        /// here.
        /// </summary>
        protected virtual void UpdateDeltaPetProperty(PetInst petInst)
        {
            if (_petPropertyPage == null)
            {
                return;            
            }
            _petPropertyPage.RemoveAllProperty();
                       
            if (petInst == null)
            {
                return;
            }

            CombatTemplate curCombat = GetCurCombatTemplate();
            CombatTemplate nextCombat = GetNextCombatTemplate();

            CombatPropertyHelper.UpdatePropertyList(MainPlayer.Instance().GetJob(), _petPropertyPage, curCombat, nextCombat);
        }

        protected virtual CombatTemplate GetCurCombatTemplate()
        {
            return null;
        }

        protected virtual CombatTemplate GetNextCombatTemplate()
        {
            return null;
        }
    }

    /// <summary>
    /// Reincarnation screen: shows the selected pet's current and next reincarnation step, the
    /// resulting stat changes, and sends the reincarnate request.
    /// </summary>
    public class PetRemakeReincarnate : PetRemakeProperty, IAutoBuyListener
    {
        private PetReincarnatePage _reincarnatePage;

        public PetRemakeReincarnate()
            : base()
        {
        }

        /// <summary>
        /// Must run before any refresh; it wires the same page into this class, the property base
        /// and the base page setter.
        /// </summary>
        public void SetReincarnagePage(PetReincarnatePage reincarnatePage)
        {
            _reincarnatePage = reincarnatePage;
            SetPropertyPage(reincarnatePage);

            SetPage(_reincarnatePage);
        }

        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            if (_selPetID != 0)
            {
                // Base UpdateSelPetInfo has already refreshed cost and requirement; this part
                // fills the step texts and returns early if the pet instance is gone.
                PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);

                if (petInst == null)
                {
                    return;
                }

                UInt16 level = petInst.Level;

                // The step is derived from the pet's level; once it exceeds PET_MAX_LEVEL, the max
                // marker is shown and next-step info is hidden.
                UInt16 curStep = RoleDataLogic.GetCurReincarnateStep(level);
                bool bIsMax = curStep > GlobalValueData.PET_MAX_LEVEL;
                _reincarnatePage.SetMaxLevelVisible(bIsMax);
                _reincarnatePage.SetMaxLevel(GlobalStringData.PET_MAX_LEVEL);

                string strLevel = string.Format(GlobalStringData.PET_CUR_LEVEL, curStep);
                _reincarnatePage.SetLevel(strLevel);

                // REINCARNATE_TITLE is indexed by step; the curStep + 1 lookup below only runs
                // when not at max.
                strLevel = string.Format(GlobalStringData.REINCARNATE_STEP, GlobalStringData.REINCARNATE_TITLE[(int)curStep]);
                _reincarnatePage.SetLevelName(strLevel);

                _reincarnatePage.SetNextLevelVisible(!bIsMax);

                if (!bIsMax)
                {
                    string strNextLevel = string.Format(GlobalStringData.PET_NEXT_LEVEL, curStep + 1);
                    _reincarnatePage.SetNextLevel(strNextLevel);

                    strNextLevel = string.Format(GlobalStringData.REINCARNATE_STEP, GlobalStringData.REINCARNATE_TITLE[curStep+1]);
                    _reincarnatePage.SetNextLevelName(strNextLevel);
                }

                UpdateDeltaProperty(petInst);
            }
        }

        private void UpdateDeltaProperty(PetInst petInst)
        {
            _reincarnatePage.RemoveAllProperty();

            if (petInst == null)
            {
                return;
            }

            PetTemplate petTemplate = petInst.GetPetTemplate();

            if (petTemplate == null)
            {
                return;
            }

            CombatTemplate combatTemplate = CombatTemplateData.Instance().GetCombatTemplate(3, petTemplate.CombatID, 0, true);

            if (combatTemplate != null)
            {
                UInt16 curStep = RoleDataLogic.GetCurReincarnateStep(petInst.Level);

                UInt16 level = petInst.Level;
                // The next step boundary is (curStep + 1) * ROLE_REINCARNATE_LEVEL; with step 2
                // and a per-step level of 100 this gives 300, and curNextLevel is 301; the UInt16
                // casts wrap any value above 65535.
                UInt16 nextStepLevel = (UInt16)((curStep + 1) * GlobalValueData.ROLE_REINCARNATE_LEVEL);

                UInt16 curNextLevel = (UInt16)(nextStepLevel + 1);
               
                // The same combat template fills all three template slots, so only the levels and
                // the pet's growth rate vary between the compared values.
                CombatPropertyHelper.UpdateDeltaProperty(MainPlayer.Instance().GetJob(), level, nextStepLevel, curNextLevel, petInst.GetGrowthRate(), _reincarnatePage,
                    combatTemplate, combatTemplate, combatTemplate);
            }
        }

        protected override IProductTemplateListener GetProductTemplate()
        {
            if (_selPetID == 0)
            {
                return null;
            }

            PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);

            if (petInst == null)
            {
                return null;
            }

            // The reincarnation requirement derived from the pet's level is the key into the craft
            // product table.
            UInt16 curStep = RoleDataLogic.GetReincarnateRequireLevel(petInst.Level);
            return CraftProductData.Instance().GetCraftProductTemplate(31, curStep, true);
        }

        /// <summary>
        /// Without a selected pet, logs an error and sends nothing; the local check only runs when
        /// the client precheck switch is on, otherwise the request goes straight out.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (_selPetID == 0)
            {
                Module.Log.Error("PetRemakeReincarnate.OnTriggerRemake no pet");
                return;
            }
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                PetInst tPetInst = PetManager.Instance().GetPetInst(_selPetID);

                if (tPetInst == null)
                {
                    return;
                }

                // 客户端前端测试检测
                if (!CheckReincarnateStatus(tPetInst))
                {
                    Module.Log.Info("PetRemakeReincarnate.OnTriggerRemake can't reincarnate");
                    return;
                }
            }
            RequestPetReincarnate tRequest = new RequestPetReincarnate();
            tRequest.pet_id = _selPetID;
            CommManager.Instance().Send(tRequest);
        }


        private bool CheckReincarnateStatus(PetInst tPetInst)
        {
            // Passes this object, which implements IAutoBuyListener, to CanReincarnate;
            // OnBuyFinish re-enters OnTriggerRemake.
            if (!PetRemakeLogic.Instance().CanReincarnate(tPetInst, true, this))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the base version: the requirement comes from the pet instance instead of the
        /// product template and is compared with the pet's own level.
        /// </summary>
        protected override void UpdateRequireLevel()
        {
            if (_selPetID != 0)
            {
                PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);

                if (petInst != null)
                {
                    UInt16 curStep = petInst.GetReincarnateRequireLevel();

                    string levelTxt = string.Format("{0}", RoleDataLogic.GetLevelText(curStep));
                    if (curStep > petInst.Level)
                    {
                        levelTxt = GlobalStringData.FormatColorText(levelTxt, GlobalStringData.COLOR_RED);
                    }
                    levelTxt = string.Format(GlobalStringData.PET_REMAKE_REQUIRE_LEVEL, levelTxt);
                    _reincarnatePage.SetRequireLevel(levelTxt);
                }
            }
        }

        /// <summary>
        /// Re-enters the whole trigger, so the precheck and the null pet checks run again before
        /// sending.
        /// </summary>
        public void OnBuyFinish()
        {
            OnTriggerRemake();
        }
    }

    /// <summary>
    /// Star-raising screen: shows current and next star, growth rate, icon and stat changes, and
    /// sends the raise-star request.
    /// </summary>
    public class PetRemakeStar : PetRemakeProperty, IAutoBuyListener
    {
        private PetStarPage _starPage;

        public PetRemakeStar()
            : base()
        {
        }
        
        /// <summary>
        /// Must run before any refresh; it wires the same page into this class, the property base
        /// and the base page setter.
        /// </summary>
        public void SetPetStarPage(PetStarPage starPage)
        {
            _starPage = starPage;
            SetPropertyPage(starPage);

            SetPage(_starPage);
        }

        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            if (_selPetID != 0)
            {
                PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);

                if (petInst == null)
                {
                    return;
                }

                PetTemplate petTemplate = petInst.GetPetTemplate();

                if (petTemplate == null)
                {
                    return;
                }

                // Star level and growth rate are shown for the current template; the next-star
                // side is filled below.
                UInt16 curStarLevel = petInst.GetStarLevel();
                string strCurStarLevel = string.Format(GlobalStringData.PET_STAR_NAME_FORMAT, curStarLevel);
                _starPage.SetCurStarName(strCurStarLevel);
                _starPage.SetCurStar(curStarLevel);

                string curGrowth = string.Format(GlobalStringData.PET_GROWTH_RATE, petInst.GetPetTemplate().GetShowGrowthRate());
                _starPage.SetCurGrowthRate(curGrowth);

                // curDisplay may be null here, so the icon calls below check it before reading
                // curDisplay.Icon.
                PetDisplay curDisplay = PetDisplayData.Instance().GetPetDisplay(petTemplate.PetTemplateID, 0);
                if (curDisplay != null)
                {
                    _starPage.SetCurPetIcon(curDisplay.Icon, GlobalStringData.PET_QUALITY_SPRITE[(int)petTemplate.PetQualityType]
                        , GlobalStringData.ITEM_QUALITY_FX[(int)petTemplate.PetQualityType]);
                }

                // Both stay at their defaults when the pet is already at max star.
                UInt16 nextStarLevel = 0;
                PetTemplate nextPetTemplate = null;
                // Below max star, the next template is looked up by template id and star + 1; the
                // next icon reuses the current display's icon but takes the quality of the next
                // template.
                if (!PetLogic.IsMaxStar(curStarLevel))
                {
                    nextStarLevel = (UInt16)(curStarLevel + 1);
                    string strNextStar = string.Format(GlobalStringData.PET_STAR_NAME_FORMAT, nextStarLevel);
                    _starPage.SetNextStarName(strNextStar);

                    nextPetTemplate = PetTemplateData.Instance().GetPetTemplate(petInst.PetTemplateID, nextStarLevel);
                    if (nextPetTemplate != null)
                    {
                        string nextGrowth = string.Format(GlobalStringData.PET_GROWTH_RATE, nextPetTemplate.GetShowGrowthRate());
                        _starPage.SetNextGrowthRate(nextGrowth);

                        if (curDisplay != null)
                        {
                            _starPage.SetNextPetIcon(curDisplay.Icon, GlobalStringData.PET_QUALITY_SPRITE[(int)nextPetTemplate.PetQualityType]
                               , GlobalStringData.ITEM_QUALITY_FX[(int)nextPetTemplate.PetQualityType]);
                        }
                    }

                    _starPage.SetNextStar(nextStarLevel);
                }
                else
                {
                    // At max star, the growth slot shows PET_MAX_STAR, and the icon and star count
                    // repeat the current values.
                    _starPage.SetNextGrowthRate(GlobalStringData.PET_MAX_STAR);
                    if (curDisplay != null)
                    {
                        _starPage.SetNextPetIcon(curDisplay.Icon, GlobalStringData.PET_QUALITY_SPRITE[(int)petTemplate.PetQualityType]
                               , GlobalStringData.ITEM_QUALITY_FX[(int)petTemplate.PetQualityType]);
                    }

                    _starPage.SetNextStar(curStarLevel);
                }

                // Redraws the stat list after the texts, replacing any previous entries.
                UpdateDeltaProperty(petInst);
            }
        }

        private void UpdateDeltaProperty(PetInst petInst)
        {
            _starPage.RemoveAllProperty();

            if (petInst == null)
            {
                return;
            }

            PetTemplate petTemplate = petInst.GetPetTemplate();

            if (petTemplate == null)
            {
                return;
            }

            CombatTemplate combatTemplate = CombatTemplateData.Instance().GetCombatTemplate(3, petTemplate.CombatID, 0, true);

            if (combatTemplate != null)
            {
                UInt16 level = petInst.Level;
                UInt16 starLevel = petInst.GetStarLevel();

                // Stays null, with nextGrowth at 0, when the pet is at max star or no template
                // exists for the next star.
                CombatTemplate nextcombatTemplate = null;

                UInt16 nextGrowth = 0;

                if (!PetLogic.IsMaxStar(starLevel))
                {
                    UInt16 nextStarLevel = (UInt16)(starLevel + 1);
                    PetTemplate nextPetTemplate = PetTemplateData.Instance().GetPetTemplate(petTemplate.PetTemplateID, nextStarLevel);

                    if (nextPetTemplate != null)
                    {
                        nextGrowth = nextPetTemplate.GrowthRate;
                        nextcombatTemplate = CombatTemplateData.Instance().GetCombatTemplate(3, nextPetTemplate.CombatID, 0, true);
                    }
                }
             
                // The level is passed twice because raising a star keeps the pet's level; the
                // comparison is between the current and next growth rates and combat templates.
                CombatPropertyHelper.UpdatePetDetalProperty(MainPlayer.Instance().GetJob(), level, level, petInst.GetGrowthRate(), nextGrowth, _starPage,
                    combatTemplate, nextcombatTemplate);
            }
        }

        protected override IProductTemplateListener GetProductTemplate()
        {
            if (_selPetID == 0)
            {
                return null;
            }

            PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);

            if (petInst == null)
            {
                return null;
            }

            PetTemplate petTemplate = petInst.GetPetTemplate();
            if (petTemplate == null)
            {
                return null;
            }

            // A CraftID of 0 means the template has no star-raise product, so there is no cost or
            // requirement to show.
            if(petTemplate.CraftID==0)
            {
                return null;
            }

            return CraftProductData.Instance().GetCraftProductTemplate(32, petTemplate.CraftID, true);
        }

        /// <summary>
        /// Without a selected pet, logs an error and sends nothing; the local check only runs when
        /// the client precheck switch is on.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (_selPetID == 0)
            {
                Module.Log.Error("PetRemakeStar.OnTriggerRemake no pet");
                return;
            }
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                PetInst tPetInst = PetManager.Instance().GetPetInst(_selPetID);

                if (tPetInst == null)
                {
                    return;
                }

                // 客户端前端测试检测
                if (!CheckPetStarStatus(tPetInst))
                {
                    Module.Log.Info("PetRemakeStar.OnTriggerRemake can't reincarnate");
                    return;
                }
            }
            RequestPetRaiseStar tRequest = new RequestPetRaiseStar();
            tRequest.pet_id = _selPetID;
            CommManager.Instance().Send(tRequest);
        }


        private bool CheckPetStarStatus(PetInst tPetInst)
        {
            // Passes this object as the IAutoBuyListener to CanStar; OnBuyFinish re-enters
            // OnTriggerRemake.
            if (!PetRemakeLogic.Instance().CanStar(tPetInst, true, this))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// With no product template, the requirement text is cleared; otherwise the raw requirement
        /// number, not GetLevelText, is compared with the pet's level.
        /// </summary>
        protected override void UpdateRequireLevel()
        {
            if (_selPetID != 0)
            {
                PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);

                if (petInst != null)
                {
                    IProductTemplateListener template = GetProductTemplate();
                    if (template == null)
                    {
                        _starPage.SetRequireLevel(string.Empty);
                        return;
                    }
                    UInt16 level =0;
                    if(template!=null)
                    {
                        level = template.GetReqLevel();
                    }
                    string levelTxt = string.Format("{0}", level);
                    if (level > petInst.Level)
                    {
                        levelTxt = GlobalStringData.FormatColorText(levelTxt, GlobalStringData.COLOR_RED);
                    }
                    levelTxt = string.Format(GlobalStringData.PET_REMAKE_REQUIRE_LEVEL, levelTxt);
                    _starPage.SetRequireLevel(levelTxt);
                }
            }
        }

        /// <summary>
        /// Any star change refreshes the whole page, without checking which pet changed.
        /// </summary>
        public override void OnPetStarLevelChange(PetInst petInst)
        {
            base.OnPetStarLevelChange(petInst);

            UpdateSelPetInfo();
        }

        /// <summary>
        /// Re-enters the whole trigger, so the precheck and the null pet checks run again before
        /// sending.
        /// </summary>
        public void OnBuyFinish()
        {
            OnTriggerRemake();
        }
    }
}
