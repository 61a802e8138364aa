/*
 * Drives the pulse screen, which has a property description label and a list of pulse nodes built
 * from the PulseContainer/ListItem template. Items are keyed by pulseID. AddPulseItem always
 * appends, and UpdatePulseItem updates a matching item or adds one when none is found. Red dots
 * are set by list position, not by pulseID. All public calls do nothing when the list control was
 * not created.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    public class PulseDialog : Dialog
    {
        UILabel _lblPropertyDesc;          //属性描述

        UIListCtrl _pulseList;

        public PulseDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            //文本
            _lblPropertyDesc = GetChild<UILabel>("PropertyContainer/AllPropertyDesc");

            _pulseList = AddComponentToChild<UIListCtrl>("PulseContainer");

            GameObject listItemRoot = GetChildObject("PulseContainer/ListItem");

            // The listener is attached only when the list control exists. The template found above
            // is passed even when that lookup returned null.
            if (_pulseList != null)
                _pulseList.SetListener(new ListCtrlListener<PulseItem, PulseItemData>(listItemRoot, _pulseList.gameObject));

        }

        //设置经脉按钮上的红点
        public void SetPulseRedPoint(int index, bool show)
        {
            if (_pulseList != null)
            {
                // The index is a position in the list, and "as" yields null when the item is not a
                // PulseItem, so the call is skipped for a wrong type or an out-of-range position.
                PulseItem item = _pulseList.GetItem(index) as PulseItem;
                if (item != null)
                {
                    item.SetRedPoint(show);
                }
            }
        }

        //设置属性描述
        public void SetPropertyInfo(string _desc)
        {
            if (_lblPropertyDesc != null)
            {
                _lblPropertyDesc.text = _desc;
            }
        }

        //添加经脉
        public void AddPulseItem(PulseItemData pulseData)
        {
            if (_pulseList != null)
            {
                // No duplicate check is made, so adding the same pulseID twice creates two items.
                // UpdatePulseItem avoids this.
                _pulseList.AddItem(pulseData, pulseData.pulseID);
            }
        }

        //更新经脉
        public void UpdatePulseItem(PulseItemData pulseData)
        {
            if (_pulseList != null)
            {
                // An index of -1 means no item was found for this pulseID. For example, the first
                // update for pulse 3 appends it, and later updates for pulse 3 rewrite it in
                // place.
                int itemIndex = _pulseList.GetItemIndexByUserData(pulseData.pulseID);
                if (itemIndex == -1)
                {
                    _pulseList.AddItem(pulseData, pulseData.pulseID);
                }
                else
                {
                    // When updated in place, the existing PulseItem keeps its first name,
                    // condition and position because of its own initialized flag.
                    _pulseList.UpdateItemAt(itemIndex, pulseData);
                }
            }
        }

        //移除所有item
        public void RemoveAllPulseItem()
        {
            if (_pulseList != null)
            {
                _pulseList.RemoveAllItem();
            }
        }
    }
}
