/*
 * Shows a system icon, an info text and a red point, and forwards button clicks to
 * SystemPredictLogic.OnTriggerPredictButton. The icon's atlas at Awake is kept as the default, so
 * SetSystemIcon can switch atlases and fall back to that default.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class SystemPredictDialog : Dialog
    {
        private UISprite m_systemIcon;
        private UILabel m_info;
        private UIButton m_predictButton;
        private UIAtlas m_defaultAtlas;
        private UISprite m_redPointSprite;

        public SystemPredictDialog()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            m_systemIcon = this.GetChild<UISprite>("SystemIcon", true);
            m_info = this.GetChild<UILabel>("Info", true);
            m_predictButton = this.GetChild<UIButton>("Button", true); ;
            m_redPointSprite = this.GetChild<UISprite>("RedPoint", true);

            if (null != m_predictButton)
            {
                EventDelegate.Add(m_predictButton.onClick, OnUIClick);
            }

            if ( null != m_systemIcon )
            {
                // Captured before any SetSystemIcon call, so it is the atlas set on the prefab.
                m_defaultAtlas = m_systemIcon.atlas;
            }
        }

        private void OnUIClick()
        {
            SystemPredictLogic.Instance().OnTriggerPredictButton();
        }

        /// <summary>
        /// 设置红点显示与否
        /// </summary>
        /// <param name="show">是否显示</param>
        public void ShowRedPoint(bool show)
        {
            if( null != m_redPointSprite )
            {
                m_redPointSprite.isVisible = show;
            }
        }

        public void SetSystemIcon(string path, UIAtlas atlas = null)
        {
            if(null != m_systemIcon)
            {
                if( null == atlas )
                {
                    // A null atlas means the default, so SetSystemIcon(name) without an atlas
                    // always uses the prefab atlas, not the last one set.
                    atlas = m_defaultAtlas;
                }
                
                m_systemIcon.atlas = atlas;
                m_systemIcon.spriteName = path;
            }
        }

        public void SetInfo(string info)
        {
            if( null != m_info )
            {
                m_info.text = info;
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Clearing restores the default atlas with an empty sprite name and empties the info
            // text. The red point is left as it was.
            this.SetSystemIcon(string.Empty);
            this.SetInfo(string.Empty);
        }
    }
}
