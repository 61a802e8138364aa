/*
 * Holds three widgets, found or attached on Awake, and lets the logic push preformatted texts into
 * them; each setter does nothing when its widget is missing.
 */
using UnityEngine;
using Engine.UI;
using Data;

namespace Game.UI
{
    /// <summary>
    /// The current map's occupy info: occupying faction, protection time left and the bonus.
    /// </summary>
    public class MapOccupyInfoDialog : Dialog
    {
        UILabel m_faction;
        UIDigitCountDown m_protectTime;
        UILabel m_occupyAdd;

        protected override void Awake()
        {
            base.Awake();
            m_faction = GetChild<UILabel>("OccupyFaction");
            // A UIDigitCountDown is attached to ProtectTime, so the same widget shows either a
            // running countdown or a fixed text.
            m_protectTime = AddComponentToChild<UIDigitCountDown>("ProtectTime");
            m_occupyAdd = GetChild<UILabel>("OccupyAdd");
        }

        public void SetOccupyFaction(string text)
        {
            if (m_faction != null)
                m_faction.text = text;
        }

        /// <summary>
        /// Counts the protection time down in the MAP_PROTECT_TIME text.
        /// </summary>
        public void SetProtectedTime(int remainSec)
        {
            if (m_protectTime == null)
                return;
            // The format is applied on every call because SetProtectText may have put other text
            // on this widget.
            m_protectTime.SetTextFormat(GlobalStringData.MAP_PROTECT_TIME);
            m_protectTime.SetRemainTime(remainSec);
        }

        public void SetProtectText(string text)
        {
            if (m_protectTime != null)
                m_protectTime.SetText(text);
        }

        public void SetOccupyAdd(string text)
        {
            if (m_occupyAdd != null)
                m_occupyAdd.text = text;
        }
    }
}
