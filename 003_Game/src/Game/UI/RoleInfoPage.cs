/*
 * Role information page showing base info, combat properties, regeneration, crime and injury
 * values, and HP and power bars. Awake looks up every label and bar by child path once. Callers
 * then push preformatted strings and bar fractions through the setters. The promote button
 * forwards clicks to RoleDataLogic, and AvatarPos exposes the optional Avatar/AvatarPos object to
 * callers.
 */
using System.Collections.Generic;
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    public class RoleInfoPage : UIComponent
    {
        private UILabel m_lblFactionRank;
        private UILabel m_lblRoleLevel;
        private UILabel m_lblRoleJob;
        private UILabel m_lblRoleFaction;
        private UILabel m_lblGuildName;
        private UIButton m_btnPromote;
        /// <summary>
        /// Combat property labels in child order CombatProperty1, CombatProperty2 and so on; list
        /// index 0 maps to CombatProperty1.
        /// </summary>
        private List<UILabel> m_labelCombatProps;
        private UILabel m_lblPowerRegen;
        private UILabel m_lblHPRegen;
        private UILabel m_lblCrimeValue;
        private UILabel m_lblInjureValue;
        private UIProgressBar m_pbHPBar;
        private UIProgressBar m_pbPowerBar;
        private UILabel m_lblHPValue;
        private UILabel m_lblPowerValue;
        /// <summary>
        /// Fetched with false as the lookup flag, unlike most children here, so callers should be
        /// ready for null.
        /// </summary>
        private GameObject m_AvatarPos;

        #region 

        protected override void Awake()
        {
            base.Awake();
            m_lblFactionRank = GetChild<UILabel>("BaseInfo/FactionRank", true);
            m_lblRoleLevel = GetChild<UILabel>("BaseInfo/RoleLevel", true);
            m_lblRoleJob = GetChild<UILabel>("BaseInfo/RoleJob", true);
            m_lblRoleFaction = GetChild<UILabel>("BaseInfo/RoleFaction", true);
            m_lblGuildName = GetChild<UILabel>("BaseInfo/GuildName", true);
            m_btnPromote = GetChild<UIButton>("BaseInfo/PromoteButton", true);

            m_labelCombatProps = new List<UILabel>();
            UILabel label = null;
            // Collects up to nine labels, CombatProperty1 to CombatProperty9, stopping at the
            // first gap. For example, if 1 to 6 exist and 7 is missing, 8 and 9 are ignored even
            // if present, and the list holds 6.
            for (int i = 1; i < 10; i++)
            {
                // Looked up with false because a missing child is expected here and simply ends
                // the scan.
                label = GetChild<UILabel>("CombatInfo/CombatProperty" + i, false);
                if (label == null)
                {
                    break;
                }
                m_labelCombatProps.Add(label);
            }

            m_lblPowerRegen = GetChild<UILabel>("CombatInfo/PowerRegen", true);
            m_lblHPRegen = GetChild<UILabel>("CombatInfo/HPRegen", true);
            m_lblCrimeValue = GetChild<UILabel>("CombatInfo/CrimeValue", true);
            m_lblInjureValue = GetChild<UILabel>("CombatInfo/InjureValue", true);

            m_pbHPBar = GetChild<UIProgressBar>("CombatInfo/HPBar", true);
            m_pbPowerBar = GetChild<UIProgressBar>("CombatInfo/PowerBar", true);
            m_lblHPValue = GetChild<UILabel>("CombatInfo/HPValue", true);
            m_lblPowerValue = GetChild<UILabel>("CombatInfo/PowerValue", true);

            m_AvatarPos = GetChildObject("Avatar/AvatarPos", false);

            if (m_btnPromote != null)
            {
                EventDelegate.Add(m_btnPromote.onClick, OnBtnPromote);
            }
        }

        /// <summary>
        /// Only notifies RoleDataLogic; the page itself changes nothing on click.
        /// </summary>
        private void OnBtnPromote()
        {
            RoleDataLogic.Instance().OnTriggerPromote();
        }

        #endregion

        #region set set method
        /// <summary>
        /// Visibility is decided by the caller; a missing button makes this a no-op.
        /// </summary>
        public void SetRoleImproveBtn(bool visible)
        {
            if (m_btnPromote != null)
            {
                m_btnPromote.isVisible = visible;
            }
        }

        public GameObject AvatarPos
        {
            get
            {
                return m_AvatarPos;
            }
        }

        /// <summary>
        /// Each text setter takes preformatted text and does nothing when its label is missing from
        /// the layout.
        /// </summary>
        public void SetFactionRank(string text)
        {
            if (m_lblFactionRank != null)
            {
                m_lblFactionRank.text = text;
            }
        }

        public void SetRoleLevel(string text)
        {
            if (m_lblRoleLevel != null)
            {
                m_lblRoleLevel.text = text;
            }
        }

        public void SetRoleJob(string text)
        {
            if (m_lblRoleJob != null)
            {
                m_lblRoleJob.text = text;
            }
        }

        public void SetRoleFaction(string text)
        {
            if (m_lblRoleFaction != null)
            {
                m_lblRoleFaction.text = text;
            }
        }

        /// <summary>
        /// index is zero-based into the labels found in Awake, so index 0 writes CombatProperty1.
        /// An index at or past the count is logged and ignored.
        /// </summary>
        public void SetCombatProperty(int index, string text)
        {
            if (index >= m_labelCombatProps.Count)
            {
                Module.Log.Error("RoleInfoPage.SetCombatProperty index out of range:" + index);
                return;
            }
            m_labelCombatProps[index].text = text;
        }

        /// <summary>
        /// The bar takes a fraction from 0 to 1, so callers pass current over max; for example, 350
        /// of 500 HP gives 0.7. The number text is set separately through SetHPText.
        /// </summary>
        public void SetHPBar(float value)
        {
            if (m_pbHPBar != null)
            {
                m_pbHPBar.value = value;
            }
        }

        public void SetHPText(string text)
        {
            if (m_lblHPValue != null)
            {
                m_lblHPValue.text = text;
            }
        }

        /// <summary>
        /// Uses the same fraction convention as SetHPBar; pair it with SetPowerText for the numeric
        /// display.
        /// </summary>
        public void SetPowerBar(float value)
        {
            if (m_pbPowerBar != null)
            {
                m_pbPowerBar.value = value;
            }
        }

        public void SetPowerText(string text)
        {
            if (m_lblPowerValue != null)
            {
                m_lblPowerValue.text = text;
            }
        }

        public void SetCrimeValue(string text)
        {
            if (m_lblCrimeValue != null)
            {
                m_lblCrimeValue.text = text;
            }
        }

        public void SetInjureValue(string text)
        {
            if (m_lblInjureValue != null)
            {
                m_lblInjureValue.text = text;
            }
        }

        public void SetHPRegen(string text)
        {
            if (m_lblHPRegen != null)
            {
                m_lblHPRegen.text = text;
            }
        }

        public void SetPowerRegen(string text)
        {
            if (m_lblPowerRegen != null)
            {
                m_lblPowerRegen.text = text;
            }
        }

        public void SetGuildName(string text)
        {
            if (m_lblGuildName != null)
            {
                m_lblGuildName.text = text;
            }
        }

        #endregion
    }
}
