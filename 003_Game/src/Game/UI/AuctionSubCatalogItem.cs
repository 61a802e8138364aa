/*
 * Row view and pooled data record for the auction sub-catalog list. Assign only shows the name,
 * and the list matches the record by subCatalog. A row click reaches AuctionLogic through the sale
 * page's onChange handler, not through the row.
 */
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
	public class AuctionSubCatalogItem : UIListItem, IListItemListener<AuctionSubCatalogItemData>
	{
		private UILabel m_labSubCatalogName;

		public AuctionSubCatalogItem():base()
		{
		}

		override protected void Awake()
		{
			base.Awake();

			m_labSubCatalogName = GetChild<UILabel>("SubCatalogName", true);
		}

		public void Assign(AuctionSubCatalogItemData data)
		{
			if (m_labSubCatalogName != null)
			{
				m_labSubCatalogName.text = data.subCatalogName;
			}
		}
	}	
	
	public class AuctionSubCatalogItemData : SimplePool<AuctionSubCatalogItemData>, IListItemDataListener, IPool<AuctionSubCatalogItemData>
	{
		public ushort			subCatalog;
		public string 			subCatalogName;

		public AuctionSubCatalogItemData() : base()
		{
		}

		public bool IsUserDataEqual(object inUserData)
		{
			// Needs a boxed ushort; any other boxed type makes this unboxing cast throw.
			return subCatalog == (ushort)inUserData;
		}

        public AuctionSubCatalogItemData Reset()
        {
            subCatalog = 0;
            subCatalogName = string.Empty;
            return this;
        }

        public void ToPool()
        {
            AuctionSubCatalogItemData.ToPool(this);
        }
	}
}
