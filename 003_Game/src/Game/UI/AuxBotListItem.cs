/*
 * Row view and pooled data record for the aux bot map list. Assign copies the map id and fills the
 * name and type labels. The row's Go button then passes that map id to
 * AuxBotTutorialLogic.GotoAuxBotMap. The record is matched in the list by mapID and goes back to
 * the pool through ToPool.
 */
using System;
using Engine;
using Engine.Pool;
using Engine.UI;


namespace Game.UI
{
    public class AuxBotListItem : UIListItem, IListItemListener<AuxBotListeItemData>
    {
        /// <summary>
        /// Map id from the last Assign; it stays 0 on a row that was never assigned.
        /// </summary>
        private ushort m_MapID;
        private UILabel m_labMapName;
        private UILabel m_labMapType;
        private UIButton m_btnGo;

        public AuxBotListItem():base()
        {
            
        }

        override protected void Awake()
        {
            base.Awake();
            m_labMapName = GetChild<UILabel>("MapName", true);
            m_labMapType = GetChild<UILabel>("MapType", true);
            m_btnGo = GetChild<UIButton>("GoButton", true);
            if (m_btnGo != null)
            {
                EventDelegate.Add(m_btnGo.onClick, OnGoto);
            }
        }
        private void OnGoto()
        {
            Game.GameLogic.AuxBotTutorialLogic.Instance().GotoAuxBotMap(m_MapID);
        }
        public void Assign(AuxBotListeItemData data)
        {
            m_MapID = data.mapID;
            if(m_labMapName != null)
            {
                m_labMapName.text = data.mapName;
            }
            if(m_labMapType != null)
            {
                m_labMapType.text = data.mapType;
            }
        }
    }
    public class AuxBotListeItemData : SimplePool<AuxBotListeItemData>, IListItemDataListener, IPool<AuxBotListeItemData>
    {
        public ushort mapID;
        public string mapName;
        public string mapType;

        public bool IsUserDataEqual(object inUserData)
        {
            // Convert.ToUInt16 accepts any convertible boxed number, so an int key of 12 matches
            // mapID 12. A null key gives 0, and values outside 0 to 65535 throw OverflowException.
            return mapID == Convert.ToUInt16(inUserData);
        }
        public void ToPool()
        {
            SimplePool<AuxBotListeItemData>.ToPool(this);
        }
        public AuxBotListeItemData Reset()
        {
            mapID = 0;
            mapName = string.Empty;
            mapType = string.Empty;

            return this;
        }
    }
}
