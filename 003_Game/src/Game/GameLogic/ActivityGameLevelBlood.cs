/*
 * Runs one battlefield world activity. It gives the shared base its fixed type IDs, fills the
 * score panel with quest kill progress and score, prices and requests three reward tiers, gates
 * entry with an offer to buy more entries, and path-finds the player to the quest's target NPC.
 * Quest and kill progress live in public fields that OnLeave resets to zero.
 */
using System.Collections.Generic;
using Data;
using Game.Control;
using Game.UI;
using TELNERIO.Proto.C2SS_Common;
using UnityEngine;
using World;
using World.AoI;

namespace Game.GameLogic
{
	public class ActivityGameLevelBlood : WorldActivityGameLevelCore
	{
		public ActivityGameLevelBlood(int typeID) : base(typeID)
		{
		}

		public override ushort GetActivityType()
		{
			return 5;
		}

		public override ushort GetWorldActivityType()
		{
			return 15;
		}

		public override ushort GetUIActivityInfoID()
		{
			return 8;
		}

		/// <summary>
		/// Clears the quest, NPC and kill counters after the base teardown, so the next entry
		/// starts with no progress.
		/// </summary>
		public override void OnLeave()
		{
			base.OnLeave();
			this.questID = 0;
			this.npcID = 0;
			this.killNpcCount = 0;
		}

		public override bool IsInActivityScene()
		{
			MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
			return mapTemplate != null && mapTemplate.IsMohistsBattleField();
		}

		protected override ushort GetMapType()
		{
			return 12;
		}

		/// <summary>
		/// The base call clears the dialog first. The center line then shows the parsed condition
		/// text, the kill count and the condition's target count, and is skipped when questID has
		/// no template. The score line is always rewritten.
		/// </summary>
		public override void UpdateActivityScoreDialog()
		{
			if (this._scoreDialog == null)
			{
				return;
			}
			base.UpdateActivityScoreDialog();
			QuestTemplate questTemplate = QuestTemplateData.Instance().GetQuestTemplate(this.questID);
			if (questTemplate != null)
			{
				string text = this._textParser.ParseText(questTemplate.ConditionDesc1, null);
				text = string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_MOHISTS_TARGET, text, this.killNpcCount, questTemplate.ConditionTargetCount1);
				this._scoreDialog.SetCenterInfo(text);
			}
			this._scoreDialog.SetMyScore(string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_MY_SCORE, this.myScore));
		}

		protected override void UpdateRewardConsume()
		{
			if (this._resultDialog == null)
			{
				return;
			}
			ushort roleLevel = MainPlayer.Instance().GetLevel();
			// Tier i reads action ID 47 + i, so tiers 0, 1 and 2 are priced from actions 47, 48
			// and 49 at the player's level.
			for (int i = 0; i < 3; i++)
			{
				ushort num = (ushort)(47 + i);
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
			BattleFieldRewardTemplate rewardTemplate = BattleFieldRewardData.Instance().GetRewardTemplate(3, (ushort)MainPlayer.Instance().GetRoleData().level, this.myScore);
			return rewardTemplate;
		}

		public override void OnClickRewardRateButton(int index)
		{
			// With client pre-check on, the tier's action is checked first and a failed check
			// drops the request. Tier 0 logs no event. With pre-check off the request is sent
			// without checks.
			if (DebugLogic.Instance().GetClientPreCheck())
			{
				ushort num = (ushort)(47 + index);
				ushort level = (ushort)MainPlayer.Instance().GetRoleData().level;
				if (!CommercialLogic.Instance().CheckActionConsume(num, level, true))
				{
					return;
				}
				switch (index)
				{
				case 1:
					CommercialLogic.Instance().LogActionEvent(65041, num, level);
					break;
				case 2:
					CommercialLogic.Instance().LogActionEvent(65042, num, level);
					break;
				}
			}
			// Server tiers are one-based: index 2 uses action 49, logs 65042 and requests tier 3.
			ActivityGameLevelLogic.Instance().RequestTakeBloodReward((ushort)(index + 1));
		}

		protected override ushort GetActivityConsumeItemID()
		{
			return GlobalValueData.ACTIVITY_GAMELEVEL_MOHISTS_REQITEM;
		}

		protected override int GetActivityRemainCount()
		{
			return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(125);
		}

		/// <summary>
		/// Any base failure leads to a prompt. If limit 0xca still has purchases left, prompt 5033
		/// shows the price and its callback sends the buy request; otherwise prompt 5034 appears.
		/// On success, level statistics start and a transfer is requested.
		/// </summary>
		public override bool OnClickEnterButton()
		{
			if (!base.OnClickEnterButton())
			{
				int roleLimitRemainCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitRemainCount(0xca);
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
			AoILogic.Instance().GetStatisticsLevelData().StartLevel(9, 5, 0);
			ActivityGameLevelLogic.Instance().RequestTransferBlood();
			return true;
		}

		public void OnTriggerBuyNumber()
		{
			CommManager.Instance().Send(new RequestBuyEnterBloodMapCount());
		}

		public void QuestFindPath()
		{
			if (this.questID == 0)
			{
				return;
			}
			QuestTemplate questTemplate = QuestTemplateData.Instance().GetQuestTemplate(this.questID);
			if (questTemplate == null)
			{
				return;
			}
			uint num = 0u;
			ushort num2 = 0;
			uint num3 = 0u;
			// Scans every condition of every group. The last condition with a nonzero target ID
			// and target type 0 supplies the NPC, map and layout, so a later match overrides an
			// earlier one.
			List<QuestConditionGroup> allConditionGroup = questTemplate.GetAllConditionGroup();
			for (int i = 0; i < allConditionGroup.Count; i++)
			{
				List<QuestCondition> questConditionList = allConditionGroup[i].QuestConditionList;
				foreach (QuestCondition questCondition in questConditionList)
				{
					if (questCondition != null && questCondition.GetDescTargetID() != 0u)
					{
						if (questCondition.GetDescTargetType() == 0)
						{
							num = questCondition.GetDescTargetID();
							num2 = questCondition.GetDescMapID();
							num3 = questCondition.GetDescLayoutID();
						}
					}
				}
			}
			// The layout supplies the NPC's X and Z position; without a layout the player is not
			// moved.
			Layout layout = LayoutData.Instance().GetLayout(num2, num3, true);
			if (layout == null)
			{
				return;
			}
			MainPlayerController.Instance().GotoNPC(num, num2, layout.PosX, layout.PosZ);
		}

		/// <summary>
		/// Entry is allowed only in the entrance phase, whereas the base also accepts the attack
		/// phase. inst is not null-checked here; the shown caller checks it first.
		/// </summary>
		protected override bool CanEnterActivity(WorldActivityTimeInst inst)
		{
			return inst.IsEntrancePhase();
		}

		public ushort questID;

		public ushort npcID;

		public ushort killNpcCount;

		private TextParser _textParser = new TextParser();
	}
}
