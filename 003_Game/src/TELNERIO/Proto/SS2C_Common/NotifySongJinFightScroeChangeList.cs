/*
 * Syncs changed SongJin scores as a list of per-player score entries plus each side's total.
 * score_list uses the same SongJinFightScoreClient element type as ReplyScroeListInSongJinFight,
 * so a change to that type affects both messages.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using System.Collections.Generic;
	using PKit;

	/*
	 * 角色宋金战积分变化列表同步
	 * S2C
	 */
	public class NotifySongJinFightScroeChangeList : Message
	{

		public new const ushort __MSGID__ = 6159;

		public new const uint __VHASH__ = 345255779;


		//角色宋金战积分列表
		public List<TELNERIO.Common.InstFightDef.SongJinFightScoreClient> score_list;

		//宋总积分
		public int song_fight_score_total;

		//金总积分
		public int jin_fight_score_total;


		public NotifySongJinFightScroeChangeList()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.LS, BaseType.MB, "score_list", typeof(TELNERIO.Common.InstFightDef.SongJinFightScoreClient), 
			BaseType.SI, "song_fight_score_total", 
			BaseType.SI, "jin_fight_score_total"
		};

		public override ushort messageID()
		{
			return __MSGID__;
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
