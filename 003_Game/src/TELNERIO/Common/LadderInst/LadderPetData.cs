/*
 * Declares one PKit.Struct record for a pet's template id, name, social level, skill list and star
 * level. Skills is a List<ushort> tagged 111 then 12 and, like PetName, starts null.
 */
using System.Net.Sockets;
using System.Collections.Generic;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.LadderInst
{
	public class LadderPetData : PKit.Struct
	{
		public const uint __VHASH__ = 0x236dece1;

		public ushort PetTemplateID = 0;
		public string PetName;
		public ushort SocialLevel = 0;
		public List<ushort> Skills;
		public ushort StarLevel = 0;
		public LadderPetData()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "PetTemplateID" ,(byte)31, "PetName" ,(byte)12, "SocialLevel" ,(byte)111, (byte)12, "Skills" ,(byte)12, "StarLevel" };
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
