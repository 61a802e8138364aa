/*
 * Dialog with a fixed set of notice buttons. Awake attaches a PushNoticeItem to each button child,
 * and SetNoticeItemID binds a notice ID to a button by list position. Later calls address a button
 * by that ID to show it, toggle its red point or play its effect. A lookup that finds no button
 * logs an error and the call does nothing else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Engine;
using Engine.UI;
using Game.Network;
using Game.GameLogic;

namespace Game.UI
{
    public class PushNoticeDialog : Dialog
    {
        //所有通知按钮
        private List<PushNoticeItem> mAllNoticeItems;

        public PushNoticeDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mAllNoticeItems = new List<PushNoticeItem>();

            // i takes the values 1 and 2, so list position 0 is PushNoticeButton1 and position 1
            // is PushNoticeButton2. A missing child is skipped, which shifts later positions down.
            for (int i = 1; i < 3; i++)
            {
                PushNoticeItem item = this.AddComponentToChild<PushNoticeItem>("ButtonContainer/PushNoticeButton" + i, true);
                if (item == null)
                {
                    continue;
                }

                mAllNoticeItems.Add(item);
            }
        }

        public void RemoveAllItem()
        {
            // Only hides the buttons. They stay in the list and keep their notice IDs, so later
            // calls by ID still find them.
            foreach (PushNoticeItem item in mAllNoticeItems)
            {
                if (item == null)
                {
                    continue;
                }

                item.isVisible = false;
            }
        }

        public void ShowNoticeItem(ushort noticeID, bool show)
        {
            PushNoticeItem item = GetNoticeItem(noticeID);
            if (item == null)
            {
                return;
            }

            item.isVisible = show;
        }

        public void ShowRedPoint(ushort noticeID, bool show)
        {
            PushNoticeItem item = GetNoticeItem(noticeID);
            if (item == null)
            {
                return;
            }

            item.ShowRedPoint(show);
        }

        public void ShowFX(ushort noticeID, bool play)
        {
            PushNoticeItem item = GetNoticeItem(noticeID);
            if (item == null)
            {
                return;
            }

            item.ShowFx(play);
        }

        /// <summary>
        /// index is a list position (0 or 1 when both children exist), not a notice ID. It must be
        /// called before the ID-based methods can find that button.
        /// </summary>
        public void SetNoticeItemID(int index, ushort noticeID)
        {
            PushNoticeItem item = GetNoticeItemByIndex(index);
            if (item == null)
            {
                return;
            }

            item.SetNoticeID(noticeID);
        }

        private PushNoticeItem GetNoticeItemByIndex(int index)
        {
            if (index < 0 || index >= mAllNoticeItems.Count)
            {
                // Any index outside the list is logged and yields null, so SetNoticeItemID
                // silently does nothing for it.
                Module.Log.Error("PushNoticeDialog.GetNoticeItemByIndex index out of range:" + index);
                return null;
            }

            return mAllNoticeItems[index];
        }

        private PushNoticeItem GetNoticeItem(ushort noticeID)
        {
            // Linear search returning the first match, so if two buttons share an ID only the
            // first is reached. A button never given an ID holds 0 and answers a lookup for notice
            // 0.
            foreach (PushNoticeItem item in mAllNoticeItems)
            {
                if (item == null)
                {
                    continue;
                }

                if (item.GetNoticeID() == noticeID)
                {
                    return item;
                }
            }

            Module.Log.Error("PushNoticeDialog.GetNoticeItem can't find the notice:" + noticeID);
            return null;
        }
    }
}
