/*
 * A PKit.Struct rather than a message, so it has a version hash and metadata but no message ID.
 * ReplyNpcDamageList carries a list of these.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* npc伤害数据 */
public class NpcDamageData : PKit.Struct {
    public NpcDamageName damage_name;
    public int score;

    public NpcDamageData() {
    }

    public static readonly object[] __META__ = new object[]{(byte)102, "damage_name", typeof(NpcDamageName), (byte)13, "score"};
    public const uint __VHASH__ = 1454716221;
    public override uint versionHash() {
         return 1454716221;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
