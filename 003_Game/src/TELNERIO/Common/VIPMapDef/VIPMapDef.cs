/*
 * VIP map definitions: VIPMapType codes for kinds of VIP map, and the VIPMapTemplate row that ties
 * a map type and a level band to a map position, a map ID and a quest ID.
 */
using System; 

using TELNERIO.Common.Define;

namespace TELNERIO.Common.VIPMapDef
{
	using PKit;
	/// <summary>
    /// VIP地图类型
    /// </summary>
    public class VIPMapType
    {
        /// <summary>
        /// Codes 11 to 15 are unassigned, so the types jump from FACTION_FIGHT, 10, to
        /// PICK_UP_MONEY, 16. MAX, 20, is one past GOLD_BOSS rather than a count of types; there
        /// are 15 including INVALID.
        /// </summary>
        public const int INVALID = 0;
        public const int SECRET_LAND = 1;                //秘境
        public const int CHALLENGE = 2;                  //挑战
        public const int PUBLIC_BATTLEFIELD = 3;         //公共战场
        public const int EVIL = 4;                       //魔界
        public const int BLOOD = 5;                      //血光
        public const int ANCIENT = 6;                    //远古
        public const int VIP3 = 7;                       //神诛(VIP3)
        public const int VIP6 = 8;                       //圣逐(VIP6)
        public const int PK_KING = 9;                    //霸王战场(PK王战)
        public const int FACTION_FIGHT = 10;             //帮派战
        public const int PICK_UP_MONEY = 16;             //拾铜币
        public const int HELL = 17;                      //炼狱
        public const int MARS = 18;                      //火星
        public const int GOLD_BOSS = 19;                 //黄金
        public const int MAX = 20;
    }
    /*
    VIPMap模板
     */
    public class VIPMapTemplate : PKit.Struct
    {
		public const uint __VHASH__ = 2488581253U;
		/// <summary>
		/// All six fields are ushort, and MapType has room for every VIPMapType code below MAX.
		/// </summary>
		public ushort MapType;
		public ushort LevelMin;
		public ushort LevelMax;
		public ushort MapPositionID;
		public ushort MapID;
		public ushort QuestID;
		/*--- __METAEND__ ---*/
		public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "MapType", (byte)12, "LevelMin", (byte)12, "LevelMax", (byte)12, "MapPositionID", (byte)12, "MapID", (byte)12, "QuestID", };
		public override uint versionHash() { return __VHASH__; }
		public override System.Object[] metaData() { return __META__; } 
    } // partial class VIPMapTemplate 
} // namespace TY.Common.VIPMapDef
