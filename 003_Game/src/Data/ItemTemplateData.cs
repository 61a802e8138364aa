using System.Collections.Generic;
using TELNERIO.Common.ItemDef;
using TELNERIO.Common.ItemGiftDef;

namespace Data
{
    /// <summary>
    /// Item templates keyed by item type ID.
    /// </summary>
    public class ItemTemplateData : DataSource
    {
        static ItemTemplateData _instance = null;
        private Dictionary<uint, ItemTemplate> _datasheet = new Dictionary<uint, ItemTemplate>();

        public ItemTemplateData()
        {

        }

        public static ItemTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ItemTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, ItemTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true; item 0 is no item (a
        /// parameter that names none, such as the weak faction's gift) and has no row to miss.
        /// </summary>
        public ItemTemplate GetItemTemplate(uint itemTypeID, bool isLog = true)
        {
            ItemTemplate template;
            _datasheet.TryGetValue(itemTypeID, out template);
            if (template == null && isLog && itemTypeID != 0)
            {
                Module.Log.Error("ItemTemplateData.GetItemTemplate can't find the template:" + itemTypeID);
            }
            return template;
        }
    }

    /// <summary>
    /// The item template of the table, with the columns the shared template lacks. CantUseItem,
    /// which asks the main player, is in ItemTemplateData.player.cs.
    /// </summary>
    public partial class ItemTemplate : TELNERIO.Common.ItemDef.ItemTemplate
    {
        /// <summary>
        /// The level mark drawn on the item icon.
        /// </summary>
        public ushort LevelSprite;
        /// <summary>
        /// The strengthen level an equipment starts at.
        /// </summary>
        public ushort StrengthenLevel;
        /// <summary>
        /// The suit of an equipment, which also keys its attach star recipe; 0 is none.
        /// </summary>
        public ushort SuitID;
        /// <summary>
        /// The improve experience one mould gives.
        /// </summary>
        public int ImproveExp;
        /// <summary>
        /// The experience one pet experience item gives; 0 for other items.
        /// </summary>
        public int PetExp;
        /// <summary>
        /// The title a title item grants; 0 for other items.
        /// </summary>
        public ushort TitleID;
        /// <summary>
        /// The model shown when the item lies on the ground as loot.
        /// </summary>
        public string ModelLoot;

        public uint key
        {
            get { return ItemTypeID; }
        }

        public bool IsEquip() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.EQUIPMENT; }
        public bool IsDress() { return IsEquip() && ItemSubclass == ItemSubClass.DRESS; }
        public bool IsGem() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.GEM; }
        public bool IsSpecialGem() { return IsGem() && ItemSubclass == ItemSubClass.GEM_SPECIAL; }
        public bool IsBook() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.BOOK; }
        public bool IsPetBook() { return IsBook() && ItemSubclass == ItemSubClass.PETBOOK; }
        public bool IsRideBook() { return IsBook() && ItemSubclass == ItemSubClass.RIDEBOOK; }
        public bool IsMaterial() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.MATERIAL; }
        public bool IsMould() { return IsMaterial() && ItemSubclass == ItemSubClass.MOULD; }
        public bool IsPetSoul() { return IsMaterial() && ItemSubclass == ItemSubClass.PET_GHOST; }
        public bool IsQuest() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.QUEST; }
        public bool IsGift() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.CONSUMABLE && ItemSubclass == ItemSubClass.GIFTBAG; }
        public bool IsConsumeAddition() { return ItemClass == TELNERIO.Common.ItemDef.ItemClass.CONSUMABLE && ItemSubclass == ItemSubClass.ADDITION; }

        /// <summary>
        /// The dress mount stones, which go into dresses rather than into equipment holes.
        /// </summary>
        public bool IsDressGem()
        {
            return ItemClass == TELNERIO.Common.ItemDef.ItemClass.STRENGTHEN
                && (ItemSubclass == ItemSubClass.DRESS_MOUNT_STONE || ItemSubclass == ItemSubClass.SUPER_DRESS_MOUNT_STONE);
        }

        /// <summary>
        /// A gem's CommonField1 is the gem it composes into, so the top gem has none.
        /// </summary>
        public bool IsMaxLevelGem() { return IsGem() && CommonField1 == 0; }

        public bool IsLegency() { return IsEquip() && ItemLevel >= GlobalValueData.LEGENCY_ITEM_LEVEL; }
        public bool IsRideImprove() { return RideImproveExp > 0; }
        public bool IsPetExpItem() { return PetExp > 0; }
        public bool IsTitle() { return TitleID != 0; }

        /// <summary>
        /// An equipment takes attach stars when it belongs to a suit.
        /// </summary>
        public bool CanStar() { return IsEquip() && SuitID != 0; }

        /// <summary>
        /// The EquipSlotType slot: an equipment's follows its subclass (WEAPON 1 is SLOT_WEAPON 0),
        /// any other item's (a mould's) is EquipOnBody.
        /// </summary>
        public int GetEquipPos()
        {
            if (IsEquip())
            {
                return ItemSubclass - 1;
            }
            return EquipOnBody;
        }

        public ushort GetLevelSpriteIndex() { return LevelSprite; }
        public ushort GetDefaultStrengthenLevel() { return StrengthenLevel; }
        public ushort GetSuitID() { return SuitID; }
        public int GetImproveExp() { return ImproveExp; }
        public int GetRideImproveExp() { return RideImproveExp; }
        public int GetSalePrice() { return Price; }

        /// <summary>
        /// The pet a gift item gives (its gift ID is its item type ID); 0 for other items.
        /// </summary>
        public uint GetPetID()
        {
            if (!IsGift())
            {
                return 0;
            }
            ItemGiftTemplate gift = ItemGiftTemplateData.Instance().GetItemGiftTemplate(ItemTypeID, 0);
            return gift == null ? 0 : gift.GetGiftID(GiftType.PET);
        }
    }
}
