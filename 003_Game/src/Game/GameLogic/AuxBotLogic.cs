/*
 * Coordinates the auto-battle modes and the left function dialog of the main UI panel. It holds
 * one fixed-point, one quest and one dungeon bot, with at most one active in _currAuxBot, and only
 * that bot receives Update. Each Begin method that starts a bot first ends the active one through
 * EndCurr, and ForceAuxBotUI keeps the dialog's auto-battle toggle in step. StartAuxbot picks
 * dungeon mode when the current map has an auto-search route and fixed-point mode otherwise. The
 * same dialog shows ride controls, which are refreshed only while it is shown, and a
 * role-reincarnation control.
 */
using System.Collections.Generic;
using Data;
using Engine;
using Scene;
using World;
using WorldAoI = World.AoI;
using Game.UI;
using Network.Message;
using VFS;

namespace Game.GameLogic
{
    public class AuxBotLogic : LogicBase
    {
        private static AuxBotLogic s_instance = null;

        /// <summary>
        /// These are indices into _auxBotInstances, and AUX_BOT_MAX sizes the array.
        /// </summary>
        private const int AUX_BOT_FIXED_POINT = 0;
        private const int AUX_BOT_QUEST = 1;
        private const int AUX_BOT_DUNGEON = 2;
        private const int AUX_BOT_MAX = 3;

        AuxBotCoreBase _currAuxBot = null;
        AuxBotCoreBase[] _auxBotInstances = new AuxBotCoreBase[AUX_BOT_MAX];

        LeftFunctionDialog _leftDialog = null;
        /// <summary>
        /// This is set only while UpdateRideStatus writes the checkbox. If SetRideCheck leads back
        /// into OnTriggerRide, no ride request is sent.
        /// </summary>
        bool _updateCheckCollider = false;

        AuxBotFixedPoint _auxbotFixedPoint;
        AuxBotQuest _auxbotQuest;
        AuxBotDungeon _auxbotDungeon;

        public AuxBotLogic() {
            // Each bot is stored in both the array and its typed field as the same object, so the
            // reference checks in IsAuxBotRun and IsAuxBotDungeon match the typed fields.
            _auxBotInstances[AUX_BOT_FIXED_POINT] = 
                _auxbotFixedPoint = new AuxBotFixedPoint();

            _auxBotInstances[AUX_BOT_DUNGEON] = 
                _auxbotDungeon = new AuxBotDungeon();

            _auxBotInstances[AUX_BOT_QUEST] = 
                _auxbotQuest = new AuxBotQuest();
        }

        public static AuxBotLogic Instance()
        {
            if (s_instance == null)
                s_instance = new AuxBotLogic();
            return s_instance;
        }

        public override void Init() {
            base.Init();

            // Loading is asynchronous, and the callback opens the dialog once progress reaches 1.
            UI.UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadFinishMainUIPanel);
        }

        private void OnLoadFinishMainUIPanel(float progress) {
            if(progress >= 1) {
                OpenLeftFunctionDialog();
            }
        }

        public override void Clear() {
            base.Clear();
        }

        public void OpenLeftFunctionDialog() {
            // The dialog is created and registered once, then reused. If creation fails, nothing
            // else here runs, and a later call tries again.
            if(_leftDialog == null) {
                _leftDialog = UIAssets.CreateDialog<LeftFunctionDialog>("MainUIPanel.dat", "LeftFunctionDialog");
                if(_leftDialog == null) {
                    return;
                }
                AddDialog(_leftDialog);
            }
            _leftDialog.Show();
            // When TutorialLogic reports dialog 1 closed, the freshly shown dialog is closed again
            // right after Show.
            if(TutorialLogic.Instance().IsDialogClose(1)) {
                _leftDialog.Close();
            }

            RoleReincarnateLogic.Instance().CheckRoleReincarnate();
            _leftDialog.ShowRoleReincarnate(RoleReincarnateLogic.Instance().GetCanReincarnate());
            UpdateRideVisible();
            UpdateRideStatus();
        }

        public void CloseLeftFunctionDialog() {
            if(_leftDialog != null) {
                _leftDialog.Close();
            }
        }

        public void SetCanRoleReincarnate(bool can) {
            // The value is ignored unless the dialog exists and is shown, and it is not stored for
            // a later open.
            if(_leftDialog == null || !_leftDialog.IsShow()) {
                return;
            }
            _leftDialog.ShowRoleReincarnate(can);
        }

        bool IsMainUiValid() {
            return _leftDialog != null && _leftDialog.IsShow();
        }

        public void OnTriggerRide(bool ride) {
            if(_updateCheckCollider) {
                return;
            }
            PetLogic.Instance().Ride(ride);
            UpdateRideStatus();
        }

        public void UpdateRideStatus() {
            if(!IsMainUiValid()) {
                return;
            }

            var player = WorldAoI.MainPlayer.Instance();
            bool isRide = player.IsRide();

            _updateCheckCollider = true;
            _leftDialog.SetRideCheck(isRide);
            _updateCheckCollider = false;
        }

        public void UpdateRideVisible() {
            if(!IsMainUiValid()) {
                return;
            }
            bool has = PetManager.Instance().HasAnyRide();
            _leftDialog.ShowRide(has);
        }

        public override void Update(float elapsedTime) {
            base.Update(elapsedTime);

            if(_currAuxBot != null) {
                _currAuxBot.Update(elapsedTime);
            }
        }

        public void BeginFixedPoint() {
            EndCurr();
            _currAuxBot = _auxBotInstances[AUX_BOT_FIXED_POINT];
            if(_currAuxBot != null) {
                _currAuxBot.BeginBattle();
                ForceAuxBotUI(true);
            }
        }

        public void SetFixedPointPickType(AuxBotFixedPoint.TargetPickType type) {
            if(_auxbotFixedPoint != null) {
                _auxbotFixedPoint.SetTargetPickType(type);
            }
        }


        public void BeginQuestAuxBot(ushort questID, uint npcID) {
            // A zero NPC ID is rejected before EndCurr, so whichever bot was running keeps
            // running.
            if(npcID == 0) {
                return;
            }
            EndCurr();
            _currAuxBot = _auxBotInstances[AUX_BOT_QUEST];
            if(_currAuxBot != null && _auxbotQuest != null) {
                // The quest bot is reset to this quest ID and a single NPC before BeginBattle.
                // OnQuestCanSubmit later compares against questID.
                _auxbotQuest.ClearQuestNPC();
                _auxbotQuest.questID = questID;
                _auxbotQuest.AddQuestNPC(npcID);
                _auxbotQuest.BeginBattle();
                ForceAuxBotUI(true);
            }
        }

        public void BeginDungeonAuxBot() {
            EndCurr();
            _currAuxBot = _auxBotInstances[AUX_BOT_DUNGEON];
            if(_currAuxBot != null && _auxbotDungeon != null) {
                _auxbotDungeon.BeginBattle();
                ForceAuxBotUI(true);
            }
        }

        public void OnQuestCanSubmit(QuestDataEx quest) {
            if(quest == null) {
                return;
            }
            // This acts only while the quest bot runs for this same quest. For example, if quest
            // 12 is running and its template does not need auto submit, BeginFixedPoint ends the
            // quest bot and starts fixed-point mode anchored where the player now stands.
            if(IsAuxBotRun(AUX_BOT_QUEST) && _auxbotQuest.questID == quest.quest_id) {

                bool needAutoSubmit = false;
                Data.QuestTemplate template = Data.QuestTemplateData.Instance().GetQuestTemplate(quest.quest_id);
                if(template != null && template.NeedAutoSubmit()) {
                    needAutoSubmit = true;
                    EndAuxBot();
                    QuestLogic.Instance().GotoQuestConditionOrSubmit(quest.quest_id);
                }
                if(!needAutoSubmit) {
                    BeginFixedPoint();
                }
            }
        }

        public void ToggleAuxBot() {
            if(_leftDialog != null) {
                _leftDialog.ToggleAuxBot();
            }
        }

        bool IsAuxBotRun(int type) {
            if(_currAuxBot == null) {
                return false;
            }
            // A type at or past the array length reports false instead of indexing out of range.
            if(type >= _auxBotInstances.Length) {
                return false;
            }
            return _currAuxBot == _auxBotInstances[type];
        }

        void ForceAuxBotUI(bool force) {
            if(_leftDialog != null) {
                _leftDialog.SetAuxBot(force);
            }
        }

        public void EndAuxBot() {
            EndCurr();
        }

        private void EndCurr() {
            // With no bot running nothing happens, and the UI toggle is left as it is.
            if(_currAuxBot != null) {
                _currAuxBot.EndBattle();
                _currAuxBot = null;

                ForceAuxBotUI(false);
            }
        }

        public bool IsAuxBotRuning(){
            return _currAuxBot != null;
        }

        public bool IsAuxBotDungeon() {
            // With no bot running this compares null with the dungeon instance and returns false.
            return _currAuxBot == _auxbotDungeon;
        }

        public void Pause() {
            // This only sets pause; nothing in this class clears it again.
            if(_currAuxBot != null) {
                _currAuxBot.SetPause(true);
            }
        }


        public void ForceAuxBot(bool open) {
            // Without the dialog this returns at once, so even a request to stop leaves the
            // running bot alone.
            if(_leftDialog == null) {
                return;
            }

            _leftDialog.SetAuxBot(open);
            if(open) {
                if(_currAuxBot == null) {
                    OnTriggerAuxBot(true);
                }
            }
            else {
                EndCurr();
            }
        }

        public void OnTriggerAuxBot(bool value) {
            // Any pending quest navigation is dropped whether the bot is being started or stopped.
            QuestLogic.Instance().ClearPendingGotoQuest();

            if(value) {
                StartAuxbot();
            }
            else {
                EndCurr();
            }
        }

        public void StartAuxbot(bool autoFind = false) {

            // For example, with a fixed-point bot running and autoFind set, a map with an
            // auto-search route makes BeginDungeonAuxBot end it and start dungeon mode. On a map
            // without a route, _currAuxBot stays set and nothing changes.
            if(_currAuxBot == null || autoFind) {
                var map = Data.MapDisplayData.Instance().GetMapDisplay(WorldSingleton<MapManager>.Instance().GetCurrentMap());
                if( map != null) {
                    List<uint> ptls = map.GetAutoSearchPath();
                    if(ptls != null && ptls.Count > 0 ) {
                        BeginDungeonAuxBot();
                    }
                }

                if(_currAuxBot == null) {
                    BeginFixedPoint();
                }
            }
        }

        public void ResetAuxbotPosition() {
            // This re-anchors the fixed-point bot even when it is not the active one.
            if(_auxbotFixedPoint != null) {
                _auxbotFixedPoint.ResetStartPosition();
            }
        }
    }
}
