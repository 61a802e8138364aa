/*
 * Title definitions: two caps in class _, the TitleTemplate row that describes one title, the
 * TitleData entry kept for each held title, and TitleData4SL, which bundles the IDs of titles in
 * use with every title held. TitleData4SL's title_list entry in __META__ ends with
 * typeof(TitleData), naming the element type of that list. The in-use list stores bare ushort IDs
 * of the same width as TitleData.title_id and TitleTemplate.TitleID.
 */
using System; 
using System.Collections.Generic; 
using TELNERIO.Common; 
using TELNERIO.Common.Define; 

namespace TELNERIO.Common.TitleDef
{
    using PKit;
    using TELNERIO.Common.Define;

	/*****************************************************************************
    
        通用宏定义

    *****************************************************************************/
	public class _
    {
        /// <summary>
        /// Both caps are ushort constants, and nothing in these types enforces them: the lists in
        /// TitleData4SL can grow past 512 or 5 entries unless other code checks them.
        /// </summary>
        public const ushort TITLE_COUNT_MAX         = 512;  // 最大称号数量
        public const ushort DB_USING_TITLE_COUNT_MAX = 5;   // 玩家能够使用的最大称号数
    }

    /// <summary>
    /// 称号模板
    /// </summary>
    public class TitleTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 2429077460U;
        public ushort TitleID;          // 称号ID
        public string TitleName;        // 称号名称
        public ushort TitleQuality;     // 称号品质
        public string TitleDes;         // 称号说明

        public int CombatID;            // 战斗力加成
        /// <summary>
        /// LimitTime is a length of validity, while TitleData.expire_time is the moment validity
        /// ends; both use 0 for permanent, so a zero has to be handled before times are added or
        /// compared.
        /// </summary>
        public uint LimitTime;          // 有效时限，单位秒，0表示永久
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "TitleID", (byte)31, "TitleName", (byte)12, "TitleQuality", (byte)31, "TitleDes", (byte)13, "CombatID", (byte)14, "LimitTime", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TitleTemplate 

    /// <summary>
    /// 称号数据(各种数据结构的称号数据都可用这个)
    /// </summary>
    public class TitleData : PKit.Struct
    {
        public const uint __VHASH__ = 1447296968U;
        public ushort title_id;         // 称号ID
        public uint expire_time;        // 失效时间，0表示永久
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "title_id", (byte)14, "expire_time", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TitleData 

    public class TitleData4SL : PKit.Struct
    {
        public const uint __VHASH__ = 1121858647U;
        public List<ushort>     using_title_id_list;        // 当前使用的称号ID列表, DB_USING_TITLE_COUNT_MAX
        public List<TitleData>  title_list;                 // 身上的称号列表, TITLE_COUNT_MAX
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)111, (byte)12, "using_title_id_list", (byte)111, (byte)102, "title_list", typeof(TELNERIO.Common.TitleDef.TitleData), };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TitleData4SL 
}// namespace TY.Common.TitleDef
