/*
 * Base class for client-side timed activities. Callers pass a WorldActivityTimeInst to
 * OnActivityTimeInstAdd/Update or OnActivityPhaseChange; it is cached in _timeInst and dispatched
 * to per-phase hooks that open or refresh the countdown dialog and notify the server. Dialogs are
 * injected through setters, and each update method returns early while its dialog is null.
 * Subclasses supply type IDs, scene detection, reward templates and entry rules. OnEnter, OnLeave
 * and Update manage the in-scene lifecycle, including a timed scene leave after rewards are taken.
 */
using System.Collections.Generic;
using Data;
using Game.Control;
using Game.UI;
using UnityEngine;
using World;
using World.Item;

namespace Game.GameLogic
{
	public abstract class ActivityGameLevelCore
	{
		public abstract ushort GetActivityType();

		public abstract ushort GetWorldActivityType();

		public abstract ushort GetUIActivityInfoID();

		/// <summary>
		/// typeID is kept only for GetLogicType and is separate from the abstract activity type
		/// IDs.
		/// </summary>
		public ActivityGameLevelCore(int typeID)
		{
			this._type = typeID;
		}

		public int GetLogicType()
		{
			return this._type;
		}

		public void SetActivityScoreDialog(ActivityScoreDialog dialog)
		{
			this._scoreDialog = dialog;
		}

		public void SetActivityResultDialog(ActivityResultDialog dialog)
		{
			this._resultDialog = dialog;
		}

		public void SetActivityCountDownDialog(ActivityCountDownDialog dialog)
		{
			this._countDownDialog = dialog;
		}

		/// <summary>
		/// Phases 0 to 4 map to: no hook, preview, entrance, attack and end. After the hook, a move
		/// from phase 0 or 1 into phase 2 or 3 also calls OnActivityOpen. For example, going from 1
		/// to 3 runs the attack hook, which already notifies the server, and then the open notify
		/// as well.
		/// </summary>
		public virtual void OnActivityPhaseChange(WorldActivityTimeInst inst, ushort oldPhase)
		{
			this._timeInst = inst;
			switch (this._timeInst.GetCurPhase())
			{
			case 0:
				break;
			case 1:
				this.OnActivityPhaseToPreview();
				break;
			case 2:
				this.OnActivityPhaseToEntrance();
				break;
			case 3:
				this.OnActivityPhaseToAttack();
				break;
			case 4:
				this.OnActivityEnd();
				break;
			}
			ushort curPhase = inst.GetCurPhase();
			if (oldPhase <= 1 && curPhase >= 2 && curPhase <= 3)
			{
				this.OnActivityOpen();
			}
		}

		public virtual void OnActivityTimeInstAdd(WorldActivityTimeInst a)
		{
			this.OnActivityTimeInstUpdate(a);
		}

		/// <summary>
		/// Unlike OnActivityPhaseChange, this never runs the end hook and always sends the active
		/// notify. Phases 0 and 4 therefore only update the cached instance and notify.
		/// </summary>
		public virtual void OnActivityTimeInstUpdate(WorldActivityTimeInst inst)
		{
			this._timeInst = inst;
			switch (this._timeInst.GetCurPhase())
			{
			case 1:
				this.OnActivityPhaseToPreview();
				break;
			case 2:
				this.OnActivityPhaseToEntrance();
				break;
			case 3:
				this.OnActivityPhaseToAttack();
				break;
			}
			this.SendUpdateActiveActivityNotifyToServer();
		}

		/// <summary>
		/// An activity type of zero sends nothing.
		/// </summary>
		private void SendUpdateActiveActivityNotifyToServer()
		{
			ushort activityType = this.GetActivityType();
			if (activityType != 0)
			{
				ActivityLogic.Instance().UpdateActiveActivityNotifyToServer(activityType, true);
			}
		}

		protected virtual void OnActivityOpen()
		{
			this.SendUpdateActiveActivityNotifyToServer();
		}

		protected virtual void OnActivityEnd()
		{
			ActivityGameLevelLogic.Instance().CloseActivityCountDownDialog();
			this.SendCancelActivityNotifyToServer();
		}

		/// <summary>
		/// Sends the world activity request with argument 0, and only for a nonzero world type.
		/// </summary>
		private void SendCancelActivityNotifyToServer()
		{
			ushort worldActivityType = this.GetWorldActivityType();
			if (worldActivityType > 0)
			{
				WorldActivityLogic.Instance().SendRequestWorldActivity(worldActivityType, 0u);
			}
		}

		protected virtual void OnActivityPhaseToPreview()
		{
			this.ShowActivityCountDown(false);
		}

		protected virtual void OnActivityPhaseToEntrance()
		{
			this.ShowActivityCountDown(false);
		}

		/// <summary>
		/// Inside the activity scene the countdown opens directly. Elsewhere it is closed, rather
		/// than going through the level and permission checks that preview and entrance use.
		/// </summary>
		protected virtual void OnActivityPhaseToAttack()
		{
			if (this.IsInActivityScene())
			{
				this.ShowActivityCountDown(true);
			}
			else
			{
				ActivityGameLevelLogic.Instance().CloseActivityCountDownDialog();
			}
			this.SendUpdateActiveActivityNotifyToServer();
		}

		/// <summary>
		/// Until this runs, the countdown title, entry dialog and result user data are all skipped.
		/// </summary>
		public void InitActivityInfoTemplate()
		{
			this._activityInfoTemplate = ActivityInfoData.Instance().GetActivityInfoTemplate(this.GetUIActivityInfoID());
		}

		/// <summary>
		/// Cancels any pending leave, and forces the countdown open during the entrance or attack
		/// phase.
		/// </summary>
		public virtual void OnEnter()
		{
			this._isLeaveing = false;
			if (this._timeInst != null && (this._timeInst.IsEntrancePhase() || this._timeInst.IsAttackPhase()))
			{
				this.ShowActivityCountDown(true);
			}
		}

		/// <summary>
		/// The countdown stays open only when an instance exists and is in the preview or entrance
		/// phase. Otherwise it is closed before the logic decides whether another activity's
		/// countdown should show.
		/// </summary>
		public virtual void OnLeave()
		{
			this._isLeaveing = false;
			this.myScore = 0;
			ActivityGameLevelLogic.Instance().CloseActivityScoreDialog();
			ActivityGameLevelLogic.Instance().CloseActivityResultDialog();
			ActivityGameLevelLogic.Instance().CloseSpecialResultDialog();
			if (this._timeInst == null || (!this._timeInst.IsEntrancePhase() && !this._timeInst.IsPreviewPhase()))
			{
				ActivityGameLevelLogic.Instance().CloseActivityCountDownDialog();
			}
			ActivityGameLevelLogic.Instance().CheckNeedShowCDDialogActivity();
		}

		/// <summary>
		/// After SetLeaving(true), the remaining time drops by delta on each call, and once it
		/// falls below zero a scene leave is requested. Only OnEnter, OnLeave or SetLeaving(false)
		/// clears the flag.
		/// </summary>
		public virtual void Update(float delta)
		{
			if (this._isLeaveing)
			{
				this._leaveRemainTime -= delta;
				if (this._leaveRemainTime < 0f)
				{
					AoILogic.Instance().RequestLeaveCurScene();
				}
			}
		}

		/// <summary>
		/// remain is applied only when value is true; passing false keeps the old timer value.
		/// </summary>
		public void SetLeaving(bool value, float remain = 5f)
		{
			this._isLeaveing = value;
			if (this._isLeaveing)
			{
				this._leaveRemainTime = remain;
			}
		}

		public virtual bool IsInActivityScene()
		{
			return false;
		}

		public virtual bool NeedShowCDDialog()
		{
			return this._timeInst != null && (this._timeInst.IsPreviewPhase() || this._timeInst.IsEntrancePhase() || this._timeInst.IsAttackPhase());
		}

		/// <summary>
		/// True when the player is below the minimum level. This suppresses the countdown unless it
		/// is shown directly.
		/// </summary>
		private bool CheckLevelLimit()
		{
			return World.AoI.MainPlayer.Instance().GetLevel() < GlobalValueData.ACTIVITY_SHOW_CD_MIN_LEVEL;
		}

		/// <summary>
		/// showDirectly skips the level and CanShowActivityCDDialog checks. Otherwise an already
		/// open dialog is refreshed instead of reopened.
		/// </summary>
		public void ShowActivityCountDown(bool showDirectly = false)
		{
			if (showDirectly)
			{
				ActivityGameLevelLogic.Instance().OpenActivityCountDownDialog(this);
			}
			else if (!this.CheckLevelLimit() && ActivityGameLevelLogic.Instance().CanShowActivityCDDialog(this))
			{
				if (ActivityGameLevelLogic.Instance().IsShowActivityCountDownDialog())
				{
					this.UpdateActivityCountDownDialog();
				}
				else
				{
					ActivityGameLevelLogic.Instance().OpenActivityCountDownDialog(this);
				}
			}
		}

		/// <summary>
		/// Preview and unopened phases use the start format, and every other phase uses the closing
		/// format. With no instance the countdown is set to 0.
		/// </summary>
		public virtual void UpdateActivityCountDownDialog()
		{
			if (this._countDownDialog == null)
			{
				return;
			}
			this._countDownDialog.SetActivityTitle(this.GetActivityCountDownTitle());
			if (this._timeInst == null)
			{
				this._countDownDialog.SetCountDown(0);
				return;
			}
			if (this._timeInst.IsPreviewPhase() || this._timeInst.IsUnopenedPhase())
			{
				this._countDownDialog.SetConutDownFormat(GlobalStringData.ACTIVITY_TIME_DOWN_STAR);
			}
			else
			{
				this._countDownDialog.SetConutDownFormat(GlobalStringData.ACTIVITY_TIME_DOWN_CLOSE);
			}
			this._countDownDialog.SetCountDown(this._timeInst.GetPhaseRemainTime());
		}

		/// <summary>
		/// Returns empty when there is no template, or in phase 0 or 4. Info IDs 7 and 8 are
		/// paired, so either title is formatted with both names, own name first.
		/// </summary>
		protected virtual string GetActivityCountDownTitle()
		{
			if (this._activityInfoTemplate == null)
			{
				return string.Empty;
			}
			ushort num = (this._timeInst == null) ? (ushort)0 : this._timeInst.GetCurPhase();
			if (num == 0 || num == 4)
			{
				return string.Empty;
			}
			ActivityInfoTemplate activityInfoTemplate = null;
			string text = this._activityInfoTemplate.Name;
			if (this._activityInfoTemplate.ID == 7)
			{
				activityInfoTemplate = ActivityInfoData.Instance().GetActivityInfoTemplate(8);
			}
			else if (this._activityInfoTemplate.ID == 8)
			{
				activityInfoTemplate = ActivityInfoData.Instance().GetActivityInfoTemplate(7);
			}
			if (activityInfoTemplate != null)
			{
				text = string.Format(GlobalStringData.ACTIVITY_TIME_DOWN, text, activityInfoTemplate.Name);
			}
			return text;
		}

		/// <summary>
		/// Opens the entry dialog only when an instance exists and the subclass's CanEnterActivity
		/// accepts it. The result tells the caller whether it opened.
		/// </summary>
		public virtual bool OnClickedActivityCDDialog()
		{
			if (this._timeInst == null)
			{
				return false;
			}
			if (!this.CanEnterActivity(this._timeInst))
			{
				return false;
			}
			this.DoOpenActivityEnterDialog();
			return true;
		}

		protected virtual bool CanEnterActivity(WorldActivityTimeInst inst)
		{
			return inst != null && (inst.IsEntrancePhase() || inst.IsAttackPhase());
		}

		protected virtual void DoOpenActivityEnterDialog()
		{
			if (this._activityInfoTemplate != null)
			{
				ActivityLogic.Instance().OpenActivityEntranceDialog(this.GetUIActivityInfoID(), true);
			}
		}

		public void ShowActivityScore()
		{
			if (ActivityGameLevelLogic.Instance().IsShowActivityScoreDialog())
			{
				this.UpdateActivityScoreDialog();
			}
			else
			{
				ActivityGameLevelLogic.Instance().OpenActivityScoreDialog();
			}
		}

		public virtual void UpdateActivityScoreDialog()
		{
			if (this._scoreDialog == null)
			{
				return;
			}
			this._scoreDialog.Clear();
		}

		public void ShowActivityResult()
		{
			if (ActivityGameLevelLogic.Instance().IsShowActivityResultDialog())
			{
				this.UpdateActivityResultDialog();
			}
			else
			{
				ActivityGameLevelLogic.Instance().OpenActivityResultDialog();
			}
		}

		public virtual void UpdateActivityResultDialog()
		{
			if (this._resultDialog == null)
			{
				return;
			}
			this.UpdateResultScore();
			this.UpdateResultReward();
			this.UpdateRewardConsume();
		}

		protected virtual void UpdateResultScore()
		{
			if (this._resultDialog == null)
			{
				return;
			}
			string content = string.Format(GlobalStringData.PVP_PERSONAL_SCORE, this.myScore);
			this._resultDialog.SetScore(content);
			this._resultDialog.SetPKInfoVisible(false);
		}

		protected virtual void UpdateResultReward()
		{
			if (this._resultDialog == null)
			{
				return;
			}
			// Old rewards are removed first, so a refresh never stacks entries. The gift is chosen
			// by DrawGiftID and the player's job.
			this._resultDialog.RemoveAllReward();
			BattleFieldRewardTemplate rewardTemplate = this.GetRewardTemplate();
			if (rewardTemplate != null)
			{
				ItemGiftTemplate itemGiftTemplate = ItemGiftTemplateData.Instance().GetItemGiftTemplate(rewardTemplate.DrawGiftID, World.AoI.MainPlayer.Instance().GetJob());
				if (itemGiftTemplate != null)
				{
					GiftLogic.GetItemGiftContent(itemGiftTemplate, (IItemGiftUIListener)this._resultDialog);
				}
			}
		}

		protected virtual void UpdateRewardConsume()
		{
		}

		protected virtual BattleFieldRewardTemplate GetRewardTemplate()
		{
			return null;
		}

		public virtual void OnClickRewardRateButton(int index)
		{
		}

		/// <summary>
		/// Counts gift entries with giftType 3 and a positive giftValue, and requires that many
		/// empty bag slots. Two such entries with one empty slot returns false; no template needs
		/// zero slots and passes.
		/// </summary>
		protected virtual bool CheckBagSpace()
		{
			int num = 0;
			BattleFieldRewardTemplate rewardTemplate = this.GetRewardTemplate();
			if (rewardTemplate != null)
			{
				ItemGiftTemplate itemGiftTemplate = ItemGiftTemplateData.Instance().GetItemGiftTemplate(rewardTemplate.DrawGiftID, World.AoI.MainPlayer.Instance().GetJob());
				if (itemGiftTemplate != null)
				{
					List<ItemGiftDetail> giftDetail = itemGiftTemplate.GetGiftDetail();
					foreach (ItemGiftDetail itemGiftDetail in giftDetail)
					{
						if (itemGiftDetail.giftType == 3 && itemGiftDetail.giftValue > 0)
						{
							num++;
						}
					}
				}
			}
			int emptySlotCount = BagManager.Instance().GetEmptySlotCount();
			return emptySlotCount >= num;
		}

		/// <summary>
		/// Closes both result dialogs and starts the leave timer at BATTLEFIELD_LEAVE_TIME seconds,
		/// after which Update requests leaving the scene.
		/// </summary>
		public virtual void OnGetRewardSuccess()
		{
			ActivityGameLevelLogic.Instance().CloseActivityResultDialog();
			ActivityGameLevelLogic.Instance().CloseSpecialResultDialog();
			this.SetLeaving(true, (float)GlobalValueData.BATTLEFIELD_LEAVE_TIME);
		}

		protected void SetGameLevelBaseDialog(GameLevelBaseDialog dialog)
		{
			this._baseDialog = dialog;
		}

		public virtual void UpdateGameLevelDialog()
		{
		}

		/// <summary>
		/// The slot index matches the list index, so an item with no template leaves its slot
		/// untouched instead of shifting the later items.
		/// </summary>
		protected void UpdateGameLevelReward(List<ushort> rewardItemID)
		{
			if (this._baseDialog == null || rewardItemID == null)
			{
				return;
			}
			for (int i = 0; i < rewardItemID.Count; i++)
			{
				ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(rewardItemID[i], true);
				if (itemTemplate != null)
				{
					this._baseDialog.SetRewardItem(i, itemTemplate.ItemTypeID, itemTemplate.Name, itemTemplate.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality], itemTemplate.GetLevelSpriteIndex());
				}
			}
		}

		protected int _type;

		protected ActivityScoreDialog _scoreDialog;

		protected ActivityResultDialog _resultDialog;

		protected ActivityCountDownDialog _countDownDialog;

		protected WorldActivityTimeInst _timeInst;

		public int myScore;

		protected ActivityInfoTemplate _activityInfoTemplate;

		private bool _isLeaveing;

		private float _leaveRemainTime = 5f;

		protected GameLevelBaseDialog _baseDialog;
	}
}
