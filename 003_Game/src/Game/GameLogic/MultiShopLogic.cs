/*
 * Loads the shop panel only when needed and creates a single MultiShopDialog. Each time the dialog
 * opens, it is registered with GUIDialogManager and handed to CommonShopLogic, its money, faction
 * credit and token labels are filled, and the remembered tab is reloaded through ShopLogic.
 * _curPage outlives the dialog, so a dialog built again after disposal returns to the last valid
 * tab. The three Update methods write only while the dialog exists and is shown, so callers may
 * invoke them whenever those values change.
 */
using World.AoI;
using World.Item;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// The tabbed faction shop: tab i shows shop GlobalValueData.FACTION_SHOP_ID[i] through
    /// ShopLogic and CommonShopLogic, and the dialog shows the faction credit, faction tokens and
    /// money the shops are paid with.
    /// </summary>
    public class MultiShopLogic : LogicBase
    {
        private static MultiShopLogic s_instance;
        private MultiShopDialog _dialog;
        /// <summary>
        /// Index into GlobalValueData.FACTION_SHOP_ID. It starts at 0 and changes only through
        /// OnTriggerShopPage, which rejects indexes out of range.
        /// </summary>
        private int _curPage;

        public static MultiShopLogic Instance()
        {
            return s_instance ?? (s_instance = new MultiShopLogic());
        }

        /// <summary>
        /// The first open loads the shop panel; the load callback creates and shows the dialog.
        /// </summary>
        public void OpenFactionShop()
        {
            if (_dialog == null)
            {
                UIAssets.LoadUIPanel(UIAssets.SHOP, OnPanelLoaded);
                return;
            }
            _dialog.Show();
        }

        private void OnPanelLoaded(float progress)
        {
            // Calls below 1 are partial progress and are ignored; only the finished load builds
            // the dialog.
            if (progress < 1f)
            {
                return;
            }
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<MultiShopDialog>(UIAssets.SHOP, "MultiShopDialog");
                // If creation fails nothing is hooked, so the next OpenFactionShop starts the load
                // again.
                if (_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
                _dialog.openDialogHandle += OnOpenDialog;
                _dialog.disposeHandle += OnDisposeDialog;
            }
            _dialog.Show();
        }

        private void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(_dialog, true);
            CommonShopLogic.Instance().SetShopDialog(_dialog);
            UpdateMoney();
            UpdateFactionCredit();
            UpdateFactionToken();
            _dialog.SetCurSelPage(_curPage);
            OnTriggerShopPage(_curPage);
        }

        private void OnDisposeDialog()
        {
            // Dropping the reference makes the next OpenFactionShop load and build a new dialog.
            // CommonShopLogic is detached first so it no longer holds the disposed dialog.
            CommonShopLogic.Instance().SetShopDialog(null);
            _dialog = null;
        }

        public void OnTriggerShopPage(int index)
        {
            if (index < 0 || index >= GlobalValueData.FACTION_SHOP_ID.Length)
            {
                return;
            }
            _curPage = index;
            ShopLogic.Instance().UpdateShop(GlobalValueData.FACTION_SHOP_ID[index], CommonShopLogic.Instance());
        }

        private bool IsShow()
        {
            return _dialog != null && _dialog.IsShow();
        }

        public void UpdateMoney()
        {
            if (IsShow())
            {
                _dialog.SetMoney(MainPlayer.Instance().GetMoneyText());
            }
        }

        public void UpdateFactionCredit()
        {
            if (IsShow())
            {
                _dialog.SetFactionCredit(MainPlayer.Instance().GetRoleData().faction_credit_value.ToString());
            }
        }

        public void UpdateFactionToken()
        {
            if (IsShow())
            {
                _dialog.SetFactionToken(BagManager.Instance().GetItemCountByTemplateID(GlobalValueData.FACTION_TOKEN_ID).ToString());
            }
        }
    }
}
