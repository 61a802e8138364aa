/*
 * Holds shared data classes and integer code tables. Each data class derives from PKit.Struct and
 * pairs public fields with a static __META__ table that names those fields in declaration order,
 * plus a __VHASH__ constant; both are handed out through the versionHash and metaData overrides.
 * The other classes hold only const values, used as enumerations, bit masks or limits. Nothing
 * here keeps state besides the static readonly metadata arrays, and no method needs to be called
 * in any particular order.
 */
using System.Collections.Generic;

using PKit;

using TELNERIO.Common.ItemGiftDef;

namespace TELNERIO.Common.QuestDef
{
	/// <summary>
	/// One flat record with no nested types or arrays. Repeated data is spread over numbered
	/// fields: two offered items, five condition slots of five fields each, two fixed reward items,
	/// six choice items, five reward tiers (experience, money and two typed counts each) and two
	/// global rewards. Adding a slot means adding both the fields and the matching __META__
	/// entries.
	/// </summary>
	public class QuestTemplate : PKit.Struct
	{
	    /// <summary>
	    /// Returns the class constant, so every instance reports the same hash whatever its field
	    /// values are.
	    /// </summary>
	    public override uint versionHash() { return __VHASH__; }
	    /// <summary>
	    /// Returns the static array itself, not a copy, so every caller gets the same instance and
	    /// any change made to it is seen by all QuestTemplate objects.
	    /// </summary>
	    public override object[] metaData() { return __META__; }
	    /// <summary>
	    /// Because this is a C# const, its value is copied into other assemblies when they compile
	    /// against it, so changing it here only takes effect there after they are rebuilt.
	    /// </summary>
	    public const uint __VHASH__ = 1284969092;
	    /// <summary>
	    /// A flat array that alternates a tag byte with a field name, in the same order as the
	    /// field declarations. Names are spelled exactly as the fields are, including ScrpitID and
	    /// ChoicePirze. In this table the tags follow the C# type: 12 beside every ushort field, 13
	    /// beside int, 14 beside uint and 31 beside string. A new field should copy the tag of an
	    /// existing field of the same type.
	    /// </summary>
	    public static readonly object[] __META__ =
	    {
	        (byte)12 , "QuestTemplateID", /*12*/
	        (byte)12 , "QuestMapID", /*12*/
	        (byte)12 , "QuestLogicType", /*12*/
	        (byte)12 , "QuestDisplayType", /*12*/
	        (byte)12 , "QuestResetType", /*12*/
	        (byte)12 , "LoopID", /*12*/
	        (byte)12 , "ScrpitID", /*12*/
	        (byte)12 , "WorldTechID", /*12*/
	        (byte)12 , "QuestLevel", /*12*/
	        (byte)12 , "ReqLevelMin", /*12*/
	        (byte)12 , "ReqLevelMax", /*12*/
	        (byte)12 , "ReqJob", /*12*/
	        (byte)12 , "ReqSocial", /*12*/
	        (byte)12 , "ReqClique", /*12*/
	        (byte)12 , "ReqCreditLevelMin", /*12*/
	        (byte)12 , "ReqCreditLevelMax", /*12*/
	        (byte)31 , "PrevQuest", /*31*/
	        (byte)31 , "NextQuest", /*31*/
	        (byte)14 , "TimeLimit", /*14*/
	        (byte)12 , "FinishCount", /*12*/
	        (byte)14 , "OfferItem1", /*14*/
	        (byte)12 , "OfferItemCount1", /*12*/
	        (byte)14 , "OfferItem2", /*14*/
	        (byte)12 , "OfferItemCount2", /*12*/
	        (byte)12 , "ConditionType1", /*12*/
	        (byte)14 , "ConditionTargetID1", /*14*/
	        (byte)12 , "ConditionTargetCount1", /*12*/
	        (byte)31 , "ConditionDesc1", /*31*/
	        (byte)12 , "ConditionGroup1", /*12*/
	        (byte)12 , "ConditionType2", /*12*/
	        (byte)14 , "ConditionTargetID2", /*14*/
	        (byte)12 , "ConditionTargetCount2", /*12*/
	        (byte)31 , "ConditionDesc2", /*31*/
	        (byte)12 , "ConditionGroup2", /*12*/
	        (byte)12 , "ConditionType3", /*12*/
	        (byte)14 , "ConditionTargetID3", /*14*/
	        (byte)12 , "ConditionTargetCount3", /*12*/
	        (byte)31 , "ConditionDesc3", /*31*/
	        (byte)12 , "ConditionGroup3", /*12*/
	        (byte)12 , "ConditionType4", /*12*/
	        (byte)14 , "ConditionTargetID4", /*14*/
	        (byte)12 , "ConditionTargetCount4", /*12*/
	        (byte)31 , "ConditionDesc4", /*31*/
	        (byte)12 , "ConditionGroup4", /*12*/
	        (byte)12 , "ConditionType5", /*12*/
	        (byte)14 , "ConditionTargetID5", /*14*/
	        (byte)12 , "ConditionTargetCount5", /*12*/
	        (byte)31 , "ConditionDesc5", /*31*/
	        (byte)12 , "ConditionGroup5", /*12*/
	        (byte)14 , "RewardItemID1", /*14*/
	        (byte)12 , "RewardItemCount1", /*12*/
	        (byte)14 , "RewardItemID2", /*14*/
	        (byte)12 , "RewardItemCount2", /*12*/
	        (byte)14 , "ChoicePirzeItemID1", /*14*/
	        (byte)12 , "ChoicePirzeItemCount1", /*12*/
	        (byte)14 , "ChoicePirzeItemID2", /*14*/
	        (byte)12 , "ChoicePirzeItemCount2", /*12*/
	        (byte)14 , "ChoicePirzeItemID3", /*14*/
	        (byte)12 , "ChoicePirzeItemCount3", /*12*/
	        (byte)14 , "ChoicePirzeItemID4", /*14*/
	        (byte)12 , "ChoicePirzeItemCount4", /*12*/
	        (byte)14 , "ChoicePirzeItemID5", /*14*/
	        (byte)12 , "ChoicePirzeItemCount5", /*12*/
	        (byte)14 , "ChoicePirzeItemID6", /*14*/
	        (byte)12 , "ChoicePirzeItemCount6", /*12*/
	        (byte)13 , "RewardExp1", /*13*/
	        (byte)13 , "RewardMoney1", /*13*/
	        (byte)12 , "RewardType11", /*12*/
	        (byte)13 , "RewardCount11", /*13*/
	        (byte)12 , "RewardType12", /*12*/
	        (byte)13 , "RewardCount12", /*13*/
	        (byte)13 , "RewardExp2", /*13*/
	        (byte)13 , "RewardMoney2", /*13*/
	        (byte)12 , "RewardType21", /*12*/
	        (byte)13 , "RewardCount21", /*13*/
	        (byte)12 , "RewardType22", /*12*/
	        (byte)13 , "RewardCount22", /*13*/
	        (byte)13 , "RewardExp3", /*13*/
	        (byte)13 , "RewardMoney3", /*13*/
	        (byte)12 , "RewardType31", /*12*/
	        (byte)13 , "RewardCount31", /*13*/
	        (byte)12 , "RewardType32", /*12*/
	        (byte)13 , "RewardCount32", /*13*/
	        (byte)13 , "RewardExp4", /*13*/
	        (byte)13 , "RewardMoney4", /*13*/
	        (byte)12 , "RewardType41", /*12*/
	        (byte)13 , "RewardCount41", /*13*/
	        (byte)12 , "RewardType42", /*12*/
	        (byte)13 , "RewardCount42", /*13*/
	        (byte)13 , "RewardExp5", /*13*/
	        (byte)13 , "RewardMoney5", /*13*/
	        (byte)12 , "RewardType51", /*12*/
	        (byte)13 , "RewardCount51", /*13*/
	        (byte)12 , "RewardType52", /*12*/
	        (byte)13 , "RewardCount52", /*13*/
	        (byte)12 , "GlobalRewardType1", /*12*/
	        (byte)12 , "GlobalRewardID1", /*12*/
	        (byte)13 , "GlobalRewardValue1", /*13*/
	        (byte)12 , "GlobalRewardType2", /*12*/
	        (byte)12 , "GlobalRewardID2", /*12*/
	        (byte)13 , "GlobalRewardValue2", /*13*/
	        (byte)31 , "QuestName", /*31*/
	        (byte)31 , "AcceptText", /*31*/
	        (byte)31 , "ProcessText", /*31*/
	        (byte)31 , "SubmitText", /*31*/
	        (byte)12 , "QuestGrade", /*12*/
	        (byte)12 , "SuggestPlayer", /*12*/
	        (byte)31 , "TargetText", /*31*/
	        (byte)12 , "StartNPCID", /*12*/
	        (byte)12 , "StartNPCMapID", /*12*/
	        (byte)14 , "StartNPCLocationID", /*14*/
	        (byte)12 , "FinishNPCID", /*12*/
	        (byte)12 , "FinishNPCMapID", /*12*/
	        (byte)14 , "FinishNPCLocationID", /*14*/
	        (byte)14 , "SubmitFlag", /*14*/
	        (byte)12 , "TargetMapID", /*12*/
	        (byte)12 , "TargetLocationID", /*12*/
	    };
	    /// <summary>
	    /// Leaves every field at its default, so numeric fields start at 0 and the string fields
	    /// (PrevQuest, NextQuest, the condition descriptions and the texts) start as null, not as
	    /// empty strings.
	    /// </summary>
	    public QuestTemplate(){}

	    /// <summary>
	    /// 模板ID
	    /// </summary>
	    public ushort QuestTemplateID; /// <summary>
	    /// 任务适用的地图//000,则为无地图限制
	    /// </summary>
	    public ushort QuestMapID; /// <summary>
	    /// 任务的类型，如普通、悬赏等
	    /// </summary>
	    public ushort QuestLogicType; /// <summary>
	    /// 任务的显示分类
	    /// </summary>
	    public ushort QuestDisplayType; /// <summary>
	    /// 任务的刷新分类，如每天、每周等刷新的任务
	    /// </summary>
	    public ushort QuestResetType; /// <summary>
	    /// 关联的环任务ID，用于接取环任务的连续行动
	    /// </summary>
	    public ushort LoopID; /// <summary>
	    /// 生成和执行任务相关的脚本ID
	    /// </summary>
	    public ushort ScrpitID; /// <summary>
	    /// 任务客户端表现
	    /// </summary>
	    public ushort WorldTechID; /// <summary>
	    /// 任务等级
	    /// </summary>
	    public ushort QuestLevel; /// <summary>
	    /// 任务要求的最低等级
	    /// </summary>
	    public ushort ReqLevelMin; /// <summary>
	    /// 任务要求的最高等级
	    /// </summary>
	    public ushort ReqLevelMax; /// <summary>
	    /// 任务要求的职业，000为职业无限制
	    /// </summary>
	    public ushort ReqJob; /// <summary>
	    /// 任务要求的社会关系
	    /// </summary>
	    public ushort ReqSocial; /// <summary>
	    /// 任务要求的门派关系
	    /// </summary>
	    public ushort ReqClique; /// <summary>
	    /// 任务要求的最低声望等级
	    /// </summary>
	    public ushort ReqCreditLevelMin; /// <summary>
	    /// 任务要求的最高声望等级
	    /// </summary>
	    public ushort ReqCreditLevelMax; /// <summary>
	    /// 前置任务ID
	    /// </summary>
	    public string PrevQuest; /// <summary>
	    /// 后置任务ID
	    /// </summary>
	    public string NextQuest; /// <summary>
	    /// 交任务时限(min)，00为无限制，刚连上世界还没Login的情况下先不处理任务时间
	    /// </summary>
	    public uint TimeLimit; /// <summary>
	    /// 完成的次数
	    /// </summary>
	    public ushort FinishCount; /// <summary>
	    /// 任务提交需求的物品，用ItemID
	    /// </summary>
	    public uint OfferItem1;
	    /// <summary>
	    /// The count for OfferItem1. Its type is ushort, so one slot can ask for at most 65535
	    /// items, while the item ID beside it is a uint.
	    /// </summary>
	    public ushort OfferItemCount1; /// <summary>
	    /// 任务提交需求的物品，用ItemID
	    /// </summary>
	    public uint OfferItem2; /// <summary>
	    /// 任务提交需求的物品个数
	    /// </summary>
	    public ushort OfferItemCount2; /// <summary>
	    /// 完成任务的条件的类型，如打怪、采集等
	    /// </summary>
	    public ushort ConditionType1; /// <summary>
	    /// 完成任务条件对应目标的ID
	    /// </summary>
	    public uint ConditionTargetID1; /// <summary>
	    /// 完成任务条件对应目标的数量，必须大于等于1，表示要求这么多目标，如杀怪，就是杀怪数量，如果是采集，就是要求采集到的个数等
	    /// </summary>
	    public ushort ConditionTargetCount1; /// <summary>
	    /// 条件描述的文本，如北疆狂狼xx只等
	    /// </summary>
	    public string ConditionDesc1; /// <summary>
	    /// 第一个分组
	    /// </summary>
	    public ushort ConditionGroup1; /// <summary>
	    /// 完成任务条件的类型，如打怪、采集等
	    /// </summary>
	    public ushort ConditionType2; /// <summary>
	    /// 完成任务条件对应目标的ID
	    /// </summary>
	    public uint ConditionTargetID2; /// <summary>
	    /// 完成任务条件对应目标的数量，必须大于等于1，表示要求这么多目标，如杀怪，就是杀怪数量，如果是采集，就是要求采集到的个数等
	    /// </summary>
	    public ushort ConditionTargetCount2; /// <summary>
	    /// 条件描述的文本，如北疆狂狼xx只等
	    /// </summary>
	    public string ConditionDesc2; /// <summary>
	    /// 第二个分组
	    /// </summary>
	    public ushort ConditionGroup2; /// <summary>
	    /// 完成任务条件的类型，如打怪、采集等
	    /// </summary>
	    public ushort ConditionType3; /// <summary>
	    /// 完成任务条件对应目标的ID
	    /// </summary>
	    public uint ConditionTargetID3; /// <summary>
	    /// 完成任务条件对应目标的数量，必须大于等于1，表示要求这么多目标，如杀怪，就是杀怪数量，如果是采集，就是要求采集到的个数等
	    /// </summary>
	    public ushort ConditionTargetCount3; /// <summary>
	    /// 条件描述的文本，如北疆狂狼xx只等
	    /// </summary>
	    public string ConditionDesc3; /// <summary>
	    /// 第三个分组
	    /// </summary>
	    public ushort ConditionGroup3; /// <summary>
	    /// 完成任务条件的类型，如打怪、采集等
	    /// </summary>
	    public ushort ConditionType4; /// <summary>
	    /// 完成任务条件对应目标的ID
	    /// </summary>
	    public uint ConditionTargetID4; /// <summary>
	    /// 完成任务条件对应目标的数量，必须大于等于1，表示要求这么多目标，如杀怪，就是杀怪数量，如果是采集，就是要求采集到的个数等
	    /// </summary>
	    public ushort ConditionTargetCount4; /// <summary>
	    /// 条件描述的文本，如北疆狂狼xx只等
	    /// </summary>
	    public string ConditionDesc4; /// <summary>
	    /// 第四个分组
	    /// </summary>
	    public ushort ConditionGroup4; /// <summary>
	    /// 完成任务条件的类型，如打怪、采集等
	    /// </summary>
	    public ushort ConditionType5; /// <summary>
	    /// 完成任务条件对应目标的ID
	    /// </summary>
	    public uint ConditionTargetID5; /// <summary>
	    /// 完成任务条件对应目标的数量，必须大于等于1，表示要求这么多目标，如杀怪，就是杀怪数量，如果是采集，就是要求采集到的个数等
	    /// </summary>
	    public ushort ConditionTargetCount5; /// <summary>
	    /// 条件描述的文本，如北疆狂狼xx只等
	    /// </summary>
	    public string ConditionDesc5; /// <summary>
	    /// 第五个分组
	    /// </summary>
	    public ushort ConditionGroup5; /// <summary>
	    /// 任务完成领取的物品ID
	    /// </summary>
	    public uint RewardItemID1;
	    /// <summary>
	    /// The count paired with RewardItemID1. It has no summary of its own and follows the same
	    /// ushort limit as the offered item counts.
	    /// </summary>
	    public ushort RewardItemCount1; /// <summary>
	    /// 任务完成领取的物品ID
	    /// </summary>
	    public uint RewardItemID2; /// <summary>
	    /// 任务完成领取的物品个数
	    /// </summary>
	    public ushort RewardItemCount2; /// <summary>
	    /// 选择奖励物品ID1
	    /// </summary>
	    public uint ChoicePirzeItemID1;
	    /// <summary>
	    /// The count paired with ChoicePirzeItemID1. Each of the six choice slots is an ID and
	    /// count pair with the same types.
	    /// </summary>
	    public ushort ChoicePirzeItemCount1; /// <summary>
	    /// 选择奖励物品ID2
	    /// </summary>
	    public uint ChoicePirzeItemID2; /// <summary>
	    /// 选择奖励物品个数2
	    /// </summary>
	    public ushort ChoicePirzeItemCount2; /// <summary>
	    /// 选择奖励物品ID3
	    /// </summary>
	    public uint ChoicePirzeItemID3; /// <summary>
	    /// 选择奖励物品个数3
	    /// </summary>
	    public ushort ChoicePirzeItemCount3; /// <summary>
	    /// 选择奖励物品ID4
	    /// </summary>
	    public uint ChoicePirzeItemID4; /// <summary>
	    /// 选择奖励物品个数4
	    /// </summary>
	    public ushort ChoicePirzeItemCount4; /// <summary>
	    /// 选择奖励物品ID5
	    /// </summary>
	    public uint ChoicePirzeItemID5; /// <summary>
	    /// 选择奖励物品个数5
	    /// </summary>
	    public ushort ChoicePirzeItemCount5; /// <summary>
	    /// 选择奖励物品ID6
	    /// </summary>
	    public uint ChoicePirzeItemID6;
	    /// <summary>
	    /// The count of the sixth and last choice slot. The reward tiers that follow use int for
	    /// experience, money and counts, so those values are signed, unlike the item counts.
	    /// </summary>
	    public ushort ChoicePirzeItemCount6; /// <summary>
	    /// 完成任务领取的经验数量
	    /// </summary>
	    public int RewardExp1; /// <summary>
	    /// 完成任务领取的金钱数量
	    /// </summary>
	    public int RewardMoney1; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType11; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount11; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType12; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount12; /// <summary>
	    /// 完成任务领取的经验数量
	    /// </summary>
	    public int RewardExp2; /// <summary>
	    /// 完成任务领取的金钱数量
	    /// </summary>
	    public int RewardMoney2; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType21; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount21; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType22; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount22; /// <summary>
	    /// 完成任务领取的经验数量
	    /// </summary>
	    public int RewardExp3; /// <summary>
	    /// 完成任务领取的金钱数量
	    /// </summary>
	    public int RewardMoney3; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType31; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount31; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType32; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount32; /// <summary>
	    /// 完成任务领取的经验数量
	    /// </summary>
	    public int RewardExp4; /// <summary>
	    /// 完成任务领取的金钱数量
	    /// </summary>
	    public int RewardMoney4; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType41; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount41; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType42; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount42; /// <summary>
	    /// 完成任务领取的经验数量
	    /// </summary>
	    public int RewardExp5; /// <summary>
	    /// 完成任务领取的金钱数量
	    /// </summary>
	    public int RewardMoney5; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType51; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount51; /// <summary>
	    /// 完成任务领取的第二奖励的类型
	    /// </summary>
	    public ushort RewardType52; /// <summary>
	    /// 完成任务领取的第二奖励数量
	    /// </summary>
	    public int RewardCount52; /// <summary>
	    /// 全局奖励，在系统中累计一定的量给予的奖励
	    /// </summary>
	    public ushort GlobalRewardType1;
	    /// <summary>
	    /// The middle field of the first global reward group of three: type, this ID, then
	    /// GlobalRewardValue1. All three are matched by their numeric suffix.
	    /// </summary>
	    public ushort GlobalRewardID1; /// <summary>
	    /// 全局奖励的值
	    /// </summary>
	    public int GlobalRewardValue1; /// <summary>
	    /// 全局奖励，在系统中累计一定的量给予的奖励
	    /// </summary>
	    public ushort GlobalRewardType2;
	    /// <summary>
	    /// The same position in the second global reward group. Only two groups exist, and their
	    /// fields keep the order type, ID, value.
	    /// </summary>
	    public ushort GlobalRewardID2; /// <summary>
	    /// 全局奖励的值
	    /// </summary>
	    public int GlobalRewardValue2; /// <summary>
	    /// 任务名字
	    /// </summary>
	    public string QuestName; /// <summary>
	    /// 接受任务后的文本说明
	    /// </summary>
	    public string AcceptText; /// <summary>
	    /// 完善任务的一些文本说明
	    /// </summary>
	    public string ProcessText; /// <summary>
	    /// 完成任务条件后的文本说明
	    /// </summary>
	    public string SubmitText; /// <summary>
	    /// 任务星级，1-5，客户端显示任务星级用
	    /// </summary>
	    public ushort QuestGrade; /// <summary>
	    /// 建议队伍人数，如果大于1，则接取任务时弹出提示框，可修改，自己确定，最小只能保证为1，客户端显示用
	    /// </summary>
	    public ushort SuggestPlayer; /// <summary>
	    /// 近照要看的目标，如杀怪要去什么地点打等
	    /// </summary>
	    public string TargetText; /// <summary>
	    /// 任务发送NPC，如果为0000，则从系统中获取
	    /// </summary>
	    public ushort StartNPCID; /// <summary>
	    /// NPC配置的地图ID
	    /// </summary>
	    public ushort StartNPCMapID; /// <summary>
	    /// 任务发送NPC根据npcid找到的出现位置id，因为客户端已经存储好NPC出现的位置
	    /// </summary>
	    public uint StartNPCLocationID; /// <summary>
	    /// 任务提交NPC，如果为0000，则从系统中获取
	    /// </summary>
	    public ushort FinishNPCID; /// <summary>
	    /// NPC配置的地图ID
	    /// </summary>
	    public ushort FinishNPCMapID; /// <summary>
	    /// 任务提交NPC根据npcid找到的出现位置id，因为客户端已经存储好NPC出现的位置
	    /// </summary>
	    public uint FinishNPCLocationID; /// <summary>
	    /// 提交方式，0自动+手动，1手动
	    /// </summary>
	    public uint SubmitFlag; /// <summary>
	    /// 主要是用来保存目标怪的驻留地图信息,为客户端寻怪服务
	    /// </summary>
	    public ushort TargetMapID; /// <summary>
	    /// 任务目标坐标配置，为客户端寻怪服务
	    /// </summary>
	    public ushort TargetLocationID;
	    
	}

	/// <summary>
	/// Per-loop settings held in eight ushort fields. LoopID, ConditionNumber and
	/// ConditionTypeGroup share their names and types with fields of LoopQuestFinishCondition.
	/// </summary>
	public class LoopQuestFinishConditionType : PKit.Struct
	{
	    /// <summary>
	    /// Same fixed-hash pattern as QuestTemplate: the value does not depend on the instance.
	    /// </summary>
	    public override uint versionHash() { return __VHASH__; }
	    public override object[] metaData() { return __META__; }
	    /// <summary>
	    /// A const, so it is inlined into compiled callers like the other version hashes.
	    /// </summary>
	    public const uint __VHASH__ = 338712965;
	    /// <summary>
	    /// Eight entries, all tagged 12, in the same order as the eight ushort fields below.
	    /// </summary>
	    public static readonly object[] __META__ =
	    {
	        (byte)12 , "LoopID", /*12*/
	        (byte)12 , "ConditionNumber", /*12*/
	        (byte)12 , "ConditionTypeGroup", /*12*/
	        (byte)12 , "ConditionTypeRatio", /*12*/
	        (byte)12 , "LoopRingCount", /*12*/
	        (byte)12 , "AchieveLoopLootID", /*12*/
	        (byte)12 , "LoopExtraRewardCount", /*12*/
	        (byte)12 , "LoopRewardMultiple", /*12*/
	    };
	    /// <summary>
	    /// All eight fields start at 0.
	    /// </summary>
	    public LoopQuestFinishConditionType(){}

	    /// <summary>
	    /// 任务ID
	    /// </summary>
	    public ushort LoopID; /// <summary>
	    /// 任务完成条件编号
	    /// </summary>
	    public ushort ConditionNumber; /// <summary>
	    /// 完成任务条件分组
	    /// </summary>
	    public ushort ConditionTypeGroup; /// <summary>
	    /// 完成第i组条件的比例，所有子任务比例都要除以这个数
	    /// </summary>
	    public ushort ConditionTypeRatio; /// <summary>
	    /// 要完成几环
	    /// </summary>
	    public ushort LoopRingCount; /// <summary>
	    /// 完成环任务的掉落ID
	    /// </summary>
	    public ushort AchieveLoopLootID; /// <summary>
	    /// 额外掉落的次数
	    /// </summary>
	    public ushort LoopExtraRewardCount; /// <summary>
	    /// 循环掉落的倍数
	    /// </summary>
	    public ushort LoopRewardMultiple;
	}

	/// <summary>
	/// One condition per row. ConditionType, ConditionTargetID, ConditionTargetCount and
	/// ConditionDesc have the same C# types as one of QuestTemplate's numbered condition slots.
	/// TargetText, TargetMapID and TargetLocationID also match the like-named QuestTemplate fields.
	/// </summary>
	public class LoopQuestFinishCondition : PKit.Struct
	{
	    public override uint versionHash() { return __VHASH__; }
	    public override object[] metaData() { return __META__; }
	    public const uint __VHASH__ = 468433545;
	    /// <summary>
	    /// Eleven entries in field order; the two string fields carry tag 31 and the uint target ID
	    /// carries tag 14.
	    /// </summary>
	    public static readonly object[] __META__ =
	    {
	        (byte)12 , "SequenceID", /*12*/
	        (byte)12 , "LoopID", /*12*/
	        (byte)12 , "ConditionNumber", /*12*/
	        (byte)12 , "ConditionTypeGroup", /*12*/
	        (byte)12 , "ConditionType", /*12*/
	        (byte)14 , "ConditionTargetID", /*14*/
	        (byte)12 , "ConditionTargetCount", /*12*/
	        (byte)31 , "ConditionDesc", /*31*/
	        (byte)31 , "TargetText", /*31*/
	        (byte)12 , "TargetMapID", /*12*/
	        (byte)12 , "TargetLocationID", /*12*/
	    };
	    /// <summary>
	    /// ConditionDesc and TargetText start as null; the numeric fields start at 0.
	    /// </summary>
	    public LoopQuestFinishCondition(){}

	    /// <summary>
	    /// 每一行的ID
	    /// </summary>
	    public ushort SequenceID; /// <summary>
	    /// 任务ID
	    /// </summary>
	    public ushort LoopID; /// <summary>
	    /// 任务完成条件编号
	    /// </summary>
	    public ushort ConditionNumber; /// <summary>
	    /// 完成任务条件分组
	    /// </summary>
	    public ushort ConditionTypeGroup; /// <summary>
	    /// 完成任务条件的类型，如打怪、采集等
	    /// </summary>
	    public ushort ConditionType; /// <summary>
	    /// 完成任务条件对应目标的ID
	    /// </summary>
	    public uint ConditionTargetID; /// <summary>
	    /// 完成任务条件对应目标的数量，必须大于等于1，表示要求这么多目标，如杀怪，就是杀怪数量，如果是采集，就是要求采集到的个数等
	    /// </summary>
	    public ushort ConditionTargetCount; /// <summary>
	    /// 条件描述的文本，如北疆狂狼xx只等
	    /// </summary>
	    public string ConditionDesc; /// <summary>
	    /// 近照要看的目标，如杀怪要去什么地点打等
	    /// </summary>
	    public string TargetText; /// <summary>
	    /// 主要是用来保存目标怪的驻留地图信息,为客户端寻怪服务
	    /// </summary>
	    public ushort TargetMapID; /// <summary>
	    /// 任务目标坐标配置，为客户端寻怪服务
	    /// </summary>
	    public ushort TargetLocationID;
	}

	/// <summary>
	/// Five ushort fields. MinLevel and MaxLevel are separate values, and nothing in this class
	/// checks that MinLevel is at most MaxLevel.
	/// </summary>
	public class QuestLoopLevel : PKit.Struct
	{
	    public override uint versionHash() { return __VHASH__; }
	    public override object[] metaData() { return __META__; }
	    public const uint __VHASH__ = 162296817;
	    /// <summary>
	    /// Five entries, all tagged 12, matching the five ushort fields in order.
	    /// </summary>
	    public static readonly object[] __META__ =
	    {
	        (byte)12 , "QuestType", /*12*/
	        (byte)12 , "Job", /*12*/
	        (byte)12 , "MinLevel", /*12*/
	        (byte)12 , "MaxLevel", /*12*/
	        (byte)12 , "QuestID", /*12*/
	    };
	    public QuestLoopLevel(){}

	    /// <summary>
	    /// 任务类型
	    /// </summary>
	    public ushort QuestType; /// <summary>
	    /// 职业
	    /// </summary>
	    public ushort Job; /// <summary>
	    /// 等级最小范围
	    /// </summary>
	    public ushort MinLevel; /// <summary>
	    /// 等级最大范围
	    /// </summary>
	    public ushort MaxLevel; /// <summary>
	    /// 任务ID
	    /// </summary>
	    public ushort QuestID;
	}
}
namespace TELNERIO.Common.RedPacketDef
{
	/// <summary>
	/// Plain int constants, not a C# enum, so any int can be stored where these are used. Only 0
	/// through 3 have names.
	/// </summary>
	public class RedPacketType
	{
	    /// <summary>
	    /// Equal to the default of a numeric field, so an unset ushort type compares equal to
	    /// INVALID.
	    /// </summary>
	    public const int INVALID = 0; 
	    public const int NORMAL = 1; 
	    public const int COUPLE = 2; 
	    public const int BROTHER = 3; 
	}

	/// <summary>
	/// SUCCESS is 1 here, so a zero default reads as INVALID, not as success.
	/// RedeemCodeUseResultCode uses 0 for SUCCESS, so codes from the two tables must not be mixed.
	/// </summary>
	public class RedPacketResultCode
	{
	    public const int INVALID = 0; 
	    public const int SUCCESS = 1; 
	    public const int FAIL_TAKEN = 2; 
	    public const int FAIL_NO_REMAIN = 3; 
	    public const int FAIL_TIME_OUT = 4; 
	    public const int FAIL_SMONEY_LIMIT = 5; 
	}

	/// <summary>
	/// Seven fields, including one list of strings.
	/// </summary>
	public class RedPacketData:PKit.Struct
	{
	    public override uint versionHash() { return __VHASH__; }
	    public override object[] metaData() { return __META__; }
	    public const uint __VHASH__ = 3714573968;
	    /// <summary>
	    /// The names entry has two tag bytes before its name (111, then 31), while the other
	    /// entries have one. Entries are therefore not all the same width, and the array cannot be
	    /// walked in fixed steps of two.
	    /// </summary>
	    public static readonly object[] __META__ =
	    {
	        (byte)14 , "ser_id", /*14*/
	        (byte)12 , "type", /*12*/
	        (byte)31 , "sender_name", /*31*/
	        (byte)12 , "gift_id", /*12*/
	        (byte)13 , "bind_smoney", /*13*/
	        (byte)13 , "count", /*13*/
	        (byte)111 , (byte)31 , "names", /*111*/
	    };
	    /// <summary>
	    /// names starts as null, so the list must be created before strings are added to it.
	    /// sender_name also starts as null.
	    /// </summary>
	    public RedPacketData(){}

	    public uint ser_id; 
	    public ushort type; 
	    public string sender_name; 
	    public ushort gift_id; 
	    /// <summary>
	    /// bind_smoney and count are signed int, while type and gift_id are ushort.
	    /// </summary>
	    public int bind_smoney; 
	    public int count; 
	    public System.Collections.Generic.List<string>  names; 
	}
}
namespace TELNERIO.Common.RedeemCodeDef
{
	/// <summary>
	/// Holds one ushort constant. Being const, its value is copied into compiled callers, so
	/// changing it needs those callers rebuilt.
	/// </summary>
	public class _
	{
	    public const ushort REDEEM_CODE_FIX_NUM = 16;
	}

	/// <summary>
	/// Named values are 0 through 3, then a jump to 99. MAX is 100, one above the highest, so a
	/// check of value less than MAX on its own would also accept 4 through 98, which have no name.
	/// </summary>
	public class RedeemCodeEffType
	{
	    public const int INVALID    = 0;
	    public const int SMONEY     = 1;
	    public const int VIP        = 2;
	    public const int BIND_SMONEY = 3;
	    public const int DYNAMIC_GIFT = 99;
	    public const int MAX = 100;
	}

	/// <summary>
	/// SUCCESS is 0, which is also the default of a ushort field. A fresh RedeemCodeData therefore
	/// has a check_result_code that already compares equal to SUCCESS until it is set.
	/// </summary>
	public class RedeemCodeUseResultCode
	{
	    public const int SUCCESS = 0; 
	    public const int FAIL_INVALID = 1; 
	    public const int FAIL_USED = 2; 
	    public const int FAIL_LOCK = 3; 
	    public const int FAIL_ITEM_OVER_FLOW = 4; 
	    public const int FAIL_FULL_BAG = 5; 
	    /// <summary>
	    /// Codes run with no gaps from 0 to 10; the blank line below does not skip a value.
	    /// </summary>
	    public const int FAIL_GIFT_ERROR = 6;
	    public const int FAIL_PET_ERROR = 7;
		public const int FAIL_REPEAT_CODE_TYPE = 8;
	
	    public const int FAIL_SERVER_INTER = 9;
	    public const int FAIL_INVALID_CODE_TYPE = 10;
	}

	/// <summary>
	/// Eleven fields mixing strings, a uint account ID, a ulong role ID, ushort codes and one
	/// nested DynamicGiftData object.
	/// </summary>
	public class RedeemCodeData:PKit.Struct
	{
	    public override uint versionHash() { return __VHASH__; }
	    public override object[] metaData() { return __META__; }
	    public const uint __VHASH__ = 40677088;
	    /// <summary>
	    /// The dynamic_gift_data entry holds three items (tag 102, name, and the Type of
	    /// DynamicGiftData), so this array has more than twice as many items as there are fields.
	    /// Tag 16 sits beside the ulong role_id.
	    /// </summary>
	    public static readonly object[] __META__ =
	    {
	        (byte)31 , "redeem_code", /*31*/
	        (byte)14 , "account_id", /*14*/
	        (byte)31 , "account_name", /*31*/
			(byte)31 , "platform_flag", /*31*/
			(byte)31 , "portal_flag", /*31*/
	        (byte)16 , "role_id", /*16*/
	        (byte)12 , "code_type", /*12*/
	        (byte)12 , "eff_type", /*12*/
	        (byte)12 , "eff_val", /*12*/
	        (byte)102, "dynamic_gift_data", typeof (DynamicGiftData), /*102*/
	        (byte)12 , "check_result_code", /*12*/
	    };
	    /// <summary>
	    /// dynamic_gift_data and all the string fields start as null, and the numeric fields start
	    /// at 0.
	    /// </summary>
	    public RedeemCodeData(){}

	    public string redeem_code; 
	    public uint account_id; 
	    public string account_name; 
	    public string platform_flag;
	    public string portal_flag;
	    public  ulong role_id; 
	    public ushort code_type; 
	    public ushort eff_type; 
	    public ushort eff_val; 
	    public DynamicGiftData dynamic_gift_data; 
	    public ushort check_result_code; 
	}
}
namespace TELNERIO.Common.RefreshDef
{
	/// <summary>
	/// Values are not in declaration order: REBORN_AFTER_DEAD is 4 but is declared before
	/// REBORN_PERIOD_0, which is 3. Taken together, 0 through 8 are each used exactly once, and MAX
	/// is 9, one past the largest.
	/// </summary>
	public class RebornType
	{
	    public const int NO_REBORN = 0; 
	    public const int REBORN_FIXTIME_PER_WEEK = 1; 
	    public const int REBORN_FIXTIME_PER_DAY = 2; 
	    public const int REBORN_AFTER_DEAD = 4; 
	    public const int REBORN_PERIOD_0 = 3; 
	    public const int REBORN_PERIOD_0_15 = 5; 
	    public const int REBORN_PERIOD_0_30 = 6; 
	    public const int REBORN_PERIOD_0_45 = 7; 
	    public const int REBORN_PERIOD_1 = 8; 
	    public const int MAX = 9; 
	}
}
namespace TELNERIO.Common.RequestDef
{
	/// <summary>
	/// Three uint limits. REQUEST_CLEAR_ALL_EXPIRATION_TIME is ten times REQUEST_EXPIRATION_TIME
	/// (600 = 10 × 60).
	/// </summary>
	public class _
	{
	    public const uint REQUEST_EXPIRATION_TIME = 60; 
	    public const uint REQUEST_CLEAR_ALL_EXPIRATION_TIME = 600; 
	    /// <summary>
	    /// A cap of 20. Being a uint const, comparisons against it with an int operand promote both
	    /// sides to long.
	    /// </summary>
	    public const uint RECEIVER_REQUEST_NUM_MAX = 20; 
		
	}

	/// <summary>
	/// REQUEST_TYPE_NUM is 5, one past REQUEST_DUEL, so it counts the values 0 through 4.
	/// REQUEST_CLIENT_PVP_REQUEST (99) and REQUEST_CLIENT_SOCIAL_CALL (100) lie outside that range,
	/// so an array sized by REQUEST_TYPE_NUM cannot be indexed with them.
	/// </summary>
	public class RequestType
	{
	    public const int REQUEST_INVALID = 0; 
	    public const int REQUEST_TEAM_JOIN = 1; 
	    public const int REQUEST_MG_JOIN = 2; 
	    public const int REQUEST_TRADE = 3; 
	    public const int REQUEST_DUEL = 4;
	    public const int REQUEST_TYPE_NUM = 5;
	    public const int REQUEST_CLIENT_PVP_REQUEST = 99; 
	    public const int REQUEST_CLIENT_SOCIAL_CALL = 100; 
	}

	/// <summary>
	/// Three values, with 0 meaning no subtype.
	/// </summary>
	public class RequestSubType
	{
	    public const int REQUEST_SUB_NONE = 0; 
	    public const int REQUEST_SUB_APPLICATION = 1; 
	    public const int REQUEST_SUB_INVITATION = 2; 
	}

	/// <summary>
	/// 0 is NONE, 1 is SUCCESS and 2 is BREAK. Failures run from 3 to 32 with no gaps, many as
	/// sender and receiver pairs such as 15 and 16, and MAX is 33, one past the last.
	/// </summary>
	public class RequestValidationResultType
	{
	    public const int REQUEST_VALIDATION_NONE = 0; 
	    public const int REQUEST_VALIDATION_SUCCESS = 1; 
	    public const int REQUEST_VALIDATION_BREAK = 2; 
	    public const int REQUEST_VALIDATION_FAIL_NO_REQUEST = 3; 
	    public const int REQUEST_VALIDATION_FAIL_REQUEST_WITH_SELF = 4; 
	    public const int REQUEST_VALIDATION_FAIL_SUBTYPE_CHANGE = 5; 
	    public const int REQUEST_VALIDATION_FAIL_EXPIRATION = 6; 
	    public const int REQUEST_VALIDATION_FAIL_REPEAT = 7; 
	    public const int REQUEST_VALIDATION_FAIL_ROLE_INVALID_SENDER = 8; 
	    public const int REQUEST_VALIDATION_FAIL_ROLE_INVALID_RECEIVER = 9; 
	    public const int REQUEST_VALIDATION_FAIL_NO_AUTHORITY_SENDER = 10; 
	    public const int REQUEST_VALIDATION_FAIL_NO_AUTHORITY_RECEIVER = 11; 
	    public const int REQUEST_VALIDATION_FAIL_EXCEED_SENDER = 12; 
	    public const int REQUEST_VALIDATION_FAIL_EXCEED_RECEIVER = 13; 
	    public const int REQUEST_VALIDATION_FAIL_BUSY_RECEIVER = 14; 
	    public const int REQUEST_VALIDATION_FAIL_HAS_TEAM_SENDER = 15; 
	    public const int REQUEST_VALIDATION_FAIL_HAS_TEAM_RECEIVER = 16; 
	    public const int REQUEST_VALIDATION_FAIL_SONG_JIN_SENDER = 17; 
	    public const int REQUEST_VALIDATION_FAIL_SONG_JIN_RECEIVER = 18; 
	    public const int REQUEST_VALIDATION_FAIL_TEAM_IN_MATCH = 19; 
	    public const int REQUEST_VALIDATION_FAIL_HAS_MG_RECEIVER = 20; 
	    public const int REQUEST_VALIDATION_FAIL_FACTION_RECEIVER = 21; 
	    public const int REQUEST_VALIDATION_FAIL_JOIN_MG_CD_RECEIVER = 22;
	    public const int REQUEST_VALIDATION_FAIL_INVALID_STATUS_SENDER = 23; 
	    public const int REQUEST_VALIDATION_FAIL_INVALID_STATUS_RECEIVER = 24; 
	    public const int REQUEST_VALIDATION_FAIL_INVALID_DISTANCE = 25; 
	    public const int REQUEST_VALIDATION_FAIL_REFUSE_TRADE = 26;
		public const int REQUEST_VALIDATION_FAIL_DEAD_SENDER = 27;
		public const int REQUEST_VALIDATION_FAIL_DUEL_SENDER = 28;
		public const int REQUEST_VALIDATION_FAIL_INVALID_DUEL_DISTANCE = 29;
		public const int REQUEST_VALIDATION_FAIL_BATTLEFIELD_HOSTILITY = 30;
		public const int REQUEST_VALIDATION_FAIL_DEAD_RECEIVER = 31;
		public const int REQUEST_VALIDATION_FAIL_DUEL_RECEIVER = 32;
	    /// <summary>
	    /// One past REQUEST_VALIDATION_FAIL_DUEL_RECEIVER, so a range check of value less than MAX
	    /// covers every named code.
	    /// </summary>
	    public const int MAX = 33; 
	}
}
namespace TELNERIO.Common.RingDef
{
	/// <summary>
	/// MAX is 4, one past RAISE_STAR, so the valid operations are 1 through 3.
	/// </summary>
	public class RingOpType
	{
	    public const int INVALID = 0; 
	    public const int RAISE_QUALITY = 1; 
	    public const int RAISE_LEVEL = 2; 
	    public const int RAISE_STAR = 3; 
	    public const int MAX = 4; 
	}

	/// <summary>
	/// MORE is 12, one past FAIL_LIMIT_SMONEY, following the same one-past-the-end pattern as MAX
	/// in the other tables.
	/// </summary>
	public class RingResultCode
	{
	    public const int INVALID = 0; 
	    public const int SUCCESS = 1; 
	    public const int FAIL_LIMIT_MONEY = 2; 
	    public const int FAIL_LIMIT_ITEM = 3; 
	    public const int FAIL_NO_TP = 4; 
	    public const int FAIL_TOP = 5; 
	    public const int FAIL_BAD_LUCK = 6; 
	    public const int FAIL_LIMIT_ROLE_LV = 7; 
	    public const int FAIL_LIMIT_VIM = 8;
		public const int FAIL_LIMIT_VIGOUR = 9;
		public const int FAIL_LIMIT_COUPLE_LV = 10;
		public const int FAIL_LIMIT_SMONEY = 11;
	    public const int MORE = 12;
	}

	/// <summary>
	/// Three ushort fields, so each value ranges from 0 to 65535. The metadata gives each of them
	/// tag 12.
	/// </summary>
	public class RingData:PKit.Struct
	{
	    public override uint versionHash() { return __VHASH__; }
	    public override object[] metaData() { return __META__; }
	    public const uint __VHASH__ = 2474591700;
	    public static readonly object[] __META__ =
	    {
	        (byte)12 , "quality", /*12*/
	        (byte)12 , "level", /*12*/
	        (byte)12 , "star", /*12*/
	    };
	    public RingData(){}

	    public ushort quality; 
	    public ushort level; 
	    public ushort star; 
	}
}
namespace TELNERIO.Common.RoleDef
{
	/// <summary>
	/// Holds limits of mixed C# types (ushort, uint and one float). Code that compares them with
	/// int values gets the usual numeric promotion.
	/// </summary>
	public class _ // static const
	{
	    /// <summary>
	    /// The name length bounds run from 2 to 30 inclusive if both are used as limits.
	    /// </summary>
	    public const ushort ROLE_NAME_LENGTH_MIN = 2; 
	    public const ushort ROLE_NAME_LENGTH_MAX = 30; 
	    public const ushort IP_LENGTH = 15; 
	    public const ushort ROLE_NUM_IN_ACCOUNT_MAX = 4; 
	    public const ushort NEWBIE_LEVEL = 10; 
	    public const ushort ROLE_MAX_LIMIT_PROPERTY_COUNT = 256; 
	    /// <summary>
	    /// The three ranks rise from 60 to 180 to 360, so each rank is larger than the one before.
	    /// </summary>
	    public const uint DELETE_ROLE_SECONDTIME_RANK1 = 60; 
	    public const uint DELETE_ROLE_SECONDTIME_RANK2 = 180; 
	    public const uint DELETE_ROLE_SECONDTIME_RANK3 = 360; 
	    public const ushort PLAYER_LEVEL_MAX = 100;
	    public const float PLAYER_MODELDIST = 1.0f;
	    public const ushort PLAYER_NEW_GUIDE_DATA_COUNT = 8;
	    public const ushort PLAYER_ONCE_TAG_DATA_COUNT = 2;
	    /// <summary>
	    /// 65535 is ushort.MaxValue, so no ushort limit can be larger than this flag value.
	    /// </summary>
	    public const ushort LIMIT_PROPERTY_NO_LIMIT_FLAG = 65535;
		/// <summary>
		/// 128 is 0x80, a single bit, so it can be set with | and tested with &amp; apart from the
		/// lower seven bits.
		/// </summary>
		public const ushort NAME_REPEAT_MASK = 128;

	}

	/// <summary>
	/// 0 is the invalid value, which is also the default of an unset numeric field.
	/// </summary>
	public class SexType
	{
	    public const int SEX_INVALID = 0; 
	    public const int SEX_MALE = 1; 
	    public const int SEX_FEMALE = 2; 
	}

	/// <summary>
	/// MAX_JOB_NUM equals JOB_KNIGHT (6) instead of sitting one past it, so the valid jobs satisfy
	/// 1 ≤ job ≤ MAX_JOB_NUM and JOB_INVALID is not counted.
	/// </summary>
	public class JobType
	{
	    public const int JOB_INVALID = 0; 
	    public const int JOB_WARRIOR = 1;  //战士
	    public const int JOB_ROGUE = 2;
	    public const int JOB_ARCHER = 3;
	    public const int JOB_PRIEST = 4;   //牧师
	    public const int JOB_MAGE = 5;     //法师
	    public const int JOB_KNIGHT = 6;		//骑士
	    public const int MAX_JOB_NUM =  6;
	    }

	/// <summary>
	/// Three status values starting at 0.
	/// </summary>
	public class RoleStatus
	{
	    public const int RS_NORMAL = 0; 
	    public const int RS_DELETING = 1; 
	    public const int RS_DELETED = 2; 
	}

	/// <summary>
	/// Each flag from FIRST_EXCHANGE_USERMONEY to BUY_GROWTH_FUND is a distinct single bit from
	/// 0x01 to 0x40, so flags combine with | and are tested with &amp;. For example, CLIENT_LOGIN |
	/// BIND_MONEY gives 0x06, and (0x06 &amp; BIND_MONEY) != 0 is true.
	/// </summary>
	public class OnceFlagMask
	{
	public const int INVALID = 0x00000000; 
	public const int FIRST_EXCHANGE_USERMONEY = 0x00000001; 
	public const int CLIENT_LOGIN = 0x00000002; 
	public const int BIND_MONEY = 0x00000004; 
	public const int TENCENT_YELLOW_ONCE = 0x00000008; 
	public const int FIRST_LOGIN_SINCE_CREATE = 0x00000010; 
	public const int FIRST_JOIN_WEAK_FACTION = 0x00000020; 
	public const int BUY_GROWTH_FUND = 0x00000040; 
	    public const int MORE = 0x00000041; 
	}

	/// <summary>
	/// Only one bit is named, so other bits in a value tested against this mask are ignored by a
	/// check of &amp; MASK_DRESS_INVISIBLE.
	/// </summary>
	public class RoleWSBinDataStatusFlag
	{
	    public const int INVALID = 0x00000000; 
	    public const int MASK_DRESS_INVISIBLE = 0x00000001; 
	}

	/// <summary>
	/// Values run from 0 to 5 with no gaps, and 0 is the invalid default.
	/// </summary>
	public class RoleLimitResetType
	{
	    public const int INVALID = 0; 
	    public const int DAILY_TOP_LIMIT = 1;
		public const int DAILY_FIXED_LIMIT  =2; 
	    public const int DAILY = 3; // 一天一重置
	    public const int WEEKLY = 4; // 一周重置
	    public const int ALL = 5; // 全期只有一次
	    }
}
