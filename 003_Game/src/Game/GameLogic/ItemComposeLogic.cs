/*
 * Drives the item compose dialog. Its four pages are each tied by index to a craft product type in
 * PAGE_PRODUCT_TYPE and list that type's products. The selected product's ingredients, result,
 * money and success rate are redrawn whenever the selection, the unbound-only toggle, the bag or
 * the money changes. The dialog is loaded lazily; opening it restores the remembered page and
 * toggle and rebuilds that page, and disposal clears the reference so the next open loads the
 * panel again. _curPage and _curProductID together pick the product through GetCurProduct, and
 * composing checks the consumption before sending a product request.
 */
using System.Collections.Generic;
using World.AoI;
using World.Item;
using Data;
using Game.UI;
using ProductType = TELNERIO.Common.CraftProductDef.ProductType;

namespace Game.GameLogic
{
    /// <summary>
    /// Item compose dialog logic. Each page lists the craft products of one product type
    /// (materials, martial art books and the two equipment sets); the selected product shows its
    /// ingredients, money, success rate and result, and composing sends a product request.
    /// </summary>
    public class ItemComposeLogic : LogicBase
    {
        /// <summary>
        /// The index order must match the switch in GetCurPage: slot 0 is the material page, 1 the
        /// book page, 2 the suit page and 3 the neck page.
        /// </summary>
        private static readonly ushort[] PAGE_PRODUCT_TYPE =
        {
            ProductType.ITEM_COMPOSE_MATERIAL, ProductType.ITEM_COMPOSE_MARTIALART, ProductType.KILL_DRAGON, ProductType.OVER_SKY,
        };

        private static ItemComposeLogic s_instance;
        private ItemComposeDialog _dialog;
        private int _curPage;
        private ushort _curProductID;
        private bool _useUnBind;

        public static ItemComposeLogic Instance()
        {
            return s_instance ?? (s_instance = new ItemComposeLogic());
        }

        public void OpenItemComposeDialog()
        {
            if (_dialog == null)
            {
                // The dialog is created in OnPanelLoaded once the load reports a progress of 1.
                UIAssets.LoadUIPanel(UIAssets.ITEM_COMPOSE, OnPanelLoaded);
                return;
            }
            _dialog.Show();
        }

        public void CloseItemComposeDialog()
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
        }

        /// <summary>
        /// Progress calls below 1 are ignored, and the null check keeps a second completed load
        /// from creating a second dialog.
        /// </summary>
        private void OnPanelLoaded(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<ItemComposeDialog>(UIAssets.ITEM_COMPOSE, "ItemComposeDialog");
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
            // The remembered toggle and page outlive closing and reopening, so the dialog reopens
            // where it was left.
            _dialog.SelectOnlyBind(_useUnBind);
            _dialog.SetCurSelPage(_curPage);
            OnTriggerRemakePage(_curPage);
        }

        private void OnDisposeDialog()
        {
            _dialog = null;
        }

        private ItemComposeBasePage GetCurPage()
        {
            // Returns null when the dialog is missing or hidden, which turns every refresh below
            // into a no-op.
            if (_dialog == null || !_dialog.IsShow())
            {
                return null;
            }
            switch (_curPage)
            {
                case 0: return _dialog.MatPage;
                case 1: return _dialog.BookPage;
                case 2: return _dialog.SuitPage;
                case 3: return _dialog.NeckPage;
            }
            return null;
        }

        private CraftProductTemplate GetCurProduct()
        {
            // _curPage is only ever assigned checked indexes and starts at 0, so this array access
            // stays in range.
            return CraftProductData.Instance().GetCraftProductTemplate(PAGE_PRODUCT_TYPE[_curPage], _curProductID, false);
        }

        /// <summary>
        /// Lists the page's products and selects the first one.
        /// </summary>
        public void OnTriggerRemakePage(int index)
        {
            if (index < 0 || index >= PAGE_PRODUCT_TYPE.Length)
            {
                return;
            }
            // The page and product are stored before the page lookup, so they are remembered even
            // while the dialog is hidden and are applied on the next open.
            _curPage = index;
            // Resetting the product stops a product ID from another type being looked up under
            // this page's type.
            _curProductID = 0;
            ItemComposeBasePage page = GetCurPage();
            if (page == null)
            {
                return;
            }
            page.Clear();
            List<CraftProductTemplate> products = CraftProductData.Instance().GetCraftProductTemplates(PAGE_PRODUCT_TYPE[index]);
            foreach (CraftProductTemplate product in products)
            {
                ItemComposeListItemData data = ItemComposeListItemData.FromPool();
                data.productID = product.ID;
                data.itemTemplateID = (ushort)product.ResultID;
                page.AddItem(data);
            }
            // An empty product list leaves nothing selected, and the content area is not redrawn.
            if (products.Count > 0)
            {
                page.SetSelItem(0);
                OnTriggerComposeID(products[0].ID);
            }
        }

        public void OnTriggerComposeID(ushort productID)
        {
            _curProductID = productID;
            UpdateComposeContent();
        }

        /// <summary>
        /// With "only unbound" ticked, bound items in the bag do not count towards the ingredients.
        /// </summary>
        public void OnTriggerUseUnBind(bool useUnBind)
        {
            _useUnBind = useUnBind;
            UpdateComposeContent();
        }

        public void OnBagItemChange()
        {
            UpdateComposeContent();
        }

        public void OnRoleMoneyChange()
        {
            UpdateComposeContent();
        }

        private int GetOwnCount(uint itemID)
        {
            // The toggle is passed inverted as the second argument of the bag count.
            return BagManager.Instance().GetItemCountByTemplateID(itemID, !_useUnBind, true);
        }

        private void UpdateComposeContent()
        {
            ItemComposeBasePage page = GetCurPage();
            if (page == null)
            {
                return;
            }
            // Clearing first means a consume slot whose item template is missing stays empty
            // instead of showing the previous product.
            page.ClearSelectContent();
            CraftProductTemplate product = GetCurProduct();
            if (product == null)
            {
                return;
            }
            List<CraftProductConsume> consumes = product.GetConsume();
            // Slot i follows the consume list index, so skipped entries leave gaps instead of
            // shifting the later ingredients.
            for (int i = 0; i < consumes.Count; i++)
            {
                ItemTemplate t = ItemTemplateData.Instance().GetItemTemplate(consumes[i].ReqItemID, false);
                if (t == null)
                {
                    continue;
                }
                string count = GetOwnCount(consumes[i].ReqItemID).ToString();
                // Example: holding 3 of an item that needs 5 shows the 3 in red beside the 5
                // through TWO_VALUE_FORMAT.
                if (GetOwnCount(consumes[i].ReqItemID) < consumes[i].ReqItemCount)
                {
                    count = GlobalStringData.FormatColorText(count, GlobalStringData.COLOR_RED);
                }
                page.SetOpItemInfo(i, t.Icon, string.Format(GlobalStringData.TWO_VALUE_FORMAT, count, consumes[i].ReqItemCount),
                    GlobalStringData.ITEM_QUALITY_SPRITE[t.Quality], GlobalStringData.ITEM_QUALITY_FX[t.Quality], t.GetLevelSpriteIndex());
            }
            ItemTemplate result = ItemTemplateData.Instance().GetItemTemplate(product.ResultID, false);
            if (result != null)
            {
                page.SetResultItemInfo(result.Icon, string.Empty, GlobalStringData.ITEM_QUALITY_SPRITE[result.Quality],
                    GlobalStringData.ITEM_QUALITY_FX[result.Quality], result.GetLevelSpriteIndex());
            }
            string money = product.GetReqMoney().ToString();
            // The required money turns red only when it exceeds the player's total money; an equal
            // amount stays plain.
            if (product.GetReqMoney() > MainPlayer.Instance().GetTotalMoney())
            {
                money = GlobalStringData.FormatColorText(money, GlobalStringData.COLOR_RED);
            }
            page.SetConsumeMoney(money);
            page.SetSuccessRate(string.Format("{0}%", product.GetSuccessRate()));
        }

        public void OnTriggerOpItem(int index)
        {
            // The clicked index matches the consume list index used when the slots were drawn.
            CraftProductHelper.ShowConsumeItemDetail(GetCurProduct(), index);
        }

        public void OnTriggerResultItem()
        {
            CraftProductTemplate product = GetCurProduct();
            if (product != null)
            {
                ItemDetailLogic.Instance().ShowItemDetail(product.ResultID);
            }
        }

        /// <summary>
        /// The ingredients and money are checked first (with a tip when short); the product is
        /// named by its ID.
        /// </summary>
        public void OnTriggerRemake()
        {
            CraftProductTemplate product = GetCurProduct();
            // CheckRemakeConsume is called with true, and a failed check sends nothing.
            if (product == null || !CraftProductHelper.CheckRemakeConsume(product, true))
            {
                return;
            }
            C2SS_SkillCast.RequestProduct request = new C2SS_SkillCast.RequestProduct();
            request.product_type = product.ProductType;
            request.common_param = product.ID;
            // All four item slot indexes are set to ushort.MaxValue, and is_money_consume is true.
            request.item1_global_idx = ushort.MaxValue;
            request.item2_global_idx = ushort.MaxValue;
            request.item3_global_idx = ushort.MaxValue;
            request.item4_global_idx = ushort.MaxValue;
            request.is_money_consume = true;
            World.CommManager.Instance().Send(request);
        }
    }
}
