/*
 * A page with a title label and a content label that callers fill through SetTitle and SetContent;
 * each setter does nothing if its label child was not found.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	public class GameNoticePage : UIPage
	{
        private UILabel mTitle;
        private UILabel mContent;

        public GameNoticePage()
		{

		}

        protected override void Awake()
        {
            this.mTitle = this.GetChild<UILabel>("Title");
            this.mContent = this.GetChild<UILabel>("Content");
        }

        public void SetTitle(string v)
        {
            if (null != this.mTitle)
            {
                this.mTitle.text = v;
            }
        }

        public void SetContent(string v)
        {
            if (null != this.mContent)
            {
                this.mContent.text = v;
            }
        }
    }
}
