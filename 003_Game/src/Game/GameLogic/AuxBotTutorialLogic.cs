/*
 * Opens a dialog listing auto-battle maps suited to the main player's level and sends the player
 * to a chosen map. The first open loads the panel asynchronously, then creates the dialog once and
 * subscribes to its open and dispose events. Each open event rebuilds the list, and dispose clears
 * the reference, so the next open loads and creates the dialog again. GotoAuxBotMap acts only on
 * maps that have a tutorial template.
 */
using System.Collections.Generic;
using Data;
using Engine;
using Scene;
using Game.UI;
using VFS;
using World.AoI;

namespace Game.GameLogic
{
    public class AuxBotTutorialLogic : LogicBase
    {
        private static AuxBotTutorialLogic s_instance = null;

        AuxBotTutorialDialog _auxBotTutorialDialog = null;
        List<AuxBotTutorialTemplate> _currListTemplate = new List<AuxBotTutorialTemplate>();

        public AuxBotTutorialLogic() {
        }

        static public AuxBotTutorialLogic Instance()
        {
            if (s_instance == null)
                s_instance = new AuxBotTutorialLogic();
            return s_instance;
        }

        public void OpenAuxBotTutorialDialog() {
            // A null dialog means it was never created or has been disposed, so the panel load
            // runs first.
            if(_auxBotTutorialDialog == null) {
                UI.UIAssets.LoadUIPanel("AuxBotPanel.dat", OnLoadAuxBotPanelFinish);
            }
            else {
                OpenAuxBotTutorialDialogImpl();
            }
        }

        void OnLoadAuxBotPanelFinish(float progress) {
            if(progress >= 1) {
                OpenAuxBotTutorialDialogImpl();
            }
        }

        void OpenAuxBotTutorialDialogImpl() {
            if(_auxBotTutorialDialog == null) {
                _auxBotTutorialDialog = UIAssets.CreateDialog<AuxBotTutorialDialog>("AuxBotPanel.dat", "AuxBotTutorialDialog");
                if(_auxBotTutorialDialog == null) {
                    return;
                }
                AddDialog(_auxBotTutorialDialog);

                // Handlers are attached only when the dialog is created, so reopening the same
                // dialog does not add them twice.
                _auxBotTutorialDialog.openDialogHandle += OnOpenAuxBotTutorialDialog;
                _auxBotTutorialDialog.disposeHandle += OnDialogClose;
            }

            _auxBotTutorialDialog.Show();
        }

        void OnOpenAuxBotTutorialDialog() {
            UpdateAuxBotTutorialDialog();
        }

        void UpdateAuxBotTutorialDialog() {
            if(_auxBotTutorialDialog == null) {
                return;
            }

            Dictionary<ushort, AuxBotTutorialTemplate> dataTemplateList = AuxBotTutorialData.Instance().dataTemplateList;
            AuxBotTutorialTemplate fitTemplate = null;
            AuxBotTutorialTemplate firstTemplate = null;
            ushort level = MainPlayer.Instance().GetLevel();
            _currListTemplate.Clear();

            // Every template whose LevelMax is below the level overwrites fitTemplate, so in
            // dictionary order the last one is kept. Among the others, the first with LevelMin
            // above the level becomes firstTemplate and later such templates are skipped.
            // Templates matching neither are listed in the middle.
            foreach(var dataTemplate in dataTemplateList) {
                // For example, at level 30 with templates in the order 1-10, 11-20, 25-35, 40-50
                // and 60-70: 11-20 ends as fitTemplate, 25-35 is listed, 40-50 becomes
                // firstTemplate and 60-70 is skipped. The result is 11-20, 25-35, 40-50. A
                // template whose LevelMax equals the level is listed rather than treated as below
                // it.
                AuxBotTutorialTemplate template = dataTemplate.Value;
                if(template.LevelMax < level) {
                    fitTemplate = template;
                }
                else if(template.LevelMin > level) {
                    if(firstTemplate != null) {
                        continue;
                    }
                    firstTemplate = template;
                }
                else {
                    _currListTemplate.Add(template);
                }
            }

            if(fitTemplate != null) {
                _currListTemplate.Insert(0, fitTemplate);
            }

            if(firstTemplate != null) {
                _currListTemplate.Add(firstTemplate);
            }

            // An empty result is only logged; the dialog is still cleared below and left without
            // items.
            if(_currListTemplate.Count == 0) {
                Module.Log.Error("AuxBotTutorialLogic.UpdateAuxBotTutorialDialog no fit data");
            }

            // Clearing first keeps repeated open events from stacking duplicate entries.
            _auxBotTutorialDialog.RemoveAllItem();

            string levelStr;
            string levelEndStr;
            foreach(var template in _currListTemplate) {
                AuxBotListeItemData data = Engine.Pool.SimplePool<AuxBotListeItemData>.FromPool();
                data.mapID = template.MapID;

                MapDisplay mapDisplayTemplate = MapDisplayData.Instance().GetMapDisplay(template.MapID);
                // Templates whose map has no display data are left out of the dialog.
                if(mapDisplayTemplate == null) {
                    continue;
                }
                levelStr = World.TextParser.GetLevelText(template.LevelMin);
                levelEndStr = World.TextParser.GetLevelText(template.LevelMax);
                // AUXBOT_MAP_NAME receives the map name, then the min and max level texts, as its
                // three arguments.
                data.mapName =  string.Format(Data.GlobalStringData.AUXBOT_MAP_NAME, mapDisplayTemplate.LogicMapName, levelStr, levelEndStr);
                _auxBotTutorialDialog.AddItem(data);
            }
        }

        public void GotoAuxBotMap(ushort mapID) {

            AuxBotTutorialTemplate template = AuxBotTutorialData.Instance().GetAuxBotTemplate(mapID);
            // Map IDs without a tutorial template are ignored. Otherwise the player is sent to a
            // layout that LayoutData picks at random for that map.
            if(template == null) {
                return;
            }

            Data.Layout layout = Data.LayoutData.Instance().GetRandomLayout(mapID, 0);
            Game.Control.MainPlayerController.Instance().GotoLayout(layout);
        }

        void OnDialogClose(){
            _auxBotTutorialDialog = null;
        }
    }
}
