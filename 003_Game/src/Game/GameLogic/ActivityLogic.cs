/*
 * Drives two dialogs from the ACTIVITY panel, each loaded asynchronously, created on first need
 * and forgotten on dispose. Tab enables and tab red points are stored in dictionaries and applied
 * when the dialog opens, or at once while it exists. The activity list shows the activity tab's
 * templates the player's level reaches. Entry counts come from RoleLimitManager, and the red
 * points come from the open and red activity sets. The entrance dialog reads m_entranceID,
 * m_entranceIsActivity and m_vipMapType, which are set before the panel loads.
 * OnTriggerJoinActivity picks its request from those same fields.
 */
using System.Collections.Generic;
using Data;
using Game.UI;
using World;
using World.AoI;
using TELNERIO.Common.VIPMapDef;
using ActivityLevelID = Game.External.ActivityLevelID;

namespace Game.GameLogic
{
    /// <summary>
    /// The activity dialog (liveness, activity list and yesterday award pages) and the activity
    /// entrance dialog, which also serves the secret land and challenge maps with their entry
    /// counts and cooldowns.
    /// </summary>
    public class ActivityLogic : LogicBase
    {
        // Cooldown types the server reports for the two VIP maps (see CDLogic).
        private const ushort CD_CHALLENGE = 14;
        private const ushort CD_SECRET_LAND = 15;

        private static ActivityLogic s_instance = null;
        private ActivityDialog m_dialog = null;
        private ActivityEntranceDialog m_entranceDialog = null;
        /// <summary>
        /// The tab selected on the next opening; set by OpenActivityDialog.
        /// </summary>
        private int m_openTab = 0;
        /// <summary>
        /// -1 while no dialog exists; UpdateActivityPage redraws only while this is the activity
        /// tab.
        /// </summary>
        private int m_curTab = -1;
        private ushort m_entranceID = 0;
        private bool m_entranceIsActivity = false;
        /// <summary>
        /// VIPMapType of the map the entrance dialog shows, 0 for an activity.
        /// </summary>
        private int m_vipMapType = 0;
        /// <summary>
        /// Both outlive the dialog and are replayed in OnActivityDialogOpen; Clear empties the red
        /// points but keeps the tab enables.
        /// </summary>
        private Dictionary<int, bool> m_tabEnable = new Dictionary<int, bool>();
        private Dictionary<int, bool> m_tabRedPoint = new Dictionary<int, bool>();
        /// <summary>
        /// Activity template IDs currently open, and those whose red point is on.
        /// </summary>
        private HashSet<ushort> m_openActivities = new HashSet<ushort>();
        private HashSet<ushort> m_redActivities = new HashSet<ushort>();
        /// <summary>
        /// One list reused by every redraw of the activity page.
        /// </summary>
        private List<ActivityTemplate> m_tempList = new List<ActivityTemplate>();

        public static ActivityLogic Instance()
        {
            return s_instance ?? (s_instance = new ActivityLogic());
        }

        public override void Clear()
        {
            base.Clear();
            m_openActivities.Clear();
            m_redActivities.Clear();
            m_tabRedPoint.Clear();
        }

        /// <summary>
        /// The activity template a world activity's list entry uses: activity entries that follow
        /// a world activity are keyed by its type. 0 when checkTemplate finds no such template.
        /// </summary>
        public static int WorldActivity2Template(int worldActivityType, bool checkTemplate)
        {
            // Example: type 5 with a template returns 5; without a template it returns 0 when
            // checked and 5 when not.
            if (checkTemplate && ActivityTemplateData.Instance().GetActivityTemplate((uint)worldActivityType) == null)
            {
                return 0;
            }
            return worldActivityType;
        }

        #region activity dialog
        public void OpenActivityDialog(int tab)
        {
            m_openTab = tab;
            // The dialog is shown only when loading reaches 1.0.
            UIAssets.LoadUIPanel(UIAssets.ACTIVITY, progress => { if (progress >= 1.0f) ShowActivityDialog(); });
        }

        private void ShowActivityDialog()
        {
            if (m_dialog == null)
            {
                m_dialog = UIAssets.CreateDialog<ActivityDialog>(UIAssets.ACTIVITY, "ActivityDialog");
                if (m_dialog == null)
                {
                    return;
                }
                AddDialog(m_dialog);
                m_dialog.openDialogHandle += OnActivityDialogOpen;
                m_dialog.disposeHandle += OnActivityDialogDispose;
            }
            m_dialog.Show();
        }

        public void OpenActivityPage()
        {
            OpenActivityDialog((int)ActivityInterfaceEditor.ActivityTab.ActivityTabContent);
        }

        public void OpenYesterdayGift()
        {
            OpenActivityDialog((int)ActivityInterfaceEditor.ActivityTab.MoonCardTabContent);
        }

        public void CloseActivityDialog()
        {
            if (m_dialog != null)
            {
                m_dialog.Close();
            }
        }

        private void OnActivityDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(m_dialog, true);
            // These logics get the dialog's pages while it is open and get null back in
            // OnActivityDialogDispose.
            LivenessLogic.Instance().SetWelfarePage(m_dialog.livenessPage);
            GameLevel_YesterdayAward.Instance().SetPage(m_dialog.yesterdayAwardPage);
            foreach (KeyValuePair<int, bool> pair in m_tabEnable)
            {
                m_dialog.EnableTab(pair.Key, pair.Value);
            }
            foreach (KeyValuePair<int, bool> pair in m_tabRedPoint)
            {
                m_dialog.ShowRedPoint(pair.Key, pair.Value);
            }
            // OnTriggerActivityPage is also called directly, so the chosen tab's page is filled on
            // every opening.
            m_dialog.SetCurSelPage(m_openTab);
            OnTriggerActivityPage(m_openTab);
        }

        private void OnActivityDialogDispose()
        {
            m_dialog = null;
            m_curTab = -1;
            LivenessLogic.Instance().SetWelfarePage(null);
            GameLevel_YesterdayAward.Instance().SetPage(null);
        }

        public void OnTriggerActivityPage(int index)
        {
            m_curTab = index;
            // Any other index only records m_curTab.
            switch (index)
            {
                case (int)ActivityInterfaceEditor.ActivityTab.LivenessTabContent:
                    LivenessLogic.Instance().OnEnter();
                    break;
                case (int)ActivityInterfaceEditor.ActivityTab.ActivityTabContent:
                    UpdateActivityPage();
                    break;
                case (int)ActivityInterfaceEditor.ActivityTab.MoonCardTabContent:
                    GameLevel_YesterdayAward.Instance().OnEnter();
                    break;
            }
        }

        public void ShowTabRedPoint(int tab, bool show)
        {
            // Stored even while no dialog exists, so the next opening shows it.
            m_tabRedPoint[tab] = show;
            if (m_dialog != null)
            {
                m_dialog.ShowRedPoint(tab, show);
            }
        }

        public void EnableTab(int tagID, bool canOpen)
        {
            m_tabEnable[tagID] = canOpen;
            if (m_dialog != null)
            {
                m_dialog.EnableTab(tagID, canOpen);
            }
        }

        /// <summary>
        /// The activities of the activity tab that the player's level reaches.
        /// </summary>
        public void GetActivityOfActivityType(List<ActivityTemplate> list)
        {
            list.Clear();
            ActivityTemplateGroup group = ActivityTemplateData.Instance().GetTagActivityGroup((int)ActivityInterfaceEditor.ActivityTab.ActivityTabContent);
            if (group == null)
            {
                return;
            }
            ushort level = MainPlayer.Instance().GetLevel();
            foreach (ActivityTemplate template in group.data)
            {
                // A level equal to StartLevel already qualifies.
                if (template.StartLevel <= level)
                {
                    list.Add(template);
                }
            }
        }

        /// <summary>
        /// Entries of the team game level played on the map: its count limit and the entries used.
        /// </summary>
        public void GetFreeActivityCount(ushort mapID, out int maxCount, out int curCount)
        {
            // The NORMAL game level template keyed by the map gives both numbers; with no template
            // both are 0.
            GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)GameLevelDef.GLType.NORMAL, mapID);
            maxCount = template == null ? 0 : template.GameLevelCount;
            curCount = template == null ? 0 : WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(template.LimitPropertyID);
        }

        private void UpdateActivityPage()
        {
            // Callers may call this at any time; it only redraws when the dialog shows the
            // activity tab.
            if (m_dialog == null || !m_dialog.IsShow() || m_curTab != (int)ActivityInterfaceEditor.ActivityTab.ActivityTabContent)
            {
                return;
            }
            ActivityPage page = m_dialog.activityPage;
            page.RemoveAllItem();
            GetActivityOfActivityType(m_tempList);
            for (int i = 0; i < m_tempList.Count; ++i)
            {
                ActivityTemplate template = m_tempList[i];
                int maxCount, curCount;
                GetFreeActivityCount(template.MapID, out maxCount, out curCount);
                ActivityListItemData data = ActivityListItemData.FromPool();
                data.indexItem = i;
                data.activityKey = template.ID;
                data.tagID = template.TagID;
                data.activityName = template.Name;
                data.activityCount = string.Format("{0}/{1}", curCount, maxCount);
                // Example: 3 entries used of 3 shows "3/3" and marks the activity out of entries.
                // A maximum of 0 never marks it.
                data.outActivityCount = maxCount > 0 && curCount >= maxCount;
                // The dot shows for an activity that is open or marked by
                // RefreshActivityUIRedBySeqID.
                data.showRedPoint = m_openActivities.Contains((ushort)template.ID) || m_redActivities.Contains((ushort)template.ID);
                data.activityStatus = ActivityListItemData.ActivityStatus.AS_CANJOIN;
                // The info template is looked up by the activity's map ID; without one the item
                // has no icon, description or rewards.
                ActivityInfoTemplate info = ActivityInfoData.Instance().GetActivityInfoTemplate(template.MapID);
                if (info != null)
                {
                    data.activityIcon = info.Picture;
                    data.activityDesc = info.Desc;
                    List<ushort> loot = info.GetLootItemID();
                    for (int j = 0; j < loot.Count && j < ActivityListItemData.MAX_REWARD_ITEM_COUNT; ++j)
                    {
                        ItemTemplate item = ItemTemplateData.Instance().GetItemTemplate(loot[j]);
                        data.SetRewardInfo(j, loot[j], item == null ? string.Empty : item.Icon, string.Empty);
                    }
                }
                page.AddActivityItem(data);
            }
        }

        /// <summary>
        /// An activity opened or closed by its world activity; open activities get a tip in the
        /// list and on the activity button.
        /// </summary>
        public void UpdateOneActivityState(ushort activityID, bool open)
        {
            // Add or Remove returns false when the state does not change, such as opening an
            // activity already open; then nothing is redrawn.
            if (open ? !m_openActivities.Add(activityID) : !m_openActivities.Remove(activityID))
            {
                return;
            }
            UpdateActivityPage();
            ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
        }

        /// <summary>
        /// A game level activity became active or ended. The protocol has no request for this, so
        /// it is kept as the activity's open state.
        /// </summary>
        public void UpdateActiveActivityNotifyToServer(ushort activityType, bool active)
        {
            UpdateOneActivityState(activityType, active);
        }

        public void RefreshActivityUIRedBySeqID(ushort seqID, bool show)
        {
            // Redraws only when the mark actually changes.
            if (show ? m_redActivities.Add(seqID) : m_redActivities.Remove(seqID))
            {
                UpdateActivityPage();
            }
        }

        public void OnTriggerActivityHelper(uint activityKey)
        {
            ActivityTemplate template = ActivityTemplateData.Instance().GetActivityTemplate(activityKey);
            if (template != null)
            {
                OpenActivityEntranceDialog(template.MapID, true);
            }
        }

        /// <summary>
        /// Asks the server to take the player to the activity picked in the list.
        /// </summary>
        public void OnTriggerActivityTemplate(uint activityKey)
        {
            ActivityTemplate template = ActivityTemplateData.Instance().GetActivityTemplate(activityKey);
            if (template == null)
            {
                return;
            }
            TELNERIO.Proto.C2SS_Common.RequestUIActivityTransfer msg = new TELNERIO.Proto.C2SS_Common.RequestUIActivityTransfer();
            msg.id = (ushort)template.ID;
            msg.tag_id = template.TagID;
            // .NET's DayOfWeek counts Sunday as 0 through Saturday as 6.
            msg.week = (ushort)WorldSingleton<ServerTime>.Instance().GetDateTime().DayOfWeek;
            CommManager.Instance().Send(msg);
            CloseActivityDialog();
        }
        #endregion

        #region entrance dialog
        /// <summary>
        /// Shows an activity's entrance: a timed activity (isActivity) or the VIP map last chosen by
        /// OpenSecretlandDialog or OpenChallengeDialog.
        /// </summary>
        public void OpenActivityEntranceDialog(int infoID, bool isActivity)
        {
            // An unknown info ID changes nothing, leaving the previous entrance state.
            if (ActivityInfoData.Instance().GetActivityInfoTemplate((ushort)infoID) == null)
            {
                return;
            }
            m_entranceID = (ushort)infoID;
            m_entranceIsActivity = isActivity;
            if (isActivity)
            {
                // A non-activity call keeps m_vipMapType, so OpenSecretlandDialog and
                // OpenChallengeDialog set it before calling.
                m_vipMapType = 0;
            }
            // Shared with the activity dialog; the entrance dialog appears once loading reaches
            // 1.0.
            UIAssets.LoadUIPanel(UIAssets.ACTIVITY, progress => { if (progress >= 1.0f) ShowActivityEntranceDialog(); });
        }

        private void ShowActivityEntranceDialog()
        {
            if (m_entranceDialog == null)
            {
                m_entranceDialog = UIAssets.CreateDialog<ActivityEntranceDialog>(UIAssets.ACTIVITY, "ActivityEntranceDialog");
                if (m_entranceDialog == null)
                {
                    return;
                }
                AddDialog(m_entranceDialog);
                // Refilled on every opening from the state stored at open time.
                m_entranceDialog.openDialogHandle += UpdateEntranceDialog;
                m_entranceDialog.disposeHandle += () => m_entranceDialog = null;
            }
            m_entranceDialog.Show();
        }

        public void OpenSecretlandDialog()
        {
            m_vipMapType = VIPMapType.SECRET_LAND;
            OpenActivityEntranceDialog((ushort)ActivityLevelID.SECRET_LAND, false);
        }

        public void OpenChallengeDialog()
        {
            m_vipMapType = VIPMapType.CHALLENGE;
            OpenActivityEntranceDialog((ushort)ActivityLevelID.CHALLENGE, false);
        }

        public void CloseActivityEntranceDialog()
        {
            if (m_entranceDialog != null)
            {
                m_entranceDialog.Close();
            }
        }

        /// <summary>
        /// Entering failed for want of entries or because of the cooldown: the map's entrance is
        /// shown, where entries can be bought or the cooldown cleared.
        /// </summary>
        public void EnterSecretLand()
        {
            OpenSecretlandDialog();
        }

        public void EnterChallenge()
        {
            OpenChallengeDialog();
        }

        private void UpdateEntranceDialog()
        {
            ActivityInfoTemplate info = ActivityInfoData.Instance().GetActivityInfoTemplate(m_entranceID);
            if (info == null || m_entranceDialog == null)
            {
                return;
            }
            GUIDialogManager.Instance().AddDialog(m_entranceDialog, true);
            m_entranceDialog.SetActivityName(info.Name);
            m_entranceDialog.SetActivityPic(info.Picture);
            m_entranceDialog.SetActivityDesc(info.Desc);
            m_entranceDialog.SetBattleFieldInfo(info.Rule);
            // A boss info always shows as boss. Otherwise a timed activity shows as battlefield,
            // and a VIP map shows as activity.
            m_entranceDialog.SetShowBoss(info.IsBoss() ? ActivityEntranceDialog.SHOW_BOSS
                : m_entranceIsActivity ? ActivityEntranceDialog.SHOW_BATTLEFIELD : ActivityEntranceDialog.SHOW_ACTIVITY);
            List<ushort> loot = info.GetLootItemID();
            // All four slots are written; missing or unknown items clear their slot with ID 0, so
            // rewards of an earlier entrance do not remain.
            for (int i = 0; i < 4; ++i)
            {
                ItemTemplate item = i < loot.Count ? ItemTemplateData.Instance().GetItemTemplate(loot[i]) : null;
                if (item == null)
                {
                    m_entranceDialog.SetReward(i, 0, null, string.Empty, string.Empty, string.Empty);
                    continue;
                }
                m_entranceDialog.SetReward(i, loot[i], UIAssets.GetItemAtlas(item), item.Icon, string.Empty, GlobalStringData.ITEM_QUALITY_SPRITE[item.Quality]);
            }
            UpdateVIPMapInfo();
        }

        public void UpdateSecretLandInfo()
        {
            // Redraws only when the entrance shows this map.
            if (m_vipMapType == VIPMapType.SECRET_LAND)
            {
                UpdateVIPMapInfo();
            }
        }

        public void UpdateChallengeInfo()
        {
            if (m_vipMapType == VIPMapType.CHALLENGE)
            {
                UpdateVIPMapInfo();
            }
        }

        /// <summary>
        /// Free entries left of the day's limit, and the entry cooldown in seconds.
        /// </summary>
        private void UpdateVIPMapInfo()
        {
            // Activities (type 0) and a hidden dialog show no entry counts.
            if (m_vipMapType == 0 || m_entranceDialog == null || !m_entranceDialog.IsShow())
            {
                return;
            }
            bool secretLand = m_vipMapType == VIPMapType.SECRET_LAND;
            int limitType = secretLand ? RoleDef.LimitPropertyType.SECRET_LAND_USED_FREE_COUNT : RoleDef.LimitPropertyType.CHALLENGE_USED_FREE_COUNT;
            RoleLimitTemplate limit = RoleLimitData.Instance().GetRoleLimitProperty(limitType);
            int maxCount = limit == null ? 0 : limit.GetUpperLimitValue();
            int used = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(limitType);
            // Example: a limit of 5 with 2 used shows "3/5"; 6 used shows "0/5" because of the
            // Max.
            m_entranceDialog.SetEnterCount(string.Format("{0}/{1}", System.Math.Max(0, maxCount - used), maxCount));
            uint cd = WorldSingleton<CDManager>.Instance().GetUnitCD(secretLand ? CD_SECRET_LAND : CD_CHALLENGE, 0);
            // Integer division by 1000 truncates: 4500 gives 4.
            m_entranceDialog.SetEnterCD((int)(cd / 1000));
        }

        public void OnTriggerJoinActivity()
        {
            if (m_vipMapType != 0)
            {
                // The VIP map takes precedence over the entrance ID; the second argument here is
                // 0, and it is 1 in OnTriggerBuyVIPMapCount.
                AoILogic.Instance().RequestEnterVIPMap((ushort)m_vipMapType, 0, 0);
            }
            else if (m_entranceID == (ushort)TYPE.Faction)
            {
                BattleFieldLogic.Instance().RequestEnterFactionBattleField();
            }
            else
            {
                TELNERIO.Proto.C2SS_Common.RequestUIActivityTransfer msg = new TELNERIO.Proto.C2SS_Common.RequestUIActivityTransfer();
                // Only the ID is set; tag_id and week keep their defaults, unlike
                // OnTriggerActivityTemplate.
                msg.id = m_entranceID;
                CommManager.Instance().Send(msg);
            }
            // The dialog closes whichever request was sent.
            CloseActivityEntranceDialog();
        }

        /// <summary>
        /// Enters the VIP map paying for the entry.
        /// </summary>
        public void OnTriggerVIPMap()
        {
            OnTriggerBuyVIPMapCount();
        }

        public void OnTriggerBuyVIPMapCount()
        {
            if (m_vipMapType != 0)
            {
                AoILogic.Instance().RequestEnterVIPMap((ushort)m_vipMapType, 1, 0);
            }
        }

        /// <summary>
        /// Clears the VIP map's wait through CDLogic, which shows its price and asks on OK.
        /// </summary>
        public void OnTriggerClearVIPMapCD()
        {
            if (m_vipMapType != 0)
            {
                // The map type selects the matching cooldown type of the two constants.
                CDLogic.Instance().RequestClearCD(m_vipMapType == VIPMapType.SECRET_LAND ? CD_SECRET_LAND : CD_CHALLENGE, 0);
            }
        }
        #endregion
    }
}
