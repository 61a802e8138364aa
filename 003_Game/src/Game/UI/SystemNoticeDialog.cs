/*
 * Collects appended notice text in a UISystemNotice child, and discards all of it on Clear and on
 * Close.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class SystemNoticeDialog : Dialog
    {
        protected UISystemNotice _systemNotice;
        public SystemNoticeDialog()
            : base()
        {
        
        }   

        protected override void Awake()
        {
            base.Awake();

            _systemNotice = this.AddComponentToChild<UISystemNotice>("SystemNotice", true);
        }

        public void AppendText(string text)
        {
            if ( null != _systemNotice )
            {
                _systemNotice.AppendText(text);
            }
        }

        public override void Clear()
        {
            base.Clear();

            if ( null != _systemNotice )
            {
                _systemNotice.RemoveAllItem();
            }
        }
        public override void Close()
        {
            base.Close();
            // Close runs the base close first and then Clear, so a reopened dialog starts with no
            // old notices.
            this.Clear();
        }
    }
}
