/*
 * Declares the client-to-server pet and ride requests, 25 classes in all. Their ids run without
 * gaps from 20350 for AutoTransferStart to 20374 for AutoTransferEnd. Each class keeps its payload
 * in public fields and lists those fields in a static metadata array of type tags and names.
 * messageID, versionHash and metaData return constants or that shared array. Most pet requests
 * identify the pet by a ulong pet_id and add ushort selectors or bool flags. Two requests carry
 * lists, and they show how a list field is written in the metadata. System.Collections.Generic is
 * imported for those two list fields.
 */
using PKit;
using PKitAuto;
using System.Collections.Generic;
namespace TELNERIO.Proto.C2SS_Pet
{
	/// <summary>
	/// Opens the pet id block at 20350. It shares its hash, 2589779283u, with every other
	/// AutoTransferStart in these namespaces.
	/// </summary>
	public class AutoTransferStart:Message
	{
		public const ushort __MSGID__ = 20350;
		public const uint __VHASH__ = 2589779283u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return AutoTransferStart.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetSetVisible:Message
	{
		public const ushort __MSGID__ = 20351;
		public const uint __VHASH__ = 1746940604u;
		/// <summary>
		/// A bool with default false, so a message sent without setting it asks for the hidden
		/// state.
		/// </summary>
		public bool visible;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)1, "visible" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetSetVisible.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetList:Message
	{
		public const ushort __MSGID__ = 20352;
		public const uint __VHASH__ = 1184848959u;
		/// <summary>
		/// A ulong identifier paired in the metadata with tag 16. Every ulong field in these
		/// classes uses that same tag.
		/// </summary>
		public ulong owner_aoi_id;
		/// <summary>
		/// A ushort selector that appears in several pet messages. RequestPetList and
		/// RequestPetExpandHouse name it pet_house_type, and RequestPetExchangeHouse uses
		/// to_pet_house_type.
		/// </summary>
		public ushort pet_house_type;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "owner_aoi_id", (byte)12, "pet_house_type" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetList.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetRename:Message
	{
		public const ushort __MSGID__ = 20353;
		public const uint __VHASH__ = 1704581514u;
		public ulong pet_id;
		/// <summary>
		/// A reference field that starts out null. The class itself does not limit its length or
		/// content.
		/// </summary>
		public string new_name;
		#region __META__
		/// <summary>
		/// Tag 31 is paired with the string field. The ulong and string entries keep the order in
		/// which the fields are declared.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)31, "new_name" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetRename.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetExchangeHouse:Message
	{
		public const ushort __MSGID__ = 20354;
		public const uint __VHASH__ = 3183840043u;
		public ulong pet_id;
		/// <summary>
		/// Names the target house type in the exchange; the source is implied by the pet identified
		/// in pet_id.
		/// </summary>
		public ushort to_pet_house_type;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "to_pet_house_type" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetExchangeHouse.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetExpandHouse:Message
	{
		public const ushort __MSGID__ = 20355;
		public const uint __VHASH__ = 201613055u;
		public ushort pet_house_type;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "pet_house_type" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetExpandHouse.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetFight:Message
	{
		public const ushort __MSGID__ = 20356;
		public const uint __VHASH__ = 866183437u;
		public ulong pet_id;
		/// <summary>
		/// The same pet request is used both to set and to cancel, depending on this flag; false,
		/// the default, means not cancelling.
		/// </summary>
		public bool is_cancel;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)1, "is_cancel" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetFight.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetSetRide:Message
	{
		public const ushort __MSGID__ = 20357;
		public const uint __VHASH__ = 1455586367u;
		public ulong pet_id;
		/// <summary>
		/// Works like is_cancel in RequestPetFight: one message type covers both directions.
		/// </summary>
		public bool is_cancel;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)1, "is_cancel" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetSetRide.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetFree:Message
	{
		public const ushort __MSGID__ = 20358;
		public const uint __VHASH__ = 77932557u;
		public ulong pet_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetFree.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetReincarnate:Message
	{
		public const ushort __MSGID__ = 20359;
		public const uint __VHASH__ = 3465084704u;
		public ulong pet_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetReincarnate.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetRebuild:Message
	{
		public const ushort __MSGID__ = 20360;
		public const uint __VHASH__ = 691521926u;
		public ulong pet_id;
		/// <summary>
		/// A raw ushort operation code; the class accepts any value.
		/// </summary>
		public ushort op_type;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "op_type" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetRebuild.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetTrain:Message
	{
		public const ushort __MSGID__ = 20361;
		public const uint __VHASH__ = 3538561274u;
		public ulong pet_id;
		/// <summary>
		/// Picks which property the training applies to.
		/// </summary>
		public ushort pet_property_type;
		/// <summary>
		/// Carried alongside the property type. Both are plain ushorts, and this class checks
		/// neither of them.
		/// </summary>
		public ushort pet_train_level;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "pet_property_type", (byte)12, "pet_train_level" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetTrain.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetApplyTrainResult:Message
	{
		public const ushort __MSGID__ = 20362;
		public const uint __VHASH__ = 1432986489u;
		public ulong pet_id;
		public ushort pet_property_type;
		/// <summary>
		/// Lets the follow-up to RequestPetTrain either apply the result or drop it. The property
		/// type is sent again so that the message names a single property.
		/// </summary>
		public bool is_cancel;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "pet_property_type", (byte)1, "is_cancel" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetApplyTrainResult.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestLearnSkill:Message
	{
		public const ushort __MSGID__ = 20363;
		public const uint __VHASH__ = 1113032600u;
		public ulong pet_id;
		public ushort bag_item_slot_id;
		/// <summary>
		/// The list is null until the sender assigns it. An empty list and a null list are
		/// different states to whoever reads this field.
		/// </summary>
		public List<ushort> lock_skill_list;
		#region __META__
		/// <summary>
		/// A list field takes three entries instead of two: tag 111, then the element tag 12 for
		/// ushort, then the name. Code that walks this array cannot step through it in fixed pairs.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "bag_item_slot_id", (byte)111, (byte)12, "lock_skill_list" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestLearnSkill.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestDividePet:Message
	{
		public const ushort __MSGID__ = 20364;
		public const uint __VHASH__ = 1489543582u;
		/// <summary>
		/// Holds ulong pet ids and starts out null; nothing here stops duplicate ids in the list.
		/// </summary>
		public List<ulong> pets;
		#region __META__
		/// <summary>
		/// Tag 111 marks the list, and the element tag 16 matches the ulong elements before the
		/// name.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)111, (byte)16, "pets" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestDividePet.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetRaiseStar:Message
	{
		public const ushort __MSGID__ = 20365;
		public const uint __VHASH__ = 739265711u;
		public ulong pet_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetRaiseStar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestExpandPetSkillSlots:Message
	{
		public const ushort __MSGID__ = 20366;
		public const uint __VHASH__ = 2538560216u;
		public ulong pet_id;
		/// <summary>
		/// A ushort count or selector for the slot expansion; zero is allowed by the type.
		/// </summary>
		public ushort operation_num;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "operation_num" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestExpandPetSkillSlots.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestActivateRide:Message
	{
		public const ushort __MSGID__ = 20367;
		public const uint __VHASH__ = 3082858322u;
		/// <summary>
		/// A ushort template id, unlike the ulong ride_id used by the later ride requests, which
		/// name a ride instance.
		/// </summary>
		public ushort ride_template_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "ride_template_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestActivateRide.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestRideStar:Message
	{
		public const ushort __MSGID__ = 20368;
		public const uint __VHASH__ = 2667163469u;
		public ulong ride_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "ride_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestRideStar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestRideStrengthen:Message
	{
		public const ushort __MSGID__ = 20369;
		public const uint __VHASH__ = 3755359113u;
		public ulong ride_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "ride_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestRideStrengthen.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestImproveRide:Message
	{
		public const ushort __MSGID__ = 20370;
		public const uint __VHASH__ = 1396353053u;
		public ulong ride_id;
		/// <summary>
		/// Together with count, this names a stack in the bag and how much of it to use; both are
		/// ushorts in the range 0 to 65535.
		/// </summary>
		public ushort bag_global_idx;
		public ushort count;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "ride_id", (byte)12, "bag_global_idx", (byte)12, "count" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestImproveRide.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestTrainRide:Message
	{
		public const ushort __MSGID__ = 20371;
		public const uint __VHASH__ = 1015976853u;
		public ulong ride_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "ride_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestTrainRide.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestRideTrainResult:Message
	{
		public const ushort __MSGID__ = 20372;
		public const uint __VHASH__ = 425154651u;
		public ulong pet_id;
		/// <summary>
		/// Answers a pending ride-training result: true accepts it, and false, the default, turns
		/// it down.
		/// </summary>
		public bool is_agree;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)1, "is_agree" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestRideTrainResult.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class RequestPetRaiseSoul:Message
	{
		public const ushort __MSGID__ = 20373;
		public const uint __VHASH__ = 3691602936u;
		public ulong pet_id;
		/// <summary>
		/// Selects the soul type to raise on the pet named by pet_id.
		/// </summary>
		public ushort pet_soul_type;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "pet_id", (byte)12, "pet_soul_type" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestPetRaiseSoul.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Pet
{
	public class AutoTransferEnd:Message
	{
		/// <summary>
		/// Closes the pet id block at 20374. It shares its class name and hash with the other
		/// AutoTransferEnd types.
		/// </summary>
		public const ushort __MSGID__ = 20374;
		public const uint __VHASH__ = 2296468483u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return AutoTransferEnd.__META__;
		}
		#endregion virtual
	}
}
