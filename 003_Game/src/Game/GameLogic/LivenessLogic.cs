/*
 * Builds the daily-goal liveness page: a list of daily goals with completion progress, plus five
 * chest slots unlocked by the player's accumulated liveness. UpdateAllItem rebuilds the list from
 * DailyGoalData, sorting goals so unfinished ones come first. It then calls UpdateLiveness, which
 * rereads the liveness value from RoleLimitManager and refreshes the bar, the number, the chest
 * thresholds, the chest buttons and a tutorial hook. The page is supplied through SetWelfarePage,
 * and list rebuilding is skipped unless that page is showing. _livenessValue is a cached copy
 * shared by the helpers and is refreshed before each use.
 */
using System;
using System.Collections.Generic;

using Module;
using Engine;
using Engine.Utility;

using VFS;

using Game.UI;

using TELNERIO.Proto;
using Data;

namespace Game.GameLogic
{
    public class LivenessLogic : WelfareBaseCore
    {
        private static LivenessLogic _instance = null;
        /// <summary>
        /// Stays null until SetWelfarePage is called; several refreshers below check it and skip
        /// drawing while it is null.
        /// </summary>
        private LivenessPage _welfarePage = null;
        /// <summary>
        /// Cached liveness from RoleLimitManager, reread by _UpdateRoleLivenessValue before it is
        /// compared or displayed.
        /// </summary>
        private int _livenessValue = 0; 

        /// <summary>
        /// Pooled sort record that pairs a goal template with its list priority; List.Sort orders
        /// records by ascending priority through CompareTo.
        /// </summary>
        private class DailyGoalSortHelper : Engine.Pool.SimplePool<DailyGoalSortHelper>, Engine.Pool.IPool<DailyGoalSortHelper>, IComparable<DailyGoalSortHelper> 
        {
            public DailyGoalTemplate template;
            public int priority;

            public DailyGoalSortHelper() : base()
            {
                
            }

            public DailyGoalSortHelper Reset()
            {
                // A record reset here sorts after any priority assigned in UpdateAllItem.
                priority = 99999999;
                return this;
            }

            public int CompareTo(DailyGoalSortHelper other)
            {
                // A smaller priority sorts first. Priorities stay small (a ushort TargetID plus at
                // most 100000), so the difference cannot overflow.
                return (this.priority - other.priority);
            }
        }

        /// <summary>
        /// Reused across rebuilds; _PutHelperToPool returns its records to the pool before each
        /// refill.
        /// </summary>
        private List<DailyGoalSortHelper> dailyGoalList = new List<DailyGoalSortHelper>(); 
        public LivenessLogic()
        {

        }

        public static LivenessLogic Instance()
        {
            if(_instance == null)
            {
                _instance = new LivenessLogic();
            }
            return _instance;
        }

        public void SetWelfarePage(LivenessPage page)
        {
            _welfarePage = page;
        }

        public bool IsShowLivenessPage()
        {
            if(_welfarePage == null)
            {
                return false;
            }
            return _welfarePage.IsShow();
        }

        public override void OnEnter()
        {
            UpdateAllItem();
        }

        private void _PutHelperToPool()
        {
            foreach(DailyGoalSortHelper sort in dailyGoalList)
            {
                Engine.Pool.SimplePool<DailyGoalSortHelper>.ToPool(sort);
            }
            dailyGoalList.Clear();
        }

        public void UpdateAllItem()
        {
            if(IsShowLivenessPage() == false)
            {
                return;
            }
            // The page is cleared and the old sort records are pooled before the rebuild, so
            // repeated calls do not stack duplicate rows.
            _welfarePage.RemoveAllItem();
            _UpdateRoleLivenessValue();
            _PutHelperToPool();

            Dictionary<ushort, DailyGoalTemplate> cache = DailyGoalData.Instance().datasheet;
            foreach(KeyValuePair<ushort, DailyGoalTemplate> pair in cache)
            {
                DailyGoalTemplate template = pair.Value;
                bool completed = _HasCompleteActivity(template.TargetType, template.TargetCount);
                DailyGoalSortHelper helper = DailyGoalSortHelper.FromPool();
                helper.template = template;
                // Completed goals get 100000 added, so they sort after every unfinished goal while
                // keeping TargetID order within each half. For example, unfinished goal 7
                // (priority 7) comes before finished goal 3 (priority 100003).
                helper.priority = completed ? ((int)template.TargetID + 100000) : (int)template.TargetID;
                dailyGoalList.Add(helper);
            }
            dailyGoalList.Sort();

            foreach(DailyGoalSortHelper sort in dailyGoalList)
            {
                // isAdd true appends rows without running UpdateLiveness for each row; the single
                // UpdateLiveness call below covers them all. Goals that UpdateOneItem filters out
                // get no row.
                UpdateOneItem(sort.template.TargetID, true);
            }

            UpdateLiveness();
        }

        public void UpdateLiveness()
        {   
            _UpdateRoleLivenessValue();

            _UpdateLivenessValue();

            _UpdateLivenessNumber();

            _UpdateGainConditions();

            _UpdateSpecialGainButtonState();

            _TriggerTutorial();
        }

        private void _TriggerTutorial()
        {
            // Fires the tutorial hook at most once per refresh, at the first claimable chest among
            // the five.
            for(int i = 0; i < 5; ++i)
            {
                if(CanGainGiftReward(i))
                {
                    TutorialLogic.Instance().OnTriggerDailGoal();
                    break;
                }
            }
        }

        public bool IsDailyGoalActive(ushort templateID)
        {
            DailyGoalTemplate template = DailyGoalData.Instance().GetDailyGoalTemplate(templateID);
            return IsDailGoalActivity(template);
        }

        public bool IsDailGoalActivity(DailyGoalTemplate template)
        {
            // A goal is active only when its template exists and the player has reached its
            // TargetLevel. When Window is nonzero, that source window must also be open; a Window
            // of 0 skips this check.
            if(template == null)
            {
                return false;
            }
            if(template.TargetLevel > World.AoI.MainPlayer.Instance().GetLevel())
            {
                return false;
            }
            if(template.Window != 0 && ItemSourceLogic.IsSourceItemOpen(template.Window) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same filters as IsDailGoalActivity plus IsAuxBot, and filtered goals produce
        /// no row. With isAdd false the existing row is updated and the liveness section is
        /// refreshed, so the display follows the goal's change.
        /// </summary>
        public void UpdateOneItem(ushort templateID, bool isAdd = false)
        {
            DailyGoalTemplate template = DailyGoalData.Instance().GetDailyGoalTemplate(templateID);
            if(template == null)
            {
                return;
            }
            if(template.TargetLevel > World.AoI.MainPlayer.Instance().GetLevel())
            {
                return;
            }
            if(template.IsAuxBot())
            {
                return;
            }
            if(template.Window != 0 && ItemSourceLogic.IsSourceItemOpen(template.Window) == false)
            {
                return;
            }
            LivenessItemData item = Engine.Pool.SimplePool<LivenessItemData>.FromPool();
            item.activityID = templateID;
            item.liveness = string.Format("{0}", template.Liveness);
            item.target = template.TargetName;
            item.completion = _GetCompletionText(template.TargetType, template.TargetCount);
            item.hasCompletion = _HasCompleteActivity(template.TargetType, template.TargetCount);
            item.joinActivityTitle = _GetJoinActiveTitle(_HasCompleteActivity(template.TargetType, template.TargetCount));
            item.icon = template.TargetPic;
            if(isAdd)
            {
                _welfarePage.AddItem(item);
            }
            else
            {
                _welfarePage.UpdateItem(item);
            }

            if(isAdd == false)
            {
                UpdateLiveness();
            }
        }

        private string _GetCompletionText(ushort conditionType, ushort conditionValue)
        {
            // The count is clamped to the target for display; e.g. a count of 5 against a target
            // of 3 shows 3 of 3.
            int count = World.WorldSingleton<World.DailyGoalDataManager>.Instance().GetCompleteCount(conditionType);
            count = count > conditionValue ? conditionValue : count;
            return string.Format(GlobalStringData.TWO_VALUE_FORMAT, count, conditionValue);
        }

        private bool _HasCompleteActivity(ushort conditionType, ushort conditionValue)
        {
            // A count of -1 counts as not complete. Otherwise, clamping and then comparing is true
            // exactly when the count reaches the target: a count of 4 against 3 clamps to 3 and
            // matches, while a count of 2 does not.
            int count = World.WorldSingleton<World.DailyGoalDataManager>.Instance().GetCompleteCount(conditionType);
            if(count == -1)
            {
                return false;
            }
            count = count > conditionValue ? conditionValue : count;
            return count == conditionValue;
        }


        private void _UpdateLivenessValue()
        {
            _UpdateRoleLivenessValue();

            // The bar fill is liveness divided by LIVENESS_MAX_VALUE, e.g. 60 of 100 gives 0.6; a
            // zero maximum returns early so there is no division by zero.
            int maxValue = GlobalValueData.LIVENESS_MAX_VALUE;
            if(maxValue == 0)
            {
                return;
            }
            float num = _livenessValue / (float)maxValue;

            if (_welfarePage != null)
            {
                _welfarePage.SetLivenessBar(num);
            }
        }

        private void _UpdateLivenessNumber()
        {
            if (_welfarePage != null)
            {
                _welfarePage.SetLivenessValue(string.Format("{0}", _livenessValue));
            }
        }

        //激活度是否达到某数--parm: 激活度的值
        private bool _HasReachLivenss(int value)
        {
            if(_livenessValue >= value)
            {
                return true;
            }
            return false;
        }

        private bool _HasReceiveGift(uint id)
        {
            // The claim state is looked up under the liveness gift type, with the chest's
            // condition value as the gift id.
            return World.WorldSingleton<World.GiftDataManager>.Instance().HasGainGift((uint)DoGiftType.DOGIFT_LIVENESS, id);
        }

        //当前位置的领取激活度礼包的条件是否达成--param: 位置
        public bool CanGainGiftReward(int index)
        {
            // The chest's condition value serves both as the liveness threshold and as the gift id
            // checked for a prior claim. For example, condition 60 with liveness 75 and no claim
            // recorded returns true.
            GiftTemplate conditionTemplate = GetGainCondition(index);
            if(conditionTemplate == null)
            {
                return false;
            }
            if(_HasReachLivenss((int) conditionTemplate.GetCondition) == false)
            {
                return false;
            }
            if(_HasReceiveGift(conditionTemplate.GetCondition))
            {
                return false;
            }
            return true;
        }

        //获得激活度领取条件
        public GiftTemplate GetGainCondition(int index)
        {
            // Chest conditions come from gift group 10 in list order; an index at or past the
            // group's template count returns null.
            GiftGroup data = GetGiftGroup(10);
            if(data == null)
            {
                return null;
            }
            if(index >= data.GetGiftTemplateNumber())
            {
                return null;
            }
            return data.GetGiftTemplateList()[index];
        }

        private void _UpdateGainConditions()
        {            
            // Fills the threshold label and claimed state of chest slots 0 to 4 from the same gift
            // group that CanGainGiftReward reads.
            for (int i = 0; i < 5; i++)
            {
                GiftTemplate template = GetGainCondition(i);
                string valueText = string.Format("{0}", template.GetCondition); 
                if (_welfarePage != null)
                {
                    _welfarePage.SetCodition(valueText, i);
                    _welfarePage.SetConditionButton(i, _HasReceiveGift(template.GetCondition));
                }
            }
        }

        private void _UpdateRoleLivenessValue()
        {      
            // RoleLimitManager holds the value under ROLE_DATA_LIVENESS_VALUE.
            _livenessValue = World.WorldSingleton<World.RoleLimitManager>.Instance().GetRoleLimitData((int)RoleDataType.ROLE_DATA_LIVENESS_VALUE);
        }

        private void _UpdateLivenessValues()
        {
            string valueText = string.Format("{0}", _livenessValue); 
            if (_welfarePage != null)
            {
                _welfarePage.SetLivenessValue(valueText);
            }
        }

        //玩家点击宝箱奖励--params: 领取位置
        public void OnTriggerOpenGiftButton(int index)
        {
            WelfareRewardLogic.Instance().OpenWelfareRewardDialog(index);
        }

        //玩家点击条目任务
        public void OnTriggerOpenActivityDialog(ushort templateID)
        {
            DailyGoalTemplate template = DailyGoalData.Instance().GetDailyGoalTemplate(templateID);
            if(template == null)
            {
                return;
            }
            // Opens the goal's source dialog, identified by the template's Window id.
            MainUILogic.Instance().OpenDialog(template.Window);
        }

        private string _GetJoinActiveTitle(bool hasComplete)
        {
            string title;
            if(hasComplete == false)
            {
                title = GlobalStringData.QUEST_GO;
            }
            else
            {
                // Finished goals show the finished text tinted white; unfinished goals show the go
                // text.
                title = GlobalStringData.FormatColorText(GlobalStringData.QUEST_FINISHED, GlobalStringData.COLOR_WHITE);
            }
            return title;
        }

        public override bool IsShowRedPoint()
        {
            // The cached liveness is refreshed first because only the refreshers update it, and
            // they may not have run before this check.
            _UpdateRoleLivenessValue();
            for (int i = 0; i < 5; i++)
            {
                if(CanGainGiftReward(i))
                {
                    return true;
                }
            }
            return false;
        }

        private void _UpdateSpecialGainButtonState()
        {
            for(int i = 0; i < 5; ++i)
            {
                // Each chest slot shows exactly one of its two buttons: the claimable one when
                // CanGainGiftReward holds, the other one otherwise.
                _welfarePage.SetCanGainButtonVisible(i, CanGainGiftReward(i));
                _welfarePage.SetGainButtonVisble(i, !CanGainGiftReward(i));
            }
        }
    }
}
