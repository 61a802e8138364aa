/*
 * Defines the messages the game sends about scene entry and exit, movement, visible units, combat,
 * dialogs, loot ownership, idle training and currency, plus integer result-code tables and three
 * nested structs. Each Message subclass pairs a fixed message id with a fixed version hash and
 * exposes public fields with a static __META__ array. That array lists each field as a type tag,
 * its name and, for struct fields, its Type, in declaration order. The PKit.Struct subclasses
 * follow the same pattern without an id and are referenced from messages through typeof entries.
 * No type holds logic beyond returning these constants; all state lives in the public fields.
 */
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Proto.SS2C_Common
{
	/// <summary>
	/// Outcome codes for taking an achievement reward. Here SUCCESS is 0, whereas
	/// ReplyUseRoleTitleResultCode and TakeFactionGiftResultCode reserve 0 for INVALID and use 1
	/// for SUCCESS, so a check against zero means something different for each table.
	/// </summary>
	public class ReplyTakeAchRewardResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_TAKEN = 1;
		public const int FAIL_UNACHIEVED = 2;
		public const int FAIL_FULL_BAG = 3;
		public const int FAIL_ITEM_OVER_FLOW = 4;
		public const int MORE = 5;

	}
	/// <summary>
	/// Five codes from 0 to 4. Zero is INVALID, so a reply left at its default int value does not
	/// read as success.
	/// </summary>
	public class ReplyUseRoleTitleResultCode
	{
		public const int INVALID = 0;
		public const int SUCCESS = 1;
		public const int FAIL_NO_TITLE = 2;
		public const int FAIL_USING = 3;
		public const int FAIL_OVER_USING_MAX = 4;

	}
	/// <summary>
	/// Same three names and values as ReplyBuyEnterBloodMapCountResultCode below. The two classes
	/// are separate, so a new code has to be added to each table that needs it.
	/// </summary>
	public class ReplyBuyEnterEvilMapCountResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_SMONEY_LIMIT = 1;
		public const int FAIL_BUY_ENTER_COUNT_LIMIT = 2;

	}
	public class ReplyBuyEnterBloodMapCountResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_SMONEY_LIMIT = 1;
		public const int FAIL_BUY_ENTER_COUNT_LIMIT = 2;

	}
	/// <summary>
	/// These are plain int constants, not an enum, so nothing in the class limits a stored result
	/// to the values 0 to 2 listed here.
	/// </summary>
	public class ReplyTakeAwardMaterialLeftResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_MONEY_LIMIT = 1;
		public const int FAIL_SMONEY_LIMIT = 2;

	}
	public class TakeFactionGiftResultCode
	{
		public const int INVALID = 0;
		public const int SUCCESS = 1;
		public const int FAIL_COUNT_LIMIT = 2;

	}
	/*
	 * 转场3服数据加载显示
	 */
	public class AutoTransferStart : Message 
	{
		/// <summary>
		/// The message id is a const, so every instance reports the same id and no instance can
		/// change it.
		/// </summary>
		public override ushort messageID() { return __MSGID__; }
		/// <summary>
		/// Ids in this file run from 6076 to 6114, one per message in declaration order with no
		/// gaps. A new message needs an id that none of these use.
		/// </summary>
		public const ushort __MSGID__ = 6076; 
		/// <summary>
		/// Fixed per type. versionHash returns it unchanged, so editing the fields below does not
		/// change it unless this constant is edited too.
		/// </summary>
		public const uint __VHASH__ = 2589779283U;
		
		public AutoTransferStart()
		{
			
		}
		/// <summary>
		/// The array is empty because the message declares no fields. The type and id alone carry
		/// the signal.
		/// </summary>
		public static readonly object[] __META__ = 
		{
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		/// <summary>
		/// Returns the shared static array itself. readonly fixes the reference, not the elements,
		/// so writing into the result would change it for every instance.
		/// </summary>
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyRoleData : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6077; 
		public const uint __VHASH__ = 2118764583U;
		
		/// <summary>
		/// Nested struct field. __META__ describes it with three entries: tag 102, the name, and
		/// typeof(RoleData).
		/// </summary>
		public TELNERIO.Common.RoleDef.RoleData role_data;//角色信息
		public uint once_status;//一次性状态 - 共100bit，0<=index<=99，采用按位处理方式 1<<index
		/// <summary>
		/// A uint holds 32 one-bit flags addressed by shifting. For example, flag index 5 is the
		/// value 1&lt;&lt;5 = 32, and it is set when (once_flag &amp; 32) != 0.
		/// </summary>
		public uint once_flag;//0-32一次性状态////共32bit
		public short faction_level;//帮派等级
		public TELNERIO.Common.RoleDef.NewGuideData new_guide_data;//新手引导信息
		public uint user_money;//玩家绑定元宝
		public ushort login_flag;//进入游戏的标示
		public int anti_addiction_online_time;//防沉迷当前在线时间
		public uint aux_bot_protect_time;//每天挂机保护时间
		public uint active_degree;//活跃度全称,互动值
		public ushort reward_data;//循环任务的抽奖数据
		public int month_sign;//本月签到
		public ushort add_sign_count;//补签次数
		public uint last_sign_time;//最后一次签到时间
		public uint seven_login_last_effect_time;
		public uint seven_login_data;
		/// <summary>
		/// Both time values are signed ints, unlike last_sign_time and role_create_time, which are
		/// uint. Code copying between them has to convert explicitly.
		/// </summary>
		public int server_time;//当前服务器时间
		public int server_time_zone;//当前服务器时区
		public int challenge_invite_count;//擂台挑战战书
		public bool is_dress_visible;//时装外观是否可见
		public uint battle_field_punish_time;//战场惩罚时间戳
		public uint arena_3vs3_credit;//3v3区服切磋积分和
		public uint arena_6vs6_credit;//6v6区服切磋积分和
		public uint arena_point;//竞技场积分
		public TELNERIO.Common.InstFightDef.SongJinRoleDataLogin song_jin_role_data_login;//活动:宋金之战的玩家数据
		/// <summary>
		/// A list of structs. __META__ writes it as tag 111 followed by the same three entries a
		/// single struct field would use.
		/// </summary>
		public System.Collections.Generic.List<TELNERIO.Common.WorldActivityDef.WebActivityData> web_activity_list;
		public int combat_power;//玩家战斗力
		public ushort wing_lv;//羽翼等级
		public uint role_create_time;//角色创建时间
		
		public NotifyRoleData()
		{
			
		}
		/// <summary>
		/// Entries follow field order. Across this file the tags line up with field types: 1 with
		/// bool, 11 with short, 12 with ushort, 13 with int, 14 with uint, 16 with ulong, and 31
		/// with string. Tag 102 marks a nested struct followed by its typeof, and 111 comes before
		/// the element entry of a List. Adding, removing or reordering a field needs the same edit
		/// here, with the tag matching the new type.
		/// </summary>
		public static readonly object[] __META__ = 
		{
		(byte)102,"role_data", typeof(TELNERIO.Common.RoleDef.RoleData),(byte)14,"once_status",(byte)14,"once_flag",(byte)11,"faction_level",(byte)102,"new_guide_data", typeof(TELNERIO.Common.RoleDef.NewGuideData),(byte)14,"user_money",(byte)12,"login_flag",(byte)13,"anti_addiction_online_time",(byte)14,"aux_bot_protect_time",(byte)14,"active_degree",(byte)12,"reward_data",(byte)13,"month_sign",(byte)12,"add_sign_count",(byte)14,"last_sign_time",(byte)14,"seven_login_last_effect_time",(byte)14,"seven_login_data",(byte)13,"server_time",(byte)13,"server_time_zone",(byte)13,"challenge_invite_count",(byte)1,"is_dress_visible",(byte)14,"battle_field_punish_time",(byte)14,"arena_3vs3_credit",(byte)14,"arena_6vs6_credit",(byte)14,"arena_point",(byte)102,"song_jin_role_data_login", typeof(TELNERIO.Common.InstFightDef.SongJinRoleDataLogin),(byte)111,(byte)102,"web_activity_list", typeof(TELNERIO.Common.WorldActivityDef.WebActivityData),(byte)13,"combat_power",(byte)12,"wing_lv",(byte)14,"role_create_time"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyLeaveScene : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6078; 
		public const uint __VHASH__ = 2313538825U;
		
		public ushort map_id;//地图ＩＤ
		public uint scene_obj_id;
		/// <summary>
		/// Declared ulong, so its __META__ tag is 16. The tag has to change if the field type
		/// changes.
		/// </summary>
		public ulong instance_guild_id;//副本阵营ＩＤ
		
		public NotifyLeaveScene()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"map_id",(byte)14,"scene_obj_id",(byte)16,"instance_guild_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyEnterScene : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6079; 
		public const uint __VHASH__ = 2358911733U;
		
		public ulong role_id;//玩家id
		public ulong aoi_id;//aoi
		public ushort map_id;//地图
		public uint scene_obj_id;// 地图内唯一ID
		/// <summary>
		/// Location is a nested struct, so this is the only field in this message that takes a
		/// typeof entry in __META__.
		/// </summary>
		public TELNERIO.Common.Define.Location spawn_location;// 刷新位置
		public int speed;//移动速度
		public uint logic_status;////逻辑模块中维护的状态，状态属性值，状态具体含义参考 LogicStatusType
		public uint scene_remain_time;//秒
		public ulong instance_guild_id;//副本ID;
		/// <summary>
		/// The only string field in this message, tagged 31 in __META__.
		/// </summary>
		public string instance_guild_name;//副本阵营名
		public int server_time;//当前服务器时间
		public int server_time_zone;//当前服务器时区
		public uint online_total_time;//累计在线时间
		public uint online_daily_time;//每日在线时长
		public int scene_no;//-1或0表示主城，>1表示对应的副本
		
		public NotifyEnterScene()
		{
			
		}
		/// <summary>
		/// Worked count: the 15 fields give 31 entries. Fourteen scalar fields take two entries
		/// each (tag and name), and spawn_location takes three (102, name, typeof). So the array
		/// length is not simply twice the field count.
		/// </summary>
		public static readonly object[] __META__ = 
		{
		(byte)16,"role_id",(byte)16,"aoi_id",(byte)12,"map_id",(byte)14,"scene_obj_id",(byte)102,"spawn_location", typeof(TELNERIO.Common.Define.Location),(byte)13,"speed",(byte)14,"logic_status",(byte)14,"scene_remain_time",(byte)16,"instance_guild_id",(byte)31,"instance_guild_name",(byte)13,"server_time",(byte)13,"server_time_zone",(byte)14,"online_total_time",(byte)14,"online_daily_time",(byte)13,"scene_no"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// A nested struct rather than a Message. It has a version hash but no messageID, and in this
	/// file it appears only as NotifyNpcAoIEnter.top_damage_name.
	/// </summary>
	public class NpcDamageName : PKit.Struct 
	{
		
		public const uint __VHASH__ = 3365069426U;
		
		public string name;
		public bool is_team;
		public NpcDamageName()
		{
			
		}
		/// <summary>
		/// Two scalar entries: 31 for the string name and 1 for the bool is_team.
		/// </summary>
		public static readonly object[] __META__ =
		{
			(byte)31,"name",(byte)1,"is_team"
		};
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Describes an NPC entering view. Its logic_status, hp and speed fields mirror those of
	/// NotifyPlayerAoIEnter, but template_id and level are declared with different types there
	/// (level is short here, ushort for players).
	/// </summary>
	public class NotifyNpcAoIEnter : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6080; 
		public const uint __VHASH__ = 1068737203U;
		
		public ulong aoi_id;//aoi
		public ushort template_id;// npc模板id
		public short level;//怪物等级
		public TELNERIO.Common.Define.MoveData move_data;//移动相关信息
		public int power;//战力
		public int power_max;//战力上限
		public int hp;//血量
		public int hp_max;//血量上限
		public int speed;//移动速度
		public ulong target_id;//道具npc会带对应aoi_id
		/// <summary>
		/// PascalCase, unlike the other fields. The __META__ string repeats this exact spelling, so
		/// a rename must change both.
		/// </summary>
		public bool HasLootBelong;// 是否已经被NPC附近的玩家抹上了归属
		public uint logic_status;////逻辑模块中维护的状态，状态属性值，状态具体含义参考 LogicStatusType
		/// <summary>
		/// Lists are reference types and are not created by the empty constructor, so they start as
		/// null until assigned.
		/// </summary>
		public System.Collections.Generic.List<TELNERIO.Common.BuffInstDef.BuffInst> buffs;//buff列表
		public System.Collections.Generic.List<TELNERIO.Common.LadderInst.LadderInstForClient> ladder_data;
		public ushort ladder_pet_template_id;//梯形竞技场使用auxbot的宠物id
		public ulong mg_id;
		/// <summary>
		/// Refers to the NpcDamageName struct in this namespace. Its __META__ entry therefore uses
		/// typeof(NpcDamageName) without a namespace prefix.
		/// </summary>
		public NpcDamageName top_damage_name;
		
		public NotifyNpcAoIEnter()
		{
			
		}
		/// <summary>
		/// The entry (byte)111,(byte)102,"buffs",typeof(BuffInst) describes List&lt;BuffInst&gt;:
		/// 111 marks the list, and the rest is written as for a single struct field. ladder_data
		/// follows the same four-entry pattern.
		/// </summary>
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)12,"template_id",(byte)11,"level",(byte)102,"move_data", typeof(TELNERIO.Common.Define.MoveData),(byte)13,"power",(byte)13,"power_max",(byte)13,"hp",(byte)13,"hp_max",(byte)13,"speed",(byte)16,"target_id",(byte)1,"HasLootBelong",(byte)14,"logic_status",(byte)111,(byte)102,"buffs", typeof(TELNERIO.Common.BuffInstDef.BuffInst),(byte)111,(byte)102,"ladder_data", typeof(TELNERIO.Common.LadderInst.LadderInstForClient),(byte)12,"ladder_pet_template_id",(byte)16,"mg_id",(byte)102,"top_damage_name", typeof(NpcDamageName)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Describes another player entering view. It carries the player's identity, combat values,
	/// equipment display, guild, pet profiles and titles in one message.
	/// </summary>
	public class NotifyPlayerAoIEnter : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6081; 
		public const uint __VHASH__ = 520318446U;
		
		public ulong aoi_id;//aoi
		public TELNERIO.Common.Define.MoveData move_data;//移动相关信息
		public ulong role_id;//玩家id
		public string name;//玩家名字
		public ushort level;//玩家等级
		public ushort job;//玩家职业
		public ushort social;//性别
		public uint logic_status;////逻辑模块中维护的状态，状态属性值，状态具体含义参考 LogicStatusType
		public int power;//战力
		public int power_max;//战力上限
		public int hp;//血量
		public int hp_max;//血量上限
		public int speed;//移动速度
		public int mp;//魔法
		public int mp_max;//魔法上限
		public TELNERIO.Common.ItemDataDef.EquipDisplayInfo equip_disp_info;//显示信息
		public System.Collections.Generic.List<TELNERIO.Common.BuffInstDef.BuffInst> buffs;//buff列表
		/// <summary>
		/// Declared short, not ushort, so the -1 "no faction" value fits.
		/// </summary>
		public short faction_level;//帮派等级  -1:没有加入帮派
		public ushort pvp_mode;//PVP模式 0和平，1全体,2善恶
		public ulong medium_guild_id;//小队ID
		public string medium_guild_name;//小队名字
		public System.Collections.Generic.List<TELNERIO.Common.PetDef.RolePetProfile> role_pet_profile;//奉邀的NPC信息
		public ushort song_jin_side_type;//宋金活动阵营:INST_SONGJIN_SIDE_RED, INST_SONGJIN_SIDE_BLUE
		public ushort song_jin_title_type;//宋金活动称号:TY_INST_SONGJIN_POSTION_COURT_GUEST, TY_INST_SONGJIN_POSTION_STRATEGIST
		public ushort flag;//角色属性，现在有战功榜排行角色,无，1战功榜
		public ushort wing_lv;//羽翼等级
		/// <summary>
		/// A list of a scalar type. __META__ writes it as (byte)111,(byte)12,"using_title_id_list",
		/// with no typeof because ushort is not a struct.
		/// </summary>
		public System.Collections.Generic.List<ushort> using_title_id_list;
		public ushort god_weapon_id;//神兵ID
		public ushort god_weapon_star_level;//神兵星等级
		
		public NotifyPlayerAoIEnter()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)102,"move_data", typeof(TELNERIO.Common.Define.MoveData),(byte)16,"role_id",(byte)31,"name",(byte)12,"level",(byte)12,"job",(byte)12,"social",(byte)14,"logic_status",(byte)13,"power",(byte)13,"power_max",(byte)13,"hp",(byte)13,"hp_max",(byte)13,"speed",(byte)13,"mp",(byte)13,"mp_max",(byte)102,"equip_disp_info", typeof(TELNERIO.Common.ItemDataDef.EquipDisplayInfo),(byte)111,(byte)102,"buffs", typeof(TELNERIO.Common.BuffInstDef.BuffInst),(byte)11,"faction_level",(byte)12,"pvp_mode",(byte)16,"medium_guild_id",(byte)31,"medium_guild_name",(byte)111,(byte)102,"role_pet_profile", typeof(TELNERIO.Common.PetDef.RolePetProfile),(byte)12,"song_jin_side_type",(byte)12,"song_jin_title_type",(byte)12,"flag",(byte)12,"wing_lv",(byte)111,(byte)12,"using_title_id_list",(byte)12,"god_weapon_id",(byte)12,"god_weapon_star_level"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Sends both the current Location struct and a Vector2D target. They are different nested
	/// types with separate typeof entries.
	/// </summary>
	public class NotifyMoveTo : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6082; 
		public const uint __VHASH__ = 3498899171U;
		
		public ulong aoi_id;// 自己定位置uid
		public TELNERIO.Common.Define.Location location;// 自己定位置
		public TELNERIO.Common.Define.Vector2D target_pos;// 目标位置方向
		
		public NotifyMoveTo()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)102,"location", typeof(TELNERIO.Common.Define.Location),(byte)102,"target_pos", typeof(TELNERIO.Common.Define.Vector2D)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Carries only the id. It refers to a unit by the same aoi_id used in the NPC, player and
	/// collect-NPC enter messages.
	/// </summary>
	public class NotifyAoILeave : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6083; 
		public const uint __VHASH__ = 1342579188U;
		
		public ulong aoi_id;// aoi
		
		public NotifyAoILeave()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Same fields, tags and layout as NotifyMove. Only the id (6084 vs 6085) and the hash tell
	/// them apart, so the message type, not the payload, says whether the unit stopped or moved.
	/// </summary>
	public class NotifyStop : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6084; 
		public const uint __VHASH__ = 2890613669U;
		
		public ulong aoi_id;// 自己aoi
		public TELNERIO.Common.Define.Location location;// 自己位置
		
		public NotifyStop()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)102,"location", typeof(TELNERIO.Common.Define.Location)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyMove : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6085; 
		public const uint __VHASH__ = 1320080178U;
		
		public ulong aoi_id;// 自己aoi
		public TELNERIO.Common.Define.Location location;// 自己位置
		
		public NotifyMove()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)102,"location", typeof(TELNERIO.Common.Define.Location)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// A reply to a move request rather than a broadcast. It carries a success bool plus the
	/// position where movement ended.
	/// </summary>
	public class ReplyMoveOp : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6086; 
		public const uint __VHASH__ = 2263510017U;
		
		public bool result;//成功失败，成功时为True
		/// <summary>
		/// The idle marker 0xffff is 65535, the largest ushort value.
		/// </summary>
		public TELNERIO.Common.Define.Location last_location;//最终停止位置,rot传目标方向，待机0xffff
		
		public ReplyMoveOp()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)1,"result",(byte)102,"last_location", typeof(TELNERIO.Common.Define.Location)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Signed int, so the negative cancel value described on the field fits.
	/// </summary>
	public class NotifyLogoutCD : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6087; 
		public const uint __VHASH__ = 3017914239U;
		
		public int cd_time;//登出时间，负数表示取消
		
		public NotifyLogoutCD()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)13,"cd_time"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Carries only aoi_id and logic_status, the same uint that the scene-entry and both unit-enter
	/// messages include. This lets a status change be sent without resending the rest of the unit
	/// data.
	/// </summary>
	public class NotifyUnitStatus : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6088; 
		public const uint __VHASH__ = 3578010662U;
		
		public ulong aoi_id;//aoi
		public uint logic_status;////逻辑模块中维护的状态，状态属性值，状态具体含义参考 LogicStatusType
		
		public NotifyUnitStatus()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)14,"logic_status"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// The bool camera flag uses tag 1 in __META__ and sits between the two other fields, so its
	/// position in the array matters.
	/// </summary>
	public class NotifyTeleport : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6089; 
		public const uint __VHASH__ = 2073086605U;
		
		public ulong aoi_id;//aoi(角色需要通知自己)
		public bool is_camera_follow;//是否相机跟随。类似跳转移动的跳水、radish抓取等位置不需要相机的这一块目前客户端不处理。 1： 是 0： 否
		public TELNERIO.Common.Define.Location to_location;//传送目的地
		
		public NotifyTeleport()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)1,"is_camera_follow",(byte)102,"to_location", typeof(TELNERIO.Common.Define.Location)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Both ids are ulong, tag 16. target_id names the unit that aoi_id is now aiming at.
	/// </summary>
	public class NotifyCurTargetChange : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6090; 
		public const uint __VHASH__ = 3577908421U;
		
		public ulong aoi_id;// aoi
		public ulong target_id;// 玩家的目标, 比如攻击
		
		public NotifyCurTargetChange()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)16,"target_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// NotifyPlayerHasLootBelongTo, NotifyPlayerLoseLootBelongTo and NotifyNPCHasLootBelong share
	/// one layout, a single ulong npc_id. Only their ids and hashes distinguish gaining, losing and
	/// NPC-side ownership.
	/// </summary>
	public class NotifyPlayerHasLootBelongTo : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6091; 
		public const uint __VHASH__ = 3014406230U;
		
		public ulong npc_id;
		
		public NotifyPlayerHasLootBelongTo()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"npc_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyPlayerLoseLootBelongTo : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6092; 
		public const uint __VHASH__ = 806395620U;
		
		public ulong npc_id;
		
		public NotifyPlayerLoseLootBelongTo()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"npc_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyNPCHasLootBelong : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6093; 
		public const uint __VHASH__ = 3330685841U;
		
		public ulong npc_id;
		
		public NotifyNPCHasLootBelong()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"npc_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// One element of NotifyCombatResult.results, one per affected target. value is a signed int,
	/// so it can carry negative amounts, and value_type tells how to read it.
	/// </summary>
	public class CombatResultNode : PKit.Struct 
	{
		
		public const uint __VHASH__ = 3167057100U;
		
		public ulong target_aoi_id;
		public ushort value_type;
		public int value;
		public CombatResultNode()
		{
			
		}
		public static readonly object[] __META__ =
		{
			(byte)16,"target_aoi_id",(byte)12,"value_type",(byte)13,"value"
		};
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// One caster with a list of affected targets. How id is read depends on result_type.
	/// </summary>
	public class NotifyCombatResult : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6094; 
		public const uint __VHASH__ = 3171687981U;
		
		public ulong caster_aoi_id;//激活者
		public ushort result_type;// CR_INVALID,CR_CONTROL,CR_NORMAL_ATTACK,CR_BUFF,CR_ROBOT
		/// <summary>
		/// Declared uint and tagged 14. A skill id and a buff id share this one field, with no
		/// separate fields for each.
		/// </summary>
		public uint id;// skill_id or buff_id
		public System.Collections.Generic.List<CombatResultNode> results;//目标
		
		public NotifyCombatResult()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"caster_aoi_id",(byte)12,"result_type",(byte)14,"id",(byte)111,(byte)102,"results", typeof(CombatResultNode)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// All four fields are ushort, so __META__ is four (12, name) pairs with no nested types.
	/// </summary>
	public class DialogData : PKit.Struct 
	{
		
		public const uint __VHASH__ = 2636558434U;
		
		public ushort type;//对话数据类型
		public ushort id;//菜单id或者对话id或者战斗id
		public ushort status;//状态
		public ushort option;//选项
		public DialogData()
		{
			
		}
		public static readonly object[] __META__ =
		{
			(byte)12,"type",(byte)12,"id",(byte)12,"status",(byte)12,"option"
		};
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Describes a dialog with a target and the menu entries to show in it.
	/// </summary>
	public class NotifyDialog : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6095; 
		public const uint __VHASH__ = 2871881238U;
		
		public ushort target_type;//和谁会话  会话类型参考DialogTargetType
		public ulong target_id;
		public ushort menu_level;//菜单层数
		public ushort text_id;//和他对话显示的文本的id
		/// <summary>
		/// A list of the local DialogData struct, written as 111, 102, name, typeof(DialogData).
		/// </summary>
		public System.Collections.Generic.List<DialogData> datas;//如果数量是0代表结束会话
		
		public NotifyDialog()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"target_type",(byte)16,"target_id",(byte)12,"menu_level",(byte)12,"text_id",(byte)111,(byte)102,"datas", typeof(DialogData)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifySystemTip : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6096; 
		public const uint __VHASH__ = 3310770870U;
		
		/// <summary>
		/// A single ushort. It selects which system the tip is about.
		/// </summary>
		public ushort system_id;//系统ID：摆摊/打工/一键泡点
		
		public NotifySystemTip()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"system_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class ReplyReliveFailed : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6097; 
		public const uint __VHASH__ = 2040768680U;
		
		/// <summary>
		/// Declared ushort and tagged 12. The reasons named beside it are not defined in this file.
		/// </summary>
		public ushort fail_reason;// RESULT_FAIL_RELIVE_ALREADY_RELIVE,RESULT_FAIL_RELIVE_NOT_DEAD, RESULT_FAIL_RELIVE_MONEY_NOT_ENOUGH,RESULT_FAIL_RELIVE_INVALID_CAUSE,
		
		public ReplyReliveFailed()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"fail_reason"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyRelive : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6098; 
		public const uint __VHASH__ = 2038386263U;
		
		public ulong aoi_id;// 复活者aoi
		/// <summary>
		/// A Location struct, so __META__ gives it a typeof entry.
		/// </summary>
		public TELNERIO.Common.Define.Location relive_loc;// 复活点
		
		public NotifyRelive()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)102,"relive_loc", typeof(TELNERIO.Common.Define.Location)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class ReplyClickNpc : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6099; 
		public const uint __VHASH__ = 2563956979U;
		
		/// <summary>
		/// Same single-ushort layout as ReplyReliveFailed, but a different id and hash.
		/// </summary>
		public ushort failed_reason;
		
		public ReplyClickNpc()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"failed_reason"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyPlayFX : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6100; 
		public const uint __VHASH__ = 1647745624U;
		
		public ulong aoi_id;//播放特效的玩家aoi id
		/// <summary>
		/// Declared uint (tag 14) while the aoi id is ulong (tag 16). The two tags must stay paired
		/// with their fields.
		/// </summary>
		public uint fx_id;//特效id
		
		public NotifyPlayFX()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)14,"fx_id"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Sends bare uint values, written as (byte)111,(byte)14,"pros" with no typeof.
	/// NotifyUpdateRoleLimitProperty uses the same field name for a list of LimitProperty structs,
	/// so the two pros fields are not interchangeable.
	/// </summary>
	public class NotifyInitRoleLimitProperty : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6101; 
		public const uint __VHASH__ = 4233618214U;
		
		public System.Collections.Generic.List<uint> pros;
		
		public NotifyInitRoleLimitProperty()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)111,(byte)14,"pros"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyUpdateRoleLimitProperty : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6102; 
		public const uint __VHASH__ = 3256379695U;
		
		/// <summary>
		/// A list of structs, unlike the uint list in the init message above.
		/// </summary>
		public System.Collections.Generic.List<TELNERIO.Common.RoleDef.LimitProperty> pros;
		
		public NotifyUpdateRoleLimitProperty()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)111,(byte)102,"pros", typeof(TELNERIO.Common.RoleDef.LimitProperty)
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Describes a collectible NPC entering view. It carries a Location in loc rather than the
	/// MoveData used by the other enter messages.
	/// </summary>
	public class NotifyCollectNpcAoIEnter : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6103; 
		public const uint __VHASH__ = 1030866490U;
		
		public ulong aoi_id;//NPCaoi
		public ushort item_id;//NPC道具id
		public TELNERIO.Common.Define.Location loc;//NPC定位置
		/// <summary>
		/// uint, tag 14, like the other timestamps in this file that are not server_time.
		/// </summary>
		public uint planted_time;//NPC种植时间
		public ushort remain_collect_count;//等可采集的次数
		
		public NotifyCollectNpcAoIEnter()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)12,"item_id",(byte)102,"loc", typeof(TELNERIO.Common.Define.Location),(byte)14,"planted_time",(byte)12,"remain_collect_count"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Updates remain_collect_count for a unit already announced by NotifyCollectNpcAoIEnter. Here
	/// the unit is keyed by plant_aoi_id instead of aoi_id.
	/// </summary>
	public class NotifyPlantInfo : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6104; 
		public const uint __VHASH__ = 2951706479U;
		
		public ulong plant_aoi_id;
		public ushort remain_collect_count;
		
		public NotifyPlantInfo()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"plant_aoi_id",(byte)12,"remain_collect_count"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// mg_id and mg_name carry the same kind of data as medium_guild_id and medium_guild_name in
	/// NotifyPlayerAoIEnter, under shorter names.
	/// </summary>
	public class NotifyMediumGuildData : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6105; 
		public const uint __VHASH__ = 3778945955U;
		
		public ulong aoi_id;
		public ulong mg_id;
		public string mg_name;
		
		public NotifyMediumGuildData()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)16,"aoi_id",(byte)16,"mg_id",(byte)31,"mg_name"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// A ushort result type plus a signed int parameter. How param is read depends on rlt_type.
	/// </summary>
	public class NotifyTransferResult : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6106; 
		public const uint __VHASH__ = 1471882371U;
		
		public ushort rlt_type;
		public int param;
		
		public NotifyTransferResult()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"rlt_type",(byte)13,"param"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// A bool and the resulting user_money balance, tags 1 and 14.
	/// </summary>
	public class ReplyExchangeUserMoney : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6107; 
		public const uint __VHASH__ = 978026160U;
		
		public bool success;//是否成功，成功时就有反应，失败则没有
		public uint user_money;//可以绑定元宝数灵石数量
		
		public ReplyExchangeUserMoney()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)1,"success",(byte)14,"user_money"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Both values are ushort. The result code is read together with the action type it answers.
	/// </summary>
	public class ReplyPublicAction : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6108; 
		public const uint __VHASH__ = 2289580029U;
		
		public ushort public_action_type;
		public ushort public_action_result_code;
		
		public ReplyPublicAction()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"public_action_type",(byte)12,"public_action_result_code"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// The multiplier is a ushort, tag 12. NotifyExerciseMultiChange uses the same type for later
	/// changes.
	/// </summary>
	public class NotifyStartExercise : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6109; 
		public const uint __VHASH__ = 2374222335U;
		
		public ushort exec_multi;//挂机倍数
		
		public NotifyStartExercise()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"exec_multi"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// No fields and an empty __META__, so the stop is signalled by the id alone.
	/// </summary>
	public class NotifyStopExercise : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6110; 
		public const uint __VHASH__ = 3807805289U;
		
		public NotifyStopExercise()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Two ushorts: which operation was tried and its result code.
	/// </summary>
	public class NotifyExerciseOpResult : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6111; 
		public const uint __VHASH__ = 2621896891U;
		
		public ushort exercise_op_type;//开始/修改倍率/结束
		public ushort result_code;//挂机应征操作结果
		
		public NotifyExerciseOpResult()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"exercise_op_type",(byte)12,"result_code"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	public class NotifyExerciseMultiChange : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6112; 
		public const uint __VHASH__ = 1032547592U;
		
		public ushort multi;
		
		public NotifyExerciseMultiChange()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)12,"multi"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Two signed ints, tagged 13, for the base and vip parts of the last offline reward, sent as
	/// separate fields.
	/// </summary>
	public class NotifyOfflineExerciseValue : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6113; 
		public const uint __VHASH__ = 3324533306U;
		
		public int value;//上次离线挂机奖励经验值
		public int vip_value;//上次离线挂机vip奖励经验值
		
		public NotifyOfflineExerciseValue()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)13,"value",(byte)13,"vip_value"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
	/// <summary>
	/// Both amounts are uint, tag 14. user_money here is the total, while pay_user_money is the
	/// paid part of it.
	/// </summary>
	public class NotifyPayUserMoney : Message 
	{
		public override ushort messageID() { return __MSGID__; }
		public const ushort __MSGID__ = 6114; 
		public const uint __VHASH__ = 2703993499U;
		
		public uint pay_user_money;//付费绑元
		public uint user_money;//总绑定元宝
		
		public NotifyPayUserMoney()
		{
			
		}
		public static readonly object[] __META__ = 
		{
		(byte)14,"pay_user_money",(byte)14,"user_money"
		};
		
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

}
