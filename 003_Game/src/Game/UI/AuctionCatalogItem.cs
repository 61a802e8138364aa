/*
 * Pairs a list row view with its pooled data record for the auction catalog list. The list control
 * passes an AuctionCatalogItemData to Assign, which shows the catalog name and keeps the catalog
 * id. Clicking the row sends that id to AuctionLogic. The record is matched in the list by its
 * catalog id and goes back to the pool through ToPool.
 */
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
	public class AuctionCatalogItem : UIListItem, IListItemListener<AuctionCatalogItemData>
	{
		private UILabel m_labCatalogName;

        /// <summary>
        /// Catalog id from the last Assign, and the id reported when the row is clicked.
        /// </summary>
        private ushort m_catalog;

		public AuctionCatalogItem() : base()
		{
		}
		
		override protected void Awake()
		{
			base.Awake();

			m_labCatalogName = GetChild<UILabel>("CatalogName", true);
		}

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            Game.GameLogic.AuctionLogic.Instance().OnTriggerAuctionCatalog(m_catalog);
        }

		public void Assign(AuctionCatalogItemData data)
		{
            m_catalog = data.catalog;

			if (m_labCatalogName != null)
			{
				m_labCatalogName.text = data.catalogName;
			}
		}
	}	
	
	public class AuctionCatalogItemData : SimplePool<AuctionCatalogItemData>, IListItemDataListener, IPool<AuctionCatalogItemData>
	{
		public ushort			catalog;
        public string			catalogName;

		public AuctionCatalogItemData() : base()
		{
		}

		public bool IsUserDataEqual(object inUserData)
		{
			// Unboxing needs a boxed ushort, so callers must pass the key as ushort; a boxed int
			// or any other type throws InvalidCastException.
			return catalog == (ushort)inUserData;
		}

        public AuctionCatalogItemData Reset()
        {
            catalog = 0;
            catalogName = string.Empty;
            return this;
        }

        public void ToPool()
        {
            AuctionCatalogItemData.ToPool(this);
        }
	}
}
