/*
 * Dialog that lists the maps for the aux bot tutorial. Awake builds the list control from the
 * MapPanel template row. Callers then clear the list with RemoveAllItem and fill it with AddItem,
 * and each row is keyed by its map id.
 */
using Engine;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    public class AuxBotTutorialDialog : Dialog
    {
        private UIListCtrl m_mapList;

	    public AuxBotTutorialDialog () {}

		override protected void Awake()
		{
			base.Awake();
            m_mapList = AddComponentToChild<UIListCtrl>("MapPanel/ItemList", true);
            GameObject li = GetChildObject("MapPanel/ItemList/ListItem",true);
            m_mapList.SetListener(new ListCtrlListener<AuxBotListItem, AuxBotListeItemData>(li, m_mapList.gameObject));
		}
	    public void RemoveAllItem()
	    {
		    if (m_mapList != null)
			   m_mapList.RemoveAllItem();
        }
        public void AddItem(AuxBotListeItemData data)
        {
            if (m_mapList != null)
                m_mapList.AddItem(data, data.mapID, false);
        }
    }
}
