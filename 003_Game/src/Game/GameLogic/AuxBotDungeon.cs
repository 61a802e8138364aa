/*
 * Runs auto-battle along a map's auto-search route. BeginBattle collects the current map's route
 * layouts, and FindFirstLayout sets the walk just before the layout nearest the player. Each time
 * the base class finds no target, GotoNextLayout steps to the next layout and starts a path to it.
 * Stepping past the last layout ends the battle. EndBattle empties the list and resets the map and
 * index.
 */
using System.Collections.Generic;
using Data;
using Engine;
using Engine.Utility;
using Scene;
using World;

namespace Game.GameLogic
{
    public class AuxBotDungeon : AuxBotCoreBase
    {
        /// <summary>
        /// BeginBattle appends to this list without clearing it, so it relies on EndBattle having
        /// emptied it first. Route entries with no layout are skipped, so list indices need not
        /// match route positions.
        /// </summary>
        List<Data.Layout> _layoutList = new List<Data.Layout>();
        ushort _mapID = 0;
        int _layoutIndex = 0;

        public AuxBotDungeon() {
        }

        override public void BeginBattle()
        {
            Module.Log.Info("AuxBotDungeon.BeginBattle");
            
            base.BeginBattle();

            _mapID = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            MapDisplay map = MapDisplayData.Instance().GetMapDisplay(_mapID);
            if(map != null) {
                List<uint> ptls = map.GetAutoSearchPath();
                if(ptls != null && ptls.Count > 0) {
                    for(int i = 0;i < ptls.Count;i++) {
                        var ptl = LayoutData.Instance().GetLayout(_mapID, ptls[i], true);
                        if(ptl == null) {
                            continue;
                        }
                        _layoutList.Add(ptl);
                    }
                }
            }

            FindFirstLayout();
        }

        private static UnityEngine.Vector3 s_vec1 = UnityEngine.Vector3.zero;
        private void FindFirstLayout() {
            // With an empty list the index stays -1. The next GotoNextLayout then moves it to 0,
            // which equals the count, and ends the battle.
            _layoutIndex = -1;
            int cnt = _layoutList.Count;

            UnityEngine.Vector3 pos = World.AoI.MainPlayer.Instance().GetLocationEx().pos;

            float maxDist = float.MaxValue;
            for(int i = 0;i < cnt;i++) {
                s_vec1.x = _layoutList[i].PosX - pos.x;
                s_vec1.y = _layoutList[i].PosY - pos.y;
                s_vec1.z = _layoutList[i].PosZ - pos.z;
                float dist = s_vec1.sqrMagnitude;
                if(dist < maxDist) {
                    maxDist = dist;
                    // This stores one before the nearest, because GotoNextLayout increments before
                    // reading. For example, if layout 2 is nearest, the index becomes 1 and the
                    // next step targets layout 2.
                    _layoutIndex= i - 1;
                }
            }
        }

        private bool IsAllLayoutOk() {
            return _layoutIndex >= _layoutList.Count;
        }

        private void GotoNextLayout() {

            if(IsAllLayoutOk()) {
                return;
            }
            
            _layoutIndex++;
            if(IsAllLayoutOk()) {
                EndBattle();
                return;
            }

            Data.Layout one = _layoutList[_layoutIndex];
            if(one != null) {
                Module.Log.Info("尝试寻路:" + one.PosX + " " + one.PosZ);
                PathController.Instance().ClearPendingPath();
                if(PathController.Instance().StartPath(_mapID, one.PosX, one.PosZ)) {
                    _timeHelper += 2.0f;
                }
                else {
                    // When no path can be started, the walk resets to the layout nearest the
                    // player if that lies further on, and otherwise moves on past the failed one.
                    int failedIndex = _layoutIndex;
                    // For example, if index 3 failed and layout 1 is nearest, this gives 0, which
                    // is raised back to 3, so the next step tries 4. If layout 5 is nearest, this
                    // gives 4, which is kept.
                    FindFirstLayout();
                    if(_layoutIndex < failedIndex) {
                        _layoutIndex = failedIndex;
                    }
                }
            }
        }

        override public void EndBattle()
        {
            base.EndBattle();

            _mapID = 0;
            _layoutList.Clear();
            _layoutIndex = -1;
        }

        override protected void OnNotFoundAnyTarget() {
            Module.Log.Info("AuxBotDungeon.OnNotFoundAnyTarget move to next:" + (_layoutIndex + 1));
            GotoNextLayout();
        }

        override protected bool CheckPathFinding() {
            return true;
        }
    }
}
