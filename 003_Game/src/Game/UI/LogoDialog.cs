/*
 * Shows a logo sprite and fades it out. SetLogo swaps the sprite, and FadeOut enables the Logo's
 * TweenAlpha, which starts the NGUI tweener running. Both do nothing when their child was not
 * found.
 */
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    internal class LogoDialog : Dialog
    {
        private UISprite _logo = null;
        private TweenAlpha _tween = null;

        protected override void Awake()
        {
            base.Awake();

            _logo = GetChild<UISprite>("Logo", true);
            _tween = GetChild<TweenAlpha>("Logo", false);
        }

        public void SetLogo(string sprite)
        {
            if (null != _logo)
            {
                _logo.spriteName = sprite;
            }
        }

        public void FadeOut()
        {
            if (null != _tween)
            {
                _tween.enabled = true;
            }
        }
    }
}//namespace
