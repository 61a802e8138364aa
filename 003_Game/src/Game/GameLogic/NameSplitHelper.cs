/*
 * Splits a combined name string on '@' into name, platform and portal, in that order. For example,
 * "abc@x@y" gives abc, x and y, and any part that is missing stays empty.
 */
using System;

namespace Game.GameLogic
{
	public class NameSplitHelper
	{
		public const char SPLIT_STRING = '@';
		public static void Split(string name, out string targetName, out string targetPlatform, out string targetPortal)
		{
			targetName = string.Empty;
			targetPlatform = string.Empty;
			targetPortal = string.Empty;

			if (string.IsNullOrEmpty(name))
			{
				return;
			}

			string[] arr = name.Split(new char[]{SPLIT_STRING});
			for (int i = 0; i < arr.Length; ++i)
			{
				switch (i)
				{
					case 0:
						targetName = arr[i];
						break;
					case 1:
						targetPlatform = arr[i];
						break;
					case 2:
						targetPortal = arr[i];
						break;
				}
			}
		}
	}
}
