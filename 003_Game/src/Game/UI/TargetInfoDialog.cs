/*
 * Shows the selected target's panel: HP and power bars with value texts, level, name, belong
 * sprites, a damage rank summary, a chant bar and a buff list. Awake looks up the children and
 * wires three callbacks: the panel button to MainUILogic, the rank button to
 * TargetDamageRankLogic, and the chant bar's end to HideChantBar. Callers push each value through
 * the setters. A chant countdown started by SetChantInfo runs in Update and hides the bar at zero.
 * The buff methods manage a list keyed by buff ID.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;


namespace Game.UI
{
    public class TargetInfoDialog : Dialog, IBuffListHelper
    {
        private UIHealthBar m_hpBar = null;
        private UILabel m_labHPvalue = null;
        private UILabel m_labLevel = null;

        private UIHealthBar m_powerBar = null;
        private UILabel m_labPowerValue = null;
        private UILabel m_labTargetName = null;

        private UIButton m_btnClick = null;
        private UISprite m_spRedLogo = null;


        private UIChantBar m_ccChantBar = null;
        /// <summary>
        /// Remaining chant seconds. Update counts down only values above zero, and Interrupt sets
        /// -1 to stop it.
        /// </summary>
        private float m_lastTime = 0;

        /// <summary>
        /// The chant timer's own frame clock. SetChantInfo resets it before starting a countdown.
        /// </summary>
        private GameTime m_gametime = null;

        private UISprite m_belongCircle;
        private UISprite m_belongLogo;

        /// <summary>
        /// Root of the damage rank summary, which ShowDamageRank shows or hides as a whole.
        /// </summary>
        private GameObject m_damageRank;
        private UIButton m_openRankButton;
        private UILabel m_topRank;

        private UIListCtrl m_buffList;

        public TargetInfoDialog() : base() {}

        /// <summary>
        /// 控件初始化
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            m_hpBar = this.AddComponentToChild<UIHealthBar>("HPBar", true);
            m_labHPvalue = this.GetChild<UILabel>("HPValue", true);
            m_labLevel = this.GetChild<UILabel>("Level", true);

            m_powerBar = this.AddComponentToChild<UIHealthBar>("PowerBar", true);
            m_labPowerValue = this.GetChild<UILabel>("PowerValue", true);
            m_labTargetName = this.GetChild<UILabel>("TargetName", true);
            

            m_btnClick = this.GetChild<UIButton>("ClickButton", true);
            // The belong sprites are set by sprite name through SetBelongCircle and
            // SetBelongStatus.
            m_belongCircle = this.GetChild<UISprite>("BelongCircle", true);
            m_belongLogo = this.GetChild<UISprite>("BelongStatus", true);



            if (m_btnClick != null)
            {
                EventDelegate.Add(m_btnClick.onClick, OnBtnClick);
            }

            m_damageRank = GetChildObject("DamageRank", true);
            m_openRankButton = this.GetChild<UIButton>("DamageRank/OpenRank", true);
            m_topRank = this.GetChild<UILabel>("DamageRank/TopRank", true);

            if( m_openRankButton != null )
            {
                EventDelegate.Add(m_openRankButton.onClick, OnUIRankClick);
            }

            m_ccChantBar = this.AddComponentToChild<UIChantBar>("ChantBar", true);
            m_gametime = new GameTime();
            if (m_ccChantBar != null)
            {
                m_ccChantBar.playEnd = OnChantBarPlayEnd;
            }

            // The buff list exists only when the BuffList/BuffItem template is present. Without
            // it, the buff methods do nothing and GetBuffItemCount returns 0.
            GameObject noError1 = GetChildObject("BuffList/BuffItem", false);
            if( null != noError1 )
            {
                m_buffList = this.AddComponentToChild<UIListCtrl>("BuffList", false);
                m_buffList.SetListener(new ListCtrlListener<BuffListItem,BuffListItemData>(noError1, m_buffList.gameObject));
            }
        }

        public void ShowDamageRank(bool isShow)
        {
            if( m_damageRank != null )
            {
                // SetActive toggles the whole GameObject, including the open rank button and the
                // top rank label, unlike the isVisible flags used elsewhere.
                m_damageRank.SetActive(isShow);
            }
        }

        public void SetTopRank(string topRank)
        {
            if( null != m_topRank )
            {
                m_topRank.text = topRank;
            }
        }

        private void OnUIRankClick()
        {
            TargetDamageRankLogic.Instance().OnTriggerOpenRank();
        }

        public void SetBelongStatus(string status)
        {
            if (null != m_belongLogo)
            {
                m_belongLogo.spriteName = status;
            }
        }

        public void SetBelongCircle(string circle)
        {
            if (null != m_belongCircle)
            {
                m_belongCircle.spriteName = circle;
            }
        }
        
        private void OnBtnClick()
        {
            // The click handlers only notify logic singletons; the dialog itself changes nothing
            // on click.
            MainUILogic.Instance().OnTriggerTargetInfoDialog();
        }

        public void SetHPBar(float hpPecet, bool usingSlidreAnim = true)
        {
            if (m_hpBar != null)
            {
                // The value is passed unchanged to UIHealthBar.SetValue, together with the
                // animation flag, which defaults to true.
                m_hpBar.SetValue(hpPecet, usingSlidreAnim);
            }
        }

        public void SetHPValue(string hpValue)
        {
            if (m_labHPvalue != null)
            {
                m_labHPvalue.text = hpValue;
            }
        }


        public void SetLevel(string level)
        {
            if (m_labLevel != null)
            {
                m_labLevel.text = level;
            }
        }

        public void SetPowerBar(float pwPecet, bool usingSlidreAnim = true)
        {
            if (m_powerBar != null)
            {
                m_powerBar.SetValue(pwPecet, usingSlidreAnim);
            }
        }

        public void SetPowerValue(string pwValue)
        {
            if (m_labPowerValue != null)
            {
                m_labPowerValue.text = pwValue;
            }
        }

        public void SetTargetName(string name)
        {
            if (m_labTargetName != null)
            {
                m_labTargetName.text = name;
            }
        }


        private void Update()
        {
            if (m_gametime != null)
            {
                m_gametime.Update();
            }
            

            if (m_lastTime > 0)
            {
                // For example, keepTime 3 with a steady 1-second delta hides the bar on the third
                // Update. The bar's own end callback may hide it sooner.
                m_lastTime -= m_gametime.deltaTime;

                if (m_lastTime <= 0)
                {
                    HideChantBar();
                }
            }
        }

        /// <summary>
        /// 吟唱条播放完毕回调
        /// </summary>
        /// <param name="bar"></param>
        private void OnChantBarPlayEnd(UIChantBar bar)
        {
            HideChantBar();
        }
        /// <summary>
        /// 隐藏吟唱条
        /// </summary>
        public void HideChantBar()
        {
            // This is public so callers can hide the bar directly. It does not reset m_lastTime,
            // so a running timer still calls it again when it reaches zero.
            if (m_ccChantBar != null)
            {
                m_ccChantBar.HideChantBar();
            }
        }

        /// <summary>
        ///   设置吟唱条信息
        /// </summary>
        /// <param name="icon">图标名字</param>
        /// <param name="type">技能类型</param>
        /// <param name="rate">吟唱倍速</param>
        /// <param name="keepTime">吟唱时间</param>
        public void SetChantInfo(string icon, int type, float rate, float keepTime)
        {
            m_gametime.ResetTime();

            // Calling this again while a chant is running restarts the countdown from keepTime.
            m_lastTime = keepTime;

            if (m_ccChantBar != null)
            {
                m_ccChantBar.SetChantInfo(icon, type, rate, keepTime);
            }
            
        }

        /// <summary>
        /// 打断
        /// </summary>
        /// <param name="name"></param>
        public void Interrupt(string name)
        {
            // Stopping the timer first keeps Update from hiding the bar again; the bar is then
            // hidden at once.
            m_lastTime = -1;

            HideChantBar();
        }

        public void RemoveAllBuff()
        {
            if( null != m_buffList )
            {
                m_buffList.RemoveAllItem();
            }
        }

        public void AddBuff(BuffListItemData itemData)
        {
            if( null != m_buffList )
            {
                // buffId is the row key that RemoveBuff and GetBuffItem search for.
                m_buffList.AddItem(itemData, itemData.buffId, false);
            }
        }

        public void RemoveBuff(uint buffID)
        {
            if( null != m_buffList )
            {
                m_buffList.RemoveItemByUserData(buffID, true);
            }
        }

        public BuffListItem GetBuffItem(ushort id)
        {
            if( null != m_buffList )
            {
                // Returns null when no row matches, or when the matched row is not a BuffListItem.
                return m_buffList.GetItemByUserData(id, true) as BuffListItem;
            }

            return null;
        }

        public int GetBuffItemCount()
        {
            // Counts the rows currently in the list.
            return (null != m_buffList ? m_buffList.items.Count : 0);
        }
    }
}
