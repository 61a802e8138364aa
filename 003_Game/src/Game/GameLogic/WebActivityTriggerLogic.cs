/*
 * Feeds local progress values into watched web activity condition groups. Each registered trigger
 * computes a level total for one activity id, and registering a trigger also asks
 * WebActivityManager to watch that id. A change notice marks the manager's global flag, plus the
 * matching condition group and trigger, as dirty. On the next frame with the global flag set,
 * Update recomputes totals for dirty groups that have a trigger and stores them as the groups'
 * complete counts. The dirty flags thus batch any number of changes into one recomputation per
 * frame.
 */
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
    public class WebActivityTriggerLogic : LogicBase
    {
        private static WebActivityTriggerLogic _Instance = null;
        /// <summary>
        /// Maps each activity id to its trigger; watched groups whose id has no entry here are
        /// skipped by Update.
        /// </summary>
        private Dictionary<ushort, WebActivityTriggerCore> _TriggerDic = new Dictionary<ushort, WebActivityTriggerCore>();

        private WebActivityTriggerLogic() : base()
        {
            AddTrigger(12, new WebActivityTrigger_EquipStrengthenLevel());
            AddTrigger(13, new WebActivityTrigger_EquipGemLevel());
            AddTrigger(18, new WebActivityTrigger_WinStoneLevel());
            AddTrigger(16, new WebActivityTrigger_WingStrengthenLevel());
            AddTrigger(17, new WebActivityTrigger_WingLevel());
            AddTrigger(19, new WebActivityTrigger_WingSoulLevel());
            AddTrigger(20, new WebActivityTrigger_WingGhostLevel());
            AddTrigger(22, new WebActivityTrigger_PetLevel());
            AddTrigger(21, new WebActivityTrigger_PetStarLevel());
            AddTrigger(15, new WebActivityTrigger_EquipImproveLevel());
        }

        public static WebActivityTriggerLogic Instance()
        {
            if(_Instance == null)
            {
                _Instance = new WebActivityTriggerLogic();
            }
            return _Instance;
        }

        private void AddTrigger(ushort activityId, WebActivityTriggerCore webActivityTrigger)
        {
            // Dictionary.Add throws on a repeated id, so each id can be registered once, and the
            // watch is registered only after the add succeeds.
            _TriggerDic.Add(activityId, webActivityTrigger);
            World.WorldSingleton<World.WebActivityManager>.Instance().WatchActivity(activityId);
        }

        public void TriggerDataChange(ushort cid)
        {
            // All three flags are set: the global one gates Update, the group one selects which
            // groups recompute, and the trigger's own flag is passed to the trigger.
            World.WorldSingleton<World.WebActivityManager>.Instance().SetConditionGroupChange(true);

            World.WebActivityConditionGroup conditionGroup = World.WorldSingleton<World.WebActivityManager>.Instance().GetConditionGroup(cid);

            if (conditionGroup != null)
            {
                conditionGroup.SetDataChange(true);
            }

            WebActivityTriggerCore trigger = _GetWebActivityTrigger(cid);
            if(trigger != null)
            {
                trigger.SetDataChange(true);
            }
        }

        private WebActivityTriggerCore _GetWebActivityTrigger(ushort cid)
        {
            WebActivityTriggerCore trigger;
            _TriggerDic.TryGetValue(cid, out trigger);
            return trigger;
        }

        public void RefreshAllActivity()
        {
            // Marks every watched group dirty, which forces a full recomputation on the next
            // Update.
            World.WorldSingleton<World.WebActivityManager>.Instance().SetConditionGroupChange(true);

            Dictionary<ushort, World.WebActivityConditionGroup> allCondition = World.WorldSingleton<World.WebActivityManager>.Instance().WatchConditionTypeGroups;
            
            foreach(KeyValuePair<ushort, World.WebActivityConditionGroup> pair in allCondition)
            {
                World.WebActivityConditionGroup conditionGroup = pair.Value;
                conditionGroup.SetDataChange(true);

                WebActivityTriggerCore trigger = _GetWebActivityTrigger(pair.Key);
                if(trigger != null)
                {
                    trigger.SetDataChange(true);
                }
            }
        }

        public override void Update(float dt)
        {
            base.Update(dt);
            
            // Frames with no change notice do nothing. The global flag is cleared before the loop,
            // so a notice raised while the loop runs is seen on a later frame.
            if(World.WorldSingleton<World.WebActivityManager>.Instance().GetConditionGroupChange() == false)
            {
                return;
            }

            //通知web活动模块有条件改变可能进行数据刷新
            World.WorldSingleton<World.WebActivityManager>.Instance().SetConditionGroupChange(false);

            Dictionary<ushort, World.WebActivityConditionGroup> allCondition = World.WorldSingleton<World.WebActivityManager>.Instance().WatchConditionTypeGroups;

            foreach (KeyValuePair<ushort, World.WebActivityConditionGroup> pair in allCondition)
            {
                World.WebActivityConditionGroup conditionGroup = pair.Value;
                if(conditionGroup.GetDataChange() == false)
                {
                    continue;
                }
                WebActivityTriggerCore trigger = _GetWebActivityTrigger(pair.Key);
                // Groups without a trigger keep their dirty flag, since the flag is cleared only
                // after a trigger supplies a count.
                if(trigger == null)
                {
                    continue;
                }

                // The trigger's total becomes the group's complete count, and the group's dirty
                // flag is then cleared.
                int newAmount = trigger.GetTotalLevel();

                conditionGroup.SetCompleteCount(newAmount);
                conditionGroup.SetDataChange(false);
            }

        }


    }   
}
