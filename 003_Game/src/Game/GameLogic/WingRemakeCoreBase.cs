/*
 * Shares the work of each wing upgrade tab. WingRemakeLogic sets the dialog and page, then calls
 * OnEnter, which redraws cost and stats through the virtual getters that tabs override. Remake
 * checks items, cost template and consumables in turn, then sends RequestAddWingLevel with
 * _wingRemakeType. Failed-count, money and bag changes redraw the cost, and the level callbacks
 * are empty hooks for tabs.
 */
using Data;
using Game.UI;
using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Base of the wing dialog tabs: holds the tab's page and the dialog, shows the craft cost and
    /// the stat preview, sends the upgrade request and receives the wing change events that
    /// WingRemakeLogic passes to the current tab.
    /// </summary>
    public class WingRemakeCoreBase
    {
        // wing_level_type sent with RequestAddWingLevel
        protected int _wingRemakeType;
        // craft product type the cost and failed count are read from
        protected int _opType;
        protected WingRemakeDialog _remakeDialog = null;
        protected WingRemakeBasePage _basePage = null;
        /// <summary>
        /// One object reused for every cost redraw.
        /// </summary>
        protected CraftProductParam _craftProductParam = new CraftProductParam();

        public void SetRemakeDialog(WingRemakeDialog dialog)
        {
            _remakeDialog = dialog;
        }

        public void SetRemakeBasePage(WingRemakeBasePage page)
        {
            _basePage = page;
        }

        public virtual void OnEnter()
        {
            UpdateRemakeContent();
        }

        public virtual void OnLeave()
        {
            // Leaving only clears the page; a null page is skipped.
            if (_basePage != null)
            {
                _basePage.Clear();
            }
        }

        public virtual void OnClear()
        {
        }

        // 本页是否在前台显示
        protected bool IsShowWingRemake()
        {
            // Needs a page and that this tab is WingRemakeLogic's current one.
            return _basePage != null && WingRemakeLogic.Instance().IsCurLogic(this);
        }

        protected virtual void UpdateRemakeContent()
        {
            UpdateRemakeConsume();
            UpdateWingProperty();
        }

        protected void UpdateRemakeConsume()
        {
            if (_basePage == null)
            {
                return;
            }
            // No template leaves the money, success rate and items blank.
            CraftProductTemplate productTemplate = GetProductTemplate(false);
            if (productTemplate == null)
            {
                _basePage.SetConsumeMoney(string.Empty);
                _basePage.SetSuccessRate(string.Empty);
                _basePage.ClearConsumeItem();
                return;
            }
            CraftProductHelper.UpdateRemakeConsume(_basePage, productTemplate, GetProductParam());
        }

        // 当前属性和下一级属性
        protected virtual void UpdateWingProperty()
        {
            if (_basePage == null)
            {
                return;
            }
            // Old rows are removed before current and next stats are listed.
            _basePage.RemoveAllProperty();
            CombatPropertyHelper.UpdatePropertyList(World.AoI.MainPlayer.Instance().GetJob(), _basePage, GetCurCombatTemplate(), GetNextCombatTemplate());
        }

        protected virtual CraftProductTemplate GetProductTemplate(bool showError = true)
        {
            // Without an override there is no template, so no cost shows and Remake sends nothing.
            return null;
        }

        protected virtual CraftProductParam GetProductParam()
        {
            // The base always uses a failed count of 0 for _opType.
            _craftProductParam.SetFailedCount(_opType, 0);
            return _craftProductParam;
        }

        public virtual CombatTemplate GetCurCombatTemplate()
        {
            return null;
        }

        protected virtual CombatTemplate GetNextCombatTemplate()
        {
            return null;
        }

        protected virtual bool CheckOpItemCondition(bool showError = true)
        {
            return true;
        }

        protected virtual bool HasAutoRemakePrivilege()
        {
            return true;
        }

        public void OnTriggerRemake()
        {
            Remake(false);
        }

        public void OnTriggerAutoRemake()
        {
            if (!HasAutoRemakePrivilege())
            {
                // Without the privilege a system message is shown and nothing is sent.
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.VIP_AUTO_WING_REMAKE);
                return;
            }
            Remake(true);
        }

        // The max-level checks come first: at the max level there is no cost template.
        void Remake(bool boMax)
        {
            if (!CheckOpItemCondition(true))
            {
                return;
            }
            // Both checks run with errors shown, so a missing template or cost stops with
            // feedback.
            CraftProductTemplate productTemplate = GetProductTemplate(true);
            if (productTemplate == null || !CraftProductHelper.CheckRemakeConsume(productTemplate, true))
            {
                return;
            }
            SendRemakeRequest(boMax);
        }

        protected virtual void SendRemakeRequest(bool boMax)
        {
            C2SS_Common.RequestAddWingLevel request = new C2SS_Common.RequestAddWingLevel();
            request.wing_level_type = (ushort)_wingRemakeType;
            // is_auto carries the auto-upgrade choice.
            request.is_auto = boMax;
            CommManager.Instance().Send(request);
        }

        // 强化失败计数
        public virtual void SetFailedCountListener()
        {
            // An _opType of 0 means no failed count is tracked.
            if (_opType != 0)
            {
                CraftProductInfoManager.Instance().SetFailedCountListener((ushort)_opType, new CraftProductInfoManager.Listener(OnFailedCountChange));
            }
        }

        protected void OnFailedCountChange()
        {
            // The cost redraws only while this tab is shown.
            if (IsShowWingRemake())
            {
                UpdateRemakeConsume();
            }
        }

        public void OnTriggerConsumeItem(int index)
        {
            // The template is fetched without errors, since this only shows an item's detail.
            CraftProductTemplate productTemplate = GetProductTemplate(false);
            if (productTemplate != null)
            {
                CraftProductHelper.ShowConsumeItemDetail(productTemplate, index);
            }
        }

        /// <summary>
        /// Money and bag changes affect only the cost, so stats are not redrawn.
        /// </summary>
        public virtual void OnRoleMoneyChange()
        {
            UpdateRemakeConsume();
        }

        public virtual void OnBagItemChange()
        {
            UpdateRemakeConsume();
        }

        #region Message
        /// <summary>
        /// Empty in the base; tabs override the changes they show.
        /// </summary>
        public virtual void OnWingStrengthenLevelChange(ushort oldLevel)
        {
        }

        public virtual void OnWingLevelChange(ushort oldLevel)
        {
        }

        public virtual void OnWingGhostLevelChange(ushort oldLevel)
        {
        }

        public virtual void OnWingSoulLevelChange(ushort oldLevel)
        {
        }

        public virtual void OnStoneStrengthenLevelChange(int index, WingStoneInst inst)
        {
        }
        #endregion
    }
}
