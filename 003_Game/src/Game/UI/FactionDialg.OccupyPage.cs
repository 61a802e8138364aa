/*
 * Shows which maps each side holds, using up to three list controls plus four duration labels.
 * Awake builds the lists from SubPanel1/Grid through SubPanel3/Grid, giving each a listener that
 * clones that panel's ListItem template, and AddOccupy and RemoveAllOccupy pick a list by
 * position. Panels whose grid or template is missing are skipped, so the later lists move down an
 * index. For example, with SubPanel1 missing, index 0 refers to SubPanel2. An index outside the
 * built lists makes both methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine;
using Engine.Pool;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// 帮派占领页面
    /// </summary>
    public class FactionOccupyPage : UIPage
    {
        // 各阵营占领的地图列表
        private List<UIListCtrl> _occupysLists;
        // 正义阵营时长上限
        private UILabel _justiceOccupyCount;
        // 正义阵营时长
        private UILabel _justiceAdd;
        // 邪恶阵营时长上限
        private UILabel _evilOccupyCount;
        // 邪恶阵营时长
        private UILabel _evilOccupyCountAdd;

        public FactionOccupyPage()
        {
            
        }

        protected override void Awake()
        {
            base.Awake();

            _occupysLists = new List<UIListCtrl>();

            for (int i = 0; i < 3; ++i)
            {
                // For i = 0 this builds "SubPanel1/Grid", so the panel names in the scene are
                // numbered from 1 while list indexes start at 0.
                string subPanelPath = string.Format("SubPanel{0}/Grid", i + 1);
                UIListCtrl largerListCtrl = AddComponentToChild<UIListCtrl>(subPanelPath);
                // Unity's bool conversion treats a null or destroyed component as false.
                if (!largerListCtrl)
                {
                    continue;
                }

                GameObject largerItemGameObject = GetChildObject(subPanelPath + "/ListItem");
                if (null == largerItemGameObject)
                {
                    continue;
                }

                // Every item in this list is built from the panel's own ListItem object and bound
                // to FactionOccupyListItemData.
                largerListCtrl.SetListener(new ListCtrlListener<FactionOccupyListItem, FactionOccupyListItemData>(largerItemGameObject, largerListCtrl.gameObject));

                // A list is added only after both the control and its template are found, so
                // _occupysLists can hold fewer than three entries.
                _occupysLists.Add(largerListCtrl);
            }

            _justiceOccupyCount = GetChild<UILabel>("JusticeOccupyCount", true);
            _justiceAdd = GetChild<UILabel>("JusticeAdd", true);
            _evilOccupyCount = GetChild<UILabel>("EvilOccupyCount", true);
            _evilOccupyCountAdd = GetChild<UILabel>("EvilAdd", true);
        }

        /// <summary>
        /// 清除指定的帮派占领列表
        /// </summary>
        /// <param name="resultType">结果阵营</param>
        public void RemoveAllOccupy(int resultType)
        {
            UIListCtrl list = _getOccupyListCtrl(resultType);

            if (null == list)
            {
                return;
            }

            list.RemoveAllItem();

            return;
        }

        /// <summary>
        /// 增加占领地图
        /// </summary>
        /// <param name="resultType">结果阵营</param>
        /// <param name="data">数据</param>
        public void AddOccupy(int resultType, FactionOccupyListItemData data)
        {
            UIListCtrl list = _getOccupyListCtrl(resultType);

            if (null == list)
            {
                return;
            }

            // The map ID is passed as user data, which is the value
            // FactionOccupyListItemData.IsUserDataEqual compares against.
            list.AddItem(data, data.mapID);

            return;
        }

        private UIListCtrl _getOccupyListCtrl(int occupyTypeIndex)
        {
            // Checks against the number of lists actually built, not against three, so a skipped
            // panel shortens the valid range.
            if (occupyTypeIndex < 0 || occupyTypeIndex >= _occupysLists.Count)
            {
                return null;
            }

            return _occupysLists[occupyTypeIndex];
        }

        /// <summary>
        /// 设置正义阵营占领时长上限
        /// </summary>
        /// <param name="value">文本</param>
        public void SetJusticeOccupyCount(string value)
        {
            if (null != _justiceOccupyCount)
            {
                _justiceOccupyCount.text = value;
            }
        }

        /// <summary>
        /// 设置正义阵营占领时长
        /// </summary>
        /// <param name="value">文本</param>
        public void SetJusticeAdd(string value)
        {
            if (null != _justiceAdd)
            {
                _justiceAdd.text = value;
            }
        }

        /// <summary>
        /// 设置邪恶阵营占领时长上限
        /// </summary>
        /// <param name="value">文本</param>
        public void SetEvilOccupyCount(string value)
        {
            if (null != _evilOccupyCount)
            {
                _evilOccupyCount.text = value;
            }
        }

        /// <summary>
        /// 设置邪恶阵营占领时长
        /// </summary>
        /// <param name="value">文本</param>
        public void SetEvilOccupyAdd(string value)
        {
            if (null != _evilOccupyCountAdd)
            {
                _evilOccupyCountAdd.text = value;
            }
        }
    }
}
