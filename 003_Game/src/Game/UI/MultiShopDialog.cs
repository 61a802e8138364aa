/*
 * Extends the shop dialog with faction credit, faction token and money labels filled through plain
 * text setters, and reports every tab change to MultiShopLogic after the base handling.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Utils;
using Network;
using Game.GameLogic;

namespace Game.UI
{
    class MultiShopDialog : ShopDialog
    {
        UILabel factionCreditLabel;
        UILabel factionTokenLabel;
        UILabel money;
        protected override void Awake()
        {
            base.Awake();
            factionCreditLabel = GetChild<UILabel>("FactionCredit");
            factionTokenLabel = GetChild<UILabel>("FactionToken");
            money = GetChild<UILabel>("Money");
        }

        public void SetFactionCredit(string value)
        {
            if (factionCreditLabel != null)
            {
                factionCreditLabel.text = value;
            }
        }
        public void SetFactionToken(string value)
        {
            if (factionTokenLabel != null)
            {
                factionTokenLabel.text = value;
            }
        }
        public void SetMoney(string value)
        {
            if (money != null)
            {
                money.text = value;
            }
        }

        /// <summary>
        /// Base handling runs first, then MultiShopLogic receives the newly active tab index.
        /// </summary>
        protected override void OnTabBarChange(int tabIndex)
        {
            base.OnTabBarChange(tabIndex);

            //切换标签
            MultiShopLogic.Instance().OnTriggerShopPage(tabIndex);
        }
    }
}
