/*
 * Shows one equipment slot's row of three fate icons and the line sprites between them. A click on
 * an icon is resolved to the icon's position in _fateIconList. That position goes to
 * FateEquipLogic together with the slot number, which FateEquipPage stores as UInt16 user data.
 * The logic updates each icon's open state, image and quality, and each line's visibility, by
 * position.
 */
using Engine.UI;
using Module;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Game.UI
{
    public class FateEquipItem : UIComponent
    {
        /// <summary>
        /// Icons and lines are collected in separate lists, so a missing child shortens only its
        /// own list and shifts the later entries down.
        /// </summary>
        List<BagItemSlot> _fateIconList = null;
        List<UISprite> _fateLineList = null;

        public FateEquipItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _fateIconList = new List<BagItemSlot>();
            _fateLineList = new List<UISprite>();
            for(int i = 0; i < 3; i++)
            {
                BagItemSlot slot = AddComponentToChild<BagItemSlot>("FateIcon" + (i + 1));
                if(slot != null)
                {
                    _fateIconList.Add(slot);
                    EventDelegate.Add(slot.onClick, OnTriggerFateIcon);
                }
                UISprite line = GetChild<UISprite>("FateLine" + (i + 1));
                if(line != null)
                {
                    _fateLineList.Add(line);
                }
            }

        }

        void OnTriggerFateIcon()
        {
            // The as-cast gives null when the clicked slot is not a BagItemSlot, and that case is
            // ignored.
            BagItemSlot slot = UIItemSlot.current as BagItemSlot;
            if(slot == null)
            {
                return;
            }

            int idx = _fateIconList.IndexOf(slot);
            if(idx == -1)
            {
                Log.Error("FateEquipItem.OnTriggerFateIcon can't find the slot");
                return;
            }
            // The user data holds this row's slot number; with none set the click does nothing.
            object userData = GetUserData();
            if(userData == null)
            {
                return;
            }
            // (ushort) unboxes, so the user data must be a boxed UInt16, as FateEquipPage sets it;
            // any other boxed type throws InvalidCastException.
            GameLogic.FateEquipLogic.Instance().OnTriggerFateEquipSlot((ushort)userData, idx);
        }

        public void SetFateInfo(int idx, bool open, string icon, string qualty)
        {
            BagItemSlot slot = GetFateIcon(idx);
            if(slot == null)
            {
                return;
            }
            // Open state, icon and quality are applied in that order to the same slot.
            slot.SetOpen(open);
            slot.SetIcon(icon);
            slot.SetQuality(qualty);
        }

        /// <summary>
        /// 显示命运连线
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="active"></param>
        public void ShowFateLine(int idx, bool active)
        {
            UISprite line = GetFateLine(idx);
            if(line == null)
            {
                return;
            }
            line.isVisible = active;
        }

        BagItemSlot GetFateIcon(int idx)
        {
            // An index at or past Count returns null, for example 3 when three icons exist;
            // callers treat null as nothing to update.
            if(idx >= _fateIconList.Count)
            {
                return null;
            }
            return _fateIconList[idx];
        }

        UISprite GetFateLine(int idx)
        {
            // Works like GetFateIcon but uses the line list, which can be shorter if a FateLine
            // child is missing.
            if(idx >= _fateLineList.Count)
            {
                return null;
            }
            return _fateLineList[idx];
        }
    }
}
