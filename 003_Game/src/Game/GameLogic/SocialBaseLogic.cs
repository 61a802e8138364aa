/*
 * Runs the client side of a social relation: it opens the reward, quest, screen effect, guide,
 * apply and profile dialogs, and sends the relation requests to the server. Each dialog follows
 * the same lazy cycle. Open loads the UI panel when the dialog field is null. The load callback,
 * at full progress, calls the DoShow method, which creates the dialog once, registers it, hooks
 * its open and dispose events and shows it. Dispose sets the field back to null. Subclasses supply
 * the social type, asset, manager, text and message IDs through abstract members. Server
 * notifications arrive through listener methods that refresh only the dialog that is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GUI;
using Data;
using Engine.Utility;
using VFS;
using Engine;
using Module.Sound;
using TY.SocialRelation;
using Game.UI;
using Game.UI.Tutorial;
using World;
using World.AoI;
using Module;
using World.Network;
using World.Path;

namespace Game.GameLogic
{
	public abstract class SocialBaseLogic : LogicBase, ISocialApplyUIListener, ISocialProfileUIListener, ISocialRewardUIListener, World.Social.ISocialListener
	{
		/// <summary>
		/// Cached dialog instances. Each is created on first show and set back to null by its
		/// dispose handler, which makes the matching Open method reload the panel next time.
		/// </summary>
		SocialRewardDialog rewardDialog = null;
		SocialQuestDialog questDialog = null;
		ScreenEffectDialog effectDialog;
		/// <summary>
		/// Holds the level passed to OpenScreenEffectDialog, so it can still be applied after an
		/// asynchronous panel load finishes.
		/// </summary>
		int effectLevel = 0;
		OKConfirmDialog guideDialog = null;
		SocialApplyDialog applyDialog = null;
		/// <summary>
		/// Set once the party list has been filled for the current apply dialog, so showing it
		/// again does not rebuild the list; OnApplyDialogDispose clears it so a new dialog instance
		/// gets its rows.
		/// </summary>
		bool isAfterApplyOpen = false;
		/// <summary>
		/// Party ID chosen in the apply dialog, where 0 means none; DoUpdateApplyDailog resets it
		/// to 1 on open and DoApply sends it as party_id.
		/// </summary>
		ushort curSelectItem = 0;
		SocialProfileDialog profileDialog = null;

		protected SocialBaseLogic()
		{
		}

		/// <summary>
		/// Money changes only refresh the balance text in the apply dialog; UpdateOwnMoney ignores
		/// them when that dialog is not showing.
		/// </summary>
		public void OnRoleMoneyChange()
		{
			UpdateOwnMoney();
		}

		public void OnRoleSMoneyChange()
		{
			UpdateOwnSMoney();
		}

		/// <summary>
		/// Subclasses override these to mark which relation they drive; RefreshAfterSocialOpen and
		/// OnSocialInstAdd branch on them.
		/// </summary>
		protected virtual bool IsCouple()
		{
			return false;
		}

		protected virtual bool IsBrotherhood()
		{
			return false;
		}

		/// <summary>
		/// Without a dialog the panel asset is loaded first and LoadRewardDialogHandle shows the
		/// dialog when loading completes; an existing dialog is shown at once.
		/// </summary>
		public void OpenRewardDailog()
		{
			if(rewardDialog == null)
			{
				UIAssets.LoadUIPanel(GetUIAsset(), LoadRewardDialogHandle);
			}
			else
			{
				DoShowRewardDailog();
			}
		}

		/// <summary>
		/// The load callback reports progress and does nothing until progress reaches 1.0, then
		/// shows the dialog.
		/// </summary>
		void LoadRewardDialogHandle(float progress)
		{
			if(progress >= 1.0f)
			{
				DoShowRewardDailog();
			}
		}

		void DoShowRewardDailog()
		{
			if(rewardDialog == null)
			{
				rewardDialog = UIAssets.CreateDialog<SocialRewardDialog>(GetUIAsset(), "SocialRewardDialog");
				// On a failed creation nothing is shown and the field stays null, so the next open
				// retries the load.
				if(rewardDialog == null)
				{
					return;
				}
				AddDialog(rewardDialog);
				rewardDialog.SetListener(this);
				// Content is filled from the open event rather than here, so it is refreshed every
				// time the dialog opens, not only when it is created.
				rewardDialog.openDialogHandle += DoShowRewardDomains;
				rewardDialog.disposeHandle += OnRewardDialogDispose;
			}
			rewardDialog.Show();
		}

		void CloseRewardDailog()
		{
			if(rewardDialog != null)
			{
				rewardDialog.Close();
			}
		}

		/// <summary>
		/// Runs from the dialog's open event: registers it with the global dialog manager, then
		/// refreshes the gift content and the get button.
		/// </summary>
		void DoShowRewardDomains()
		{
			GUIDialogManager.Instance().AddDialog(rewardDialog, false);
			UpdateRewardDailog();
		}

		void OnRewardDialogDispose()
		{
			rewardDialog = null;
		}

		void UpdateRewardDailog()
		{
			UpdateRewardContent();
			UpdateRewardGetStatus();
		}

		/// <summary>
		/// Checks the daily limit on the client before sending. The result comes back through
		/// OnRewardGetStatusChange, which updates the button or closes the dialog.
		/// </summary>
		public void OnTriggerGetReward()
		{
			if(GetRewardRemainCount() <= 0)
			{
				SystemInfoManager.Instance().ShowSystemInfo(9253, null, null, null);
				return;
			}
			//发送获取每日奖励
			TELNERIO.Proto.C2SS_Common.RequestTakeFamilyGift request = new TELNERIO.Proto.C2SS_Common.RequestTakeFamilyGift();
			request.family_member_type = GetSocialType();
			CommManager sender = World.CommManager.Instance();
			sender.Send(request);
		}

		/// <summary>
		/// Closes the reward dialog once no claims remain, for example when the remaining count
		/// drops from 1 to 0 after a claim.
		/// </summary>
		public void OnRewardGetStatusChange()
		{
			UpdateRewardGetStatus();
			if(GetRewardRemainCount() <= 0)
			{
				CloseRewardDailog();
			}
		}

		bool IsRewardDialogValid()
		{
			return rewardDialog != null && rewardDialog.IsShow();
		}

		void UpdateRewardGetStatus()
		{
			if(!IsRewardDialogValid())
			{
				return;
			}
			int remainCount = GetRewardRemainCount();
			// Enabled only with at least one claim left, so a count of 0 or below disables the
			// button.
			rewardDialog.EnableGetButton(remainCount >= 1);
		}

		int GetRewardRemainCount()
		{
			// The subclass's limit property is cast to ushort to key the role limit lookup.
			return WorldSingleton<World.RoleLimitManager>.Instance().GetRoleLimitRemainCount((ushort)GetRewardLimitProperty());
		}

		void UpdateRewardContent()
		{
			if(rewardDialog == null)
			{
				return;
			}
			ItemGiftTemplate template = GetItemGiftTemplate();
			if(template == null)
			{
				return;
			}
			// GiftLogic fills the dialog's item display directly from the template.
			GiftLogic.GetItemGiftContent(template, rewardDialog);
		}

		//找到道具礼包模板（这边只考虑了亲密度礼包）
		ItemGiftTemplate GetItemGiftTemplate()
		{
			// The gift comes from the GiftID of the template for the current social level,
			// combined with the main player's job. A missing manager or level template returns
			// null, and the reward content is then left unchanged.
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return null;
			}
			SocialLevelTemplate testTemplate = SocialLevelData.Instance().GetSocialLevelTemplate(GetSocialType(), instMgr.GetSocialLevel());
			if(testTemplate == null)
			{
				return null;
			}
			ItemGiftTemplate template = ItemGiftTemplateData.Instance().GetItemGiftTemplate(testTemplate.GiftID, MainPlayer.Instance().GetJob());
			return template;
		}

		/// <summary>
		/// Uses the same lazy load-then-show cycle as the reward dialog.
		/// </summary>
		public void OpenQuestDialog()
		{
			if(questDialog == null)
			{
				UIAssets.LoadUIPanel(GetUIAsset(), LoadQuestDialogHandle);
			}
			else
			{
				DoShowQuestDailog();
			}
		}

		void LoadQuestDialogHandle(float progress)
		{
			if(progress >= 1.0f)
			{
				DoShowQuestDailog();
			}
		}

		void DoShowQuestDailog()
		{
			if(questDialog == null)
			{
				questDialog = UIAssets.CreateDialog<SocialQuestDialog>(GetUIAsset(), "SocialQuestDialog");
				if(questDialog == null)
				{
					return;
				}
				AddDialog(questDialog);
				questDialog.openDialogHandle += DoShowQuestDomains;
				questDialog.disposeHandle += OnQuestDialogDispose;
			}
			questDialog.Show();
		}

		void DoShowQuestDomains()
		{
			//当查看的是结拜面板时把对话框赋值过去
			if(questDialog.showBrotherhood)
			{
				BrotherhoodQuestLogic.Instance().SetQuestDialog(questDialog);
			}
			// Registration happens on every open, followed by a refresh of which loop quests can
			// be accepted.
			GUIDialogManager.Instance().AddDialog(questDialog, false);
			LoopQuestLogic.Instance().UpdateCanAcceptUI(3);
		}

		void OnQuestDialogDispose()
		{
			// Clears the reference held by BrotherhoodQuestLogic before dropping the local one, so
			// that logic does not keep a disposed dialog.
			BrotherhoodQuestLogic.Instance().SetQuestDialog(null);
			questDialog = null;
		}

		/// <summary>
		/// Asks the server for this relation type's member list; DoShowProfileDomains sends it each
		/// time the profile dialog opens.
		/// </summary>
		protected void RequestSocialDetail()
		{
			// 发送获取结义详细数据
			TELNERIO.Proto.C2SS_Common.RequestFamilyMemberList request = new TELNERIO.Proto.C2SS_Common.RequestFamilyMemberList();
			request.family_member_type = GetSocialType();
			CommManager sender = World.CommManager.Instance();
			sender.Send(request);
		}

		/// <summary>
		/// Virtual so subclasses can extend it. The base refreshes the system button and schedules
		/// a quest availability refresh; for brotherhood it also auto-accepts a loop quest.
		/// </summary>
		public virtual void OnSocialInstAdd(World.Social.SocialInst inst)
		{
			RefreshAfterSocialOpen();
			QuestLogic.Instance().DelayRefreshCanAcceptQuest();
			if(IsBrotherhood())
			{
				LoopQuestLogic.Instance().AutoAcceptLoopQuest(18);
			}
		}

		public virtual void OnSocialInstUpdate(World.Social.SocialInst inst)
		{
		}

		/// <summary>
		/// The base only refreshes quest availability when a member is removed; subclasses may add
		/// more.
		/// </summary>
		public virtual void OnSocialInstRemove(UInt64 roleId, string roleName)
		{
			QuestLogic.Instance().DelayRefreshCanAcceptQuest();
		}

		/// <summary>
		/// Updates the system button of this relation type. A class that is neither couple nor
		/// brotherhood updates nothing. It runs both when a relation is added and when the player
		/// leaves one.
		/// </summary>
		void RefreshAfterSocialOpen()
		{
			if(IsCouple())
			{
				SystemButtonLogic.Instance().UpdateOneSystemButton(19);
			}
			else if(IsBrotherhood())
			{
				SystemButtonLogic.Instance().UpdateOneSystemButton(20);
			}
		}

		/// <summary>
		/// Each relation state change refreshes only the matching part of the profile dialog; every
		/// Update method returns early when that dialog is hidden.
		/// </summary>
		public void OnSocialIntimacyChange(int intimacy)
		{
			UpdateSocialExp();
		}

		public void OnSocialLevelChange(ushort level)
		{
			UpdateSocialLevel();
		}

		/// <summary>
		/// No UI refresh is needed here; the remaining transfer count is recomputed whenever
		/// OnTriggerTransfer runs.
		/// </summary>
		public void OnTransferCountChange(ushort count)
		{
		}

		public void OnStartTimeChange(int startTime)
		{
			UpdatePassDuration();
		}

		public void OnQuitTimeChange(int quitTime)
		{
			UpdateSocialQuit();
		}

		/// <summary>
		/// Leaving closes the profile dialog and refreshes the system button for the relation type.
		/// </summary>
		public virtual void OnLeaveSocial()
		{
			CloseProfileDialog();
			RefreshAfterSocialOpen();
		}

		/// <summary>
		/// The level is stored before loading because the load callback takes no level and
		/// DoShowScreenEffect reads the field. The panel file is fixed here; only the dialog name
		/// comes from the subclass.
		/// </summary>
		public void OpenScreenEffectDialog(int level)
		{
			effectLevel = level;
			if(effectDialog == null)
			{
				UIAssets.LoadUIPanel("ScreenEffectPanel.dat", LoadScreenEffectHandle);
			}
			else
			{
				DoShowScreenEffect();
			}
		}

		void LoadScreenEffectHandle(float progress)
		{
			if(progress >= 1.0f)
			{
				DoShowScreenEffect();
			}
		}

		void DoShowScreenEffect()
		{
			if(effectDialog == null)
			{
				effectDialog = UIAssets.CreateDialog<ScreenEffectDialog>("ScreenEffectPanel.dat", GetEffectDialogName());
				if(effectDialog == null)
				{
					return;
				}
				AddDialog(effectDialog);
				effectDialog.disposeHandle += OnEffectDialogDispose;
			}
			effectDialog.Show();
			// The level is set after Show and on every call, so a reused dialog picks up the
			// latest level.
			effectDialog.SetEffectLevel(effectLevel);
		}

		void OnEffectDialogDispose()
		{
			effectDialog = null;
		}

		/// <summary>
		/// Uses the same lazy load cycle; the dialog comes from the subclass's UI asset.
		/// </summary>
		public void OpenSocialGuideDialog()
		{
			if(guideDialog == null)
			{
				UIAssets.LoadUIPanel(GetUIAsset(), LoadGuideDialogHandle);
			}
			else
			{
				DoShowGuideDialog();
			}
		}

		void LoadGuideDialogHandle(float progress)
		{
			if(progress >= 1.0f)
			{
				DoShowGuideDialog();
			}
		}

		void DoShowGuideDialog()
		{
			if(guideDialog == null)
			{
				guideDialog = UIAssets.CreateDialog<OKConfirmDialog>(GetUIAsset(), "SocialGuideDialog");
				if(guideDialog == null)
				{
					return;
				}
				AddDialog(guideDialog);
				guideDialog.disposeHandle += OnGuideDialogDispose;
				// The OK button starts pathing to the relation's NPC via OnTriggerGotoNPC.
				guideDialog.SetOKCallback(OnTriggerGotoNPC);
			}
			guideDialog.Show();
		}

		void OnGuideDialogDispose()
		{
			guideDialog = null;
		}

		/// <summary>
		/// The NPC location is a comma-separated map ID, X and Y; "12,300,450" gives mapId 12, posX
		/// 300 and posY 450. An empty string does nothing, and any field count other than 3 is
		/// logged and ignored.
		/// </summary>
		void OnTriggerGotoNPC()
		{
			string position = GetNPCLocation();
			if(string.IsNullOrEmpty(position))
			{
				return;
			}
			string[] positionList = position.Split(',');
			if(positionList == null || positionList.Length != 3)
			{
				Module.Log.Error("SocialBaseLogic.OnTriggerGotoNPC invalid position:" + position);
				return;
			}
			ushort mapId;
			ushort.TryParse(positionList[0], out mapId);
			int posX;
			int.TryParse(positionList[1], out posX);
			int posY;
			int.TryParse(positionList[2], out posY);
			Control.MainPlayerController.Instance().GotoNPC(GetNPCID(), mapId, posX, posY);
		}

		/// <summary>
		/// Closes any NPC option dialog first, then opens the apply dialog with the usual lazy
		/// load.
		/// </summary>
		public void OpenApplyDialog()
		{
			DialogLogic.Instance().CloseNPCOptionDialog();

			if(applyDialog == null)
			{
				UIAssets.LoadUIPanel(GetUIAsset(), LoadApplyDialogHandle);
			}
			else
			{
				DoShowApplyDailog();
			}
		}

		public void CloseApplyDialog()
		{
			if(applyDialog != null)
			{
				applyDialog.Close();
			}
		}

		void LoadApplyDialogHandle(float progress)
		{
			if(progress >= 1.0f)
			{
				DoShowApplyDailog();
			}
		}

		void DoShowApplyDailog()
		{
			if(applyDialog == null)
			{
				applyDialog = UIAssets.CreateDialog<SocialApplyDialog>(GetUIAsset(), "SocialApplyDialog");
				if(applyDialog == null)
				{
					return;
				}
				AddDialog(applyDialog);
				applyDialog.openDialogHandle += DoShowApplyDomains;
				applyDialog.disposeHandle += OnApplyDialogDispose;
				applyDialog.SetListener(this);
			}
			applyDialog.Show();
		}

		/// <summary>
		/// Runs team and member checks first. When the subclass needs a multiplied cost, the player
		/// must confirm a message showing that cost, and ApplyAsk checks the money only after
		/// confirmation. Otherwise the money check and the request happen at once.
		/// </summary>
		public void OnTriggerApply()
		{
			if(PreCheckAsk() == false)
			{
				return;
			}

			if(IsNeedMultiConsume())
			{
				World.SystemInfoArgs args = new World.SystemInfoArgs(1);
				args.SetValue(0, GetConsumeValueString());
				SystemInfoManager.Instance().ShowSystemInfo(9272, args, ApplyAsk, null);
			}
			else
			{
				if(PreCheckConsume() == false)
				{
					return;
				}

				DoApply();
			}
		}

		void ApplyAsk()
		{
			if(PreCheckConsume() == false)
			{
				return;
			}

			DoApply();
		}

		/// <summary>
		/// Money takes precedence over SMoney: a positive ConsumeMoney means SMoney is not shown.
		/// For example, if ConsumeMoney were 100 and SAME_SEX_PARTY_CONSUME were 2, the text would
		/// show 200 with currency code 2. The result is empty when nothing is selected or there is
		/// no cost.
		/// </summary>
		string GetConsumeValueString()
		{
			SocialPartyTemplate partyTemplate = GetPartyTemplate();
			if(partyTemplate == null)
			{
				return string.Empty;
			}
			if(partyTemplate.ConsumeMoney > 0)
			{
				return World.ConsumeHelper.FormatConsumeText(2, partyTemplate.ConsumeMoney * GlobalValueData.SAME_SEX_PARTY_CONSUME);
			}
			else if(partyTemplate.ConsumeSMoney > 0)
			{
				return World.ConsumeHelper.FormatConsumeText(1, partyTemplate.ConsumeSMoney * GlobalValueData.SAME_SEX_PARTY_CONSUME);
			}
			return string.Empty;
		}

		/// <summary>
		/// Sends the current selection. On the path through PreCheckAsk with client pre-checks on,
		/// curSelectItem has already been checked to be non-zero.
		/// </summary>
		void DoApply()
		{
			//发送申请加入家族
			TELNERIO.Proto.C2SS_Common.RequestBuildFamily request = new TELNERIO.Proto.C2SS_Common.RequestBuildFamily();
			request.family_member_type = GetSocialType();
			request.party_id = curSelectItem;
			CommManager sender = World.CommManager.Instance();
			sender.Send(request);
		}

		protected virtual bool IsNeedMultiConsume()
		{
			return false;
		}

		/// <summary>
		/// With the debug client pre-check flag off, every client check is skipped and the server
		/// decides. Otherwise the checks run in order: own level, team exists, leader, subclass
		/// checks for self and members, then a selected party. The first failure shows its message
		/// and stops.
		/// </summary>
		bool PreCheckAsk()
		{
			if(DebugLogic.Instance().GetClientPreCheck() == false)
			{
				return true;
			}
			if(MainPlayer.Instance().GetLevel() < GlobalValueData.SOCIAL_START_LEVEL)
			{
				ShowSystemInfo(9209, MainPlayer.Instance().GetName());
				return false;
			}
			//检查是否有队伍
			//检查是否有队长
			if(WorldSingleton<TeamDataManager>.Instance().HasTeam() == false)
			{
				ShowSystemInfo(9205);
				return false;
			}
			if(WorldSingleton<TeamDataManager>.Instance().IsLeader() == false)
			{
				ShowSystemInfo(9206);
				return false;
			}
			if(PreCheckMyApply() == false)
			{
				return false;
			}
			if(PreCheckApplyMember() == false)
			{
				return false;
			}
			
			//如果未选择党派
			if(curSelectItem == 0)
			{
				// A missing selection is only logged; the player sees no message.
				Module.Log.Error("SocialBaseLogic.OnTriggerApply no select");
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Both currencies are checked against the selected party's cost times a multiplier:
		/// SAME_SEX_PARTY_CONSUME when IsNeedMultiConsume is true, else 1. For example,
		/// ConsumeMoney 500 with multiplier 1 fails when the player holds 499. A missing manager or
		/// template fails without a message.
		/// </summary>
		bool PreCheckConsume()
		{
			if(DebugLogic.Instance().GetClientPreCheck() == false)
			{
				return true;
			}

			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return false;
			}

			SocialPartyTemplate partyTemplate = GetPartyTemplate();
			if(partyTemplate == null)
			{
				return false;
			}

			//检查绑定金币
			int money = MainPlayer.Instance().GetMoney();
			int bindCoinCost = partyTemplate.ConsumeMoney;
			int money_multi;
			if(IsNeedMultiConsume())
			{
				money_multi = GlobalValueData.SAME_SEX_PARTY_CONSUME;
			}
			else
			{
				money_multi = 1;
			}
			if(money < bindCoinCost * money_multi)
			{
				ShowSystemInfo(1005);
				return false;
			}

			//检查绑定元宝
			int sMoney = MainPlayer.Instance().GetSMoney();
			int bindYuanbaoCost = partyTemplate.ConsumeSMoney;
			int sMoney_multi;
			if(IsNeedMultiConsume())
			{
				sMoney_multi = GlobalValueData.SAME_SEX_PARTY_CONSUME;
			}
			else
			{
				sMoney_multi = 1;
			}
			if(sMoney < bindYuanbaoCost * sMoney_multi)
			{
				ShowSystemInfo(1004);
				return false;
			}

			return true;
		}

		/// <summary>
		/// The base accepts; subclasses add their own checks on the applying player.
		/// </summary>
		protected virtual bool PreCheckMyApply()
		{
			return true;
		}

		/// <summary>
		/// Helper for subclass overrides of PreCheckApplyMember that checks one team member:
		/// online, in view, level, and not already in a couple or brotherhood. The not-in-view
		/// message ID comes from the subclass.
		/// </summary>
		protected bool PreCheckApplyMember(World.TeamMember member)
		{
			//检查组队成员是否离线
			if(!member.isOnline)
			{
				ShowSystemInfo(9220, member.roleName);
				return false;
			}
			//检查组队成员是否在视野内
			if(!member.isAoIObject)
			{
				ShowSystemInfo(GetNotInAoISystemID(), member.roleName);
				return false;
			}
			//检查等级
			if(member.level < GlobalValueData.SOCIAL_START_LEVEL)
			{
				ShowSystemInfo(9209, member.roleName);
				return false;
			}
			//检查目标是否已有夫妻关系
			if(World.Social.CoupleManager.Instance().GetSocialInst(member.roleID) != null)
			{
				ShowSystemInfo(9231, MainPlayer.Instance().GetName(), member.roleName);
				return false;
			}
			//检查目标是否已加入结拜
			if(World.Social.BrotherhoodManager.Instance().GetSocialInst(member.roleID) != null)
			{
				ShowSystemInfo(9208);
				return false;
			}
			return true;
		}

		/// <summary>
		/// These overloads put zero, one or two strings into SystemInfoArgs slots 0 and 1 and pass
		/// no confirm callback.
		/// </summary>
		protected void ShowSystemInfo(int systemID)
		{
			SystemInfoManager.Instance().ShowSystemInfo(systemID, null, null, null);
		}

		protected void ShowSystemInfo(int value, string targetName)
		{
			World.SystemInfoArgs args = new World.SystemInfoArgs(1);
			args.SetValue(0, targetName);
			SystemInfoManager.Instance().ShowSystemInfo(value, args, null, null);
		}

		protected void ShowSystemInfo(int value, string targetName, string targetName2)
		{
			World.SystemInfoArgs args = new World.SystemInfoArgs(2);
			args.SetValue(0, targetName);
			args.SetValue(1, targetName2);
			SystemInfoManager.Instance().ShowSystemInfo(value, args, null, null);
		}

		/// <summary>
		/// Stores the selection even while the apply dialog is hidden, but refreshes the balance
		/// colours only while it shows.
		/// </summary>
		public void OnSelPartyChange(ushort partyID)
		{
			curSelectItem = partyID;
			if(IsApplyDialogValid())
			{
				RefreshAfterSelect();
			}
		}

		/// <summary>
		/// Returns null when no party is selected, which GetConsumeValueString, PreCheckConsume and
		/// the balance refreshes each handle.
		/// </summary>
		SocialPartyTemplate GetPartyTemplate()
		{
			if(curSelectItem <= 0)
			{
				return null;
			}
			return SocialPartyData.Instance().GetPartyTemplate(GetSocialType(), curSelectItem);
		}

		bool IsApplyDialogValid()
		{
			return applyDialog != null && applyDialog.IsShow();
		}

		/// <summary>
		/// The SMoney balance turns red when it is below the selected party's SMoney cost; for
		/// example, 80 held against a cost of 100 is red.
		/// </summary>
		void UpdateOwnSMoney()
		{
			if(IsApplyDialogValid())
			{
				int ownSMoney = MainPlayer.Instance().GetSMoney();
				string smoneyStr = ownSMoney.ToString();
				SocialPartyTemplate partyTemplate = GetPartyTemplate();
				if(partyTemplate != null && ownSMoney < partyTemplate.ConsumeSMoney)
				{
					smoneyStr = GlobalStringData.FormatColorText(smoneyStr, GlobalStringData.COLOR_RED);
				}
				applyDialog.SetOwnSMoney(smoneyStr);
			}
		}

		/// <summary>
		/// Money is formatted with TextParser.FormatMoney, while SMoney uses plain ToString.
		/// </summary>
		void UpdateOwnMoney()
		{
			if(IsApplyDialogValid())
			{
				int ownMoney = World.AoI.MainPlayer.Instance().GetMoney();
				string moneyStr = World.TextParser.FormatMoney(ownMoney);
				SocialPartyTemplate partyTemplate = GetPartyTemplate();
				if(partyTemplate != null && ownMoney < partyTemplate.ConsumeMoney)
				{
					moneyStr = GlobalStringData.FormatColorText(moneyStr, GlobalStringData.COLOR_RED);
				}
				applyDialog.SetOwnMoney(moneyStr);
			}
		}

		/// <summary>
		/// Registered with the dialog manager using true, whereas the reward and quest dialogs pass
		/// false.
		/// </summary>
		void DoShowApplyDomains()
		{
			GUIDialogManager.Instance().AddDialog(applyDialog, true);
			DoUpdateApplyDailog();
		}

		/// <summary>
		/// On each open this fills the list, balances and rules, then resets the selection to party
		/// ID 1 and list row 0 together.
		/// </summary>
		void DoUpdateApplyDailog()
		{
			UpdatePartyList();
			UpdateOwnMoney();
			UpdateOwnSMoney();
			UpdateRule();
			curSelectItem = 1;//选择第一个选项
			if(applyDialog != null)
			{
				applyDialog.SetSelectItem(0);
			}
		}

		void UpdateRule()
		{
			if(applyDialog != null)
			{
				applyDialog.SetRule(GetRule());
			}
		}

		void RefreshAfterSelect()
		{
			UpdateOwnMoney();
			UpdateOwnSMoney();
		}

		/// <summary>
		/// Builds the list once per dialog instance by clearing the rows and adding one per
		/// template of this social type. A null group returns after the flag is set, so the build
		/// is not retried until the dialog is disposed.
		/// </summary>
		void UpdatePartyList()
		{
			if(applyDialog == null)
			{
				return;
			}
			if(!isAfterApplyOpen)
			{
				isAfterApplyOpen = true;
				List<SocialPartyTemplate> partyGroup = SocialPartyData.Instance().GetPartyGroup(GetSocialType());
				if(partyGroup == null)
				{
					return;
				}
				applyDialog.RemoveAllSocialParty();
				foreach(SocialPartyTemplate partyTemplate in partyGroup)
				{
					AddPartyInfo(partyTemplate, false);
				}
			}
		}

		/// <summary>
		/// Item data is taken from a pool. consumeType 1 marks a money cost and 2 an SMoney cost,
		/// and money wins when both are positive; GetConsumeValueString passes the opposite codes
		/// to ConsumeHelper. isUpdate picks between replacing an existing row and adding one.
		/// </summary>
		void AddPartyInfo(SocialPartyTemplate template, bool isUpdate)
		{
			SocialPartyListItemData itemData = Engine.Pool.SimplePool<SocialPartyListItemData>.FromPool();
			itemData.partyID = template.PartyID;
			itemData.partyName = template.PartyName;
			if(template.ConsumeMoney > 0)
			{
				itemData.consumeType = 1;
				itemData.consumeValue = template.ConsumeMoney.ToString();
			}
			else if(template.ConsumeSMoney > 0)
			{
				itemData.consumeType = 2;
				itemData.consumeValue = template.ConsumeSMoney.ToString();
			}
			itemData.partyDesc = template.PartyDescribe;
			itemData.partyIcon = template.PartyPicture;
			if(isUpdate)
			{
				applyDialog.UpdateSocialParty(itemData);
			}
			else
			{
				applyDialog.AddSocialParty(itemData);
			}
		}

		/// <summary>
		/// Resets the list flag with the field, so the next dialog instance rebuilds its party
		/// list.
		/// </summary>
		void OnApplyDialogDispose()
		{
			applyDialog = null;
			isAfterApplyOpen = false;
		}

		public void OnTriggerDailyReward()
		{
			OpenRewardDailog();
		}

		/// <summary>
		/// Valid only while a quit is pending; otherwise it logs and returns. It asks for
		/// confirmation showing the level template's DismissSMoney, and confirming sends a forced
		/// quit.
		/// </summary>
		public void OnTriggerQuitImmediate()
		{
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return;
			}
			if(!instMgr.IsQuiting())
			{
				Module.Log.Error("SocialBaseLogic.OnTriggerQuitImmediate is not quting");
				return;
			}
			SocialLevelTemplate testTemplate = SocialLevelData.Instance().GetSocialLevelTemplate(GetSocialType(), instMgr.GetSocialLevel());
			if(testTemplate == null)
			{
				return;
			}
			World.SystemInfoArgs args = new World.SystemInfoArgs(1);
			args.SetValue(0, testTemplate.DismissSMoney);
			SystemInfoManager.Instance().ShowSystemInfo(9214, args, DoTriggerQuitImmediate, null);
		}

		void DoTriggerQuitImmediate()
		{
			DoQuitSocial(true);
		}

		/// <summary>
		/// After PreCheckTransfer, the confirmation shows the remaining transfer count; confirming
		/// sends RequestCallFamilyMember.
		/// </summary>
		public void OnTriggerTransfer()
		{
			if(PreCheckTransfer() == false)
			{
				return;
			}

			World.SystemInfoArgs args = new World.SystemInfoArgs(1);
			args.SetValue(0, GetRestTransferCount());
			SystemInfoManager.Instance().ShowSystemInfo(GetTransferSystemID(), args, OnTransferAsk, null);
		}

		/// <summary>
		/// The remaining count is the level template's TransferCount minus the used count, floored
		/// at 0. With 3 allowed and 1 used it returns 2; with 3 or more used it returns 0. Missing
		/// data also gives 0.
		/// </summary>
		int GetRestTransferCount()
		{
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return 0;
			}
			ushort useCount = instMgr.GetTransferCount();
			SocialLevelTemplate testTemplate = SocialLevelData.Instance().GetSocialLevelTemplate(GetSocialType(), instMgr.GetSocialLevel());
			if(testTemplate == null)
			{
				return 0;
			}
			if(useCount >= testTemplate.TransferCount)
			{
				return 0;
			}
			return testTemplate.TransferCount - useCount;
		}

		void OnTransferAsk()
		{
			TELNERIO.Proto.C2SS_Common.RequestCallFamilyMember request = new TELNERIO.Proto.C2SS_Common.RequestCallFamilyMember();
			request.family_member_type = GetSocialType();
			CommManager sender = World.CommManager.Instance();
			sender.Send(request);
		}

		/// <summary>
		/// Transfer is allowed only on a normal map with transfers remaining; a missing map
		/// template fails without a message.
		/// </summary>
		bool PreCheckTransfer()
		{
			MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
			if(mapTemplate == null)
			{
				return false;
			}
			if(!mapTemplate.IsNormalMap())
			{
				World.SystemInfoArgs args = new World.SystemInfoArgs(1);
				args.SetValue(0, World.AoI.MainPlayer.Instance().GetName());
				SystemInfoManager.Instance().ShowSystemInfo(9224, args, null, null);
				return false;
			}
			if(GetRestTransferCount() <= 0)
			{
				SystemInfoManager.Instance().ShowSystemInfo(9221, null, null, null);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The same button toggles: with no quit pending it starts a normal quit, otherwise it
		/// cancels the pending one.
		/// </summary>
		public void OnTriggerQuit()
		{
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return;
			}
			if(!instMgr.IsQuiting())
			{
				if(!PreCheckQuit(false))
				{
					return;
				}
				DoQuitSocial(false);
			}
			else
			{
				DoCancelQuit();
			}
		}

		/// <summary>
		/// Rejects when the manager is missing or a quit is already pending.
		/// </summary>
		bool PreCheckQuit(bool isForce)
		{
			if(DebugLogic.Instance().GetClientPreCheck() == false)
			{
				return false;
			}

			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return false;
			}

			if(instMgr.IsQuiting())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// isForce is true on the confirmed immediate-quit path and false for a normal quit.
		/// </summary>
		void DoQuitSocial(bool isForce)
		{
			TELNERIO.Proto.C2SS_Common.RequestQuitFamily request = new TELNERIO.Proto.C2SS_Common.RequestQuitFamily();
			request.family_member_type = GetSocialType();
			request.is_force_quit = isForce;
			CommManager sender = World.CommManager.Instance();
			sender.Send(request);
		}

		void DoCancelQuit()
		{
			TELNERIO.Proto.C2SS_Common.RequestCancelQuitFamily request = new TELNERIO.Proto.C2SS_Common.RequestCancelQuitFamily();
			request.family_member_type = GetSocialType();
			CommManager sender = World.CommManager.Instance();
			sender.Send(request);
		}

		/// <summary>
		/// Uses the same lazy load cycle as the other dialogs.
		/// </summary>
		public void OpenProfileDialog()
		{
			if(profileDialog == null)
			{
				UIAssets.LoadUIPanel(GetUIAsset(), LoadProfileDialogHandle);
			}
			else
			{
				DoShowProfileDialog();
			}
		}

		void CloseProfileDialog()
		{
			if(profileDialog != null)
			{
				profileDialog.Close();
			}
		}

		void LoadProfileDialogHandle(float progress)
		{
			if(progress >= 1.0f)
			{
				DoShowProfileDialog();
			}
		}

		void DoShowProfileDialog()
		{
			if(profileDialog == null)
			{
				profileDialog = UIAssets.CreateDialog<SocialProfileDialog>(GetUIAsset(), "SocialProfileDialog");
				if(profileDialog == null)
				{
					return;
				}
				AddDialog(profileDialog);
				profileDialog.openDialogHandle += DoShowProfileDomains;
				profileDialog.disposeHandle += OnProfileDialogDispose;
				profileDialog.SetListener(this);
			}
			profileDialog.Show();
		}

		/// <summary>
		/// Lets a subclass adopt a profile dialog created elsewhere. It hooks the same open,
		/// dispose and listener handlers as DoShowProfileDialog, but does not call AddDialog or
		/// Show.
		/// </summary>
		protected void SetProfileDialog(SocialProfileDialog dialog)
		{
			profileDialog = dialog;
			if(profileDialog != null)
			{
				profileDialog.openDialogHandle += DoShowProfileDomains;
				profileDialog.disposeHandle += OnProfileDialogDispose;
				profileDialog.SetListener(this);
			}
		}

		/// <summary>
		/// Each open requests fresh member data from the server and meanwhile fills the dialog from
		/// the state held locally.
		/// </summary>
		void DoShowProfileDomains()
		{
			GUIDialogManager.Instance().AddDialog(profileDialog, true);
			RequestSocialDetail();
			UpdateProfileDialog();
		}

		void OnProfileDialogDispose()
		{
			profileDialog = null;
		}

		/// <summary>
		/// Virtual so subclasses can replace the refresh order; UpdateOtherSocialInfo is their hook
		/// for extra fields.
		/// </summary>
		protected virtual void UpdateProfileDialog()
		{
			UpdatePassDuration();
			UpdateSocialLevel();
			UpdateSocialExp();
			UpdateSocialQuit();
			UpdateOtherSocialInfo();
		}

		protected virtual void UpdateOtherSocialInfo()
		{

		}

		/// <summary>
		/// Subclasses call this to fill one member's details. A blank guild shows as NO_GUILD, the
		/// faction level name is set only when its template exists, and the job indexes
		/// ROLE_JOB_NAME directly.
		/// </summary>
		protected void UpdateMemberInfo(World.Social.SocialInst inst)
		{
			if(!IsShowProfileDialog())
			{
				return;
			}
			if(inst == null)
			{
				return;
			}
			profileDialog.SetMemberName(inst.roleName);
			string guildName = inst.guildName;
			if(string.IsNullOrEmpty(guildName))
			{
				guildName = GlobalStringData.NO_GUILD;
			}
			profileDialog.SetMemberGuild(guildName);
			string levelStr = World.TextParser.GetLevelText(inst.roleLevel);
			profileDialog.SetMemberLevel(levelStr);
			string factionStr = World.TextParser.GetFactionName(inst.factionLevel);
			profileDialog.SetMemberFactionType(factionStr);
			FactionLevelTemplate factionTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(inst.factionLevel, true);
			if(factionTemplate != null)
			{
				profileDialog.SetMemberFaction(factionTemplate.LevelName);
			}
			string combatStr = inst.combatValue.ToString();
			profileDialog.SetMemberCombatValue(combatStr);
			profileDialog.SetMemberJob(GlobalStringData.ROLE_JOB_NAME[inst.job]);
		}

		/// <summary>
		/// While a quit is pending, the button shows the cancel text with the remaining countdown
		/// and the immediate-quit button appears. Otherwise it shows the quit text, a countdown of
		/// 0 and no immediate-quit button.
		/// </summary>
		void UpdateSocialQuit()
		{
			if(!IsShowProfileDialog())
			{
				return;
			}
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return;
			}
			if(instMgr.IsQuiting())
			{
				profileDialog.SetQuitButtonText(GetCancelQuitText());
				int quitRemainTime = instMgr.GetQuitRemainTime();
				profileDialog.SetQuitCD(quitRemainTime);
			}
			else
			{
				profileDialog.SetQuitButtonText(GetQuitText());
				profileDialog.SetQuitCD(0);
			}
			profileDialog.ShowQuitImmediate(instMgr.IsQuiting());
		}

		void UpdateSocialLevel()
		{
			if(!IsShowProfileDialog())
			{
				return;
			}
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return;
			}
			SocialLevelTemplate levelTemplate = SocialLevelData.Instance().GetSocialLevelTemplate(GetSocialType(), instMgr.GetSocialLevel());
			if(levelTemplate == null)
			{
				return;
			}
			// The level format receives the level number, then the template's level name.
			string levelDesc = string.Format(GetSocialLevelFormat(), instMgr.GetSocialLevel(), levelTemplate.LevelName);
			profileDialog.SetSocialLevel(levelDesc);
			profileDialog.SetSocialProfit(levelTemplate.BUFFDesc);
		}

		void UpdateSocialExp()
		{
			if(!IsShowProfileDialog())
			{
				return;
			}
			World.Social.SocialInstManager instMgr = GetSocialInstManager();
			if(instMgr == null)
			{
				return;
			}
			SocialLevelTemplate levelTemplate = SocialLevelData.Instance().GetSocialLevelTemplate(GetSocialType(), instMgr.GetSocialLevel());
			if(levelTemplate == null)
			{
				return;
			}
			// The bar fill is intimacy over the level's LevelValue, so 150 of 300 gives 0.5; the
			// text shows both numbers through TWO_VALUE_FORMAT.
			float value = (float)instMgr.GetIntimacy() / (float)levelTemplate.LevelValue;
			profileDialog.SetSocialBar(value);
			string expDesc = string.Format(GlobalStringData.TWO_VALUE_FORMAT, instMgr.GetIntimacy(), levelTemplate.LevelValue);
			profileDialog.SetSocialExp(expDesc);
		}

		void UpdatePassDuration()
		{
			if(!IsShowProfileDialog())
			{
				return;
			}
			//NOTE: 比较最近时间的时候因为时间差而导致为负数的情况
			int passTime = WorldSingleton<ServerTime>.Instance().GetRealTime() - GetSocialInstManager().GetStartTime();
			if(passTime < 0)
			{
				return;
			}
			// Whole days come from integer division by 86400, with 0 shown as 1: 3000 gives 1,
			// 90000 gives 1 and 200000 gives 2.
			int passDay = passTime / 86400;
			if(passDay == 0)
			{
				passDay = 1;
			}
			string dayDesc = string.Format(GetPassDayFormat(), passDay);
			profileDialog.SetPassDay(dayDesc);
		}

		protected bool IsShowProfileDialog()
		{
			return profileDialog != null && profileDialog.IsShow();
		}

		/// <summary>
		/// Hooks each relation subclass fills in: the UI asset, the social type code sent in every
		/// request, the state manager, the text formats, the NPC location and ID, and message IDs.
		/// </summary>
		protected abstract string GetUIAsset();
		protected abstract ushort GetSocialType();
		protected abstract World.Social.SocialInstManager GetSocialInstManager();
		protected abstract int GetRewardLimitProperty();
		protected abstract string GetEffectDialogName();
		public abstract void OnTriggerRank();
		protected abstract string GetNPCLocation();
		protected abstract ushort GetNPCID();
		protected abstract string GetRule();
		protected abstract int GetNotInAoISystemID();
		protected abstract bool PreCheckApplyMember();
		protected abstract string GetPassDayFormat();
		protected abstract string GetSocialLevelFormat();
		protected abstract string GetQuitText();
		protected abstract string GetCancelQuitText();
		public abstract void OnTriggerGameLevel();
		protected abstract int GetTransferSystemID();
	}
}
