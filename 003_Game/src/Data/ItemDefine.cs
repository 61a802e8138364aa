using ContainerType = TELNERIO.Common.ContainerDef.ContainerType;
using ItemOpType = TELNERIO.Proto.SS2C_Item.ItemOpType;
using ReasonType = TELNERIO.Proto.SS2C_Item.ReasonType;
using LogEventType = TELNERIO.Common.LogDef.LogEventActiveType;
using ProductType = TELNERIO.Common.CraftProductDef.ProductType;

namespace Data
{
    /// <summary>
    /// Item constants shared by the item code. The CAN_NOT_USE_* values are the cause bits of
    /// ItemTemplate.CantUseItem. The others are the protocol's numbers under the item code's names:
    /// container types, item op types and results (ReplyItemOpResult), the op and event types of
    /// NotifyUpdateItemInfo (an ItemOpType and the log event of the change), craft product types
    /// of the remakes and the shop's op type.
    /// </summary>
    public class ItemDefine
    {
        public const int CAN_NOT_USE_LEVEL = 1;
        public const int CAN_NOT_USE_PLAYER_JOB = 2;
        public const int CAN_NOT_USE_SEX = 4;
        public const int CAN_NOT_USE_PLAYER_GROUP = 8;

        public const int CONTAINER_TYPE_PACK = ContainerType.BAG;
        public const int CONTAINER_TYPE_WAREHOUSE = ContainerType.REPOSITORY;
        public const int CONTAINER_TYPE_EQUIP = ContainerType.EQUIP;

        /// <summary>
        /// No slot: global indexes are container type * 1000 + slot, never 0xFFFF.
        /// </summary>
        public const ushort INVALID_GLOBAL_INDEX = 0xFFFF;

        public const int ITEM_OP_TYPE_EXTEND_CONTAINER = ItemOpType.BAG_EXTEND;
        public const int ITEM_OP_TYPE_EXTEND_WAREHOUSE = ItemOpType.REPOSITORY_EXTEND;

        public const int ITEM_OP_RESULT_INVENTORY_FULL = ReasonType.OWN_COUNT_FULL;
        public const int ITEM_OP_RESULT_STACK_FULL = ReasonType.CONTAINER_FULL;
        public const int ITEM_OP_RESULT_REGION_NOT_OPEN = ReasonType.SLOT_LOCKED;
        /// <summary>
        /// Only part of a stack was placed; the server subtracts the count moved.
        /// </summary>
        public const int ITEM_OP_RESULT_PARTIAL_STACK_FULL = ReasonType.NEED_SUBTRACT_COUNT;

        public const int ITEM_OPERATION_TYPE_INSERT = ItemOpType.ADD;

        public const int ITEM_OPERATION_EVENT_TYPE_IMPROVE = LogEventType.EQUIP_IMPROVE;
        public const int ITEM_OPERATION_EVENT_TYPE_STRENGTHEN = LogEventType.EQUIP_STRENGTHEN;
        public const int ITEM_OPERATION_EVENT_TYPE_SPLIT = LogEventType.ITEM_OP_SPLIT;
        public const int ITEM_OPERATION_EVENT_TYPE_WASH = LogEventType.REFORM;
        public const int ITEM_OPERATION_EVENT_TYPE_ATTACH_STAR = LogEventType.ITEM_ATTACH_STAR;
        public const int ITEM_OPERATION_EVENT_TYPE_INLAY_IMPROVE = LogEventType.ITEM_COMPOSE;
        public const int ITEM_OPERATION_EVENT_TYPE_INLAY_HOLE = LogEventType.ITEM_PUNCH;
        public const int ITEM_OPERATION_EVENT_TYPE_INLAY_GEM = LogEventType.ITEM_MOUNT;
        public const int ITEM_OPERATION_EVENT_TYPE_FORGE_UP = LogEventType.ITEM_ORANGE_REMAKE;
        /// <summary>
        /// A gem taken out of an equip: the gem comes back into the bag.
        /// </summary>
        public const int ITEM_OPERATION_EVENT_TYPE_INLAY = LogEventType.ITEM_PICK;
        public const int ITEM_OPERATION_EVENT_TYPE_CHANGEWING = LogEventType.WING_LEVEL_UP;

        public const int REMAKE_TYPE_STRENGTHEN = ProductType.STRENGTHEN;
        public const int REMAKE_TYPE_LEVEL = ProductType.IDENTIFY;
        public const int REMAKE_TYPE_LEGENCY_PRODUCT = ProductType.REFORM;
        public const int REMAKE_TYPE_ORANGE_PRODUCT = ProductType.ITEM_ORANGE_REMAKE;
        public const int REMAKE_TYPE_PRODUCT = REMAKE_TYPE_LEVEL;

        public const int SHOP_OP_TYPE_SALE = TELNERIO.Common.ShopDef.OpType.SELL;
    }
}
