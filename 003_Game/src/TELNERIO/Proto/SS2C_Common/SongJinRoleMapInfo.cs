/*
 * Holds one player's pixel position on the SongJin map as a nested Vector2D. It is the element
 * type of both lists and of the self field in NotifyPosListInSongJinFight.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 玩家的地图位置信息
	 */
	public class SongJinRoleMapInfo : Struct
	{
	
		public const uint __VHASH__ = 839955424;
	
	
		//像素坐标
		public TELNERIO.Common.Define.Vector2D pos;
	
	
		public SongJinRoleMapInfo()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.MB, "pos", typeof(TELNERIO.Common.Define.Vector2D)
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
