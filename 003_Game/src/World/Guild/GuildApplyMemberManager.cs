/*
 * Keeps the guild's pending join requests as a list of pooled GuildApplyMember records behind a
 * lazily created shared instance. Entries are found by role id with a linear scan, and every add,
 * update and removal is reported to an optional listener. The request flag only records whether
 * the list has been requested; Clear resets it and empties the list.
 */
using System.Collections.Generic;
using Engine.Pool;
using TELNERIO.Common.MediumGuildDef;

namespace World.Guild
{
	public class GuildApplyMemberManager
	{
		private static GuildApplyMemberManager s_instance;

		private IGuildApplyMemberListener m_listener = null;
		private bool 							  m_requestData;
		private	List<GuildApplyMember>		  m_refMembers = new List<GuildApplyMember>();

		public GuildApplyMemberManager()
		{

		}

		public static GuildApplyMemberManager Instance()
		{
			if(s_instance == null)
			{
				s_instance = new GuildApplyMemberManager();
			}

			return s_instance;
		}

		public List<GuildApplyMember> members
		{
			get
			{
				return m_refMembers;
			}
		}

		public void SetListener(IGuildApplyMemberListener listener)
		{
			m_listener = listener;
		}

		public bool HasRequest()
		{
			return m_requestData;
		}

		public void SetHasRequest(bool request)
		{
			m_requestData = request;
		}

		/// <summary>
		/// Works as an upsert. A role id already listed is reassigned in place and reported as an
		/// update; otherwise a pooled record is appended and reported as an add. The list therefore
		/// never gets two entries for one id through this method.
		/// </summary>
		public void AddApplyMember(MGJoinApplicationForAnswer obj)
		{
			int index;
			GuildApplyMember pMember = GetMemberByRoleID(obj.role_id,out index);
			if(pMember != null)
			{
				pMember.Assign(obj);
				if(m_listener != null)
				{
					m_listener.OnApplyMemberUpdate(pMember);
				}
			}else
			{
				pMember = SimplePool<GuildApplyMember>.FromPool();
				pMember.Assign(obj);
				m_refMembers.Add(pMember);
				if(m_listener != null)
				{
					m_listener.OnApplyMemberAdd(pMember);
				}
			}
		}

		/// <summary>
		/// The index from the scan is used for RemoveAt. An unknown id does nothing and raises no
		/// event.
		/// </summary>
		public void RemoveApplyMember(ulong roleID)
		{
			int index = -1;
			GuildApplyMember pMember = GetMemberByRoleID(roleID,out index);
			if(pMember != null)
			{
				SimplePool<GuildApplyMember>.ToPool(pMember);
				m_refMembers.RemoveAt(index);
				if(m_listener != null)
				{
					m_listener.OnApplyMemberRemove(roleID);
				}
			}
		}

		/// <summary>
		/// Fires the remove-all event even when the list was already empty.
		/// </summary>
		public void RemoveAllApplyMember()
		{
			foreach(var member in m_refMembers)
			{
				SimplePool<GuildApplyMember>.ToPool(member);
			}
			m_refMembers.Clear();
			if(m_listener != null)
			{
				m_listener.OnApplyMemberRemoveAll();
			}
		}

		private GuildApplyMember GetMemberByRoleID(ulong roleID,out int index)
		{
			index = -1;
			int count = m_refMembers.Count;
			GuildApplyMember member;
			for(int i = 0; i < count; i++)
			{
				member = m_refMembers[i];
				if(member != null && member.roleID == roleID)
				{
					index = i;
					return member;
				}
			}
			return null;
		}

		public void Clear()
		{
			m_requestData = false;
			RemoveAllApplyMember();
		}
	}
}
