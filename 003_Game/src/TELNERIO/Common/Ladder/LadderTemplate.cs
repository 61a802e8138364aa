/*
 * Declares one PKit.Struct row of eight uint fields (a qualifying id, a match limit, two guard NPC
 * ids and four reward ids), all tagged 14 in its static metadata and paired with a fixed version
 * hash.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.Ladder
{
	public class LadderTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x611cae8f;

		public uint QualifyingID = 0U;
		public uint MatchMax = 0U;
		public uint GuardNPC = 0U;
		public uint GuardPetNPC = 0U;
		public uint VictoryReward = 0U;
		public uint FailureReward = 0U;
		public uint FirstReward = 0U;
		public uint DailyReward = 0U;
		public LadderTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)14, "QualifyingID" ,(byte)14, "MatchMax" ,(byte)14, "GuardNPC" ,(byte)14, "GuardPetNPC" ,(byte)14, "VictoryReward" ,(byte)14, "FailureReward" ,(byte)14, "FirstReward" ,(byte)14, "DailyReward" };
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
