/*
 * Runs auto-battle anchored to the spot where it was started: BeginBattle, ResetStartPosition and
 * every unpause record the main player's position as the anchor. A candidate is rejected if its
 * base-supplied distance or its distance from the anchor exceeds 10 units, and otherwise still
 * goes through the base check. When no target is found, the player walks back to the anchor.
 * GetTargetPriority scores each unit by its distance, adding 100 for units not of the chosen kind.
 */
using Data;
using Engine;
using Engine.Utility;
using WorldAoI = World.AoI;
using World;

namespace Game.GameLogic
{
    public class AuxBotFixedPoint : AuxBotCoreBase
    {
        private const float MAX_RADIOUS = 10f;
        private UnityEngine.Vector3 _startPosition = new UnityEngine.Vector3();

        public enum TargetPickType {
            Nearest,
            Player,
            Npc,
        }

        private TargetPickType _targetPickType = TargetPickType.Nearest;

        public AuxBotFixedPoint() {
        }

        public override void BeginBattle()
        {
            base.BeginBattle();

            WorldAoI.LocationEx locationEx = WorldAoI.MainPlayer.Instance().GetLocationEx();
            _startPosition.Set(locationEx.pos.x, locationEx.pos.y, locationEx.pos.z);
        }

        protected override void OnPauseChange() {
            base.OnPauseChange();
            // Resuming from pause moves the anchor to the player's current spot instead of walking
            // back to the old one.
            if(!_pause) {
                ResetStartPosition();
            }
        }

        public void ResetStartPosition() {
            WorldAoI.LocationEx locationEx = WorldAoI.MainPlayer.Instance().GetLocationEx();
            _startPosition.Set(locationEx.pos.x, locationEx.pos.y, locationEx.pos.z);
        }

        protected override bool IsValidDistance(float distTarget, ref UnityEngine.Vector3 target) {
            if(distTarget > MAX_RADIOUS) {
                return false;
            }

            float distStart = UnityEngine.Vector3.Distance(target, _startPosition);
            if(distStart > MAX_RADIOUS) {
                return false;
            }

            return base.IsValidDistance(distTarget, ref target);
        }

        protected override void OnNotFoundAnyTarget() {
            float distStart = UnityEngine.Vector3.Distance(WorldAoI.MainPlayer.Instance().GetLocationEx().pos, _startPosition);
            // Within 2 units of the anchor no path is started, so a player standing near it is
            // left in place.
            if(distStart > 2f) {
                PathController.Instance().StartPath(WorldSingleton<MapManager>.Instance().GetCurrentMap(), _startPosition.x, _startPosition.z);
            }
        }

        protected override float GetTargetPriority(WorldAoI.Unit unit, float dist) {
            switch(_targetPickType) {
            case TargetPickType.Nearest: {
                return dist;
            }
            case TargetPickType.Player: {
                if(unit.IsPlayer()) {
                    return dist;
                }
                // Under Player, a player 8 units away scores 8, while an NPC 3 units away scores
                // 103.
                return 100 + dist;
            }
            case TargetPickType.Npc: {
                if(unit.IsNPC()) {
                    return dist;
                }
                return 100 + dist;
            }
            default: {
                return dist;
            }
            }
        }

        public void SetTargetPickType(TargetPickType type) {
            _targetPickType = type;
        }
    }
}
