/*
 * Shows the three faction kings on the king page as a singleton built on FactionCoreBase. On enter
 * it asks the billboard logic for king data and redraws each king that FactionManager holds; on
 * leave it hides all three avatar models. Each king slot has its own RoleAvatarShow, indexed by
 * kingIndex, which is rebuilt from the job's display model and equipment and placed over the
 * page's avatar container. Drawing is skipped while FactionLogic reports the king page hidden, and
 * the page itself comes from SetKingPage.
 */
using System.Collections.Generic;
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
	class FactionKingLogic : FactionCoreBase
	{
		static FactionKingLogic s_instance;
		FactionKingPage m_kingPage;
		/// <summary>
		/// Indexed by kingIndex, so only indexes 0 to 2 are valid.
		/// </summary>
		RoleAvatarShow[] m_avatars = new RoleAvatarShow[3];

		/// <summary>
		/// Scratch list that AvatarHelper refills on each equipment refresh; it holds only the
		/// latest call's items.
		/// </summary>
		List<ushort> tempList = new List<ushort>();

		FactionKingLogic()
		{
			for (int i = 0; i < 3; i++)
				m_avatars[i] = new RoleAvatarShow();
		}

		public static FactionKingLogic Instance()
		{
			return s_instance ?? (s_instance = new FactionKingLogic());
		}

		#region reimplement function
		public override void OnEnter()
		{
			base.OnEnter();
			// RefreshAllKing draws whatever FactionManager holds at this moment, without waiting
			// for the request's reply.
			BillboardLogic.Instance().RequestFactionKing();
			RefreshAllKing();
		}

		public override void OnLeave()
		{
			base.OnLeave();

			foreach (RoleAvatarShow avatar in m_avatars)
			{
				if (avatar != null)
					avatar.HideAvatar();
			}
		}
		#endregion
		
		public void SetKingPage(FactionKingPage value)
		{
			m_kingPage = value;
		}

		void RefreshAllKing()
		{
			//只有指定界面可见时才刷新,其他情况可以忽略。
			if (!FactionLogic.Instance().IsShowKingPage())
			{
				return;
			}

			for (int i = 0; i < 3; ++i)
			{
				FactionKingInst irs = WorldSingleton<FactionManager>.Instance().GetKingInst(i);
				if (irs == null)
					continue;

				UpdateOneKing(irs);
			}
		}

		/// <summary>
		/// The avatar is rebuilt before the text; an empty slot gets empty name and level strings.
		/// If no level template is found, the text is left unchanged even though the model was
		/// already rebuilt.
		/// </summary>
		public void UpdateOneKing(FactionKingInst king)
		{
			if (!FactionLogic.Instance().IsShowKingPage())
			{
				return;
			}

			UpdateKingAnimation(king);
			int index = king.kingIndex;

			if (king.IsEmpty())
			{
				m_kingPage.SetKingData(index, string.Empty, string.Empty);
				return;
			}

			FactionLevelTemplate dertpl = FactionLevelData.Instance().GetFactionLevelTemplate(king.factionLevel, true);
			if (null != dertpl)
			{
				m_kingPage.SetKingData(index, king.roleName, dertpl.LevelName);
			}
		}

		void UpdateKingAnimation(FactionKingInst inst)
		{
			// The old model is destroyed even for an empty slot, so a vacated slot shows nothing;
			// placement happens before the new model is created.
			m_avatars[inst.kingIndex].DestroyAvatar();

			if (!inst.IsEmpty())
			{
				SetAvatarPosition(inst.kingIndex);

				RoleAvatarShow avatar = m_avatars[inst.kingIndex];

				if (avatar == null)
				{
					return;
				}

				avatar.SetJob(inst.job);
				avatar.SetSex(((ushort)RoleCreateLogic.GetJobSex(inst.job)));

				// The job value, cast to int, indexes LADDER_PLAYER_AVATAR; if no display is
				// found, no model is created but the equipment is still applied.
				ushort displayID = GlobalValueData.LADDER_PLAYER_AVATAR[(int)inst.job];
				NPCDisplay modelDisplay = NPCDisplayData.Instance().GetNPCDisplay(displayID);

				if (modelDisplay != null)
				{
					avatar.CreateAvatar(modelDisplay.ResourceName);
				}

				RefreshAvatarEquip(avatar, inst.equips);
			}
		}

		void RefreshAvatarEquip(RoleAvatarShow displayer, List<ushort> equip)
		{
			if (displayer == null)
				return;
			AvatarHelper.StandardizedAvatarItemList(equip, tempList);
			for (int i = 0; i < tempList.Count; i++)
			{
				displayer.ChangeAvatar(i, tempList[i]);
			}
		}

		void SetAvatarPosition(int kingIndex)
		{
			if (m_kingPage == null)
				return;

			FactionKingItem item = m_kingPage.GetKingItem(kingIndex);
			if (item == null)
				return;

			GameObject uiObj = item.AvatarContainer;
			if (uiObj == null)
				return;

			m_avatars[kingIndex].SetTransformByUI(uiObj, 0.8f);
		}

	}
}
