/*
 * Holds the UIActivityTemplate row, which ties an activity ID to a UI tab, a day of the week, and
 * the map and instance template used to enter the activity.
 */
using System; 
using TELNERIO.Common; 
using TELNERIO.Common.Define; 

namespace TELNERIO.Common.UIActivityDef
{
    using PKit;

    public class UIActivityTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 3224871772U;
        public uint ID;         //活动ID
        public ushort TagID;    //页签ID
        /// <summary>
        /// Week is a plain ushort, and no range for it is defined here.
        /// </summary>
        public ushort Week;     //星期
        public ushort MapID;    //副本入口地图ID
        public uint InstID;   //副本模板ID
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)14, "ID", (byte)12, "TagID", (byte)12, "Week", (byte)12, "MapID", (byte)14, "InstID", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class UIActivityTemplate 
} // namespace TY.Common.UIActivityDef
