/*
 * Hosts the auction screen, with two tab toggles switching between a sale page and a consignment
 * page, and labels for the player's two currency amounts. A toggle turning on shows the matching
 * page and reports the page index to AuctionLogic. Callers reach the pages through the SalePage
 * and ConsignmentPage properties, and Clear resets both pages.
 */
using System.Collections.Generic;

using UnityEngine;

using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class AuctionDialog : Dialog
    {
        /// <summary>
        /// Tab toggles in order, matched by position to the _pages entries: index 0 is sale and 1
        /// is consignment.
        /// </summary>
        private List<UIToggle> _toggles = null;
        private List<AuctionBasePage> _pages = null;

        private AuctionSalePage _salePage = null;
        private ConsignmentPage _consignmentPage = null;

        private UILabel _textSMoney = null;
        private UILabel _textMoney = null;

        protected override void Awake()
        {
            base.Awake();

            _toggles = new List<UIToggle>();
            for(int i = 0; i < 2; ++i)
            {
                UIToggle toggle = GetChild<UIToggle>("ButtonBar/Tab" + (i + 1), true);
                if(toggle == null)
                {
                    continue;
                }

                EventDelegate.Add(toggle.onChange, OnTogglePage);
                _toggles.Add(toggle);
            }

            _pages = new List<AuctionBasePage>();
            _salePage = AddComponentToChild<AuctionSalePage>("SalePage", true);
            _consignmentPage = AddComponentToChild<ConsignmentPage>("ConsignmentPage", true);

            // Both pages are made visible first. ShowPage(0) then hides every page except the
            // first.
            _salePage.visible = true;
            _consignmentPage.visible = true;
            _pages.Add(_salePage);
            _pages.Add(_consignmentPage);

            ShowPage(0); // Default show the first page;

            _textSMoney = GetChild<UILabel>("OwnSMoney", true);
            _textMoney = GetChild<UILabel>("OwnMoney", true);
        }

        public AuctionSalePage SalePage
        {
            get { return _salePage; }
        }

        public ConsignmentPage ConsignmentPage
        {
            get { return _consignmentPage; }
        }

        public void SetOwnSMoney(string smoney)
        {
            if(_textSMoney != null)
            {
                _textSMoney.text = smoney;
            }
        }

        public void SetOwnMoney(string money)
        {
            if(_textMoney != null)
            {
                _textMoney.text = money;
            }
        }

        /// <summary>
        /// Selects a tab by switching its toggle on. Page display then follows from the toggle's
        /// change handler, not from this method. An index beyond the toggles is ignored.
        /// </summary>
        public void SetCurSelPage(int index)
        {
            if(index >= _toggles.Count)
            {
                return;
            }

            _toggles[index].value = true;
        }

        /// <summary>
        /// Runs for each toggle whose state changes. The early return drops the one switching off,
        /// so each tab switch is handled once, by the toggle switching on.
        /// </summary>
        private void OnTogglePage()
        {
            UIToggle toggle = UIToggle.current;
            if(toggle.value == false)
            {
                return;
            }

            // Maps the toggle to its page index. A toggle not in the list is ignored.
            int index = _toggles.IndexOf(toggle);
            if(index == -1)
            {
                return;
            }

            ShowPage(index);

            // Reported after the page is shown, so the logic sees the new page.
            AuctionLogic.Instance().OnTriggerAuctionPage(index);
        }

        /// <summary>
        /// Shows only pageIndex. For example, ShowPage(1) hides the sale page and shows the
        /// consignment page, and an index out of range hides them all.
        /// </summary>
        public void ShowPage(int pageIndex)
        {
            int size = _pages.Count;
            for (int i = 0; i < size; ++i)
            {
                _pages[i].visible = i == pageIndex;
            }
        }

        /// <summary>
        /// Clears each page's rows through its own Clear after the base reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            foreach(AuctionBasePage page in _pages)
            {
                page.Clear();
            }
        }
    };
}
