/*
 * One entry of the activity list in WebActivityDialog, showing the activity name and a red-point
 * marker.
 */
using UnityEngine;
using Engine.UI;
using SDK.Lib;

namespace Game.UI
{
    public class WebActivityItem : UIListItem, IListItemListener<WebActivityItemData>
    {
        UILabel mNameLabel;
        UISprite mRedPointSprite;

        uint mShareID;


        public WebActivityItem()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mNameLabel = GetChild<UILabel>("WebActivityName");
            mRedPointSprite = GetChild <UISprite>("RedPoint");
        }

        public void Assign(WebActivityItemData data)
        {
            mShareID = data.webActivityID;

            SetName(data.webActivityName);
            SetRedPoint(data.redPoint);
            // The uint ID stored here is what WebActivityDialog reads back through
            // GetSelItemUserData and casts to uint on selection.
            SetUserData(data.webActivityID);
        }
        
        private void SetName(string title)
        {
            if (mNameLabel != null)
            {
                mNameLabel.text = title;
            }
        }

        /// <summary>
        /// Runs on every Assign, so a reused row takes the red-point state of its new entry.
        /// </summary>
        private void SetRedPoint(bool visible)
        {
            if (mRedPointSprite != null)
            {
                mRedPointSprite.isVisible = visible;
            }
        }
    }
}
