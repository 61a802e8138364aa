/*
 * Holds the player's achievement progress: one pooled condition instance per condition type and
 * target, plus sets of completed and gained achievement IDs. Server condition data creates or
 * updates instances, which report met templates back through AddCompleteAchievement. One optional
 * listener hears each change, and Clear pools every instance and empties the sets without
 * notifying anyone.
 */
using System;
using System.Collections.Generic;
using Module;
using Data;
using Engine.Pool;

namespace World
{
    public class AchievementManager: WorldSingleton<AchievementManager>
    {
        private IAchievementListener _listener;
        private Dictionary<ulong, AchievementConditionInst> _conditionInst = new Dictionary<ulong, AchievementConditionInst>();
        private HashSet<ushort> _completedAchievements = new HashSet<ushort>();
        private HashSet<ushort> _gainedAchievements = new HashSet<ushort> ();
        public AchievementManager()
        {
        }

        public void SetAchievementListener(IAchievementListener listener)
        {
            _listener = listener;
        }

        public Dictionary<ulong, AchievementConditionInst> conditionInst
        {
            get { return _conditionInst; }
        }

        public int GetCompleteCount()
        {
            return _completedAchievements.Count;
        }

        public int GetGainCount()
        {
            return _gainedAchievements.Count;
        }

        public void Clear()
        {
            foreach( var pair in _conditionInst )
            {
                AchievementConditionInst conditionInst = pair.Value;
                SimplePool< AchievementConditionInst >.ToPool( conditionInst );
            }
            _conditionInst.Clear();
            _completedAchievements.Clear();
            _gainedAchievements.Clear ();
        }

        public void AddAchievementConditionInst(TELNERIO.Proto.SS2C_Common.ConDataClient conDataClient)
        {
            AchievementConditionInst conditionInst;
            // Same packing as the instance's own key: type above the target's 32 bits.
            var key = AchievementConditionInst.CalKey( conDataClient.con_type, conDataClient.tp_id );
            _conditionInst.TryGetValue( key, out conditionInst );

            if( conditionInst == null )
            {
                conditionInst = SimplePool< AchievementConditionInst>.FromPool();
                conditionInst.targetID = conDataClient.tp_id;
                conditionInst.conditionType = conDataClient.con_type;
				// Set before the count is applied so per-template updates from the first
				// SetCompletedCount reach the listener. Instances keep the listener they were
				// created with, so SetAchievementListener should come before any data arrives.
				conditionInst.SetAchievementInstListener( _listener);
                // Loads the template list the count is checked against.
                conditionInst.InitData(); 
                // Runs before the instance is in the dictionary, so a listener reacting to
                // completions cannot yet look it up by key.
                conditionInst.SetCompletedCount( conDataClient.con_val );

                _conditionInst.Add( key, conditionInst );

                if( _listener != null )
                {
                    _listener.OnConditionInstAdd( conditionInst );
                }
            }
            else
            {
                conditionInst.SetCompletedCount( conDataClient.con_val );
                if( _listener != null )
                {
                    _listener.OnConditionInstUpdate( conditionInst );
                }
            }
        }

        public AchievementConditionInst GetAchievementConditionInst( ushort conditionType , uint targetID )
        {
            AchievementConditionInst conditionInst;

            var key = AchievementConditionInst.CalKey( conditionType, targetID );
            _conditionInst.TryGetValue( key, out conditionInst );

            if( conditionInst == null )
            {
                return null;
            }

            return conditionInst;
        }

        public void AddCompleteAchievement( ushort achievementID , bool isNotificate )
        {
            // Duplicates are ignored, so the listener hears each achievement once until Clear.
            if( _completedAchievements.Contains( achievementID ) == false )
            {
                _completedAchievements.Add( achievementID );

                if( _listener != null )
                {
                    _listener.OnAchievementComplete( achievementID , isNotificate );
                }
            }
        }

        public void AddAchievementGain( ushort achievementID )
        {
            // Same once-only rule for gained achievements.
            if( _gainedAchievements.Contains( achievementID ) == false )
            {
                _gainedAchievements.Add( achievementID );
                if( _listener != null )
                {
                    _listener.OnAchievementGain( achievementID );
                }
            }
        }

        public bool IsAchievementComplete( ushort name)
        {
            return _completedAchievements.Contains( name);
        }

        public bool IsAhievementGain( ushort achievementID )
        {
            return _gainedAchievements.Contains( achievementID );
        }
        
    }
}
