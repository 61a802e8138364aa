/*
 * Declares one PKit.Struct row keyed by job and job level, carrying two name strings, a uint level
 * value, a level cap and a shop id, and returning a fixed version hash and static metadata; its
 * two strings start null.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.JobDef
{
	public class JobTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0xffb80e34;

		public ushort Job = 0;
		public ushort JobLevel = 0;
		public string LevelName;
		public uint LevelValue = 0U;
		public ushort DiscipleLevelCap = 0;
		public ushort JobShopID = 0;
		public string JobLevelText;
		public JobTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "Job" ,(byte)12, "JobLevel" ,(byte)31, "LevelName" ,(byte)14, "LevelValue" ,(byte)12, "DiscipleLevelCap" ,(byte)12, "JobShopID" ,(byte)31, "JobLevelText" };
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
