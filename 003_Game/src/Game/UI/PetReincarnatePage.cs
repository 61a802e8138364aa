/*
 * Reincarnation tab built on the property page. Besides the inherited attribute list and cost
 * area, it shows the current and next level as digit sprites and as text with names, plus a
 * max-level label. Each setter writes one widget and does nothing when that widget is missing. The
 * next-level and max-level visibility setters are separate, so the caller decides which of the two
 * sections is on screen.
 */
using Engine.UI;
using UnityEngine;
namespace Game.UI
{
	public class PetReincarnatePage : PetPropertyPage
	{
        private UIDigitSprite m_CurLevelDigit;
        private UIDigitSprite m_NextLevelDigit;
        private UILabel m_Level;
        private UILabel m_LevelName;
        private UILabel m_NextLevel;
        private UILabel m_NextLevelName;
        private UILabel m_MaxLevel;
        //界面加载的处理
        protected override void Awake()
        {
            // The base Awake sets up the pet list, attribute list and consume slots before these
            // level widgets are looked up.
            base.Awake();
            
            //当前等级
            m_CurLevelDigit = AddComponentToChild<UIDigitSprite>("CurLevelDigit", true);
            //下一等级
            m_NextLevelDigit = AddComponentToChild<UIDigitSprite>("NextLevelDigit", true);
            //等级描述
            m_Level = GetChild<UILabel>("Level", false);
            //等级名字
            m_LevelName = GetChild<UILabel>("LevelName", false);

            //下一等级
            m_NextLevel = GetChild<UILabel>("NextLevel", false);
            //下一等级名字
            m_NextLevelName = GetChild<UILabel>("NextLevelName", false);
            //已达满阶
            m_MaxLevel = GetChild<UILabel>("MaxLevel", false);

        }

        //设置当前等级数字
        public void SetCurLevelDigit(int digit)
        {
            if (m_CurLevelDigit != null)
            {
                // The level goes to a digit sprite control as an int, not as formatted text.
                m_CurLevelDigit.SetDigit(digit);
            }
        }
        //设置下一等级数字
        public void SetNextLevelDigit(int digit)
        {
            if (m_NextLevelDigit != null)
            {
                m_NextLevelDigit.SetDigit(digit);
            }
        }
        //设置当前级别名字
        public void SetLevel(string levelText)
        {
            if (m_Level != null)
            {
                m_Level.text = levelText;
            }
        }
        //设置等级名字
        public void SetLevelName(string levelName)
        {
            if (m_LevelName != null)
            {
                m_LevelName.text = levelName;
            }
        }
        //设置下一级级别名字
        public void SetNextLevel(string levelText)
        {
            if (m_NextLevel != null)
            {
                m_NextLevel.text = levelText;
            }
        }
        //设置等级名字
        public void SetNextLevelName(string levelName)
        {
            if (m_NextLevelName != null)
            {
                m_NextLevelName.text = levelName;
            }
        }
        //设置下一级标题显隐
        public void SetNextLevelVisible(bool isVisible)
        {
            if (m_NextLevel != null)
            {
                // The next level text and its name are shown or hidden as a pair.
                m_NextLevel.isVisible = isVisible;
            }
            if (m_NextLevelName != null)
            {
                m_NextLevelName.isVisible = isVisible;
            }
        }
        //设置满阶显隐
        public void SetMaxLevelVisible(bool isVisible)
        {
            if (m_MaxLevel != null)
            {
                // Only visibility changes here; the text comes from SetMaxLevel.
                m_MaxLevel.isVisible = isVisible;
            }
        }
        //设置满阶文字
        public void SetMaxLevel(string levelText)
        {
            if (m_MaxLevel != null)
            {
                m_MaxLevel.text = levelText;
            }
        }
    }
}
