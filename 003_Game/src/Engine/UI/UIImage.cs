/*
 * Shows a texture loaded from an asset bundle on the UITexture of the same object. SetTexture
 * records the path and hides the texture, then uses a bundle AssetBundleManager already holds or
 * asks AssetLoadManager to load it at the given priority. Both paths end in
 * OnLoadTextureBundleComplete, which applies the bundle's main asset and shows it. An empty path
 * or "null" in any letter case leaves the texture hidden.
 */
namespace Engine.UI
{
    using UnityEngine;
    using VFS;

    public class UIImage : UIComponent
    {
        private UITexture icon;
        private string mTexturePath;
        public UIImage()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            icon = GetComponentWithWarning<UITexture>( true );
        }

        public int TextureDepth
        {
            get
            {
                if (icon != null)
                {
                    return icon.depth;
                }
                // Reports depth 1 when there is no UITexture.
                return 1;
            }
            set
            {
                if (icon != null)
                {
                    icon.depth = value;
                }
            }
        }
        public string GetTexturePath()
        {
            return mTexturePath;
        }

        public void SetTexture(string path, int priority = 500)
        {
            mTexturePath = path;
            icon.isVisible = false;

            if (string.IsNullOrEmpty(path) || path.ToLower() == "null")
            {
                return;
            }

            AssetBundle bundle = null;
            bundle = AssetBundleManager.Instance().GetAssetBundle(path, false);
            if (bundle != null)
            {
                OnLoadTextureBundleComplete(path, bundle, null, null, null);
                return;
            }
            AssetLoadManager.Instance().LoadBundle(path, OnLoadTextureBundleComplete, null, null,
                                       null, null, priority, false
                                       );
        }

        private void OnLoadTextureBundleComplete(string path, AssetBundle downLoadObject, object param1, object param2, object param3)
        {
            if (downLoadObject == null)
            {
                return;
            }
            // Drops out-of-date loads: after SetTexture("a") and then SetTexture("b"), a late
            // completion for "a" is ignored.
            if (mTexturePath != path)
            {
                return;
            }
            Texture2D texture = downLoadObject.mainAsset as Texture2D;
            if (texture == null)
            {
                Module.Log.Error("UIImage.OnLoadTextureBundleComplete not a texture");
                return;
            }
            icon.mainTexture = texture;
            icon.isVisible = true;
        }

        public void SetTextureUVRect( Rect uvRect )
        {
            icon.uvRect = uvRect;
        }
        /// <summary>
        /// Returns 0 when there is no UITexture instead of failing.
        /// </summary>
        public float GetTextureWidth()
        {
            if (icon == null)
            {
                return 0;
            }
            return icon.width;
        }

        public float GetTextureHeight()
        {
            if (icon == null)
            {
                return 0;
            }
            return icon.height;
        }
    }
}
