/*
 * Runs the guild activity tab as a lazily created singleton that listens to both server messages
 * and the activity manager. Handlers for server replies and notifications only update
 * GuildActivityManager, and the manager then calls the listener methods here. Those methods redraw
 * the page only while this logic is current, except for the start message. _selectActivity is
 * shared by the detail panel, the start request and the travel button, and RefreshActivityList
 * resets it to the first entry. Travelling outside the player's own manor is split in two:
 * JoinActivityManorListener holds the chosen activity until the manor has been entered.
 */
namespace Game.GameLogic
{
	using Data;
	using Engine;
	using Engine.Utility;
	using Game.Control;
	using Game.UI;
	using PKit;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using TELNERIO.Common.MediumGuildDef;
	using TELNERIO.Proto;
	using UnityEngine;
	using World;
	using World.Guild;
	using Pool = Engine.Pool;

	public class GuildActivityLogic : GuildCoreBase, IGuildActivityListener
	{
		private static GuildActivityLogic _instance;
		private GuildActivityInst _selectActivity;
		private GuildActivityPage _activityPage;

		/// <summary>
		/// Registers as the manager's listener and subscribes to every activity message. Instance
		/// creates only one object, so this runs once.
		/// </summary>
		public GuildActivityLogic() : base()
		{
			WorldSingleton<GuildActivityManager>.Instance().SetListener(this);
			MessageCenter.Instance().Register<OS2C_MG.ReplyMGActivityList>(new MessageHandler<OS2C_MG.ReplyMGActivityList>(this.OnReplyActivityList));
			MessageCenter.Instance().Register<OS2C_MG.NotifyWeeklyReset>(new MessageHandler<OS2C_MG.NotifyWeeklyReset>(this.OnNotifyWeeklyReset));
			MessageCenter.Instance().Register<OS2C_MG.NotifyMGActivityActivate>(new MessageHandler<OS2C_MG.NotifyMGActivityActivate>(this.OnNotifyActivityActivate));
			MessageCenter.Instance().Register<OS2C_MG.NotifyMGActivityStart>(new MessageHandler<OS2C_MG.NotifyMGActivityStart>(this.OnNotifyActivityStart));
			MessageCenter.Instance().Register<OS2C_MG.NotifyMGActivityStateChange>(new MessageHandler<OS2C_MG.NotifyMGActivityStateChange>(this.OnNotifyActivityStateChange));
			MessageCenter.Instance().Register<OS2C_MG.NotifyMGActivityStop>(new MessageHandler<OS2C_MG.NotifyMGActivityStop>(this.OnNotifyActivityStop));
		}

		public static GuildActivityLogic Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildActivityLogic();
			}
			return _instance;
		}

		private void OnReplyActivityList(OS2C_MG.ReplyMGActivityList reply)
		{
			// Marks the data as requested before applying entries, so OnEnter will not request the
			// list again. Null entries in the reply are skipped.
			WorldSingleton<GuildActivityManager>.Instance().SetRequestData(true);
			foreach (MediumGuildActivityData data in reply.mg_activity_list)
			{
				if (data != null)
				{
					WorldSingleton<GuildActivityManager>.Instance().UpdateActivityInst(data, true, true);
				}
			}
		}

		private void OnNotifyWeeklyReset(OS2C_MG.NotifyWeeklyReset notify)
		{
			WorldSingleton<GuildActivityManager>.Instance().ActivityWeekReset();
		}

		private void OnNotifyActivityActivate(OS2C_MG.NotifyMGActivityActivate notify)
		{
			WorldSingleton<GuildActivityManager>.Instance().UpdateActivityActivated(notify.ActivityID, true, true);
		}

		private void OnNotifyActivityStop(OS2C_MG.NotifyMGActivityStop notify)
		{
			WorldSingleton<GuildActivityManager>.Instance().UpdateActivityStart(notify.activity_id, false, true);
		}

		private void OnNotifyActivityStart(OS2C_MG.NotifyMGActivityStart notify)
		{
			WorldSingleton<GuildActivityManager>.Instance().UpdateActivityStart(notify.ActivityID, notify.is_start, notify.started_count, true);
		}

		private void OnNotifyActivityStateChange(OS2C_MG.NotifyMGActivityStateChange notify)
		{
			WorldSingleton<GuildActivityManager>.Instance().UpdateActivityCount(notify.ActivityID, notify.started_count, true);
		}

		/// <summary>
		/// With client pre-checks on, the request is refused locally in this order: not activated,
		/// already started, world activity closed, no guild permission, no remaining count, and
		/// guild fund below the activity's ConsumeMoney. With pre-checks off, the request is always
		/// sent and the server decides.
		/// </summary>
		public void RequestStartMGActivity()
		{
			if (this._selectActivity == null)
			{
				return;
			}
			if (DebugLogic.Instance().GetClientPreCheck())
			{
				if (!this._selectActivity.isActivated)
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x2053, null, null, null);
					return;
				}
				if (this._selectActivity.IsStart())
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x2054, null, null, null);
					return;
				}
				if (!this.IsActivityOpen())
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x2052, null, null, null);
					return;
				}
				if (!GuildDataManager.Instance().CanOpenGuildActivity())
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x2010, null, null, null);
					return;
				}
				if (this._selectActivity.GetRemainCount() <= 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x2055, null, null, null);
					return;
				}
				GuildActivityTemplate activityTemplate = this._selectActivity.GetActivityTemplate();
				if ((activityTemplate != null) && (activityTemplate.ConsumeMoney > GuildDataManager.Instance().ginfo.fund))
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x200f, null, null, null);
					return;
				}
			}
			C2OS_MG.RequestStartMGActivity protocol = new C2OS_MG.RequestStartMGActivity();
			protocol.ActivityID = this._selectActivity.ActivityID;
			CommManager.Instance().Send<C2OS_MG.RequestStartMGActivity>(protocol);
		}

		public void RequestGuildActivityList()
		{
			C2OS_MG.RequestMGActivityList protocol = new C2OS_MG.RequestMGActivityList();
			CommManager.Instance().Send<C2OS_MG.RequestMGActivityList>(protocol);
		}

		public void SetActivityPage(GuildActivityPage page)
		{
			this._activityPage = page;
		}

		/// <summary>
		/// The list is requested from the server only the first time. The page is drawn at once
		/// from cached data, and later replies arrive through the listener callbacks.
		/// </summary>
		public override void OnEnter()
		{
			base.OnEnter();
			if (!WorldSingleton<GuildActivityManager>.Instance().IsRequestData())
			{
				this.RequestGuildActivityList();
			}
			this.RefreshActivityList();
			this.RefreshActivityInfo();
		}

		public override void OnLeave()
		{
			base.OnLeave();
		}

		/// <summary>
		/// Each rebuild makes the first non-null entry the dictionary enumeration yields the
		/// selected activity, and highlights row 0 to match it.
		/// </summary>
		private void RefreshActivityList()
		{
			if (this._activityPage == null)
			{
				return;
			}
			this._activityPage.RemoveAllActivityItem();
			bool flag = true;
			Dictionary<ushort, GuildActivityInst> data = WorldSingleton<GuildActivityManager>.Instance().GetData();
			using (Dictionary<ushort, GuildActivityInst>.Enumerator enumerator = data.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<ushort, GuildActivityInst> current = enumerator.Current;
					GuildActivityInst inst = current.Value;
					if (inst != null)
					{
						if (flag)
						{
							flag = false;
							this._selectActivity = inst;
						}
						this.SetActivityItem(inst, false);
					}
				}
			}
			this._activityPage.SetSelectItem(0);
		}

		/// <summary>
		/// Builds a pooled row. With update true it replaces the row that has the same activity ID;
		/// otherwise it appends a new row.
		/// </summary>
		private void SetActivityItem(GuildActivityInst activityInst, bool update = true)
		{
			if ((this._activityPage == null) || (activityInst == null))
			{
				return;
			}
			GuildActivityItemData data = Pool.SimplePool<GuildActivityItemData>.FromPool();
			data.activityID = activityInst.ActivityID;
			data.name = this.GetActivityName(activityInst);
			data.status = this.GetActivityStatus(activityInst);
			if (update)
			{
				this._activityPage.UpdateActivityItem(data);
			}
			else
			{
				this._activityPage.AddActivityItem(data);
			}
		}

		private string GetActivityName(GuildActivityInst activityInst)
		{
			if (activityInst == null)
			{
				return string.Empty;
			}
			GuildActivityTemplate activityTemplate = activityInst.GetActivityTemplate();
			if (activityTemplate == null)
			{
				return string.Empty;
			}
			return activityTemplate.Name;
		}

		/// <summary>
		/// A started activity shows as opening whatever the time is. Otherwise the world activity
		/// window decides between the can-open and not-open text.
		/// </summary>
		private string GetActivityStatus(GuildActivityInst activityInst)
		{
			if (activityInst == null)
			{
				return string.Empty;
			}
			if (activityInst.is_started)
			{
				return GlobalStringData.GUILD_OPENING_TEXT;
			}
			if (this.IsActivityOpen())
			{
				return GlobalStringData.GUILD_CAN_OPEN_TEXT;
			}
			return GlobalStringData.GUILD_NO_OPEN_TEXT;
		}

		/// <summary>
		/// Clears the detail panel first, so an early return leaves it empty rather than showing
		/// the previous activity.
		/// </summary>
		private void RefreshActivityInfo()
		{
			GuildActivityTemplate activityTemplate;
			if (this._activityPage == null)
			{
				return;
			}
			this._activityPage.ClearActivityInfo();
			if (this._selectActivity == null)
			{
				return;
			}
			activityTemplate = this._selectActivity.GetActivityTemplate();
			if (activityTemplate == null)
			{
				return;
			}
			this.UpdateWeekRemainCount();
			this._activityPage.SetActivityIcon(activityTemplate.Icon);
			this._activityPage.SetActivityDesc(activityTemplate.Desc);
			this._activityPage.SetActivityConsume(this.GetConsumeText(activityTemplate));
			this.SetActivityCount(this._selectActivity.GetRemainCount());
			this._activityPage.ClearRewardItem();
			List<ushort> rewardList = activityTemplate.GetRewardList();
			if (rewardList != null)
			{
				// The list index is the reward slot, so a reward with no item template leaves its
				// slot empty and the later rewards keep their positions.
				for (int i = 0; i < rewardList.Count; i++)
				{
					ushort itemTempID = rewardList[i];
					ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemTempID, true);
					if (itemTemplate != null)
					{
						UIAtlas atlas = UIAssets.GetItemAtlas(itemTemplate);
						this._activityPage.SetRewardItem(atlas, i, itemTempID, itemTemplate.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int) itemTemplate.Quality], string.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Skipped while the guild dialog is hidden, even when the page exists.
		/// </summary>
		public void UpdateWeekRemainCount()
		{
			if (!GuildLogic.Instance().IsGuildDialogShow())
			{
				return;
			}
			if (this._activityPage == null)
			{
				return;
			}
			string format = this.GetWeekRemainCount().ToString();
			this._activityPage.SetWeekRemainCount(format);
		}

		private void SetActivityCount(int count)
		{
			if (this._activityPage == null)
			{
				return;
			}
			this._activityPage.SetActivityCount(string.Format("{0}", count));
		}

		private string GetConsumeText(GuildActivityTemplate activityTemplate)
		{
			if (activityTemplate == null)
			{
				return string.Empty;
			}
			return string.Format(GlobalStringData.GUILD_FUND, activityTemplate.ConsumeMoney);
		}

		private bool IsActivityOpen()
		{
			return WorldSingleton<WorldActivityManager>.Instance().IsOpenWorldActivity(10, 0);
		}

		public void OnActivityTimeChange()
		{
			if (!this.IsCurLogic())
			{
				return;
			}
			this.RefreshActivityList();
		}

		public void OnClickOpenButton()
		{
			this.RequestStartMGActivity();
		}

		/// <summary>
		/// With pre-checks on, travel needs a started activity and a weekly count above zero.
		/// Inside the player's own manor the player moves straight to the activity map; otherwise
		/// the manor is entered first and the move is made on success.
		/// </summary>
		public void OnClickPathButton()
		{
			if (this._selectActivity == null)
			{
				return;
			}
			if (DebugLogic.Instance().GetClientPreCheck())
			{
				if (!this._selectActivity.is_started)
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x2059, null, null, null);
					return;
				}
				if (this.GetWeekRemainCount() <= 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(0x205a, null, null, null);
					return;
				}
			}
			if (GuildManorLogic.Instance().IsInSelfManorMap())
			{
				this.GotoActivity(this._selectActivity);
			}
			else
			{
				JoinActivityManorListener.Instance().SetActivityInst(this._selectActivity);
				GuildManorLogic.Instance().EnterGuildManor(JoinActivityManorListener.Instance());
			}
		}

		/// <summary>
		/// The weekly limit is read from the role limit manager, not from the activity instance.
		/// </summary>
		private int GetWeekRemainCount()
		{
			return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitRemainCount(0x94);
		}

		private void GotoActivity(GuildActivityInst activityInst)
		{
			if (activityInst == null)
			{
				return;
			}
			GuildActivityTemplate activityTemplate = activityInst.GetActivityTemplate();
			if (activityTemplate == null)
			{
				return;
			}
			// Travels to the template's map and instance ID, both narrowed to the types GotoLayout
			// takes.
			MainPlayerController.Instance().GotoLayout(0, (ushort) activityTemplate.MapID, (uint) activityTemplate.InstID);
		}

		/// <summary>
		/// Unknown IDs are ignored and the current selection stays.
		/// </summary>
		public void OnClickActivityItem(ushort activityID)
		{
			GuildActivityInst activityInst = WorldSingleton<GuildActivityManager>.Instance().GetActivityInst(activityID, true);
			if (activityInst == null)
			{
				return;
			}
			this._selectActivity = activityInst;
			this.RefreshActivityInfo();
		}

		public void OnUpdateGuildActivityInst(GuildActivityInst activityInst)
		{
			if (!this.IsCurLogic())
			{
				return;
			}
			this.SetActivityItem(activityInst, true);
			// Compared by reference, so only the selected instance object updates the count label.
			if (activityInst == this._selectActivity)
			{
				this.SetActivityCount(this._selectActivity.GetRemainCount());
			}
		}

		public void OnGuildActivityActivatedChange(GuildActivityInst activityInst)
		{
		}

		/// <summary>
		/// The start message is shown even when the tab is not open. The page itself is updated
		/// only while this logic is current.
		/// </summary>
		public void OnGuildActivityStartChange(GuildActivityInst activityInst)
		{
			if (activityInst.is_started)
			{
				SystemInfoArgs args = new SystemInfoArgs(1);
				args.SetValue(0, this.GetActivityName(activityInst));
				SystemInfoManager.Instance().ShowSystemInfo(0x2051, args, null, null);
			}
			if (!this.IsCurLogic())
			{
				return;
			}
			this.SetActivityItem(activityInst, true);
			// No selection exists when the tab opened before any activity data was cached.
			if ((this._selectActivity != null) && (activityInst.ActivityID == this._selectActivity.ActivityID))
			{
				this.RefreshActivityInfo();
			}
		}

		public void OnGuildActivityCountChange(GuildActivityInst activityInst)
		{
			if (this.IsCurLogic() && (this._selectActivity == activityInst))
			{
				this.SetActivityCount(this._selectActivity.GetRemainCount());
			}
		}

		/// <summary>
		/// Runs without the IsCurLogic check; RefreshActivityInfo returns early when no page is
		/// attached.
		/// </summary>
		public void OnGuildActivityWeekReset()
		{
			this.RefreshActivityInfo();
		}

		/// <summary>
		/// A single shared instance holds one pending activity, so a second travel request made
		/// before the manor loads replaces the first.
		/// </summary>
		private class JoinActivityManorListener : IEnterManorListener
		{
			private static GuildActivityLogic.JoinActivityManorListener _instance;
			private GuildActivityInst _activityInst;

			public JoinActivityManorListener() : base()
			{
			}

			public static GuildActivityLogic.JoinActivityManorListener Instance()
			{
				return (_instance ?? (_instance = new GuildActivityLogic.JoinActivityManorListener()));
			}

			public void SetActivityInst(GuildActivityInst activityInst)
			{
				this._activityInst = activityInst;
			}

			public void OnEnterManorSuccess()
			{
				if (this._activityInst == null)
				{
					return;
				}
				GuildActivityLogic.Instance().GotoActivity(this._activityInst);
				// Cleared after travelling so that a later manor entry does not travel again.
				this._activityInst = null;
			}
		}
	}
}
