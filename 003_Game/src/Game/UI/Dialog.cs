/*
 * Base panel for the UI: it finds the optional close button, title, empty background and tutorial
 * nodes, and raises init, open, close, layer-visibility and dispose events for listeners. Show and
 * Close hand the real work to DialogManager, which calls TriggerOpen, TriggerClose and
 * OnLayerVisibleChange back on the dialog. While each event runs, the static current field points
 * at the raising dialog and is restored afterwards. That lets parameterless handlers shared by
 * many dialogs tell which one fired. GetDialogName yields the path that
 * DialogManager.GetDialogByName resolves.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using Engine.Utility;
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Engine.Events;

using Game;
using DG.Tweening;
//UI面板基类
namespace Game.UI
{
    public class Dialog : Engine.UI.UIComponent 
    {
        protected UIButton _close;
        /// <summary>
        /// Backs NeedTweenAnim. When true, DialogManager parents the dialog under the mask layer
        /// and raises the mask callbacks on open and close.
        /// </summary>
        bool mIsDialog;
        /// <summary>
        /// Shared by every GetDialogName call and cleared at its start, so only one name is built
        /// at a time.
        /// </summary>
        static System.Text.StringBuilder mNameBuilder = new System.Text.StringBuilder();
        /// <summary>
        /// A scratch vector reused by UpdateRegionBound to pass the region's width and height to
        /// the camera.
        /// </summary>
        private static Vector3 dp = Vector3.one;

        /// <summary>
        /// Set to the dialog whose event is being raised and then put back to the previous value,
        /// so nested raises unwind to the right dialog.
        /// </summary>
        public static Dialog current;
        private UILabel _title;		// optional
        private UISprite _sprEmpty;	// optional

        public delegate void DialogOpenDelegate();          // for Dialog class type
        /// <summary>
        /// 面板打开事件
        /// </summary>
        public event DialogOpenDelegate openDialogHandle;

        public delegate void DialogCloseDeleate();          // for Dialog class type
        /// <summary>
        /// 面板关闭事件
        /// </summary>
        public event DialogCloseDeleate closeDialogHandle;

        public delegate void DialogInitDelegate();          // for Dialog class type
        /// <summary>
        /// 面板初始化事件
        /// </summary>
        public event DialogInitDelegate initDialogHandle;

        public delegate void DialogLayerDelegate(bool isSet, bool isShow);          // for Dialog class type
        /// <summary>
        /// 面板层显示事件
        /// </summary>
        public event DialogLayerDelegate layerVisibleHandle;

        /// <summary>
        /// 面板释放事件
        /// </summary>
        public event Callback disposeHandle;

        /// <summary>
        /// 是否需要打开时可以关闭之前的窗口
        /// </summary>
        private bool mIsOpenClose = true;
        /// <summary>
        /// 脚本已经关闭
        /// </summary>
        private bool _hasClose = false;
        /// <summary>
        /// 教程节点
        /// </summary>
        private UIWidget tutorialContainer;

        /// <summary>
        /// True until the open handlers of the dialog's first show have run, so they can bind
        /// pages once.
        /// </summary>
        public bool IsFirstOpen { get; private set; } = true;

        /// <summary>
        /// Set by whoever opens the dialog at the server's request; cleared once the open
        /// handlers have run.
        /// </summary>
        public bool ServerOpen { get; set; }

        /// <summary>
        /// 是否粘焊: set when a confirm or status dialog is opened sticky.
        /// </summary>
        public bool isSticky;

        protected override void Awake()
        {
            base.Awake();

            // All three children are optional. A missing one leaves its field null, and the
            // methods that use these fields check for that.
            _close = GetChild<UIButton>("Close", false);
            _title = GetChild<UILabel>("Title", false);
            _sprEmpty = GetChild<UISprite>("EmptyBackground", false);

            if (_close)
                EventDelegate.Add(_close.onClick, OnBnClickedClose);

            
            //教程类面板，从TutorialPanel中获取教程节点并显示
            GameObject scaleRoot = GetChildObject("TutorialPanel", false);
            // A dialog with a TutorialPanel child has that node and its TutorialContainer forced
            // active, so tutoContainer returns a node that is already shown.
            if (scaleRoot != null)
            {
                scaleRoot.gameObject.SetActive(true);
                tutorialContainer = GetChild<UIWidget>("TutorialPanel/TutorialContainer", false);
                if (tutorialContainer != null)
                {
                    tutorialContainer.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// This value is passed to DialogManager.ShowDialog as its mutex flag. ShowDialog sets it
        /// to false after every show, so only the first Show after it is set to true can bring the
        /// common layer back over the exclusive one.
        /// </summary>
        public bool NeedOpenClose
        {
            get
            {
                return mIsOpenClose;
            }
            set
            {
                mIsOpenClose = value;
            }
        }

        /// <summary>
        /// tuto节点
        /// </summary>
        public UIWidget tutoContainer
        {
            get
            {
                return tutorialContainer;
            }
        }
        /// <summary>
        /// 面板名称,格式:Panel/../Name
        /// </summary>
        /// <returns></returns>
        public string GetDialogName()
        {
            // Walks up from this transform, putting each parent name and a slash in front, until
            // it meets a parent whose name contains "dialogmanager" in any case. That ancestor is
            // left out. Example: DialogManager/CommonLayer/BagPanel/BagDialog gives
            // "CommonLayer/BagPanel/BagDialog". With no such ancestor, the path runs to the scene
            // root.
            mNameBuilder.Remove(0, mNameBuilder.Length);
            mNameBuilder.Append(this.transform.name);
            Transform parent = this.transform.parent;
            while (parent != null)
            {
                if (parent.name.ToLower().Contains("dialogmanager"))
                    break;

                mNameBuilder.Insert(0, '/').Insert(0, parent.name);
                parent = parent.parent;
            }
            return mNameBuilder.ToString();
        }

        /// <summary>
        /// 显示透明空白层
        /// </summary>
        /// <param name="bval"></param>
        public void ShowEmptyBackground(bool bval)
        {
            if (_sprEmpty != null)
            {
                _sprEmpty.isVisible = (bval);
            }
        }

        /// <summary>
        /// 设置面板标题
        /// </summary>
        /// <param name="text"></param>
        public void SetTitle(string text)
        {
            if (_title != null)
            {
                _title.text = text;
            }
            else
            {
                // Without a Title child the text is dropped and only an error is logged.
                Module.Log.Error("Dialog.SetTitle no title");
            }
        }

        
        /// <summary>
        /// 界面效果开关
        /// </summary>
        public bool NeedTweenAnim
        {
            set { mIsDialog = value; }
            get { return mIsDialog; }
        }

        protected virtual void Start()
        {
            // The init event runs once, from Unity's Start, with current pointing at this dialog
            // for its handlers.
            Dialog oldDialog = current;
            current = this;

            if (initDialogHandle != null)
                initDialogHandle();

            current = oldDialog;
        }

        public virtual void GetRegion( out int width, out int height)
        {
            // The bounds cover every widget under this transform in world space. Each side is
            // rounded to the nearest integer, so a width of 1.6 becomes 2.
            Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);

            width = (int)Mathf.RoundToInt(bounds.max.x - bounds.min.x);
            height = (int)Mathf.RoundToInt(bounds.max.y - bounds.min.y);
        }

        public virtual void UpdateRegionBound()
        {
            // Only logs the viewport position of the dialog and the viewport size of its region.
            // Without a 2D camera it does nothing.
            Camera camera = UIManager.Instance().Get2DCamera();

            if (camera == null)
                return;


            float x = transform.position.x;
            float y = transform.position.y;

            Vector3 wp = new Vector3(x, y, 0f);
            Vector3 vp = camera.WorldToViewportPoint(wp);

            Module.Log.Info(vp.x + " " + vp.y + " " + vp.z);

            Vector3 sp = UIManager.Instance().UIWorldPosToUIScreenPos(wp);

            int width = 0;
            int height = 0;

            GetRegion(out width, out height);

            dp.Set(width, height, 0f);
            Vector3 vpz = camera.ScreenToViewportPoint(dp);

            Module.Log.Info(vpz.x + " " + vpz.y + " " + vpz.z);

            wp.Set(sp.x, sp.y, 0f);
            Vector3 rvp = UIManager.Instance().UIWorldPosToViewPort(wp);
        }

        public void TriggerOpen()
        {
            // Handler exceptions are caught and logged. IsFirstOpen and ServerOpen are therefore
            // cleared, and current restored, even when an open handler throws.
            Dialog old = current;

            current = this;
            try
            {
                if (openDialogHandle != null)
                    openDialogHandle();
            }
            catch (Exception ex)
            {
                Module.Log.Error("Dialog.TriggerOpen fatal error " + ex.Message);
            }
            IsFirstOpen = false;
            ServerOpen = false;

            current = old;
        }

        public void TriggerClose()
        {
            Dialog old = current;

            current = this;

            // GUIDialogManager's close handler reads current here to learn which dialog closed.
            if (closeDialogHandle != null)
                closeDialogHandle();

            current = old;
        }

        protected void OnBnClickedClose()
        {
            // The close button plays sound 149, then closes through DialogManager.
            Engine.Audio.AudioSystem.Instance().PlaySoundByID(1, 149, 1, 0f);
            Close();
        }

        public void OnLayerVisibleChange(bool value)
        {
            // The first argument is the layer's new visibility. The second is true only if the
            // layer is shown and this dialog is itself active. Example: a hidden layer gives
            // (false, false), and a shown layer with the dialog inactive gives (true, false).
            if (layerVisibleHandle != null)
                layerVisibleHandle(value, value && this.IsShow());
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public virtual void Close()
        {
            try
            {
                // DialogManager deactivates the object and raises closeDialogHandle. Any exception
                // is logged and not rethrown.
                DialogManager.Instance().CloseDialog(this);
            }
            catch(System.Exception ex)
            {
                Module.Log.Error("Dialog.Close exception:" + ex.Message);
            }
        }

        public virtual void Show()
        {
            try
            {
                // _hasClose is reset in finally, so it is false after Show even when ShowDialog
                // threw.
                DialogManager.Instance().ShowDialog(this, mIsOpenClose);
            }
            catch (System.Exception ex)
            {
                Module.Log.Error("Dialog.Show exception:" + ex.Message);
            }
            finally
            {
                _hasClose = false;
            }
        }

        public bool IsShow()
        {
            // Checks only this object's own active flag, so it stays true while its layer is
            // hidden. IsShowInHierarchy takes the layer into account.
            return gameObject.activeSelf;
        }

        /// <summary>
        /// 返回该UI是否在层级中可见。比如UI被摄像机Culling剔除时，它在层级中可见，但该UI是不可见的
        /// </summary>
        /// <returns></returns>
        public bool IsShowInHierarchy()
        {
            return gameObject.activeInHierarchy;
        }
       
        public virtual void Clear()
        {
            // A virtual hook. Here it only sets the HasClose flag, which Show clears again.
            _hasClose = true;
        }

        /// <summary>
        /// 释放面板，用面板对象的Dispose
        /// </summary>
        protected override void OnPostDispose()
        {
            base.OnPostDispose();

            // Runs the dispose handlers with current set to this dialog. A dialog without one logs
            // an error, and CanDispose returns false for it.
            Dialog old = current;
            current = this;

            if (disposeHandle != null)
                disposeHandle();
            else
                Module.Log.Error("Dialog.Dispose no dispose handle");

            current = old;
        }

        public override void Dispose()
        {
            // Close handlers run before the dialog is marked closed and before the base disposal,
            // so they still see a live dialog.
            TriggerClose();
            Clear();
            base.Dispose();
		}

        /// <summary>
        /// 能否销毁
        /// </summary>
        /// <returns></returns>
        public bool CanDispose()
        {
            // Both conditions must hold: isFetch must be true and a dispose handler must be
            // registered.
            if (!isFetch)
            {
                return false;
            }

            if (disposeHandle == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// _hasClose脚本已经关闭
        /// </summary>
        public bool HasClose
        {
            get
            {
                return _hasClose;
            }
            set
            {
                _hasClose = value;
            }
        }
    }
}
