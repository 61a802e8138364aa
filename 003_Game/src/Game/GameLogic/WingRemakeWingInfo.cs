/*
 * Runs the wing information tab, which shows the main player's avatar, the wing level and name,
 * the equip button text, and a summed list of wing combat properties. The property list is rebuilt
 * only when mbRefreshWingProperty is set. OnWingPropertyChange sets the flag, and
 * UpdateWingProperty clears it after rebuilding. The totals are accumulated in mPropertyArray from
 * several combat templates in a fixed order, with the percentage template applied in the middle.
 * SetInfoPage must attach the page, and a remake dialog must exist, before the first content
 * refresh, because the avatar setup subscribes to that dialog.
 */
using Game;
using Game.UI;
using Game.UI;
using Utils;
using UnityEngine;
using Ark4;

namespace Game.GameLogic
{
    using World;
    using Data;
    using Engine.Pool;

    public class WingRemakeWingInfo : WingRemakeCoreBase
    {
        #region Remake

        public WingRemakeWingInfo()
        {
        }

        public override void OnClear()
        {
            base.OnClear();

            // Clearing forces the avatar setup and the dialog subscription to run again on the
            // next refresh.
            mbAvatarMgrInited = false;
        }

        public override void OnLeave()
        {
            mAvatarMgr.HideAvatar();
        }

        public void SetInfoPage(WingInfoPage page)
        {
            mInfoPage = page;
            SetRemakeBasePage(page);   
            if (page != null)   
            {
                // A new page needs a fresh avatar setup, so the init flag is reset before the
                // container is set.
                mbAvatarMgrInited = false;

                mAvatarMgr.SetAvatarContainer(page.avatarContainer, true);
            }
            else
            {
                mAvatarMgr.DestroyAvatar();

                mAvatarMgr.SetAvatarContainer(null, false);
            }
        }


        public void OnWingPropertyChange()
        {            
            // The flag stays set when the tab is hidden, so the next refresh while shown still
            // rebuilds the list.
            mbRefreshWingProperty = true;

            if (IsShowWingRemake())
            {
                UpdateRemakeContent();
            }
        }

        protected override void UpdateRemakeContent()
        {
            base.UpdateRemakeContent();

            UpdateAvatarLabel();

            UpdateAvatar();

            UpdateAvatarPos();

            UpdateWingProperty();

            UpdateWingEquipButton();
        }

        void UpdateAvatar()
        {
            // The first refresh after a clear or a new page subscribes the avatar manager to the
            // dialog's layer visibility and initialises the main player model. The flag prevents a
            // second subscription.
            if (!mbAvatarMgrInited)
            {
                _remakeDialog.layerVisibleHandle += mAvatarMgr.OnDialogLayerHandle;

                mbAvatarMgrInited = true;

                mAvatarMgr.InitMainPlayer();
            }

            mAvatarMgr.ShowMainPlayer();
        }
                

        protected override void UpdateWingProperty()
        {
            // Skipped unless marked dirty, so ordinary refreshes keep the existing list. The flag
            // starts true, so the first refresh builds the list.
            if (!mbRefreshWingProperty)
            {
                return;
            }

            // Totals restart from zero on each rebuild.
            for (int i = 0; i < (int)PROPERTY.MAX; ++i)
            {
                mPropertyArray[i] = 0;
            }

            CombatTemplate template = WingRemakeLogic.Instance().GetCombatTemplate(1);
            AppendCombatProperty(template);
            
            // 百分比

            template = WingRemakeLogic.Instance().GetCombatTemplate(4);
            // The percentage bonus is applied here, so it scales only the totals from template 1.
            // The stone and template 3 values added afterwards are not scaled.
            MultiplyCombatProperty(template);
            
            // 星源石
            for (int i = 0; i < 6; ++i)
            {
                WingStoneInst stone = WingManager.Instance().GetWingStoneInst(i);
                if (stone == null)
                {
                    continue;
                }

                WingCombatTemplate wingCombatTemplate = null;
                wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), (ushort)(2 + i), 0, false);
                if (wingCombatTemplate == null)
                {
                    continue;
                }
                CombatTemplate combatTemplate = CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_STONE, wingCombatTemplate.CombatID, stone.strengthenLevel, false);
                AppendCombatProperty(combatTemplate);
            }

            template = WingRemakeLogic.Instance().GetCombatTemplate(3);
            AppendCombatProperty(template);

            _basePage.RemoveAllProperty();
            CombatPropertyNameTemplate propertyName;
            int propertyValue = 0;
            ushort jobId = World.AoI.MainPlayer.Instance().GetJob();
            for (ushort i = 0; i < (int)PROPERTY.MAX; ++i)
            {
                // Properties ignored for the player's job, properties that total zero, and
                // properties with no name entry do not appear in the list.
                if (CombatTemplate.IsIgnoreProperty(jobId, i))
                {
                    continue;
                }

                propertyValue = mPropertyArray[i];
                if (propertyValue == 0)
                {
                    continue;
                }

                propertyName = CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (propertyName == null)
                {
                    continue;
                }

                WingPropertyListItemData item = SimplePool<WingPropertyListItemData>.FromPool();
                item.propertyIndex = i;
                item.propertyName = propertyName.FixedName;
                item.curProperty = string.Format("{0}", propertyValue);
                _basePage.AddProperty(item);
            }

            mbRefreshWingProperty = false;
        }

        void AppendCombatProperty(CombatTemplate template)
        {
            if (template == null)
            {
                return;
            }

            int[] templateProperties = template.data;
            for (int i = 0; i < (int)PROPERTY.MAX; ++i)
            {
                // Values at or above COMBAT_PERCENT_START are percentage-coded and cannot be added
                // as flat amounts, so they are logged and skipped.
                if (templateProperties[i] >= (int)GlobalValueData.COMBAT_PERCENT_START)
                {
                    Module.Log.Error("WingRemakeWingInfo.AppendCombatProperty property great than percent:" + templateProperties[i]);
                    continue;
                }

                mPropertyArray[i] += templateProperties[i];
            }
        }

        void MultiplyCombatProperty(CombatTemplate template)
        {
            if (template == null)
            {
                return;
            }

            int[] templateProperties = template.data;
            float factor = 0;
            for (int i = 0; i < (int)PROPERTY.MAX; ++i)
            {
                // Zero means no bonus for this property. Values below the percent start are flat
                // amounts, so they are logged and skipped.
                if (templateProperties[i] == 0)
                {
                    continue;
                }
                if (templateProperties[i] < (int)GlobalValueData.COMBAT_PERCENT_START)
                {
                    Module.Log.Error("WingRemakeWingInfo.MultiplyCombatProperty data not percent:" + templateProperties[i]);
                    continue;
                }

                // With a stored value of COMBAT_PERCENT_START plus 15, the factor is 0.15, so a
                // running total of 200 becomes 230. The increase is truncated toward zero.
                factor = (int)(templateProperties[i] - GlobalValueData.COMBAT_PERCENT_START) * 0.01f;
                mPropertyArray[i] += (int)((mPropertyArray[i]) * factor);
            }
        }        
                      

        void UpdateAvatarLabel()
        {
            if (!IsShowWingRemake())
            {
                return;
            }

            ushort curWingLevel = WingManager.Instance().GetWingLevel();
            string strs = string.Format("{0}", curWingLevel);
            mInfoPage.SetWingLevel(strs);

            WingDisplay dataDisplayOld = WingDisplayData.Instance().GetWingDisplay(World.AoI.MainPlayer.Instance().GetJob(), curWingLevel, true);
            if (dataDisplayOld != null)
            {
                ushort curStrengthenLevel = WingManager.Instance().GetStrengthenLevel();
                strs = string.Format(GlobalStringData.COMBAT_PROPERTY_FORMAT, dataDisplayOld.WingName, curStrengthenLevel);
                mInfoPage.SetWingName(strs);
            }
        }


        void UpdateAvatarPos()
        {
            if (_remakeDialog == null || !_remakeDialog.IsShow())
            {
                return;
            }

            mAvatarMgr.UpdateAvatarShowPos();
        }

        public void UpdateWingEquipButton()
        {
            // Updated only while the dialog is shown. The button offers unequip when a wing is
            // equipped, and equip otherwise.
            if (_remakeDialog == null || !_remakeDialog.IsShow())
            {
                return;
            }

            bool bEquiped = WingManager.Instance().IsEquipWing();
            mInfoPage.SetUnequipButtonText(bEquiped ? GlobalStringData.WING_UNEQUIP : GlobalStringData.WING_EQUIP);
        }

        #endregion

        #region data
        WingInfoPage mInfoPage = null;

        bool mbAvatarMgrInited = false;
        MainPlayerAvatarShow mAvatarMgr = new MainPlayerAvatarShow();

        bool mbRefreshWingProperty = true;
        /// <summary>
        /// One slot per PROPERTY index, used as the running total during a rebuild.
        /// </summary>
        int[] mPropertyArray = new int[(int)PROPERTY.MAX];

        #endregion
    }
}
