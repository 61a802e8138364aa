/*
 * Holds the team messages with IDs 19300 through 19309, between AutoTransferStart and
 * AutoTransferEnd. They carry teammate snapshots, changes for one member, lists of nearby teams
 * and players, an invitation into a map instance, and replies to auto-matching and
 * team-advertisement requests. Each class only declares data: fields, an ID constant with a
 * matching literal in messageID(), a version hash, and a __META__ array naming the fields in
 * order. List fields are never initialized here and stay null until the sender assigns them.
 */
namespace TELNERIO.Proto.SS2C_Team
{
    using PKit;
    using System.Collections.Generic;

    public class AutoTransferStart : Message
    {

        public const ushort __MSGID__ = 19300;
        public const uint __VHASH__ = 2589779283;

        public AutoTransferStart()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 19300;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class NotifySceneTeamMatesInfo : Message
    {

        public const ushort __MSGID__ = 19301;
        public const uint __VHASH__ = 208322787;
        /// <summary>
        /// Null until it is assigned. A sender with no teammates to report still has to choose
        /// between null and an empty list.
        /// </summary>
        public List<global::TELNERIO.Common.TeamDef.TeamMemberData> team_mates;


        public NotifySceneTeamMatesInfo()
        {
        }


        /// <summary>
        /// A list of structured entries uses two entries here: the list tag, then a typed entry
        /// naming the field and its element Type.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)111,
                (byte)102, "team_mates", typeof(global::TELNERIO.Common.TeamDef.TeamMemberData)
        };

        public override ushort messageID()
        {
            return 19301;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class NotifyTeamMateDataChange : Message
    {

        public const ushort __MSGID__ = 19302;
        public const uint __VHASH__ = 3295294594;
        public ulong role_id = default( ulong );
        /// <summary>
        /// Every change in the list sits under the single role_id above, so one message describes
        /// changes for one role only. Updating several roles takes several messages.
        /// </summary>
        public List<global::TELNERIO.Common.TeamDef.TeamMemberDataChange> change_datum;


        public NotifyTeamMateDataChange()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)16, "role_id",
                (byte)111,
                (byte)102, "change_datum", typeof(global::TELNERIO.Common.TeamDef.TeamMemberDataChange)
        };

        public override ushort messageID()
        {
            return 19302;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class NotifyTeamMate : Message
    {

        public const ushort __MSGID__ = 19303;
        public const uint __VHASH__ = 3095842894;
        public ushort member_status = default( ushort );
        /// <summary>
        /// default(TeamMemberData) is null if that type is a class, so an unset team_mate carries
        /// no member data.
        /// </summary>
        public global::TELNERIO.Common.TeamDef.TeamMemberData team_mate = default( global::TELNERIO.Common.TeamDef.TeamMemberData );


        public NotifyTeamMate()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "member_status",
                (byte)102, "team_mate", typeof(global::TELNERIO.Common.TeamDef.TeamMemberData)
        };

        public override ushort messageID()
        {
            return 19303;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class ReplyAOITeamList : Message
    {

        public const ushort __MSGID__ = 19304;
        public const uint __VHASH__ = 4035255883;
        public List<global::TELNERIO.Common.TeamDef.AOITeamData> aoi_team_list;
        /// <summary>
        /// Both flags default to false. A reply that should mark a batch boundary must set them
        /// explicitly.
        /// </summary>
        public bool first_pack = default( bool );
        public bool last_pack = default( bool );


        public ReplyAOITeamList()
        {
        }


        /// <summary>
        /// The list takes two entries and each bool flag takes one, all in field declaration order.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)111,
                (byte)102, "aoi_team_list", typeof(global::TELNERIO.Common.TeamDef.AOITeamData),
                (byte)1, "first_pack",
                (byte)1, "last_pack"
        };

        public override ushort messageID()
        {
            return 19304;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class NotifyInvite2EnterInstNormal : Message
    {

        public const ushort __MSGID__ = 19305;
        public const uint __VHASH__ = 1057131447;
        public ushort map_id = default( ushort );
        /// <summary>
        /// The only uint field in this file; its __META__ tag accordingly differs from the tag of
        /// the ushort fields around it.
        /// </summary>
        public uint map_inst_id = default( uint );
        public ushort transfer_type = default( ushort );


        public NotifyInvite2EnterInstNormal()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "map_id",
                (byte)14, "map_inst_id",
                (byte)12, "transfer_type"
        };

        public override ushort messageID()
        {
            return 19305;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class ReplyAOIPlayerDataList : Message
    {

        public const ushort __MSGID__ = 19306;
        public const uint __VHASH__ = 1186833381;
        /// <summary>
        /// Null until it is assigned, like the other list fields in this file.
        /// </summary>
        public List<global::TELNERIO.Common.TeamDef.AOIPlayerData> players;


        public ReplyAOIPlayerDataList()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)111,
                (byte)102, "players", typeof(global::TELNERIO.Common.TeamDef.AOIPlayerData)
        };

        public override ushort messageID()
        {
            return 19306;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class ReplyAutoTeamMatch : Message
    {

        public const ushort __MSGID__ = 19307;
        public const uint __VHASH__ = 2483308511;
        public ushort map_id = default( ushort );
        /// <summary>
        /// Defaults to 0 when unset. No table of result codes is declared in this file.
        /// </summary>
        public ushort result_code = default( ushort );


        public ReplyAutoTeamMatch()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "map_id",
                (byte)12, "result_code"
        };

        public override ushort messageID()
        {
            return 19307;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }

    }



    public class ReplyAnswerTeamWorldAD : Message
    {

        public const ushort __MSGID__ = 19308;
        public const uint __VHASH__ = 804175206;
        public ushort map_id = default( ushort );
        public ushort team_id = default( ushort );
        /// <summary>
        /// Defaults to 0 like map_id and team_id. No error-code table is declared alongside this
        /// message.
        /// </summary>
        public ushort err_code = default( ushort );


        public ReplyAnswerTeamWorldAD()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "map_id",
                (byte)12, "team_id",
                (byte)12, "err_code"
        };

        public override ushort messageID()
        {
            return 19308;
        }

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
    /// Has no fields and shares its version hash with the other AutoTransferEnd classes; its ID
    /// here is 19309.
    /// </summary>
    public class AutoTransferEnd : Message
    {

        public const ushort __MSGID__ = 19309;
        public const uint __VHASH__ = 2296468483;

        public AutoTransferEnd()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 19309;
        }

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
