namespace Engine.UI
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Picture downloaded from a URL into the UITexture on the same object; a click opens the click URL.
    /// </summary>
    public class UIWWWImage : UIComponent
    {
        private UITexture mTexture;
        private string mUrl;
        private string mClickUrl;

        protected override void Awake()
        {
            base.Awake();
            mTexture = GetComponentWithWarning<UITexture>(true);
        }

        public void SetClickUrl(string url)
        {
            mClickUrl = url;
        }

        /// <summary>
        /// Starts the download; the picture shows when it arrives, unless another URL was set meanwhile.
        /// </summary>
        public void SetTexture(string url)
        {
            mUrl = url;
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            StartCoroutine(Load(url));
        }

        private IEnumerator Load(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error) || url != mUrl || mTexture == null)
            {
                if (!string.IsNullOrEmpty(www.error))
                {
                    Module.Log.Error("UIWWWImage.Load " + url + " failed: " + www.error);
                }
                yield break;
            }
            mTexture.mainTexture = www.texture;
        }

        private void OnClick()
        {
            if (!string.IsNullOrEmpty(mClickUrl))
            {
                Application.OpenURL(mClickUrl);
            }
        }
    }
}
