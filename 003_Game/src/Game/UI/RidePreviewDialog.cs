/*
 * Previews rides by star level: a list of star entries fed from pooled records keyed by star
 * level, plus an avatar container and name and level labels. Clicking an entry reports its star
 * level to the ride preview logic, and SetSelectStar selects the entry whose star level matches
 * the given value.
 */
using Engine;
using Engine.UI;
using System;
using Game.GameLogic;
using Game.UI;
using Engine.Assets;

namespace Game.UI
{
    public class RidePreviewDialog : Dialog
    {
        /// <summary>
        /// Kept as a field after being handed to the list control.
        /// </summary>
        private ListCtrlListener<RidePreviewListItem, RidePreviewListItemData> m_RideStarListener;
        private UIListCtrl m_RideStarList;
        private UnityEngine.GameObject m_AvatarContainer;
        private UILabel m_RideName;
        private UILabel m_RideStarLevel;

        protected override void Awake()
        {
            base.Awake();

            m_RideStarList = AddComponentToChild<UIListCtrl>("SubPanel/RideList");
            if(m_RideStarList != null)
            {
                UnityEngine.GameObject go = GetChildObject("SubPanel/RideList/ListItem");
                m_RideStarListener = new ListCtrlListener<RidePreviewListItem, RidePreviewListItemData>(go, m_RideStarList.gameObject);
                m_RideStarList.SetListener(m_RideStarListener);
            }
            
            m_AvatarContainer = GetChildObject("AvatarContainer");
            m_RideName = GetChild<UILabel>("RideName");
            m_RideStarLevel = GetChild<UILabel>("RideStarLevel");            
        }

        public UnityEngine.GameObject container
        {
            get
            {
                return m_AvatarContainer;
            }
        }

        public void SetRideName( string name )
        {
            if(m_RideName != null)
            {
                m_RideName.text = name;
            }
        }

        public void SetRideStarLevel( string level )
        {
            if(m_RideStarLevel != null)
            {
                m_RideStarLevel.text = level;
            }
        }

        public void RemoveAllRideStar()
        {
            if(m_RideStarList != null)
            {
                m_RideStarList.RemoveAllItem();
            }
        }

        public void AddRideStar(RidePreviewListItemData data)
        {
            if(m_RideStarList != null)
            {
                // Star level is the user data, matched by RidePreviewListItemData.IsUserDataEqual.
                m_RideStarList.AddItem(data, data.rideStarLevel);
            }
        }

        public void SetSelectStar(ushort rideOrder)
        {
            if(m_RideStarList != null)
            {
                // The matched row index goes straight to SetSelItem; the other lookups here treat
                // -1 as not found, and QuestTracePage passes -1 to reset a selection.
                int nIndex = m_RideStarList.GetItemIndexByUserData(rideOrder, true);
                m_RideStarList.SetSelItem(nIndex);
            }
        }
    }

    public class RidePreviewListItem : UIListItem, IListItemListener<RidePreviewListItemData>
    {
        private UILabel m_RideStarName;
        /// <summary>
        /// Copied from the record in Assign and reported when the entry is triggered.
        /// </summary>
        private ushort m_RideStarLevel;

        protected override void Awake()
        {
            base.Awake();
            m_RideStarName = GetChild<UILabel>("RideStarName");            
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // Reports the star level from the last Assign after the base trigger handling.
            RidePreviewLogic.Instance().OnSelectPreviewRide(m_RideStarLevel);
        }

        public void Assign(RidePreviewListItemData data)
        {
            m_RideStarLevel = data.rideStarLevel;
            // The name label is required; it is set without a null check.
            m_RideStarName.text = data.rideStarName;
        }
    }

    public class RidePreviewListItemData : Engine.Pool.SimplePool<RidePreviewListItemData>, IListItemDataListener, Engine.Pool.IPool<RidePreviewListItemData>
    {
        public ushort rideStarLevel;
        public string rideStarName;
        
        public bool IsUserDataEqual(object data)
        {
            // Convert.ToUInt16 accepts any numeric user data, so a boxed int 3 matches star level
            // 3; values outside 0 to 65535 throw OverflowException.
            return rideStarLevel == Convert.ToUInt16(data);
        }

        public RidePreviewListItemData Reset()
        {
            // Returns this so a pooled record can be reset and filled in one expression.
            rideStarLevel = 0;
            rideStarName = string.Empty;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
