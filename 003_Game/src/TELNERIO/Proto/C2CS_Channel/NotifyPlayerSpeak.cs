/*
 * Declares the NotifyPlayerSpeak message, ID 0x45EC, which carries a chat line with the speaker,
 * channel, faction, VIP level, target name and a list of PetInst records. messageID(),
 * versionHash() and metaData() return its constants.
 */
using System.Collections.Generic;

using TELNERIO.Common.PetInstDef;

using PKit;

namespace TELNERIO.Proto.C2CS_Channel
{
public class NotifyPlayerSpeak : PKit.Message
{
	public const ushort __MSGID__ = 0x45EC;

	public const uint __VHASH__ = 0x05129AFA;

	public uint speaker_account_id;
	public ushort channel_type;
	public string content;
	public ushort faction_type;
	public ushort vip_level;
	public string target_name;
	public List<PetInst> pets;
	
	public static readonly object[] __META__ = new object[] {
		(byte)14, "speaker_account_id",
		(byte)12, "channel_type",
		(byte)31, "content",
		(byte)12, "faction_type",
		(byte)12, "vip_level",
		(byte)31, "target_name",
		(byte)111, (byte)102, "pets", typeof(PetInst)
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}

} // namespace TELNERIO.Proto.C2CS_Channel {
