/*
 * Ride property page for improvement progress: level, experience text and bar, ride name, and a
 * list of material items keyed by global index. The material list is created only when its item
 * template exists, so every material method does nothing without it. UpdateMaterial adds a record
 * whose index is not yet listed and refreshes it otherwise, and Clear blanks the progress fields.
 */
namespace Game.UI
{

    using Engine;
    using Engine.UI;
    using Game.GameLogic;

    public class RideImprovePage : RidePropertyPage, IPropertyPageListener
    {
        private UILabel m_ImproveLevel;
        private UILabel m_ImproveExp;
        private UIProgressBar m_ImproveExpBar;
        private UIListCtrl m_MaterialList;
        private UILabel m_RideName;

        protected override void Awake()
        {
            base.Awake();
            m_ImproveLevel = GetChild<UILabel>("ImproveLevel");
            m_ImproveExp = GetChild<UILabel>("ImproveExp");
            m_ImproveExpBar = GetChild<UIProgressBar>("ImproveExpBar");
            m_RideName = GetChild<UILabel>("RideName");
            UnityEngine.GameObject go = GetChildObject("MaterialListPanel/ItemList/ListItem");
            // The template is checked before attaching the list control, so a page without it
            // leaves m_MaterialList null.
            if( go != null )
            {
                m_MaterialList = AddComponentToChild<UIListCtrl>("MaterialListPanel/ItemList");
                m_MaterialList.SetListener(new ListCtrlListener<ItemRepeatListItem, ItemRepeatListItemData>(go, m_MaterialList.gameObject));
            }
        }

        public void SetRideName( string rideName )
        {
            if(m_RideName != null)
            {
                m_RideName.text = rideName;
            }
        }

        public void RemoveAllMaterial()
        {
            if(m_MaterialList != null)
            {
                m_MaterialList.RemoveAllItem();
            }
        }

        public void AddMaterial(ItemRepeatListItemData data)
        {
            if (m_MaterialList != null)
            {
                // The global index is the user data; UpdateMaterial and RemoveMaterial look rows
                // up by the same value.
                m_MaterialList.AddItem(data, data.globalIndex);
            }
        }

        public void UpdateMaterial(ItemRepeatListItemData data)
        {
            if(m_MaterialList != null)
            {
                // -1 means no row holds this global index, so the record is added instead of
                // updated.
                int nIndex = m_MaterialList.GetItemIndexByUserData(data.globalIndex);
                if(nIndex == -1)
                {
                    AddMaterial(data);
                }
                else
                {
                    m_MaterialList.UpdateItemAt(nIndex, data);
                }
            }
        }

        public void RemoveMaterial(ushort globalIndex)
        {
            if(m_MaterialList != null)
            {
                // A global index not in the list is ignored.
                int nIndex = m_MaterialList.GetItemIndexByUserData(globalIndex);
                if (nIndex != -1)
                {
                    m_MaterialList.RemoveItem(nIndex);
                }
            }
        }

        public void SetImproveLevel( string level )
        {
            if (m_ImproveLevel != null)
            {
                m_ImproveLevel.text = level;
            }
        }

        public void SetImproveExp( string exp )
        {
            if(m_ImproveExp != null)
            {
                m_ImproveExp.text = exp;
            }
        }

        public void SetImproveExpBar( float value )
        {
            if(m_ImproveExpBar != null)
            {
                // The progress bar value is a fraction from 0 to 1; Clear sets it to 0.
                m_ImproveExpBar.value = value;
            }
        }

        public override void Clear()
        {
            base.Clear();
            SetImproveExp(string.Empty);
            SetImproveExpBar(0.0f);
            SetImproveLevel(string.Empty);
            // Also blanks the required level text kept by the base page.
            SetRequireLevel(string.Empty);
        }
    }
}
