/*
 * Ride property page that also finds an avatar container object, exposed to callers through
 * container, and a speed label set from a preformatted string.
 */
using Game.GameLogic;
using Engine;
using Engine.Assets;
using Engine.UI;

namespace Game.UI
{
    public class RideActivatePage : RidePropertyPage
    {
        private UnityEngine.GameObject m_AvatarContainer;
        private UILabel m_SpeedLabel;
        protected override void Awake()
        {
            base.Awake();

            m_AvatarContainer = GetChildObject("AvatarContainer");
            this.m_SpeedLabel = GetChild<UILabel>("RideSpeed");

        }

        public UnityEngine.GameObject container
        {
            get
            {
                return m_AvatarContainer;
            }
        }

        public void SetRideSpeed( string speed )
        {
            if(this.m_SpeedLabel != null)
            {
                this.m_SpeedLabel.text = speed;
            }
        }
    }
}
