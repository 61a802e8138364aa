/*
 * Runs the wing strengthening tab, which alternates between two modes. In the first, the
 * strengthen level is raised. In the second, once the strengthen level reaches the threshold for
 * the current wing level, the wing level itself is raised. IsStrengthenLevelUp decides the mode
 * from WingManager's live levels, and the cost lookup, failed-count op type, request type, button
 * text, level labels and next-level combat preview all branch on it, so they stay consistent
 * without stored state. The tab also shows a non-draggable wing avatar, rebuilt on each refresh
 * and placed in the page's wing container.
 */
using Game;
using Game.UI;
using Game.UI;
using UnityEngine;
using Utils;

namespace Game.GameLogic
{
    using World;
    using Data;
    using Engine.Pool;

    public class WingRemakeStrengthen : WingRemakeCoreBase
    {
        #region Data

        WingStrengthenPage strengthenPage = null;
        GameObject mContainerAvatar = null;
        /// <summary>
        /// Created once per object and reused. It is destroyed when the page is detached and hidden
        /// on leave.
        /// </summary>
        WingAvatarShow mWingAvatar = new WingAvatarShow();

        #endregion

        public WingRemakeStrengthen()
        {
            _wingRemakeType = (int)AddWingLevelType.Type_StrengthenLevel;
            _opType = (int)RemakeType.cost_wing_strengthen;

            mWingAvatar.SetCanDrag(false);
        }

        public override void OnLeave()
        {
            base.OnLeave();

            mWingAvatar.HideAvatar();
        }

        public void SetStrengthenPage(WingStrengthenPage page)
        {
            strengthenPage = page;
            SetRemakeBasePage(page);
            if (page != null)
            {
                mContainerAvatar = page.wingContainer;
            }
            else
            {
                mContainerAvatar = null;

                // Detaching the page destroys the avatar, since it would otherwise stay in the
                // scene without a container.
                mWingAvatar.DestroyAvatar();
            }
        }

        protected override CraftProductTemplate GetProductTemplate(bool showError = true)
        {
            ushort strengthenLevel = WingManager.Instance().GetStrengthenLevel();
            ushort opType = (ushort)RemakeType.cost_wing_strengthen;
            ushort param = strengthenLevel;

            bool strengthenLevelUp = IsStrengthenLevelUp();
            // In level-up mode the cost comes from the wing level-up table, keyed by wing level
            // instead of strengthen level.
            if (strengthenLevelUp)
            {
                opType = (ushort)RemakeType.cost_wing_levelup;                

                param = WingManager.Instance().GetWingLevel();                
            }

            return CraftProductData.Instance().GetCraftProductTemplate(opType, param, showError);
        }

        protected override CraftProductParam GetProductParam()
        {
            bool strengthenLevelUp = IsStrengthenLevelUp();
            int opType = (int)RemakeType.cost_wing_strengthen;
            if (strengthenLevelUp)
            {
                opType = (int)RemakeType.cost_wing_levelup;
            }
            // Keeps _opType in line with the mode chosen in GetProductTemplate, so the failed
            // count is read for the matching op type.
            _opType = opType;
            _craftProductParam.SetFailedCount(_opType, 0);
            return _craftProductParam;
        }

        // 强化失败计数
        public override void SetFailedCountListener()
        {
            // Both op types are registered because the tab switches between them as the levels
            // change.
            CraftProductInfoManager.Instance().SetFailedCountListener((ushort)RemakeType.cost_wing_strengthen, new CraftProductInfoManager.Listener(OnFailedCountChange));
            CraftProductInfoManager.Instance().SetFailedCountListener((ushort)RemakeType.cost_wing_levelup, new CraftProductInfoManager.Listener(OnFailedCountChange));
        }

        protected override void SendRemakeRequest(bool boMax)
        {
            bool strengthenLevelUp = IsStrengthenLevelUp();
            int wingRemakeType = (int)AddWingLevelType.Type_WingLevel;
            if (!strengthenLevelUp)
            {
                wingRemakeType = (int)AddWingLevelType.Type_StrengthenLevel;
            }
            // Level-up mode sends Type_WingLevel, and otherwise Type_StrengthenLevel, mirroring
            // the op type choice.
            _wingRemakeType = wingRemakeType;

            base.SendRemakeRequest(boMax);
        }

        bool IsStrengthenLevelUp()
        {
            ushort strengthenLevel = WingManager.Instance().GetStrengthenLevel();
            ushort wingLevel = WingManager.Instance().GetWingLevel();
            // At the maximum strengthen level, level-up mode is never reported.
            if (WingRemakeLogic.IsMaxStrengthenLevel(strengthenLevel))
            {
                return false;
            }
            // Level-up is due when the strengthen level, divided by the step and truncated,
            // reaches the wing level. With a step of 10 and wing level 2, strengthen 20 gives 2
            // and triggers a level-up, while 19 gives 1 and stays in strengthen mode. Strengthen
            // level 0 never triggers one.
            return strengthenLevel != 0 && ((int)(strengthenLevel / GlobalValueData.WING_LEVELUP_LEVEL) >= wingLevel);
        }

        protected override bool CheckOpItemCondition(bool showError = true)
        {
            if (!base.CheckOpItemCondition(showError))
            {
                return false;
            }

            ushort strengthenLevel = WingManager.Instance().GetStrengthenLevel();
            // Blocks the remake at the maximum strengthen level. The message appears only when
            // showError is set.
            if(!IsStrengthenLevelUp() && WingRemakeLogic.IsMaxStrengthenLevel(strengthenLevel))
            {
                if (showError)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)MessageId.WING_STRENGTHEN_MAX_LEVEL, null);
                }

                return false;
            }

            return true;
        }

        protected override void UpdateRemakeContent()
        {           
            UpdateBtnLabel();
            UpdateWingLevel();
            UpdateNextLevelInfo();
            UpdateRemakeConsume();
            UpdateWingProperty();

            // The avatar is rebuilt before its position is applied, so the new model gets the
            // layout.
            UpdateAvatar();

            UpdateAvatarPos();
        }

        public void UpdateWingLevel()
        {
            if (!IsShowWingRemake())
            {
                return;
            }

            ushort curWingLevel = WingManager.Instance().GetWingLevel();
            string strs = string.Format("{0}", curWingLevel);
            strengthenPage.SetWingLevel(strs);

            WingDisplay dataDisplayOld = WingDisplayData.Instance().GetWingDisplay(World.AoI.MainPlayer.Instance().GetJob(), curWingLevel, true);
            if (dataDisplayOld != null)
            {
                ushort curStrengthenLevel = WingManager.Instance().GetStrengthenLevel();
                strs = string.Format(GlobalStringData.COMBAT_PROPERTY_FORMAT, dataDisplayOld.WingName, curStrengthenLevel);
                strengthenPage.SetWingName(strs);
            }
        }


        //  下一阶属性

        public void UpdateNextLevelInfo()
        {
            if (!IsShowWingRemake())
            {
                return;
            }

            string strLevel, strNextLevel;
            ushort curStrengthenLevel = WingManager.Instance().GetStrengthenLevel();
            // There are three label cases: the maximum strengthen level shows the max text,
            // level-up mode shows wing level N to N+1, and otherwise strengthen level N to N+1.
            if (WingRemakeLogic.IsMaxStrengthenLevel(curStrengthenLevel))
            {
                strLevel = string.Format(GlobalStringData.NUMBER_LEVEL, curStrengthenLevel);
                strNextLevel = GlobalStringData.REMAKE_MAX_ITEM_LEVEL;
            }
            else if (IsStrengthenLevelUp())
            {
                ushort wingLevel = WingManager.Instance().GetWingLevel();
                strLevel = string.Format(GlobalStringData.ITEM_LEVEL_FORMAT, wingLevel);
                strNextLevel = string.Format(GlobalStringData.ITEM_LEVEL_FORMAT, (wingLevel + 1));
            }
            else
            {
                strLevel = string.Format(GlobalStringData.NUMBER_LEVEL, curStrengthenLevel);
                strNextLevel = string.Format(GlobalStringData.NUMBER_LEVEL, (curStrengthenLevel + 1));
            }

            strengthenPage.SetCurLevel(strLevel);
            strengthenPage.SetNextLevel(strNextLevel);
        }

        public override CombatTemplate GetCurCombatTemplate()
        {
            ushort strengthenLevel = WingManager.Instance().GetStrengthenLevel();
            ushort wingLevel = WingManager.Instance().GetWingLevel();
            bool strengthenLevelUp = IsStrengthenLevelUp();
            WingCombatTemplate wingCombatTemplate = null;
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), 1, wingLevel, false);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING, wingCombatTemplate.CombatID, strengthenLevel, false);
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            ushort strengthenLevel = WingManager.Instance().GetStrengthenLevel();
            ushort wingLevel = WingManager.Instance().GetWingLevel();
            bool strengthenLevelUp = IsStrengthenLevelUp();
            // The preview raises whichever level the next remake would raise: the wing level in
            // level-up mode, otherwise the strengthen level.
            if (strengthenLevelUp)
            {
                ++wingLevel;
            }
            else
            {
                ++strengthenLevel;                
            }
            WingCombatTemplate wingCombatTemplate = null;
            // The wing combat entry for this tab uses id 1 and depends on the wing level. The
            // strengthen level picks the row within it.
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), 1, wingLevel, true);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING, wingCombatTemplate.CombatID, strengthenLevel, true);
        }

        void UpdateAvatar()
        {
            // The previous model is destroyed, and a new one is built for the player's job, sex
            // and current wing level.
            mWingAvatar.DestroyAvatar();
            mWingAvatar.UpdateWingLevel(World.AoI.MainPlayer.Instance().GetJob(), World.AoI.MainPlayer.Instance().GetSex(), WingManager.Instance().GetWingLevel());
            mWingAvatar.PlayAnimation("ACT_STAND");
        }

        void UpdateAvatarPos()
        {
            // Positioning happens only while the dialog is shown.
            if (_remakeDialog == null || !_remakeDialog.IsShow())
            {
                return;
            }

            if (mContainerAvatar != null && mWingAvatar != null)
            {
                // 姿态
                strengthenPage.SetWingPos(World.AoI.MainPlayer.Instance().GetJob() - 1);
                mWingAvatar.SetTransformByUI(mContainerAvatar, 1f);
            }
        }

        #region message
        /// <summary>
        /// Either level change can switch the mode, so both messages re-run the full refresh.
        /// </summary>
        public override void OnWingStrengthenLevelChange(ushort param)
        {
            UpdateRemakeContent();
        }
        
        public override void OnWingLevelChange(ushort param)
        {
            UpdateRemakeContent();
        }
        #endregion

        void UpdateBtnLabel()
        {
            bool strengthenLevelUp = IsStrengthenLevelUp();
            if (strengthenLevelUp)
            {
                strengthenPage.SetRemakeButtonText(GlobalStringData.REMAKE_LEVELUP);
            }
            else
            {
                strengthenPage.SetRemakeButtonText(GlobalStringData.REMAKE_STRENGTHEN);
            }
        }
    }
}
