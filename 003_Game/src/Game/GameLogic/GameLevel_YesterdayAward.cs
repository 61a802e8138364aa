/*
 * Singleton page logic for claiming yesterday's leftover materials. It reads the leftover map from
 * GameLevelManager and turns each entry into pooled item data built from
 * MaterialLeftAwardTemplateData. The items are forwarded to a YesterdayAwardPage set through
 * SetPage, and every page operation is skipped while no page is set. GameLevelLogic refreshes the
 * list when leftover data arrives while the page is shown. The same count threshold drives both
 * the list and the red point.
 */
using System;
using Engine.Utility;
using Game.UI;
using TELNERIO.Common.GameLevelDef;
using TY.TableDefine;
using UnityEngine;
using Data;
using Engine.Pool;
using World;

namespace Game.GameLogic
{
    public class GameLevel_YesterdayAward : GameLevelCore
    {
        /// <summary>
        /// Threshold on the number of leftover entries. At most this many counts as nothing to
        /// claim, in both UpdateList and IsShowRedPoint.
        /// </summary>
        private const int InitSize = 1;
        private static GameLevel_YesterdayAward ms_instance = null;

        public static GameLevel_YesterdayAward Instance()
        {
            return ms_instance??(ms_instance = new GameLevel_YesterdayAward());
        }

        public bool IsShow()
        {
            if (m_Page == null)
            {
                return false;
            }

            return m_Page.IsShow();
        }

        private YesterdayAwardPage m_Page = null;
        public void SetPage(YesterdayAwardPage page)
        {
            m_Page = page;
        }

        /// <summary>
        /// Entering the page hides the dialog's arrows and rebuilds the list.
        /// </summary>
        public override void OnEnter()
        {
            GameLevelLogic.Instance().SetArrowVisible(false);
            UpdateList();
        }

        public override void OnLeave()
        {
            
        }

        /// <summary>
        /// Rebuilds the list from scratch each time. With one entry or none, the no-award text is
        /// shown and nothing is listed. With two or more, the text is cleared and every entry that
        /// has a template is added; for example, three entries where one lacks a template give two
        /// items.
        /// </summary>
        public void UpdateList()
        {
            ClearAllItem();
            var roleMaterialLefts = WorldSingleton<GameLevelManager>.Instance().GetRoleMaterialLeftData();
            if (roleMaterialLefts.Count <= InitSize)
            {
                SetInfo(GlobalStringData.YESTERDAY_AWARD_NO_AWARD);
                return;
            }
            SetInfo(string.Empty);
            foreach (var roleMaterialLeft in roleMaterialLefts)
            {
                var itemData = CreateYesterdayItemData(roleMaterialLeft.Key, roleMaterialLeft.Value);
                if (itemData == null)
                {
                    continue;
                }
                AddItem(itemData);
            }
        }

        void SetInfo(string str)
        {
            if (null != m_Page)
            {
                m_Page.SetInfo(str);
            }
        }

        public override bool IsShowRedPoint()
        {
            var count = WorldSingleton<GameLevelManager>.Instance().GetRoleMaterialLeftDataCount();
            return count > InitSize;
        }

        public void AddItem(YesterdayAwardItemData item)
        {
            if (null != m_Page)
            {
                m_Page.AddItem(item);
            }
        }

        /// <summary>
        /// Entries without a template are not sent to the page.
        /// </summary>
        public void UpdateItem(ushort materialId, ushort remain)
        {
            if (null == m_Page)
            {
                return;
            }
            var updateData = CreateYesterdayItemData(materialId, remain);
            if (updateData != null)
            {
                m_Page.UpdateItem(updateData);   
            }
            
        }

        public void ClearAllItem()
        {
            if (null != m_Page)
            {
                m_Page.RemoveAllItem();
            }
        }

        public void RemoveItem(ushort materialId)
        {
            if (null != m_Page)
            {
                m_Page.RemoveItem(materialId);
            }
        }

        /// <summary>
        /// Returns null when no template exists for the ID. Otherwise it fills a pooled item with
        /// the template's icon, name and both costs plus the given remaining count, and appends
        /// each loot entry to the item's reward list.
        /// </summary>
        YesterdayAwardItemData CreateYesterdayItemData(ushort materialLeftId, ushort remain)
        {
            var tmp = MaterialLeftAwardTemplateData.Instance().GetTemplate(materialLeftId);
            if (tmp == null)
            {
                return null;
            }
            var itemData = SimplePool<YesterdayAwardItemData>.FromPool();
            itemData.id = materialLeftId;
            itemData.icon = tmp.MaterialIcon;
            itemData.name = tmp.MaterialName;
            itemData.remain = remain;
            itemData.consumeMoney = tmp.CostMoney;
            itemData.consumeSMoney = tmp.CostSMoney;
            for (int i=0; i<tmp.loots.Count; ++i)
            {
                itemData.rewaord.Add(tmp.loots[i]);
            }
            return itemData;
        }
    }
}
