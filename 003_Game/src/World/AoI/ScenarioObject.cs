/*
 * Places a scripted unit in the world from pooled ScenarioObjectData: Assign sets its id, loads
 * the entity from the given path and puts it at the given position and direction. It reports fixed
 * stats and shows only a name on its HUD. An action asked for before the entity exists is held
 * until the first load completes.
 */
namespace World.AoI {
    using UnityEngine;

    /// <summary>
    /// Pooled payload for Assign; Reset clears id, path, direction and action before reuse.
    /// </summary>
    public class ScenarioObjectData : Engine.Pool.SimplePool<ScenarioObjectData>, Engine.Pool.IPool<ScenarioObjectData> {
        public ulong aoiID;
        public string entityPath;
        public Vector3 pos;
        public float dir;
        public int action;

        public ScenarioObjectData() {
        }

        public ScenarioObjectData Reset() {
            aoiID = 0;
            entityPath = string.Empty;
            dir = 0.0f;
            action = 0;
            return this;
        }
    }

    public class ScenarioObject : Unit {
        /// <summary>
        /// Action waiting for the entity to load; 0 means none, and a later request replaces an
        /// earlier one.
        /// </summary>
        int pending_action = 0;
        ActionDefine _standAction = ActionDefine.ACT_STAND;
        float _height = 2.5f;
        string scenarioName = string.Empty;

        public ScenarioObject() {
        }

        protected override void Awake() {
            base.Awake();
            SetAoIObjectType(OBJECT_TYPE_SCENARIO);
        }

        public void Assign(ScenarioObjectData data) {
            SetAoIID(data.aoiID);
            SetSpeed(1.0f);
            AddShadowFX();
            Load(data.entityPath);
            // The location is written first and then applied by UpdatePosition, so the unit is
            // placed right away.
            _moveData.location.pos.Set(data.pos.x, data.pos.y, data.pos.z);
            _moveData.location.dir = data.dir;
            UpdatePosition(0.0f, true);
            UpdateHudComponentFlag();
        }

        /// <summary>
        /// Fixed values: 100 for HP and power, and level 1.
        /// </summary>
        public override int GetMaxHP() {
            return 100;
        }

        public override int GetCurHP() {
            return 100;
        }

        public override int GetMaxPower() {
            return 100;
        }

        public override int GetCurPower() {
            return 100;
        }

        public override ushort GetLevel() {
            return 1;
        }

        protected override ActionDefine GetStandAction() {
            return _standAction;
        }

        public void SetStandAction(int act) {
            _standAction = (ActionDefine)act;
        }

        protected override void UpdateHudComponentFlagImpl() {
            UpdateHudHPFlag();
            UpdateHudNameFlag();
            UpdateHudFactionFlag();
            UpdateHudGuildFlag();
            UpdateHudTitleFlag();
        }

        /// <summary>
        /// Always turns flag 24u off while the HUD is visible.
        /// </summary>
        protected override void UpdateHudHPFlag() {
            if (!IsHudVisible()) {
                return;
            }

            bool visible = false;
            SetHudComponentFlag(24u, visible);
        }

        /// <summary>
        /// Shows scenarioName in the same [colour]name[-] markup a player's name uses.
        /// </summary>
        public override void UpdateHudName() {
            if (!IsHudVisible()) {
                return;
            }

            int colorIndex = GetHudNameColorIndex();
            string fullname = string.Format("[{0}]{1}[-]", Data.GlobalStringData.HUD_COLOR[colorIndex], scenarioName);
            SetHudNameImpl(fullname);
        }

        /// <summary>
        /// Guild, faction and title rows draw nothing for scenario objects.
        /// </summary>
        public override void UpdateHudGuild() {
        }

        public override void UpdateHudFaction() {
        }

        public override void UpdateHudTitle() {
        }

        public override int GetCombatRelation() {
            return 1;
        }

        /// <summary>
        /// Plays the action now if the entity exists; otherwise it is kept until
        /// OnFirstLoadComplete.
        /// </summary>
        public void SetPendingAcition(int act) {
            if (_entity != null) {
                pending_action = 0;
                PlayScenarioAction(act);
            } else {
                pending_action = act;
            }
        }

        public void StopAction(int act) {
            if (_entity != null) {
                DeactiveOverlayAnimation(act);
            }
        }

        protected override void OnFirstLoadComplete() {
            base.OnFirstLoadComplete();

            if (pending_action != 0) {
                PlayScenarioAction(pending_action);
                pending_action = 0;
            }
        }

        /// <summary>
        /// Stores the height and pushes it to the HUD at once.
        /// </summary>
        public void SetHudHeight(float height) {
            _height = height;
            UpdateHudHeight(height);
        }

        public void SetScenarioName(string sname) {
            // An unchanged name skips the HUD redraw.
            if (scenarioName == sname) {
                return;
            }
            scenarioName = sname;
            UpdateHudName();
        }
    }
}
