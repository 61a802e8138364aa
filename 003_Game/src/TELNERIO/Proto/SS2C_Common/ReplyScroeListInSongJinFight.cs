/*
 * Returns the SongJin score board as two lists of SongJinFightScoreClient entries, one list per
 * side.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using System.Collections.Generic;
	using PKit;

	/*
	 * 宋金战战斗积分榜数据
	 */
	public class ReplyScroeListInSongJinFight : Message
	{

		public new const ushort __MSGID__ = 6150;

		public new const uint __VHASH__ = 3182731408;


		//宋阵营积分榜(前5个,由高到低)
		public List<TELNERIO.Common.InstFightDef.SongJinFightScoreClient> song_list;

		//金阵营列表(前5个,由高到低)
		public List<TELNERIO.Common.InstFightDef.SongJinFightScoreClient> jin_list;


		public ReplyScroeListInSongJinFight()
		{
		}

		/// <summary>
		/// Each list entry names its element type by typeof. The lists are null until assigned, and
		/// the five-entry, highest-first order is up to the sender, since nothing here sorts or
		/// trims them.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			BaseType.LS, BaseType.MB, "song_list", typeof(TELNERIO.Common.InstFightDef.SongJinFightScoreClient), 
			BaseType.LS, BaseType.MB, "jin_list", typeof(TELNERIO.Common.InstFightDef.SongJinFightScoreClient)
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
