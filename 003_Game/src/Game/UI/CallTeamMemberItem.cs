/*
 * A pooled data record and the list row that shows it, with a description, a location, a countdown
 * and accept and refuse buttons. The list control passes each CallTeamMemberItemData to Assign,
 * which copies the role id, the texts and the countdown seconds onto the row. The row keeps only
 * the role id, and Accept and Refuse pass that id to CallTeamMemberLogic. Rows are matched to
 * records by role id through IsUserDataEqual.
 */
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class CallTeamMemberItemData : Engine.Pool.SimplePool<CallTeamMemberItemData>, Engine.UI.IListItemDataListener
    {
        public  ulong    roleID;
        public  string   desc     = string.Empty;
        public  string   location = string.Empty;
        /// <summary>
        /// Countdown start in seconds. Reset restores the same 5, so a reused pooled record starts
        /// like a new one.
        /// </summary>
        public  int      remainTime = 5;

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed ulong. Unboxing any other boxed type, such as an int,
            // throws InvalidCastException.
            return roleID == (ulong)userData;
        }

        /// <summary>
        /// Puts all four fields back to their initial values and returns this, so calls can be
        /// chained.
        /// </summary>
        public CallTeamMemberItemData Reset()
        {
            roleID = 0;
            desc = string.Empty;
            location = string.Empty;
            remainTime = 5;
            return this;
        }

        public  void  ToPool()
        {
            CallTeamMemberItemData.ToPool(this);
        }
    }

    public class CallTeamMemberItem : UIListItem, IListItemListener<CallTeamMemberItemData>
    {
        UIDigitCountDown m_timeCtrl;

        ulong m_roleID;

        UILabel m_desc;
        UILabel m_location;
        UIButton m_acceptButton;
        UIButton m_refuseButton;

        protected override void Awake()
        {
            base.Awake();

            m_desc = GetChild<UILabel>("Desc");
            m_location = GetChild<UILabel>("Location");

            m_timeCtrl = AddComponentToChild<UIDigitCountDown>("BG/Time");
            if(null != m_timeCtrl)
            {
                m_timeCtrl.SetShowType((int)DigitCountDownShowType.Units);
            }

            m_acceptButton = GetChild<UIButton>("Accept");
            m_refuseButton = GetChild<UIButton>("Refuse");

            if(null != m_acceptButton)
            {
                EventDelegate.Add(m_acceptButton.onClick, OnTriggerAccept);
            }
            if(null != m_refuseButton)
            {
                EventDelegate.Add(m_refuseButton.onClick, OnTriggerRefuse);
            }
        }

        public void Assign(CallTeamMemberItemData item)
        {
            m_roleID = item.roleID;
            if (null != m_desc)
            {
                m_desc.text = item.desc;
            }

            if (null != m_location)
            {
                m_location.text = item.location;
            }

            if(null != m_timeCtrl)
            {
                // Passes the record's seconds to the countdown on every Assign, so a reused row
                // shows the new record's time.
                m_timeCtrl.SetRemainTime(item.remainTime);
            }
        }

        void OnTriggerAccept()
        {
            CallTeamMemberLogic.Instance().onTriggerAccept(m_roleID);
        }

        void OnTriggerRefuse()
        {
            CallTeamMemberLogic.Instance().onTriggerRefuse(m_roleID);
        }
    }
}
