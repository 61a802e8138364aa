/*
 * Adds entry gating, an entrance dialog and a special result dialog for world activities.
 * SetGameLevelDialog stores the entrance dialog both here and as the base reward dialog.
 * UpdateGameLevelDialog fills it from _activityInfoTemplate and from the consume-item and
 * remaining-count hooks that subclasses override. Results go to the special result dialog instead
 * of the base result dialog, and the countdown is needed only in the preview and entrance phases.
 */
using System.Collections.Generic;
using Data;
using Game.UI;
using UnityEngine;
using World;
using World.AoI;
using World.Item;

namespace Game.GameLogic
{
	public abstract class WorldActivityGameLevelCore : ActivityGameLevelCore
	{
		public WorldActivityGameLevelCore(int type) : base(type)
		{
		}

		/// <summary>
		/// Both references point at the same dialog, so UpdateGameLevelReward writes loot into the
		/// entrance dialog.
		/// </summary>
		public void SetGameLevelDialog(WorldActivityEntranceDialog gameLevelDialog)
		{
			base.SetGameLevelBaseDialog(gameLevelDialog);
			this._activityEntranceDialog = gameLevelDialog;
		}

		public void SetSpecialResultDialog(ActivitySpecialResultDialog dialog)
		{
			this._specialResultDialog = dialog;
		}

		/// <summary>
		/// Refreshes only for this activity's own consume item, and only when the entrance dialog
		/// and info template are set.
		/// </summary>
		public virtual void OnItemCountChange(ushort itemID)
		{
			if (itemID != this.GetActivityConsumeItemID())
			{
				return;
			}
			if (this._activityEntranceDialog == null || this._activityInfoTemplate == null)
			{
				return;
			}
			this.UpdateActivityConsumeItem();
		}

		public override void UpdateGameLevelDialog()
		{
			base.UpdateGameLevelDialog();
			if (this._activityEntranceDialog == null || this._activityInfoTemplate == null)
			{
				return;
			}
			this._activityEntranceDialog.Clear();
			this._activityEntranceDialog.SetTitle(this._activityInfoTemplate.Title);
			this._activityEntranceDialog.SetActivityName(this._activityInfoTemplate.Name);
			this._activityEntranceDialog.SetActivityDesc(this._activityInfoTemplate.Rule);
			this._activityEntranceDialog.SetActivityIntroduce(this._activityInfoTemplate.Desc);
			this.UpdateActivityConsumeItem();
			this.UpdateActivityRemainCount();
			if (!this._activityInfoTemplate.IsBoss())
			{
				this._activityEntranceDialog.SetActivityPicture(this._activityInfoTemplate.Picture);
			}
			List<ushort> lootItemID = this._activityInfoTemplate.GetLootItemID();
			this.UpdateGameLevelReward(lootItemID);
		}

		/// <summary>
		/// Callers check that the entrance dialog is set before calling. A zero item ID hides the
		/// consume slot. Otherwise the label reads held count over 1, with the count in red below
		/// 1, for example a red 0 in "0/1".
		/// </summary>
		private void UpdateActivityConsumeItem()
		{
			if (this.GetActivityConsumeItemID() != 0)
			{
				ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(this.GetActivityConsumeItemID(), true);
				if (itemTemplate != null)
				{
					this._activityEntranceDialog.SetConsumeItemVisible(true);
					int itemCountByTemplateID = BagManager.Instance().GetItemCountByTemplateID((uint)itemTemplate.ItemTypeID);
					string text = string.Format("{0}", itemCountByTemplateID);
					if (itemCountByTemplateID < 1)
					{
						text = GlobalStringData.FormatColorText(text, GlobalStringData.COLOR_RED);
					}
					text = string.Format(GlobalStringData.TWO_VALUE_FORMAT, text, 1);
					this._activityEntranceDialog.SetConsumeItem(itemTemplate.ItemTypeID, itemTemplate.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality], text, string.Empty);
				}
			}
			else
			{
				this._activityEntranceDialog.SetConsumeItemVisible(false);
			}
		}

		public void UpdateActivityRemainCount()
		{
			if (this._activityEntranceDialog == null || this._activityInfoTemplate == null)
			{
				return;
			}
			int num = this.GetActivityRemainCount();
			string text = string.Format("{0}", num);
			if (num <= 0)
			{
				text = GlobalStringData.FormatColorText(text, GlobalStringData.COLOR_RED);
			}
			this._activityEntranceDialog.SetEnterCount(text);
		}

		/// <summary>
		/// Replaces the base flow completely: no score, reward list or tier prices are set. Only
		/// the gift icons and the info template ID go to the special result dialog.
		/// </summary>
		public override void UpdateActivityResultDialog()
		{
			if (this._specialResultDialog == null)
			{
				return;
			}
			this._specialResultDialog.ClearItemSlot();
			BattleFieldRewardTemplate rewardTemplate = this.GetRewardTemplate();
			if (rewardTemplate != null)
			{
				ItemGiftTemplate itemGiftTemplate = ItemGiftTemplateData.Instance().GetItemGiftTemplate(rewardTemplate.DrawGiftID, MainPlayer.Instance().GetJob());
				if (itemGiftTemplate != null)
				{
					GiftLogic.GetItemGiftContent(itemGiftTemplate, (IItemGiftIconListener)this._specialResultDialog);
				}
			}
			if (this._activityInfoTemplate != null)
			{
				this._specialResultDialog.SetUserData(this._activityInfoTemplate.ID);
			}
		}

		protected virtual ushort GetActivityConsumeItemID()
		{
			return 0;
		}

		protected virtual int GetActivityRemainCount()
		{
			return 0;
		}

		protected virtual ushort GetMapType()
		{
			return 0;
		}

		/// <summary>
		/// Checks run only with client pre-check on, in this order: the map transfer condition, a
		/// positive remaining count, then at least one consume item. Only the missing item shows
		/// message 2058. With pre-check off, entry is always allowed.
		/// </summary>
		public virtual bool OnClickEnterButton()
		{
			if (DebugLogic.Instance().GetClientPreCheck())
			{
				if (!MapLogic.Instance().CheckTransferCondition(this.GetMapType(), true))
				{
					return false;
				}
				if (this.GetActivityRemainCount() <= 0)
				{
					return false;
				}
				if (this.GetActivityConsumeItemID() != 0 && BagManager.Instance().GetItemCountByTemplateID((uint)this.GetActivityConsumeItemID()) < 1)
				{
					SystemInfoManager.Instance().ShowSystemInfo(2058, null, null, null);
					return false;
				}
			}
			return true;
		}

		protected override void DoOpenActivityEnterDialog()
		{
			ActivityGameLevelLogic.Instance().OpenWorldActivityEntranceDialog(this._activityInfoTemplate);
		}

		/// <summary>
		/// Removes the attack phase from the base rule, so a running attack phase does not keep the
		/// countdown shown.
		/// </summary>
		public override bool NeedShowCDDialog()
		{
			return this._timeInst != null && (this._timeInst.IsPreviewPhase() || this._timeInst.IsEntrancePhase());
		}

		protected WorldActivityEntranceDialog _activityEntranceDialog;

		protected ActivitySpecialResultDialog _specialResultDialog;
	}
}
