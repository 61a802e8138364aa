/*
 * Shows one voice clip inside a chat bubble: a background that doubles as the play button, a
 * duration label, an unread marker and a speaking animation. UIChatLabel fills it through
 * SetContentURL, SetSpeakTime and SetHasRead, and a click passes the stored URL to
 * playVoiceCallback.
 */
namespace Engine.UI
{
    using UnityEngine;

    internal class ChatSpeakVoiceItem : UIComponent
    {
        private UISprite mVoiceBackgroundSprite;
        private UILabel mVoiceTimeLabel;
        private UISprite mNotReadSprite;
        private string mContentURL;
        private UIButton mVoiceButton;
        /// <summary>
        /// Set by UIChatLabel; receives mContentURL when the background is clicked, and a null
        /// callback makes the click do nothing.
        /// </summary>
        public UIChatLabel.PlayVoice playVoiceCallback;
        private UISpriteAnimation mVoiceEffect;

        protected override void Awake()
        {
            base.Awake();
            this.mVoiceBackgroundSprite = base.GetChild<UISprite>("VoiceBackground", true);
            this.mVoiceTimeLabel = base.GetChild<UILabel>("VoiceTime", true);
            this.mNotReadSprite = base.GetChild<UISprite>("NotReadSprite", true);
            // The same VoiceBackground child is read both as the sprite that gives the width and
            // as the button, so the whole background is clickable.
            this.mVoiceButton = base.GetChild<UIButton>("VoiceBackground", true);
            this.mVoiceEffect = base.GetChild<UISpriteAnimation>("VoiceAnimation", true);
            if (this.mVoiceButton != null)
            {
                EventDelegate.Add(this.mVoiceButton.onClick, new EventDelegate.Callback(this.OnButtonClick));
            }
            // Starts paused on the first frame; playback only begins when PlayVoiceAnimation(true)
            // is called.
            this.PlayVoiceAnimation(false);
        }

        public void PlayVoiceAnimation(bool value)
        {
            if (this.mVoiceEffect != null)
            {
                if (value)
                {
                    this.mVoiceEffect.Play();
                }
                else
                {
                    // Rewinding before pausing leaves the first frame showing instead of whichever
                    // frame was current.
                    this.mVoiceEffect.ResetToBeginning();
                    this.mVoiceEffect.Pause();
                }
            }
        }

        private void OnButtonClick()
        {
            if (this.playVoiceCallback != null)
            {
                this.playVoiceCallback(this.mContentURL);
            }
        }

        public float width
        {
            get
            {
                // Returns 1 with no background sprite, so UIChatLabel still reserves at least one
                // blank character for the clip.
                if (this.mVoiceBackgroundSprite == null)
                {
                    return 1f;
                }
                return (float) this.mVoiceBackgroundSprite.width;
            }
        }

        public void SetContentURL(string url)
        {
            this.mContentURL = url;
        }

        public void SetSpeakTime(string voiceLength)
        {
            if (this.mVoiceTimeLabel != null)
            {
                this.mVoiceTimeLabel.text = voiceLength;
            }
        }

        public void SetHasRead(bool hasRead)
        {
            if (this.mNotReadSprite != null)
            {
                // The marker shows while the clip is unheard, so passing true hides it.
                this.mNotReadSprite.isVisible = !hasRead;
            }
        }
    }
}
