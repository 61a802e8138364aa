/*
 * Tracks the player's progress count for one condition type and target against the list of
 * achievement templates sharing that pair. InitData loads the list and must run before
 * SetCompletedCount. SetCompletedCount walks the list from the last unmet template, reports each
 * met one to AchievementManager, and remembers the next unmet target.
 */
using Engine.Pool;
using System.Collections.Generic;
using Data;

namespace World
{
    public class AchievementConditionInst : SimplePool< AchievementConditionInst> , IPool< AchievementConditionInst>
    {
        public IAchievementListener _listener;
        public ushort conditionType = 0;
        public uint targetID = 0;
        public List< AchievementTemplate> _data = new List< AchievementTemplate>();
        public int curCompletedCount = 0;
        public int detectionIndex = 0;
        public int condition = 0;
        public AchievementConditionInst()
        {
        }

        public void SetAchievementInstListener( IAchievementListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// The type sits above the target's 32 bits, as AchievementTemplateData keys its groups.
        /// </summary>
        public static ulong CalKey( ushort conditionType, uint targetID)
        {
            // Type 3 and target 7 give 0x0000000300000007.
            return ((ulong)conditionType << 32 ) | targetID;
        }
        
        public void InitData()
        {
            _data =AchievementTemplateData.Instance().GetAchievementGroup(conditionType,targetID).templateList;
        }

        public void SetCompletedCount( int value)
        {
            // An unchanged count returns at once, so listeners hear nothing.
            if( curCompletedCount == value)
            {
                return;
            }
            bool isFirst = true;
            curCompletedCount = value;
            // With targets 5, 10, 20, index 0 and a new count of 12, the templates for 5 and 10
            // are reported complete, and index 2 with condition 20 is kept.
            for ( int i = detectionIndex; i < _data.Count; ++i )
            {
                AchievementTemplate data = _data[i];
                if (data == null)
                {
                    continue;
                }
                if ( data.ConditionTargetCount > curCompletedCount )
                {
                    if( isFirst )
                    {
                        // Only the first unmet template sets the index, so later passes start from
                        // it instead of from the beginning.
                        detectionIndex = i;
                        condition = data.ConditionTargetCount; 
                        isFirst = false;
                    }
                }
                else
                {
                    // Passes false as the notify flag; the manager ignores IDs it has already
                    // recorded.
                    WorldSingleton<AchievementManager>.Instance().AddCompleteAchievement( data.AchievementID, false );
                }

                if( _listener != null )
                {
                    _listener.OnCompletedCountUpdate( data );
                }
            }
        }

        public int GetCompletedCount()
        {
            return curCompletedCount;
        }

        public AchievementConditionInst Reset()
        {
            conditionType = 0;
            condition = 0;
            targetID = 0;
            curCompletedCount = 0;
            detectionIndex = 0;
            return this;
        }
    }
}
