/*
 * The wing strengthen page: the shared remake page plus a wing display container and labels for
 * wing level, wing name, and current and next level. The container's vertical position can be
 * switched among heights read from a UIParam on it, keeping its x and z from Awake.
 */
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Engine.Render;
using NGUIExtension;

namespace Game.UI
{
    public class WingStrengthenPage : WingRemakeBasePage
    {
        GameObject m_WngContainer;
        UILabel m_WingLevel;
        UILabel m_WingName;
        UILabel m_CurLevel;
        UILabel m_NextLevel;

        float[] m_WingHeights = null;
        /// <summary>
        /// Static, so shared by every instance. It holds the container position captured in the
        /// latest Awake, and SetWingPos overwrites only y.
        /// </summary>
        static Vector3 s_CacheV = Vector3.zero;

        protected override void Awake()
        {
            base.Awake();

            m_WngContainer = GetChildObject("AvatarContainer", true);
            m_WingLevel = GetChild<UILabel>("WingLevel", true);
            m_WingName = GetChild<UILabel>("WingName", true);
            m_CurLevel = GetChild<UILabel>("CurLevel", true);
            m_NextLevel = GetChild<UILabel>("NextLevel", true);

            if (m_WngContainer != null)
            {
                // Captures the starting position so later moves keep this x and z.
                s_CacheV = m_WngContainer.transform.localPosition;

                UIParam param = m_WngContainer.GetComponent<UIParam>();
                if (param != null)
                {
                    // floatParams becomes the height table used by SetWingPos. Without a UIParam
                    // the table stays null and moves are ignored.
                    m_WingHeights = param.floatParams;
                }
            }
        }

        public GameObject wingContainer
        {
            get { return m_WngContainer; }
        }

        public void SetWingLevel(string level)
        {
            if (m_WingLevel != null)
            {
                m_WingLevel.text = level;
            }
        }

        public void SetWingName(string name)
        {
            if (m_WingName != null)
            {
                m_WingName.text = name;
            }
        }

        public void SetCurLevel(string level)
        {
            if (m_CurLevel != null)
            {
                m_CurLevel.text = level;
            }
        }

        public void SetNextLevel(string level)
        {
            if (m_NextLevel != null)
            {
                m_NextLevel.text = level;
            }
        }

        /// <summary>
        /// For example, with heights {0, 20, 40}, index 2 sets y to 40. Index 3 or above is
        /// ignored, and the index must be non-negative. The container is non-null here, because the
        /// heights are only read when it exists.
        /// </summary>
        public void SetWingPos(int index)
        {
            if (m_WingHeights == null || index >= m_WingHeights.Length)
            {
                return;
            }

            float height = m_WingHeights[index];
            s_CacheV.y = height;
            m_WngContainer.transform.localPosition = s_CacheV;
        }

        /// <summary>
        /// Blanks the labels after the base page is cleared. The container keeps its last position.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetWingLevel(string.Empty);
            SetWingName(string.Empty);
            SetCurLevel(string.Empty);
            SetNextLevel(string.Empty);
        }
    }
}
