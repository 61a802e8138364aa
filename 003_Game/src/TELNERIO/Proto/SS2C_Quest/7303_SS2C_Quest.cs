/*
 * Declares the server-to-client quest messages, IDs 7303 to 7313. Each is a PKit.Message subclass
 * with public fields and three overrides: messageID returns a literal ID, versionHash returns
 * __VHASH__, and metaData returns the static __META__ array shared by all instances. Each __META__
 * lists the fields in declaration order as a type code followed by the field name, with extra
 * elements for lists and composite types. FCLogNode and QuestActionData derive from PKit.Struct
 * instead and appear only as list element types, named through typeof in NotifyQuestLog and
 * NotifyQuestAction.
 */
namespace TELNERIO.Proto.SS2C_Quest
{
    /// <summary>
    /// 回应提交任务
    /// </summary>
    public class ReplySubmitQuest : PKit.Message
    {
        /// <summary>
        /// This is the same number that messageID returns as a literal, but nothing links the two,
        /// so a new ID has to be written in both places.
        /// </summary>
        public const ushort __MSGID__ = 7303;

        /// <summary>
        /// Handed back unchanged by versionHash; this class never computes or checks it.
        /// </summary>
        public const uint __VHASH__ = 2438983096;

        public ushort quest_id; //查看QuestDataDef 任务ID

        public ushort result; //每日完任务达到上限  任务已完成, 0表示成功

        public ushort finish_count;

        public ushort cur_cycle_ring_finished_total;

        public ushort cur_cycle;

        /// <summary>
        /// This is the only bool here, so its type code in __META__ is 1, where each ushort field
        /// gets 12.
        /// </summary>
        public bool is_opposite_faction_quest;


        /// <summary>
        /// Sets nothing, so a fresh reply has every number at 0 and the bool false. Since a result
        /// of 0 already means success, a failure has to be written explicitly.
        /// </summary>
        public ReplySubmitQuest()
        {
        }
        /// <summary>
        /// Six fields give twelve elements that alternate code and name: five code-12 pairs, then
        /// code 1 for the bool.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"quest_id" ,(byte)12,"result" ,(byte)12,"finish_count" ,(byte)12,"cur_cycle_ring_finished_total" ,(byte)12,"cur_cycle" ,(byte)1,"is_opposite_faction_quest" 
        };

        public override ushort messageID()
        {
             // Returns 7303 directly rather than reading __MSGID__, so the two have to be kept
             // equal by hand.
             return  7303;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             // Returns the static array itself, not a copy, so writing into it would change the
             // table for every ReplySubmitQuest.
             return __META__;
        }

    } //end class

    /// <summary>
    /// 回应接取任务
    /// </summary>
    public class ReplyAcceptQuest : PKit.Message
    {
        public const ushort __MSGID__ = 7304;

        public const uint __VHASH__ = 1790053649;

        public ushort result; // 0表示成功

        /// <summary>
        /// The constructor leaves this at its type's default until the sender fills it.
        /// </summary>
        public TELNERIO.Common.QuestDataDef.QuestData quest;

        public ReplyAcceptQuest()
        {
        }
        /// <summary>
        /// A composite field takes three elements (code 102, the name and the Type), so these two
        /// fields make five elements.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"result" ,(byte)102,"quest", typeof(TELNERIO.Common.QuestDataDef.QuestData)
        };

        public override ushort messageID()
        {
             return  7304;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 通知提交失败
    /// </summary>
    public class NotifySubmitFailed : PKit.Message
    {
        public const ushort __MSGID__ = 7305;

        public const uint __VHASH__ = 3707415258;

        public ushort tp_id;

        public ushort result; // 结果码 1任务未完成


        public NotifySubmitFailed()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"tp_id" ,(byte)12,"result" 
        };

        public override ushort messageID()
        {
             return  7305;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// Derives from PKit.Struct, which here carries a version constant and a field table but no
    /// __MSGID__ or messageID. It therefore travels only inside a message, as the element type of
    /// NotifyQuestLog.fc_logs.
    /// </summary>
    public class FCLogNode : PKit.Struct
    {
        public const uint __VHASH__ = 3389226575;

        public ushort fc_idx;

        public ushort fc; //FCDef::FCType



        public FCLogNode()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"fc_idx" ,(byte)12,"fc" 
        };

        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    }//end class

    /// <summary>
    /// 同步任务采集怪物击杀日志
    /// </summary>
    public class NotifyQuestLog : PKit.Message
    {
        public const ushort __MSGID__ = 7306;

        public const uint __VHASH__ = 3601525216;

        public ushort quest_id;

        /// <summary>
        /// The constructor creates no list, so this is null on a fresh instance, and reading Count
        /// or calling Add first throws NullReferenceException.
        /// </summary>
        public System.Collections.Generic.List<FCLogNode> fc_logs;


        public NotifyQuestLog()
        {
        }
        /// <summary>
        /// A list entry puts code 111 before the element's code. FCLogNode is composite (102), so
        /// its Type follows the name, giving six elements: two for quest_id and four for fc_logs.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"quest_id" ,(byte)111,(byte)102,"fc_logs", typeof(FCLogNode)
        };

        public override ushort messageID()
        {
             return  7306;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// Another PKit.Struct with no message ID, used as the element type of
    /// NotifyQuestAction.quest_list.
    /// </summary>
    public class QuestActionData : PKit.Struct
    {
        public const uint __VHASH__ = 2101231029;

        public ushort quest_id; //任务ID

        public ushort action; //操作类型,可为add del

        /// <summary>
        /// Unsigned 64-bit, so its table code is 16 rather than 12.
        /// </summary>
        public ulong npc_aoi_id;

        public ushort cur_ring;

        /// <summary>
        /// A list of plain ushort, so its table entry is 111, 12 and the name, with no Type
        /// element; it stays null until assigned.
        /// </summary>
        public System.Collections.Generic.List<ushort> loop_sequence_ids;



        public QuestActionData()
        {
        }
        /// <summary>
        /// Five fields produce eleven elements: four code-and-name pairs plus the three-element
        /// list entry at the end.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"quest_id" ,(byte)12,"action" ,(byte)16,"npc_aoi_id" ,(byte)12,"cur_ring" ,(byte)111,(byte)12,"loop_sequence_ids" 
        };

        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    }//end class

    /// <summary>
    /// 任务计数变化
    /// </summary>
    public class NotifyQuestAction : PKit.Message
    {
        public const ushort __MSGID__ = 7307;

        public const uint __VHASH__ = 1795336672;

        /// <summary>
        /// Each element carries its own quest_id and action, so one message can report changes for
        /// several quests; the list is null until assigned.
        /// </summary>
        public System.Collections.Generic.List<QuestActionData> quest_list;


        public NotifyQuestAction()
        {
        }
        /// <summary>
        /// The sole entry is the four-element list form: 111, 102, the name and
        /// typeof(QuestActionData).
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)111,(byte)102,"quest_list", typeof(QuestActionData)
        };

        public override ushort messageID()
        {
             return  7307;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 回应放弃任务
    /// </summary>
    public class ReplyDropQuest : PKit.Message
    {
        public const ushort __MSGID__ = 7308;

        public const uint __VHASH__ = 4209552013;

        public ushort result;

        /// <summary>
        /// Declared, and listed in __META__, after result, which is the reverse of
        /// ReplySubmitQuest's order; each table follows its own class's declaration order.
        /// </summary>
        public ushort quest_id;


        public ReplyDropQuest()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"result" ,(byte)12,"quest_id" 
        };

        public override ushort messageID()
        {
             return  7308;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 通知任务状态改变
    /// </summary>
    public class NotifyQuestStatus : PKit.Message
    {
        public const ushort __MSGID__ = 7309;

        public const uint __VHASH__ = 3495353322;

        public ushort status; //查看QuestStatusDef

        public ushort quest_id;


        public NotifyQuestStatus()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"status" ,(byte)12,"quest_id" 
        };

        public override ushort messageID()
        {
             return  7309;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 重置任务
    /// </summary>
    public class NotifyResetQuest : PKit.Message
    {
        public const ushort __MSGID__ = 7310;

        public const uint __VHASH__ = 10035569;

        public System.Collections.Generic.List<ushort> reset_finish_quest_ids; //被重置的完成任务ID


        public NotifyResetQuest()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)111,(byte)12,"reset_finish_quest_ids" 
        };

        public override ushort messageID()
        {
             return  7310;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 回应任务变身
    /// </summary>
    public class ReplyQuestTransfer : PKit.Message
    {
        public const ushort __MSGID__ = 7311;

        public const uint __VHASH__ = 379568458;

        public ushort quest_id;

        public ushort result;


        public ReplyQuestTransfer()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"quest_id" ,(byte)12,"result" 
        };

        public override ushort messageID()
        {
             return  7311;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 更新任务数据
    /// </summary>
    public class UpdateQuestData : PKit.Message
    {
        public const ushort __MSGID__ = 7312;

        public const uint __VHASH__ = 1591321714;

        /// <summary>
        /// Same type as ReplyAcceptQuest.quest, but sent without any result code.
        /// </summary>
        public TELNERIO.Common.QuestDataDef.QuestData quest; //任务数据


        public UpdateQuestData()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)102,"quest", typeof(TELNERIO.Common.QuestDataDef.QuestData)
        };

        public override ushort messageID()
        {
             return  7312;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// ID 7313 is the highest in this namespace. The class name recurs in other namespaces, so code
    /// that imports more than one of them has to qualify it to avoid an ambiguous reference.
    /// </summary>
    public class AutoTransferEnd : PKit.Message
    {
        public const ushort __MSGID__ = 7313;

        /// <summary>
        /// The same __VHASH__ appears on every AutoTransferEnd in this document, so versionHash
        /// cannot tell them apart; only messageID does.
        /// </summary>
        public const uint __VHASH__ = 2296468483;


        public AutoTransferEnd()
        {
        }
        /// <summary>
        /// Empty, because the message carries no fields, only its ID.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7313;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

} //end namespace
