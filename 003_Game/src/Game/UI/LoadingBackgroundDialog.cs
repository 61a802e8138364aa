/*
 * Wraps a child image named "Background" so callers can set its texture by path, and shows or
 * hides the dialog by switching its game object on or off.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;
using Game.UI;
using Utils;
namespace Game.UI
{
    public class LoadingBackgroundDialog : UIComponent
    {
        private UIImage backgroundImage;
        public LoadingBackgroundDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            backgroundImage = this.AddComponentToChild<UIImage>("Background", true);
        }

        public void SetLoadingBackground(string texturePath)
        {
            // Before Awake has run the field is still null, so an early call sets no texture.
            if (backgroundImage != null)
            {
                backgroundImage.SetTexture(texturePath, 500);
            }
        }

        public void Show()
        {
            base.gameObject.SetActive(true);
        }

        public void Close()
        {
            base.gameObject.SetActive(false);
        }

    }
}
