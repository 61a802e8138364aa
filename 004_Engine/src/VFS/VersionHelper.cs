/*
 * Converts between "major.minor.patch" strings and integer codes, and compares codes by their
 * major and minor parts.
 */
using System;

namespace VFS
{
	public class VersionHelper
	{
		private static readonly char[] VERSION_DELIM = new char[1]
		{
			'.'
		};

		/// <summary>
		/// Each of the three parts must parse to 0–999, and the code is major*1000000 + minor*1000
		/// + patch. So "1.2.3" gives 1002003, while malformed input gives 0.
		/// </summary>
		public static int StringToCode(string ver)
		{
			if (string.IsNullOrEmpty(ver))
			{
				return 0;
			}
			string[] array = ver.Split(VERSION_DELIM, StringSplitOptions.RemoveEmptyEntries);
			if (array == null || array.Length != 3)
			{
				return 0;
			}
			int num = 0;
			for (int i = 0; i < 3; i++)
			{
				int result = 0;
				if (!int.TryParse(array[i], out result))
				{
					return 0;
				}
				if (result < 0 || result > 999)
				{
					return 0;
				}
				num *= 1000;
				num += result;
			}
			return num;
		}

		public static string CodeToString(int code)
		{
			if (code < 0 || code > 999999999)
			{
				return null;
			}
			int num = code / 1000000;
			code %= 1000000;
			int num2 = code / 1000;
			int num3 = code % 1000;
			return string.Format("{0}.{1}.{2}", num, num2, num3);
		}

		/// <summary>
		/// Drops the patch part: 1002003 and 1002999 both reduce to 1002, so they count as
		/// compatible.
		/// </summary>
		public static bool IsCompatible(int code1, int code2)
		{
			return code1 / 1000 == code2 / 1000;
		}
	}
}
