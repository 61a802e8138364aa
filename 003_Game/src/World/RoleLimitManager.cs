/*
 * Stores a fixed table of 256 integer usage counters indexed by property id, filled from received
 * lists and read back to work out how many uses of a limited action remain. Writes go through
 * UpdateRoleLimit, which stores only changed values and then reports the new and old value to the
 * listener. Clear and ResetRoleLimitData zero the table without notifying anyone. The
 * GetRoleLimitCount overloads and GetRoleLimitRemainCount combine these counters with upper limits
 * read from RoleLimitData templates looked up by the same ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.Utility;
using Module;
using Data;

namespace World
{
	public class RoleLimitManager : WorldSingleton<RoleLimitManager>
	{
		private const int ROLELIMIT_PROPERTY_MAX = 256;

		private IRoleLimitListener m_listener = null;
		private int[]       m_propertys = new int[ROLELIMIT_PROPERTY_MAX];

		public RoleLimitManager()
		{
		}

		public void SetListener(IRoleLimitListener listener)
		{
			m_listener = listener;
		}

		public IRoleLimitListener GetListener()
		{
			return m_listener;
		}

		public void UpdateRoleLimit(int index, int value)
		{
			// Ids at or above 256 are logged and dropped, leaving the table unchanged.
			if (index >= ROLELIMIT_PROPERTY_MAX)
			{
				Log.Error("RoleLimitPropertyManager.UpdateProperty index out of range:" + index);
				return;
			}

			// Equal values return early, so the listener hears only real changes. For example,
			// writing 5 over 5 is silent.
			if (m_propertys[index] == value)
			{
				return;
			}

			int old = m_propertys[index];
			m_propertys[index] = value;

			if (m_listener != null)
			{
				m_listener.OnRoleLimitPropertyChange(index, value, old);
			}
		}

		public void Clear()
		{
			for (int i = 0; i < m_propertys.Length; i++)
			{
				m_propertys[i] = 0;
			}
		}

		public int GetRoleLimitData(int index)
		{
			if (index >= ROLELIMIT_PROPERTY_MAX)
			{
				Log.Error("RoleLimitPropertyManager.GetProperty index out of range:" + index);
				return 0;
			}
			return m_propertys[index];
		}

		//下发属性收集队伍
		public void SetRoleLimitData(List<UInt32> ls)
		{
			// List position i becomes property id i. A list of 300 values updates ids 0 to 255 and
			// logs an error for each of the remaining 44.
			int iLen = ls.Count;
			for (int i = 0; i < iLen; i++)
			{
				UpdateRoleLimit(i, (int)ls[i]);
			}
		}

		public void ResetRoleLimitData()
		{
			for (int i = 0; i < ROLELIMIT_PROPERTY_MAX; i++)
			{
				m_propertys[i] = 0;
			}
		}

		//次天上缘还剩餘次数
		public int GetFortuneLeftCount()
		{
			int daliy_limit;
			int extra_limit;
			// Calls the two-id overload with a fixed pair of ids for the daily and extra counters
			// and discards the out values. The two methods below follow the same pattern with
			// other pairs.
			return GetRoleLimitCount((ushort)80, (ushort)81, out daliy_limit, out extra_limit);
		}

		//公会贡献剩余次数
		public int GetGuildFuncDonationLeftCount()
		{
			int daliy_limit;
			int extra_limit;
			return GetRoleLimitCount((ushort)70, (ushort)71, out daliy_limit, out extra_limit);
		}

		//科技贡献剩余次数
		public int GetGuildTechDonationLeftCount()
		{
			int daliy_limit;
			int extra_limit;
			return GetRoleLimitCount((ushort)72, (ushort)73, out daliy_limit, out extra_limit);
		}

		/// <summary>
		/// The remaining count here is the total template's upper limit minus the used daily
		/// counter plus the extraAllId counter. For a limit of 10, with 4 used and 2 extra, the
		/// result is 8. The extra_id counter and the two extra upper limits are only reported
		/// through the out parameters and do not change the result.
		/// </summary>
		public int GetRoleLimitCount(ushort totalID, ushort extra_id, ushort extraAllId, out int daliy_limit, out int extra_limit, out int extraLimit, out int extraAllNum, out int extraAllLimit)
		{
			daliy_limit = 0;
			extra_limit = 0;
			extraLimit = 0;
			extraAllNum = 0;
			extraAllLimit = 0;
			RoleLimitTemplate totalRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(totalID);
			if (null == totalRoleLimit)
			{
				return 0;
			}
			daliy_limit = GetRoleLimitData(totalID);

			RoleLimitTemplate extraRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(extra_id);
			if (null != extraRoleLimit)
			{
				extraLimit = extraRoleLimit.GetUpperLimitValue();
                extra_limit = GetRoleLimitData(extra_id);
			}

			RoleLimitTemplate extraAllRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(extraAllId);
			if (null != extraAllRoleLimit)
			{
				extraAllLimit = extraAllRoleLimit.GetUpperLimitValue();
			}
			// This counter is read even when no template exists for extraAllId, so it still adds
			// to the result.
			extraAllNum = GetRoleLimitData(extraAllId);
			return totalRoleLimit.GetUpperLimitValue() - daliy_limit + extraAllNum;
		}

        /// <summary>
        /// Returns 0 when either template is missing. Otherwise daliy_limit receives the sum of
        /// both used counters, and extra_limit receives the sum of both upper limits, with the
        /// extra limit counted only when it is positive. For example, limits 5 and 2 with 3 and 1
        /// used give 7 - 4 = 3.
        /// </summary>
        public int GetRoleLimitCount(ushort totalID, ushort extra_id, out int daliy_limit, out int extra_limit)
		{
			daliy_limit = 0;
			extra_limit = 0;
			RoleLimitTemplate totalRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(totalID);
			if (null == totalRoleLimit)
			{
				return 0;
			}

			int curUsed = GetRoleLimitData(totalID);

			RoleLimitTemplate extraRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(extra_id);
			if (null == extraRoleLimit)
			{
				return 0;
			}
			int extraUsed = GetRoleLimitData(extra_id);

			daliy_limit = curUsed + extraUsed;
			if (extraRoleLimit != null && extraRoleLimit.GetUpperLimitValue() > 0)
			{
				extra_limit = extra_limit + extraRoleLimit.GetUpperLimitValue();
			}
			extra_limit = extra_limit + totalRoleLimit.GetUpperLimitValue();

			// Overuse is only logged, so the returned value can be negative.
			if (daliy_limit > extra_limit)
			{
				Log.Error(string.Format("RoleLimitManager.GetRoleLimitCount useCount:{0} > totalCount:{1}", daliy_limit, extra_limit));
			}
			return extra_limit - daliy_limit;
		}

		public int GetRoleLimitRemainCount(ushort totalID)
		{
			RoleLimitTemplate totalRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(totalID);
			if (null == totalRoleLimit)
			{
				return 0;
			}

			int curUsed = GetRoleLimitData(totalID);

            // The template's HasLeftCount decides whether anything remains. Only then is the upper
            // limit minus the used counter returned.
            if (!totalRoleLimit.HasLeftCount(curUsed))
            {
                return 0;
            }

			return totalRoleLimit.GetUpperLimitValue() - curUsed;
		}
		
		/// <summary>
		/// Single-id form that returns the upper limit minus the used counter of that id. Overuse
		/// is logged only when bErroLog is set. For example, a limit of 3 with 5 used returns -2.
		/// </summary>
		public int GetRoleLimitCount(ushort extra_id, out int daliy_limit, out int extra_limit, bool bErroLog = false)
		{
			daliy_limit = extra_limit = 0;

			RoleLimitTemplate extraRoleLimit = RoleLimitData.Instance().GetRoleLimitProperty(extra_id);
			if (null == extraRoleLimit)
			{
				return 0;
			}
			int extraUsed = GetRoleLimitData(extra_id);

			daliy_limit = extraUsed;
			extra_limit = extraRoleLimit.GetUpperLimitValue();
            if (daliy_limit > extra_limit && bErroLog)
            {
                Log.Error(string.Format("RoleLimitManager.GetRoleLimitCount useCount:{0} > totalCount:{1}", daliy_limit, extra_limit));
            }
            return extra_limit - daliy_limit;
		}
	}
}
