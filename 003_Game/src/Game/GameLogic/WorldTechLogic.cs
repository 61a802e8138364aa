/*
 * Loads and tracks the created-skill branch of world tech for CreateSkillManager. Init sends one
 * branch request, guarded by the manager's request flag; the reply's instances are added to the
 * manager, and each activation notice is added too and, when it has an archive, announced with a
 * system message.
 */
using Engine;
using Engine.Utility;
using Module;
using PKit;
using TELNERIO.Proto;
using UnityEngine;
using World;

namespace Game.GameLogic
{
	public class WorldTechLogic : LogicBase
	{
		/// <summary>
		/// The only branch this class requests or accepts.
		/// </summary>
		const ushort BRANCH_CREATE_SKILL = 10;/*血继功法*/

		static WorldTechLogic stInstance;

		public WorldTechLogic()
		{
			MessageCenter.Instance().Register<WS2C_WorldTech.ReplyWTechBranch>(OnNetReplyWTechBranch);
			MessageCenter.Instance().Register<WS2C_WorldTech.NotifyWTechActive>(OnNetNotifyWTechActive);
		}

		public static WorldTechLogic Instance()
		{
			if (stInstance == null)
			{
				stInstance = new WorldTechLogic();
			}
			return stInstance;
		}

		public override void Init()
		{
			base.Init();
			RequestCreateSkill();
		}

		void OnNetReplyWTechBranch(WS2C_WorldTech.ReplyWTechBranch ReplyMsg)
		{
			// Replies for any other branch are logged and ignored.
			if (ReplyMsg.branch != BRANCH_CREATE_SKILL)
			{
				Log.Error("WorldTechLogic.OnNetReplyWTechBranch invalid branch");
				return;
			}
			foreach (TELNERIO.Common.WorldTechDef.WTechInst inst in ReplyMsg.insts)
			{
				WorldSingleton<CreateSkillManager>.Instance().AddCreateSkillInst(inst);
			}
		}

		void OnNetNotifyWTechActive(WS2C_WorldTech.NotifyWTechActive ntfMsg)
		{
			// The message uses the first archive's name and the tech id, and is skipped when there
			// are no archives; the instance is added either way.
			if (ntfMsg.inst.archives.Count > 0)
			{
				SystemInfoArgs lArgs = new SystemInfoArgs(2);
				lArgs.SetValue(0, ntfMsg.inst.archives[0].active_name);
				lArgs.SetValue(1, ntfMsg.inst.tech_id);
				SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeSuccess_CreateSkill, lArgs, null, null);
			}
			WorldSingleton<CreateSkillManager>.Instance().AddCreateSkillInst(ntfMsg.inst);
		}

		void RequestCreateSkill()
		{
			// The flag is set before sending, so a later Init does not request the branch again.
			if (WorldSingleton<CreateSkillManager>.Instance().GetHasRequest())
			{
				return;
			}
			WorldSingleton<CreateSkillManager>.Instance().SetHasRequest(true);

			C2WS_WorldTech.RequestWTechBranch lRequest = new C2WS_WorldTech.RequestWTechBranch();
			lRequest.branch = BRANCH_CREATE_SKILL;
			CommManager.Instance().Send(lRequest);
		}
	}
}
