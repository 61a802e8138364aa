/*
 * Runs the round-based battlefield world activity. It gives the shared base fixed type IDs, shows
 * current and total rounds, remaining NPCs and score, prices three reward tiers, and gates entry
 * with an offer to buy more entries. The round and NPC counters are public fields that OnLeave
 * resets.
 */
using Data;
using Game.UI;
using TELNERIO.Proto.C2SS_Common;
using UnityEngine;
using World;
using World.AoI;

namespace Game.GameLogic
{
	public class ActivityGameLevelEvil : WorldActivityGameLevelCore
	{
		public ActivityGameLevelEvil(int typeID) : base(typeID)
		{
		}

		public override ushort GetActivityType()
		{
			return 4;
		}

		public override ushort GetWorldActivityType()
		{
			return 14;
		}

		public override ushort GetUIActivityInfoID()
		{
			return 7;
		}

		/// <summary>
		/// Clears the round and NPC counters after the base teardown, so the next run starts at
		/// zero.
		/// </summary>
		public override void OnLeave()
		{
			base.OnLeave();
			this.curRound = 0;
			this.totalRound = 0;
			this.leftNpcCount = 0;
		}

		public override bool IsInActivityScene()
		{
			MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
			return mapTemplate != null && mapTemplate.IsWuLingBattleField();
		}

		protected override ushort GetMapType()
		{
			return 11;
		}

		/// <summary>
		/// The base call clears the dialog. The left side shows rounds as a two-value pair (for
		/// example round 2 of 5) wrapped in the target text, and the right side shows the remaining
		/// NPC count.
		/// </summary>
		public override void UpdateActivityScoreDialog()
		{
			if (this._scoreDialog == null)
			{
				return;
			}
			base.UpdateActivityScoreDialog();
			string text = string.Format(GlobalStringData.TWO_VALUE_FORMAT, this.curRound, this.totalRound);
			text = string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_WULING_TARGET, text);
			this._scoreDialog.SetLeftInfo(text);
			this._scoreDialog.SetRightInfo(string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_WULING_REMAIN_NPC, this.leftNpcCount));
			this._scoreDialog.SetMyScore(string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_MY_SCORE, this.myScore));
		}

		protected override void UpdateRewardConsume()
		{
			if (this._resultDialog == null)
			{
				return;
			}
			ushort roleLevel = MainPlayer.Instance().GetLevel();
			// Tier i reads action 44 + i, so tiers 0 to 2 use actions 44, 45 and 46 at the
			// player's level.
			for (int i = 0; i < 3; i++)
			{
				ushort num = (ushort)(44 + i);
				ushort refCategory;
				int actionConsumeValue = CommercialLogic.Instance().GetActionConsumeValue(num, out refCategory, (int)roleLevel);
				this._resultDialog.SetConsume(i, refCategory, actionConsumeValue);
			}
			if (this._activityInfoTemplate != null)
			{
				this._resultDialog.SetUserData(this._activityInfoTemplate.ID);
			}
		}

		protected override BattleFieldRewardTemplate GetRewardTemplate()
		{
			BattleFieldRewardTemplate rewardTemplate = BattleFieldRewardData.Instance().GetRewardTemplate(2, (ushort)MainPlayer.Instance().GetRoleData().level, this.myScore);
			return rewardTemplate;
		}

		/// <summary>
		/// Checks run only with client pre-check on. Tier 0 is checked but not logged; tier 1 logs
		/// 65039 and tier 2 logs 65040. The request uses index + 1, so tier 2 requests 3.
		/// </summary>
		public override void OnClickRewardRateButton(int index)
		{
			if (DebugLogic.Instance().GetClientPreCheck())
			{
				ushort num = (ushort)(44 + index);
				ushort level = (ushort)MainPlayer.Instance().GetRoleData().level;
				if (!CommercialLogic.Instance().CheckActionConsume(num, level, true))
				{
					return;
				}
				switch (index)
				{
				case 1:
					CommercialLogic.Instance().LogActionEvent(65039, num, level);
					break;
				case 2:
					CommercialLogic.Instance().LogActionEvent(65040, num, level);
					break;
				}
			}
			ActivityGameLevelLogic.Instance().RequestTakeEvilReward((ushort)(index + 1));
		}

		protected override ushort GetActivityConsumeItemID()
		{
			return GlobalValueData.ACTIVITY_GAMELEVEL_WULING_REQITEM;
		}

		protected override int GetActivityRemainCount()
		{
			return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(124);
		}

		/// <summary>
		/// Any base failure, including a map or item check, leads to a prompt. Prompt 5033 with the
		/// buy callback appears while limit 0xc9 has purchases left, and 5034 appears otherwise. On
		/// success, statistics start and a transfer is requested.
		/// </summary>
		public override bool OnClickEnterButton()
		{
			if (!base.OnClickEnterButton())
			{
				int roleLimitRemainCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitRemainCount(0xc9);
				if (roleLimitRemainCount > 0)
				{
					SystemInfoArgs systemInfoArgs = new SystemInfoArgs(1);
					systemInfoArgs.SetValue(0, GlobalValueData.BLOOD_CONSUME_SMONEY);
					SystemInfoManager.Instance().ShowSystemInfo(5033, systemInfoArgs, new Callback(this.OnTriggerBuyNumber), null);
				}
				else
				{
					SystemInfoManager.Instance().ShowSystemInfo(5034, null, null, null);
				}
				return false;
			}
			AoILogic.Instance().GetStatisticsLevelData().StartLevel(9, 4, 0);
			ActivityGameLevelLogic.Instance().RequestTransferEvil();
			return true;
		}

		public void OnTriggerBuyNumber()
		{
			CommManager.Instance().Send(new RequestBuyEnterEvilMapCount());
		}

		/// <summary>
		/// Entry is allowed only in the entrance phase; the base version also allows the attack
		/// phase.
		/// </summary>
		protected override bool CanEnterActivity(WorldActivityTimeInst inst)
		{
			return inst.IsEntrancePhase();
		}

		public ushort curRound;

		public ushort totalRound;

		public ushort leftNpcCount;
	}
}
