/*
 * Contract between shop logic and its view: the view is cleared, templates are filtered via
 * IsExcludeItem, page size comes from GetCountPerPage, and page numbers, texts and ShopItemData
 * entries are pushed in.
 */
using Game.UI;
using Data;

namespace Game.GameLogic
{
    public interface IShopLogicListener
    {
        void Clear();

        bool IsExcludeItem(TradeShopTemplate shopTemplate);

        bool IsShopShow();

        int GetCountPerPage();

        void SetTotalPage(int totalPage);

        void SetCurPage(int curPage);

        void SetTitle(string value);

        void SetIntroduce(string value);

        void SetMainConsumeName(string value);

        void SetOwnConsume(string value);

        void AddShopItem(ShopItemData itemData);

        /// <summary>
        /// Removes every shop item in one call, whereas UpdateShopItem replaces a single entry from
        /// its data.
        /// </summary>
        void RemoveAllShopItem();

        void UpdateShopItem(ShopItemData itemData);
    }
}
