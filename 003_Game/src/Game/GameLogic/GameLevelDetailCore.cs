/*
 * Base logic for game-level detail dialogs. It binds one GameLevelBaseDialog, fills it from a
 * level template, and owns an AvatarShow that displays the boss model inside the dialog's avatar
 * container. SetBaseDialog must run before UpdateBaseInfo, which returns early without a dialog.
 * The dialog's close event destroys the avatar, and its dispose event also drops the dialog
 * reference. The static counters read current role-limit values from RoleLimitManager and upper
 * limits from RoleLimitData to derive a remaining challenge count.
 */
using Engine.Utility;
using Game.UI;
using TELNERIO.Common.GameLevelDef;
using UnityEngine;
using World;

namespace Game.GameLogic
{
    public class GameLevelDetailCore : LogicBase
    {
        protected GameLevelBaseDialog _baseDialog = null;
        /// <summary>
        /// Owns the boss model for the bound dialog. ShowAvatar creates it, UpdateAvatarPos places
        /// it over a UI object, and both HideAvatar and dialog disposal destroy it.
        /// </summary>
        private AvatarShow m_AvatarShow = new AvatarShow();

        public GameLevelDetailCore()
        {

        }

        /// <summary>
        /// Binds the dialog and subscribes to its close and dispose events, so the avatar follows
        /// the dialog's lifetime. Passing null clears the reference and destroys any existing
        /// avatar.
        /// </summary>
        protected void SetBaseDialog(GameLevelBaseDialog dlg)
        {
            _baseDialog = dlg;
            if (_baseDialog != null)
            {
                _baseDialog.closeDialogHandle += CloseDialogHandle;
                _baseDialog.disposeHandle += DisposeDialogHandle;
            }
            else
            {
                HideAvatar();
            }
        }

        /// <summary>
        /// True only while a dialog is bound and reports itself shown. After disposal the reference
        /// is null, so this returns false.
        /// </summary>
        protected bool IsShowDialog()
        {
            return _baseDialog != null && _baseDialog.IsShow();
        }

        /// <summary>
        /// The dialog reference is dropped first, so later UpdateBaseInfo calls return early. Then
        /// the avatar model is destroyed.
        /// </summary>
        void DisposeDialogHandle()
        {
            _baseDialog = null;
            if (m_AvatarShow != null)
            {
                m_AvatarShow.DestroyAvatar();
            }
        }

        void CloseDialogHandle()
        {
            HideAvatar();
        }

        /// <summary>
        /// Needs both a template and a bound dialog, otherwise nothing changes. The avatar is
        /// created before it is positioned, because UpdateAvatarPos moves the existing model into
        /// the dialog's avatar container.
        /// </summary>
        protected void UpdateBaseInfo(Data.GameLevelTemplate tmp)
        {
            if (tmp == null || _baseDialog == null)
            {
                return;
            }
            _baseDialog.SetTitle(tmp.GameLevelName);
            ShowAvatar(tmp.BossResource);
            UpdateAvatarPos(_baseDialog.GetAvatarContainer());
            if (!string.IsNullOrEmpty(tmp.Rule))
            {
                _baseDialog.SetRule(tmp.Rule);
            }
            // The advised combat value fills a format string from GlobalStringData; for example,
            // AdviceCombatValue 5000 puts 5000 into its placeholder.
            var combatValueStr = string.Format(Data.GlobalStringData.SUGGEST_COMBAT_VALUE, tmp.AdviceCombatValue);
            _baseDialog.SetCombatValue(combatValueStr);
            _baseDialog.SetBossName(tmp.BossName);
            _baseDialog.SetRule(tmp.Rule);
            var lootItemIDList = tmp.GetLootItemID();
            // Reward slot i matches position i in the loot list. An ID with no item template is
            // skipped, which leaves that slot unset instead of shifting later rewards down.
            for (int i = 0; i < lootItemIDList.Count; ++i)
            {
                var lootItemID = lootItemIDList[i];
                var itemTmp = Data.ItemTemplateData.Instance().GetItemTemplate(lootItemID);
                if (itemTmp == null)
                {
                    continue;
                }
                // Item quality is cast to int to index the quality sprite table, so every quality
                // value used by items needs an entry there.
                _baseDialog.SetRewardItem(i, itemTmp.ItemTypeID, itemTmp.Name, itemTmp.Icon, Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTmp.Quality], itemTmp.GetLevelSpriteIndex());
            }
        }

        protected void ShowAvatar(string modelID)
        {
            if (m_AvatarShow == null)
            {
                return;
            }
            m_AvatarShow.CreateAvatar(modelID);
        }

        /// <summary>
        /// A missing model holder or a null UI object leaves the model untouched. Otherwise the
        /// model is positioned relative to the given UI object.
        /// </summary>
        protected void UpdateAvatarPos(GameObject ui)
        {
            if (m_AvatarShow == null || ui == null)
            {
                return;
            }
            m_AvatarShow.SetTransformByUI(ui, 1.0f);
        }

        /// <summary>
        /// This destroys rather than hides the model, so ShowAvatar must be called again to display
        /// it.
        /// </summary>
        protected void HideAvatar()
        {
            if (m_AvatarShow != null)
            {
                m_AvatarShow.DestroyAvatar();
            }
        }

        // 挑战次数
        public static int GetRemainCount(Data.GameLevelTemplate gameLevelTmp)
        {
            int maxCount;
            int vipDayCount;
            int vipWeekCount;
            int buyCount;
            GetCountInfo(gameLevelTmp, out maxCount, out vipDayCount, out vipWeekCount, out buyCount);

            int remainCount = vipDayCount + vipWeekCount - maxCount;
            // A negative result is logged as an error and clamped to 0, so callers never receive a
            // negative remaining count.
            if (remainCount < 0)
            {
                Module.Log.Error("GameLevelDetailCore.GetRemainCount < 0");
                remainCount = 0;
            }
            return remainCount;
        }

        /// <summary>
        /// All four outputs are zeroed first, so a null template yields zeros. Current values come
        /// from RoleLimitManager and upper limits from RoleLimitData, both keyed by the template's
        /// GameLevelCount and LimitPropertyID.
        /// </summary>
        public static void GetCountInfo(Data.GameLevelTemplate gameLevelTmp, out int buyCount, out int maxCount, out int vipDayCount, out int vipWeekCount)
        {
            buyCount = 0;
            vipWeekCount = 0;
            maxCount = 0;
            vipDayCount = 0;
            if (gameLevelTmp == null)
            {
                return;
            }

            buyCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(gameLevelTmp.GameLevelCount);
            vipDayCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(gameLevelTmp.LimitPropertyID);
            var template = Data.RoleLimitData.Instance().GetRoleLimitProperty(gameLevelTmp.GameLevelCount);
            if (template != null)
            {
                maxCount = template.GetUpperLimitValue();
            }
            
            // A LimitPropertyID of 0 skips the second upper-limit lookup, which leaves
            // vipWeekCount at 0.
            if (gameLevelTmp.LimitPropertyID != 0)
            {
                template = Data.RoleLimitData.Instance().GetRoleLimitProperty(gameLevelTmp.LimitPropertyID);
                if (template != null)
                {
                    vipWeekCount = template.GetUpperLimitValue();
                }
            }
        }
    }
}
