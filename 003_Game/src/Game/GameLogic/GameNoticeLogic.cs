/*
 * Welfare tab that shows one game notice. SetNotice stores the title, label and content in a held
 * instance and raises a flag that lights the red point. Entering the tab pushes the stored text to
 * the page, clears the flag and reports the label to WelfareLogic.
 */
using UnityEngine;

using World;
using Data;

using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Plain holder for the current notice; its strings start empty, so a notice that was never set
    /// shows blank text.
    /// </summary>
    public class GameNoteiceInst
    {
        public string title = string.Empty;
        public string label = string.Empty;
        public string content = string.Empty;
    }

    public class GameNoticeLogic : WelfareBaseCore
    {
        private static GameNoticeLogic _instance;

        private bool _updated = false;
        private GameNoticePage _noticePage = null;
        private GameNoteiceInst _noticeInst = new GameNoteiceInst();

        /// <summary>
        /// Instance returns whichever object was constructed last, since each construction
        /// overwrites the static field.
        /// </summary>
        public GameNoticeLogic()
        {
            _instance = this;
        }

        static GameNoticeLogic()
        {

        }

        /// <summary>
        /// Returns the static field, which the constructor assigns.
        /// </summary>
        public static GameNoticeLogic Instance()
        {
            return _instance;
        }

        public void SetWelfarePage(GameNoticePage gameNotice)
        {
            _noticePage = gameNotice;
        }

        public override void OnEnter()
        {
            base.OnEnter();

            SetTitle(_noticeInst.title);
            SetContent(_noticeInst.content);

            // The flag is cleared on entry, so the red point goes off once the player opens the
            // tab and stays off until SetNotice runs again.
            _updated = false;
            WelfareLogic.Instance().UpdateGameNoticeItem(_noticeInst.label);
        }

        public void SetTitle(string title)
        {
            if (null != _noticePage)
            {
                _noticePage.SetTitle(title);
            }
        }

        public void SetContent(string content)
        {
            if (null != _noticePage)
            {
                _noticePage.SetContent(content);
            }
        }

        public void SetNotice(string title, string label, string content)
        {
            _noticeInst.title = title;
            _noticeInst.label = label;
            _noticeInst.content = content;

            _updated = true;
        }

        public string GetNoticeLabel()
        {
            return _noticeInst.label;
        }

        public override bool IsShowRedPoint()
        {
            return _updated;
        }
    }
}
