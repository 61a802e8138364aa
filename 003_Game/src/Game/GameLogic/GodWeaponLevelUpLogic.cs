/*
 * Drives the star level-up tab of the god weapon dialog. It picks a weapon and fills the page with
 * the current and next skill descriptions, a combat property comparison, the star level and the
 * upgrade costs, then sends the upgrade request to the server. Selecting a weapon goes through
 * OnTriggerGodWeaponItem, and UpdateLevel reuses that path to redraw after a level change. LevelUp
 * sends the request only after CanLevelUp passes, and bag changes refresh only the cost display.
 * Several steps skip their work while no page is bound, so SetLevelUpPage has to come before
 * InitItem for the tab to fill.
 */
using UnityEngine;

namespace Game.GameLogic
{
    /// <summary>
    /// Level-up tab controller; the selected weapon id, weapon count and product type it sets are
    /// inherited fields.
    /// </summary>
    internal class GodWeaponLevelUpLogic : GodWeaponCoreBase
    {
        /// <summary>
        /// Typed reference to the bound page; the base class receives the same object through
        /// SetPage.
        /// </summary>
        private UI.GodWeaponLevelUpPage _levelUpPage;

        public GodWeaponLevelUpLogic() : base()
        {
        }

        public override void InitItem()
        {
            base.InitItem();
            _productType = 1;
            if (null != _levelUpPage)
            {
                if (_godWeaponCount > 0)
                {
                    // Index 0 is selected in the base list first, then the selected id is replaced
                    // with the first activated weapon's id before the page is filled.
                    SetSelectGodWeapon(0);
                    _levelUpPage.SetShowAndInfoVisible(true);
                    World.GodWeaponInst firstGodWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetFirstActivateGodWeapon();
                    _selectGodWeaponID = firstGodWeaponInst.id;
                    // Fills the avatar, skill texts, properties, costs and level for that weapon.
                    OnTriggerGodWeaponItem(_selectGodWeaponID);
                }
                else
                {
                    _levelUpPage.SetShowAndInfoVisible(false);
                }
            }
            // Runs even with no page bound, so the red-point state is computed before the dialog
            // is first opened.
            this.UpdateLevelUpRedPoint();
        }

        public void SetLevelUpPage(UI.GodWeaponLevelUpPage levelUpPage)
        {
            // Both references are needed: this one for the level-up calls and the base one for
            // shared behaviour such as the property list in UpdateProperty.
            _levelUpPage = levelUpPage;
            SetPage(levelUpPage);
        }

        public override void OnTriggerGodWeaponItem(ushort godWeaponID)
        {
            base.OnTriggerGodWeaponItem(godWeaponID);
            World.GodWeaponManager godWeaponManager = World.WorldSingleton<World.GodWeaponManager>.Instance();
            World.GodWeaponInst godWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(godWeaponID);
            // Unknown id: nothing on the page is changed.
            if (null == godWeaponInst)
            {
                return;
            }

            if (null != _levelUpPage)
            {
                SetGodWeaponAvatar(godWeaponInst);
                SetGodWeaponAvatarPos(_levelUpPage.GetGodWeaponModel());
            }

            // CheckMaxStarLevel works as an in-range test here; the full refresh runs only for a
            // star level that passes it.
            if (World.GodWeaponInst.CheckMaxStarLevel(godWeaponInst.starLevel))
            {
                UpdateLevelUpPage(godWeaponInst);
                UpdateProperty(godWeaponInst.starLevel);
                SetRemakeConsume(godWeaponInst.id, godWeaponInst.starLevel);
                _levelUpPage.SetMoneyImg(true);
                _levelUpPage.SetLevelUpButtonVisible(true);
                // If the next level fails the same test, the weapon is at its top star, so the
                // money icon, cost texts, button and both cost item slots are blanked.
                if (!World.GodWeaponInst.CheckMaxStarLevel((ushort)(godWeaponInst.starLevel + 1)))
                {
                    _levelUpPage.SetMoneyImg(false);
                    _levelUpPage.SetConsumeLevel(string.Empty);
                    _levelUpPage.SetConsumeMoney(string.Empty);
                    _levelUpPage.SetLevelUpButtonVisible(false);
                    _levelUpPage.SetConsumeItemInfo(0, null, string.Empty, string.Empty, string.Empty, string.Empty);
                    _levelUpPage.SetConsumeItemInfo(1, null, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            else
            {
                UpdateLevelUpPage(null);
            }

            // Runs in every case so the level label is clamped through SetLevel.
            SetLevel(godWeaponInst.starLevel);
        }

        public void SetRemakeConsume(ushort godWeaponID, ushort level)
        {
            // The product template only gates the refresh: with no recipe for this weapon and
            // level, the cost display is left as it is.
            Data.GodWeaponProductTemplate product = GetGodWeaponStarProductData(godWeaponID, level, true);
            if (null == product)
            {
                return;
            }

            UpdateStarRemakeConsume();
        }

        void UpdateLevelUpPage(World.GodWeaponInst godWeaponInst)
        {
            if (null == _levelUpPage || null == godWeaponInst)
            {
                return;
            }
            _levelUpPage.SetLeveUpExplain(GetExplainByLevel(godWeaponInst.starLevel));
            Data.GodWeaponTemplate godWeaponTemplate = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponInst.id, true);
            if (null == godWeaponTemplate)
            {
                return;
            }
            // Both texts are cleared first so a missing skill template leaves an empty line rather
            // than the previous weapon's text.
            _levelUpPage.SetExplainContentUp(string.Empty);
            _levelUpPage.SetExplainContentDown(string.Empty);
            // Skill ids are consecutive per star level: with template SkillID 500 and star level 3
            // the current skill is 503 and the next is 504; each sum is cast to ushort, so values
            // above 65535 wrap.
            ushort skillID = (ushort)(godWeaponInst.starLevel + godWeaponTemplate.SkillID);
            Data.SkillTemplate skillTemplate = Data.SkillTemplateData.Instance().GetSkillTemplate(skillID, true);
            if (null != skillTemplate)
            {
                _levelUpPage.SetExplainContentUp(skillTemplate.Introduction);
            }
            ushort nextSkillID = (ushort)(godWeaponInst.starLevel + godWeaponTemplate.SkillID + 1);
            Data.SkillTemplate nextSkillTemplate = Data.SkillTemplateData.Instance().GetSkillTemplate(nextSkillID, true);
            if (null != nextSkillTemplate)
            {
                _levelUpPage.SetExplainContentDown(nextSkillTemplate.Introduction);
            }
        }

        override protected void UpdateProperty(ushort level)
        {
            base.UpdateProperty(level);
            if (null == _levelUpPage)
            {
                return;
            }
            Data.CombatTemplate templateFirst = null;
            // 读取当前等级模板
            templateFirst = GetStarCombatTemplate(level);            
            // 读取下一级等级模板
            Data.CombatTemplate templateNext = GetStarCombatTemplate((ushort)(level + 1));
            // With a next-level template the page shows current against next values; at the top
            // level only the current values are shown. _basePage is cast explicitly, so a base
            // page that is not a UI.IPropertyPageListener throws InvalidCastException.
            if (null != templateNext)
            {
                CombatPropertyHelper.UpdatePropertyList(World.AoI.MainPlayer.Instance().GetJob(), (UI.IPropertyPageListener)_basePage, templateFirst, templateNext);
            }
            else
            {
                CombatPropertyHelper.UpdateProperty(World.AoI.MainPlayer.Instance().GetJob(), (UI.IPropertyPageListener)_basePage, templateFirst);
            }
        }

        public override void UpdateLevel(World.GodWeaponInst godWeaponInst)
        {
            // Redraws for the weapon whose level changed, then recomputes the red point because
            // the level and costs may now differ.
            OnTriggerGodWeaponItem(godWeaponInst.id);
            this.UpdateLevelUpRedPoint();
        }

        public void SetLevel(ushort level)
        {
            if (null == _levelUpPage)
            {
                return;
            }
            // Levels that fail the range check are shown as GOD_WEAPN_STAR_MAX_LEVEL instead.
            if (World.GodWeaponInst.CheckMaxStarLevel(level))
            {
                _levelUpPage.SetLevel(level);
            }   
            else
            {
                _levelUpPage.SetLevel(Data.GlobalValueData.GOD_WEAPN_STAR_MAX_LEVEL);
            }
        }

        override public void OnBagItemChange()
        {           
            // Bag contents decide whether the costs are met, so only the cost display is
            // refreshed.
            this.UpdateStarRemakeConsume();
        }

        override protected void SendLevelUpMessage()
        {
            if (null == _levelUpPage)
            {
                return;
            }

            // Only the selected weapon id is sent; the result arrives as
            // ReplyUpgradeGodWeaponStar, which GodWeaponLogic handles.
            TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponStar req = new TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponStar();
            req.god_weapon_id = _selectGodWeaponID;
            World.CommManager.Instance().Send(req);
        }

        public override void LevelUp()
        {
            World.GodWeaponInst godWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(_selectGodWeaponID);
            // CanLevelUp shows its own system message on failure; the log entry comes on top of
            // that.
            if (!CanLevelUp(godWeaponInst, true, this))
            {
                Module.Log.Error("Can't Level Up God Weapon : " + godWeaponInst.id);
                return;
            }

            SendLevelUpMessage();
        }

        public bool CanLevelUp(World.GodWeaponInst godWeaponInst, bool bTip, IAutoBuyListener autoBuyListener = null)
        {
            // CheckStar returns error flags. Two of them each block the upgrade with their own
            // system message, checked in this order, so only the first matching message is shown.
            uint remakeError = World.GodWeaponRemakeHelper.CheckStar(godWeaponInst);
            if (BitHelper.CheckBit(remakeError, 8u) > 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13306);
                return false;
            }
            if (BitHelper.CheckBit(remakeError, 32u) > 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13316);
                return false;
            }

            // With neither flag set, the answer depends on whether the costs of the star product
            // are covered.
            Data.IProductTemplateListener product = GetStarProductTemplate(godWeaponInst.id, true);
            return CraftProductHelper.CheckRemakeConsume(product, true);
        }
    }
}
