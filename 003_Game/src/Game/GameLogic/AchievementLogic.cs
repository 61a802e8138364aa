/*
 * A lazily created singleton whose constructor registers four server reply handlers and makes
 * itself AchievementManager's listener, once. Init asks the server for the role's achievements.
 * The reply loads condition instances, completed achievements and claimed rewards into the
 * manager. The listener callbacks and reward replies then redraw single items, the red dot and the
 * completed count. Dialog content is built only while the dialog is shown. The list only shows
 * achievements of m_curType, chosen through SetCurAchievementType.
 */
using System.Collections.Generic;
using PKit;
using Data;
using Game.UI;
using World;
using TELNERIO.Proto.SS2C_Common;
using C2SS = TELNERIO.Proto.C2SS_Common;

namespace Game.GameLogic
{
    /// <summary>
    /// Achievements: keeps AchievementManager in step with the server's achievement replies, shows
    /// the achievement dialog by category and claims rewards. The red dot marks an achievement
    /// completed and not yet claimed.
    /// </summary>
    public class AchievementLogic : LogicBase, IAchievementListener
    {
        private static AchievementLogic s_instance = null;
        private AchievementDialog m_dialog = null;
        /// <summary>
        /// Starts at 1, the first type RefreshAll offers as a tab; Clear does not reset it.
        /// </summary>
        private ushort m_curType = 1;
        /// <summary>
        /// Cached so that SystemButtonLogic is told only when the value flips.
        /// </summary>
        private bool m_showRedPoint = false;

        public AchievementLogic()
        {
            MessageCenter.Instance().Register<ReplyRoleAch>(OnNetReplyRoleAch);
            MessageCenter.Instance().Register<NotifyAchConChange>(OnNetNotifyAchConChange);
            MessageCenter.Instance().Register<ReplyTakeAchReward>(OnNetReplyTakeAchReward);
            MessageCenter.Instance().Register<ReplyAutoTakeAchReward>(OnNetReplyAutoTakeAchReward);
            WorldSingleton<AchievementManager>.Instance().SetAchievementListener(this);
        }

        public static AchievementLogic Instance()
        {
            return s_instance ?? (s_instance = new AchievementLogic());
        }

        public override void Init()
        {
            base.Init();
            // The answer arrives in OnNetReplyRoleAch.
            CommManager.Instance().Send(new C2SS.RequestRoleAch());
        }

        public override void Clear()
        {
            base.Clear();
            // Empties the manager's data and the red dot, but the message registrations and the
            // listener stay in place.
            WorldSingleton<AchievementManager>.Instance().Clear();
            m_showRedPoint = false;
        }

        private void OnNetReplyRoleAch(ReplyRoleAch msg)
        {
            AchievementManager manager = WorldSingleton<AchievementManager>.Instance();
            foreach (ConDataClient con in msg.con_list)
            {
                manager.AddAchievementConditionInst(con);
            }
            foreach (FinAchDataClient fin in msg.fin_ach_list)
            {
                // Every achievement in the full reply is added as completed, with true as the
                // second argument.
                manager.AddCompleteAchievement(fin.ach_id, true);
                if (fin.is_taken_reward)
                {
                    // Only claimed rewards become gains, so a completed but unclaimed achievement
                    // keeps CanGain true and lights the red dot.
                    manager.AddAchievementGain(fin.ach_id);
                }
            }
            // One full refresh after the whole reply recomputes the red dot and rebuilds the open
            // dialog.
            RefreshAll();
        }

        private void OnNetNotifyAchConChange(NotifyAchConChange msg)
        {
            WorldSingleton<AchievementManager>.Instance().AddAchievementConditionInst(msg.con_data);
        }

        private void OnNetReplyTakeAchReward(ReplyTakeAchReward msg)
        {
            if (msg.result_code == ReplyTakeAchRewardResultCode.SUCCESS)
            {
                // Only success records the claim; a full bag shows a system message, and any other
                // result code shows nothing.
                WorldSingleton<AchievementManager>.Instance().AddAchievementGain(msg.ach_id);
            }
            else if (msg.result_code == ReplyTakeAchRewardResultCode.FAIL_FULL_BAG)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.ITEM_BAG_FULL);
            }
        }

        private void OnNetReplyAutoTakeAchReward(ReplyAutoTakeAchReward msg)
        {
            foreach (ushort id in msg.ach_id_list)
            {
                WorldSingleton<AchievementManager>.Instance().AddAchievementGain(id);
            }
        }

        public void OnAchievementComplete(ushort id, bool isInit)
        {
            // The template may be null for an unknown id; UpdateOneItem then does nothing, but the
            // red dot and count are still refreshed.
            UpdateOneItem(AchievementTemplateData.Instance().GetAchievementTemplate(id));
            UpdateRedPoint();
            UpdateCount();
        }

        public void OnAchievementGain(ushort id)
        {
            UpdateOneItem(AchievementTemplateData.Instance().GetAchievementTemplate(id));
            UpdateRedPoint();
            UpdateCount();
        }

        public void OnConditionInstAdd(AchievementConditionInst inst)
        {
            // A new condition instance brings templates into AllTemplates, so the red dot and
            // dialog are rebuilt in full rather than item by item.
            RefreshAll();
        }

        public void OnConditionInstUpdate(AchievementConditionInst inst)
        {
            // Redraws only the instance's own achievements; the red dot is not recomputed here.
            foreach (AchievementTemplate template in inst._data)
            {
                UpdateOneItem(template);
            }
        }

        public void OnCompletedCountUpdate(AchievementTemplate template)
        {
            UpdateOneItem(template);
        }

        public void OpenAchievementDialog()
        {
            if (m_dialog == null)
            {
                m_dialog = UIAssets.CreateDialog<AchievementDialog>(UIAssets.ACHIEVEMENT, "AchievementDialog");
                // If creation fails, nothing is kept, and the next call tries again.
                if (m_dialog == null)
                {
                    return;
                }
                AddDialog(m_dialog);
                // Each opening fills the dialog from scratch; after dispose the reference is
                // cleared, so the next open creates a new dialog.
                m_dialog.openDialogHandle += RefreshAll;
                m_dialog.disposeHandle += () => m_dialog = null;
            }
            m_dialog.Show();
        }

        /// <summary>
        /// True while some completed achievement still has its reward to claim.
        /// </summary>
        public bool IsShowRedPoint()
        {
            return m_showRedPoint;
        }

        public void SetCurAchievementType(ushort type)
        {
            // Choosing the type already shown does not rebuild the list.
            if (m_curType == type)
            {
                return;
            }
            m_curType = type;
            UpdateItemList();
        }

        public void RequestGainAllGift()
        {
            CommManager.Instance().Send(new C2SS.RequestAutoTakeAchReward());
        }

        public void RequestTakeAchReward(ushort id)
        {
            C2SS.RequestTakeAchReward msg = new C2SS.RequestTakeAchReward();
            msg.ach_id = id;
            CommManager.Instance().Send(msg);
        }

        private bool IsDialogShow()
        {
            return m_dialog != null && m_dialog.IsShow();
        }

        private static bool CanGain(ushort id)
        {
            AchievementManager manager = WorldSingleton<AchievementManager>.Instance();
            // True only for an achievement completed whose reward is not yet claimed.
            return manager.IsAchievementComplete(id) && !manager.IsAhievementGain(id);
        }

        /// <summary>
        /// Every achievement the server tracks, through the condition instances that hold them.
        /// </summary>
        private IEnumerable<AchievementTemplate> AllTemplates()
        {
            // Achievements are reached only through condition instances, so one whose instance has
            // not arrived is neither in the list nor counted for the red dot.
            foreach (AchievementConditionInst inst in WorldSingleton<AchievementManager>.Instance().conditionInst.Values)
            {
                foreach (AchievementTemplate template in inst._data)
                {
                    yield return template;
                }
            }
        }

        private void UpdateRedPoint()
        {
            bool show = false;
            foreach (AchievementTemplate template in AllTemplates())
            {
                if (CanGain(template.AchievementID))
                {
                    show = true;
                    // One claimable achievement is enough to show the dot, so the search stops
                    // there.
                    break;
                }
            }
            if (m_showRedPoint != show)
            {
                m_showRedPoint = show;
                // SystemButtonLogic redraws the achievement button, which can read IsShowRedPoint.
                SystemButtonLogic.Instance().UpdateOneSystemButton(SystemButtonLogic.ACHIEVEMENT);
            }
        }

        private void RefreshAll()
        {
            UpdateRedPoint();
            if (!IsDialogShow())
            {
                return;
            }
            m_dialog.RemoveAllTypeItem();
            // Type 0 is never offered. Types with an empty name are skipped, so the tab's type is
            // its array index. Example: names for types 1 to 3 with type 2 empty give tabs 1 and
            // 3.
            for (int type = 1; type < GlobalStringData.ACHIEVEMENT_TYPE.Length; ++type)
            {
                if (string.IsNullOrEmpty(GlobalStringData.ACHIEVEMENT_TYPE[type]))
                {
                    continue;
                }
                AchievementTypeItemData data = AchievementTypeItemData.FromPool();
                data.type = (ushort)type;
                data.typeName = GlobalStringData.ACHIEVEMENT_TYPE[type];
                m_dialog.AddTypeItem(data);
            }
            // The selection is set before UpdateItemList, which fills the list for m_curType.
            m_dialog.SetSelAchievementType(m_curType);
            UpdateCount();
            UpdateItemList();
        }

        /// <summary>The open dialog's count: the rewards taken of the achievements completed.</summary>
        private void UpdateCount()
        {
            if (IsDialogShow())
            {
                AchievementManager manager = WorldSingleton<AchievementManager>.Instance();
                // Example: 3 rewards claimed of 5 achievements completed shows "3/5".
                m_dialog.SetAchievementCount(string.Format("{0}/{1}", manager.GetGainCount(), manager.GetCompleteCount()));
            }
        }

        private void UpdateItemList()
        {
            if (!IsDialogShow())
            {
                return;
            }
            // Every template is passed on, and UpdateOneItem drops those not of m_curType.
            m_dialog.RemoveAllItem();
            foreach (AchievementTemplate template in AllTemplates())
            {
                UpdateOneItem(template);
            }
        }

        private void UpdateOneItem(AchievementTemplate template)
        {
            // Callers may pass any template; only those of the shown type reach the open dialog.
            if (template == null || template.Type != m_curType || !IsDialogShow())
            {
                return;
            }
            AchievementConditionInst inst = WorldSingleton<AchievementManager>.Instance().GetAchievementConditionInst(template.ConditionType, template.ConditionTargetID);
            // With no condition instance for the template's condition, the progress counts as 0.
            int count = inst == null ? 0 : inst.GetCompletedCount();
            bool gained = WorldSingleton<AchievementManager>.Instance().IsAhievementGain(template.AchievementID);

            AchievementItemData data = AchievementItemData.FromPool();
            data.achievementID = template.AchievementID;
            data.achievementName = template.AchievementName;
            data.condition = template.ConditionDesc;
            // Example: count 7 with target 5 shows "5/5" and a full bar; count 2 gives "2/5" and
            // 0.4. A target of 0 gives a full bar and avoids dividing by zero.
            data.count = string.Format("{0}/{1}", System.Math.Min(count, template.ConditionTargetCount), template.ConditionTargetCount);
            data.expBar = template.ConditionTargetCount > 0 ? System.Math.Min(1f, (float)count / template.ConditionTargetCount) : 1f;
            // The claim button shows only while the reward can be claimed; the status label is
            // shown only once it has been claimed.
            data.isShowButton = CanGain(template.AchievementID);
            data.isShowStatue = gained;
            data.achievementStatue = gained ? GlobalStringData.ACHIEVEMENT_GAIN : GlobalStringData.ACHIEVEMENT_NOT_COMPLETE;
            SetReward(data, 0, template.RewardItemID1, template.RewardItemCount1);
            SetReward(data, 1, template.RewardItemID2, template.RewardItemCount2);
            m_dialog.UpdateItem(data);
        }

        private static void SetReward(AchievementItemData data, int index, uint itemID, ushort count)
        {
            // An item ID of 0 means the slot has no reward. The slot, like one with an unknown
            // item, is then left unset.
            ItemTemplate item = itemID == 0 ? null : ItemTemplateData.Instance().GetItemTemplate(itemID);
            if (item == null)
            {
                return;
            }
            // Only indices 0 and 1 are used, one per reward field of the template.
            data.allRewardItemInfo[index].atlas = UIAssets.GetItemAtlas(item);
            data.SetReward(index, item.Icon, count.ToString(), GlobalStringData.ITEM_QUALITY_SPRITE[item.Quality], GlobalStringData.ITEM_QUALITY_FX[item.Quality], itemID);
        }
    }
}
