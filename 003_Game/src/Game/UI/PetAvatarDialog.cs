/*
 * Shows one pet's name and quality sprite, and hands out the child object where a caller places
 * the avatar. Pressing the end-play button, when the prefab has one, forwards to
 * PetEggRewardLogic.OnClickAvatarEndPlay.
 */
namespace Game.UI
{
    using Engine.UI;
    using Engine.Utility;
    using UnityEngine;

    public class PetAvatarDialog : Dialog
    {
        private UILabel m_NameLabel;
        private UISprite m_QualitySprite;
        private GameObject m_AvatarContainer;
        private UIButton m_EndPlayButton;

        public PetAvatarDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            m_NameLabel = GetChild<UILabel>("Name", true);
            m_QualitySprite = GetChild<UISprite>("Quality", true);
            m_AvatarContainer = GetChildObject("AvatarPos", true);
            m_EndPlayButton = GetChild<UIButton>("EndPlayButton", false);
            if (m_EndPlayButton != null)
            {
                EventDelegate.Add(m_EndPlayButton.onClick, OnClickEndPlayButton);
            }
        }

        /// <summary>
        /// Does no work of its own: the reward logic singleton handles what ending playback means
        /// for this dialog.
        /// </summary>
        private void OnClickEndPlayButton()
        {
            Game.GameLogic.PetEggRewardLogic.Instance().OnClickAvatarEndPlay();
        }

        public GameObject GetAvatarContainer()
        {
            return m_AvatarContainer;
        }

        public void SetName(string name)
        {
            if (m_NameLabel != null)
            {
                m_NameLabel.text = name;
            }
        }

        public void SetQuality(string quality)
        {
            if (m_QualitySprite != null)
            {
                // The quality string is used directly as the sprite name, so it must name a sprite
                // in the sprite's current atlas.
                m_QualitySprite.spriteName = quality;
            }
        }
    }
}
