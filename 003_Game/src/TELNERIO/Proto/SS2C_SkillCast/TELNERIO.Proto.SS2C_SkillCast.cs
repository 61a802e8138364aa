/*
 * Declares the messages for skill casts and a few short replies, with IDs 7203 to 7208. Each class
 * is a Message subclass holding public fields and a static __META__ array that names those fields
 * in declaration order. The serializer reached through Message can read the ID from messageID(), a
 * layout hash from versionHash() and the field list from metaData(). The classes hold data only
 * and have no logic.
 */
namespace TELNERIO.Proto.SS2C_SkillCast
{
    using PKit;

    public class NotifySkillCast : Message
    {

        /// <summary>
        /// messageID() returns the literal 7203 rather than this constant, so the two must be
        /// edited together or they will disagree.
        /// </summary>
        public const ushort __MSGID__ = 7203;
        /// <summary>
        /// versionHash() returns this unchanged. It differs from NotifySkillAct's hash even though
        /// both classes declare the same four fields with the same names and types.
        /// </summary>
        public const uint __VHASH__ = 3600059931;
        public ulong caster_aoi_id = default( ulong );
        public ulong op_aoi_id = default( ulong );
        /// <summary>
        /// default(Vector2D) is null if Vector2D is a class and an all-zero value if it is a
        /// struct, so an unset pos carries no meaningful position.
        /// </summary>
        public global::TELNERIO.Common.Define.Vector2D pos = default( global::TELNERIO.Common.Define.Vector2D );
        public ushort skill_id = default( ushort );


        public NotifySkillCast()
        {
        }


        /// <summary>
        /// Each entry is a byte tag followed by a field name, in the same order as the fields
        /// above. The pos entry adds a third element, the Type of the nested value. The array is
        /// static and metaData() returns this same reference, so writing into it would change the
        /// field description for every instance of the class.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)16, "caster_aoi_id",
                (byte)16, "op_aoi_id",
                (byte)102, "pos", typeof(global::TELNERIO.Common.Define.Vector2D),
                (byte)12, "skill_id"
        };

        public override ushort messageID()
        {
            return 7203;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        /// <summary>
        /// Returns the shared static array, not a copy.
        /// </summary>
        public override object[] metaData()
        {
            return __META__;
        }

    }



    /// <summary>
    /// Has the same four fields and the same __META__ layout as NotifySkillCast; only the ID (7204)
    /// and the version hash differ.
    /// </summary>
    public class NotifySkillAct : Message
    {

        public const ushort __MSGID__ = 7204;
        public const uint __VHASH__ = 2254118692;
        public ulong caster_aoi_id = default( ulong );
        public ulong op_aoi_id = default( ulong );
        public global::TELNERIO.Common.Define.Vector2D pos = default( global::TELNERIO.Common.Define.Vector2D );
        public ushort skill_id = default( ushort );


        public NotifySkillAct()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)16, "caster_aoi_id",
                (byte)16, "op_aoi_id",
                (byte)102, "pos", typeof(global::TELNERIO.Common.Define.Vector2D),
                (byte)12, "skill_id"
        };

        public override ushort messageID()
        {
            return 7204;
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



    public class ReplyThink : Message
    {

        public const ushort __MSGID__ = 7205;
        public const uint __VHASH__ = 783873272;
        /// <summary>
        /// Stays false unless it is assigned, so an unfilled reply reads as unsuccessful.
        /// </summary>
        public bool is_success = default( bool );


        public ReplyThink()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)1, "is_success"
        };

        public override ushort messageID()
        {
            return 7205;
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



    public class ReplyCopy : Message
    {

        public const ushort __MSGID__ = 7206;
        public const uint __VHASH__ = 4089715418;
        public ushort copy_type = default( ushort );
        public ushort copy_id = default( ushort );
        public ushort copy_level = default( ushort );
        /// <summary>
        /// Like the other three ushort fields, result is 0 when not assigned. No code table for it
        /// is declared in this file.
        /// </summary>
        public ushort result = default( ushort );


        public ReplyCopy()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "copy_type",
                (byte)12, "copy_id",
                (byte)12, "copy_level",
                (byte)12, "result"
        };

        public override ushort messageID()
        {
            return 7206;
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



    public class ReplyCollect : Message
    {

        public const ushort __MSGID__ = 7207;
        public const uint __VHASH__ = 51701512;
        public ushort result = default( ushort );


        public ReplyCollect()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "result"
        };

        public override ushort messageID()
        {
            return 7207;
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
    /// Declares no fields, so it conveys nothing beyond its ID, 7208.
    /// </summary>
    public class AutoTransferEnd : Message
    {

        public const ushort __MSGID__ = 7208;
        public const uint __VHASH__ = 2296468483;

        public AutoTransferEnd()
        {
        }


        /// <summary>
        /// The empty array leaves a serializer walking the field list with no entries to process.
        /// </summary>
        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7208;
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
