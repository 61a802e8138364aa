/*
 * Shows a dialog listing game-content entries from GameContentData, each with its picture. Opening
 * starts two independent loads: all pictures, and the panel data. Each completion calls
 * TryShowGameContentDialog, which shows the dialog only once both flags are set, so whichever load
 * finishes last shows it. The list is rebuilt only while _refreshValid is true, and clicking an
 * entry opens the window named by its template. The constructor registers the singleton as a
 * texture listener, which adds every entry's picture to the in-use set while the dialog exists.
 */
using System.Collections.Generic;
using UnityEngine;

using Game.GUI;
using Game.UI;
using World;
using Data;
using TELNERIO.Proto;

namespace Game.GameLogic
{   
    public class GameContentLogic : LogicBase, Engine.UI.IUsingTextureListener
    {
        static GameContentLogic _instance;

        /// <summary>
        /// Limits the automatic open to one attempt until Clear resets it.
        /// </summary>
        private bool _hasAutoOpen = false;

        private GameContentDialog _dialog;

        private bool _hasLoadPic = false;//整个界面图片资源加载                
        private bool _hasLoadPanel = false; //界面二进制加载   

        /// <summary>
        /// When true, the next open rebuilds the list. Clear, role level changes, quest changes and
        /// dispose set it; a rebuild clears it.
        /// </summary>
        private bool _refreshValid = true;

        /// <summary>
        /// Reused path buffer that is cleared before each picture preload.
        /// </summary>
        private List<string> _PathList = new List<string>();

        private GameContentLogic()
        {
            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);
        }

        public static GameContentLogic Instance()
        {
            return _instance ?? (_instance = new GameContentLogic());
        }

        public override void Clear()
        {
            base.Clear();
            _refreshValid = true;
            _hasAutoOpen = false;
        }

        public void OnRoleLevelChange()
        {
            _refreshValid = true;
        }

        public void OnQuestChange()
        {
            _refreshValid = true;
        }

        public void CheckAutoOpen()
        {
            if (_hasAutoOpen)
            {
                return;
            }
            // The flag is set before the checks, so even when the notice button is hidden no later
            // auto-open is attempted until Clear.
            _hasAutoOpen = true;
            if (!ActivityNoticeLogic.Instance().IsShowButton(ActivityNoticeLogic.NOTICE_GAME_CONTENT))
            {
                return;
            }

            if (GameConfig.REVIEW)
            {
                return;
            }
            OpenGameContentDialog();
        }

        public void OpenGameContentDialog()
        {
            // The picture preload runs on each open but returns at once after a completed load.
            // The panel is loaded only until _hasLoadPanel is set.
            this.PreLoadPicAsset();
            if (!_hasLoadPanel)
            {
                UIAssets.LoadUIPanel("GameContentPanel.dat", OnPanelLoadProgess);
            }
            else
            {
                // When the panel is ready but the pictures are not, this does nothing, and
                // OnPicLoaded shows the dialog later.
                this.TryShowGameContentDialog();
            }
        }

        private void OnPanelLoadProgess(float progress)
        {
            // Progress callbacks arrive repeatedly; only a value of at least 1.0 marks the load
            // done.
            if (progress >= 1.0f)
            {
                _hasLoadPanel = true;
                this.TryShowGameContentDialog();
            }
        }

        private void ShowGameContentDialog()
        {
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<GameContentDialog>("GameContentPanel.dat", "GameContentDialog");
                if (_dialog == null)
                {
                    return;
                }
                // Handlers are attached only when the dialog is created, so repeated shows do not
                // duplicate them.
                this.AddDialog(_dialog);
                _dialog.openDialogHandle += this.OnOpenDialog;
                _dialog.disposeHandle += OnDisposeDialog;
            }
            _dialog.Show();
        }

        private void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(_dialog, true);
            this.RefreshGameContentList();
        }

        private void RefreshGameContentList()
        {
            if (_dialog == null)
            {
                return;
            }
            // Reopening the existing dialog with no level or quest change since the last rebuild
            // keeps the old list.
            if (this._refreshValid)
            {
                this._refreshValid = false;
                _dialog.RemoveAllItem();
                Dictionary<ushort, GameContentTemplate> tempDict = GameContentData.Instance()._dict;
                foreach (KeyValuePair<ushort, GameContentTemplate> pair in tempDict)
                {
                    GameContentTemplate temp = pair.Value;
                    // Entries whose Window fails ItemSourceLogic.IsSourceItemOpen are left out of
                    // the list.
                    if (this.CheckOpen(temp) == false)
                    {
                        continue;
                    }
                    GameContentListItemData itemData = Engine.Pool.SimplePool<GameContentListItemData>.FromPool();
                    itemData.id = temp.ID;
                    itemData.imagePath = temp.Picture;
                    _dialog.AddGameContent(itemData);
                }
            }
        }

        private bool CheckOpen(GameContentTemplate temp)
        {   
            return ItemSourceLogic.IsSourceItemOpen(temp.Window);
        }

        private void OnDisposeDialog()
        {
            // Dispose resets every load flag, so the next open loads the panel and pictures again
            // and rebuilds the list.
            this._refreshValid = true;
            this._hasLoadPic = false;
            this._hasLoadPanel = false;
            this._dialog = null;
        }

        public void OnTriggerGameContent(ushort ID)
        {
            GameContentTemplate temp = GameContentData.Instance().GetGameContent(ID);
            if (temp == null)
            {
                return;
            }

            // Set before opening the target window so that the window open now is kept as the
            // previous window.
            Game.UI.GUIDialogManager.Instance().SetForceSavePreWindow(true);

            Game.GameLogic.MainUILogic.Instance().OpenDialog(temp.Window, false);
        }

        #region 资源加载
        private void PreLoadPicAsset()
        {
            if (this._hasLoadPic)
            {
                return;
            }
            _PathList.Clear();
            Dictionary<ushort, GameContentTemplate> tempDict = GameContentData.Instance()._dict;
            foreach (KeyValuePair<ushort, GameContentTemplate> pair in tempDict)
            {
                GameContentTemplate temp = pair.Value;
                _PathList.Add(temp.Picture);
            }
            VFS.AssetLoadManager.Instance().LoadAssets(_PathList, OnPicLoaded, VFS.AssetBundleManager.LoadPriority.Asyn_Download);
        }

        private void OnPicLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                this._hasLoadPic = true;
                this.TryShowGameContentDialog();
            }
        }

        private void TryShowGameContentDialog()
        {
            if (_hasLoadPic == false || _hasLoadPanel == false)
            {
                return;
            }
            this.ShowGameContentDialog();
        }
        #endregion

        /// <summary>
        /// Adds the picture of every template, including entries filtered out of the list, and adds
        /// nothing while no dialog exists.
        /// </summary>
        public void AppendUsingTexture(HashSet<string> tex_path_list)
        {
            if (_dialog == null)
            {
                return;
            }
            Dictionary<ushort, GameContentTemplate> tempDict = GameContentData.Instance()._dict;
            foreach (KeyValuePair<ushort, GameContentTemplate> pair in tempDict)
            {
                GameContentTemplate temp = pair.Value;
                tex_path_list.Add(temp.Picture);                
            }
        }
    }
}
