/*
 * Manages up to three king slots, KingItem1 to KingItem3, plus a billboard button. Slots start
 * hidden in Awake. SetKingData fills a slot and shows it, and Clear hides every slot again, so
 * only slots filled since the last Clear are visible. The slot index is a position in the list of
 * slots found, so a missing KingItem child moves the later slots down an index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    /// <summary>
    /// 帮派国王页面
    /// </summary>
    public class FactionKingPage : UIPage
    {
        // 查看排行榜按钮
        private UIButton _BillboardButton;
        // 国王列表项
        private List<FactionKingItem> _itemsList;
        public FactionKingPage()
        {
            
        }

        protected override void Awake()
        {
            base.Awake();

            _BillboardButton = GetChild<UIButton>("BillboardButton", true);

            _itemsList = new List<FactionKingItem>();

            // 添加国王
            for (int i = 0; i < 3; ++i)
            {
                // For i = 0 this looks for "KingItem1", so the child names start at 1 while
                // indexes start at 0.
                FactionKingItem king = AddComponentToChild<FactionKingItem>(string.Format("KingItem{0}", i + 1), true);

                if (null == king)
                {
                    continue;
                }

                // Hidden at startup so an empty slot never shows until SetKingData fills it.
                king.isVisible = false;
                _itemsList.Add(king);
            }

            if (null != _BillboardButton)
            {
                EventDelegate.Add(_BillboardButton.onClick, OnOpenBillboardButton);
            }
        }

        //点击打开排行榜
        private void OnOpenBillboardButton()
        {
            BillboardLogic.Instance().OpenFactionContributionBillboard();
        }

        public override void Clear()
        {
            // The base clear runs first, then every slot is hidden. Their old text stays until the
            // next SetKingData.
            base.Clear();
            foreach (FactionKingItem item in _itemsList)
            {
                item.isVisible = false;
            }
        }

        public void SetKingData(int index, string roleName, string factionName)
        {
            // An index outside 0..count-1 returns null, and the call is then ignored.
            FactionKingItem item = GetKingItem(index);

            if (null == item)
            {
                return;
            }

            item.SetRoleName(roleName);
            item.SetFactionName(factionName);
            // Made visible only after both labels are set, so the slot never appears with stale
            // text.
            item.isVisible = true;
        }

        public FactionKingItem GetKingItem(int index)
        {
            // Checks against the number of slots actually found, which may be fewer than three.
            if (index < 0 || index >= _itemsList.Count)
            {
                return null;
            }

            return _itemsList[index];
        }

    }
}
