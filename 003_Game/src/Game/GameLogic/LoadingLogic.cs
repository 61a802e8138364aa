/*
 * Shows the loading screen: a background with a chosen image and a LoadingDialog with progress and
 * rotating tip text. OpenLoading shows the background and loads the dialog panel on first use, and
 * SetLoadingValue supplies progress. The screen closes through CloseLoadingDialog. OnLoadEnd calls
 * it when the main UI is already loaded, and OnMainUILoadComplete calls it once scene loading
 * reaches 1. Awake sets the single instance, so Instance() returns null before that.
 */
using UnityEngine;
using Game.GameStep;
using Game.UI;
using Data;


namespace Game.GameLogic
{
    public class LoadingLogic : MonoBehaviour
    {
        static private LoadingLogic _loadingLogic = null;

        /// <summary>
        /// 加载界面的图片
        /// </summary>
        private LoadingBackgroundDialog _loadingBackgroundDialog;
        //倒计时
        private float _loadingInfotime;
        /// <summary>
        /// OpenLoading sets this and CloseLoadingDialog clears it, so a panel that finishes loading
        /// after closing is not shown.
        /// </summary>
        private bool _isOpenLoading;
        private LoadingDialog _loadingDialog;
        private float _loadingPercent;
        private  readonly static string[] _loadingBGName = new string[]
		    { 
			    "media/UI/Loading/loading_bg.dat", 
			    "media/UI/Loading/loading_bg01.dat", 
			    "media/UI/Loading/loading_bg02.dat", 
			    "media/UI/Loading/loading_bg03.dat", 
			    "media/UI/Loading/loading_bg04.dat" 
		    };


        public static LoadingLogic Instance()
        {
            return _loadingLogic;
        }


        void Awake()
        {
            _loadingLogic = this;

            GameObject gameObject = GameObject.Find( "Loading" );
            if ( gameObject != null )
            {
                // The background component is added to the "Loading" object and closed at once; it
                // stays hidden until OpenLoading.
                _loadingBackgroundDialog = gameObject.AddComponent < LoadingBackgroundDialog >();
                _loadingBackgroundDialog.Close();

            }
            else
            {
                Module.Log.Error( "LoadingLogic.Awake no loading" );
            }
        }


        void ShowLoadingBackground()
        {

            if ( _loadingBackgroundDialog != null )
            {
                _loadingBackgroundDialog.Show();
            }
        }

        void HideLoadingBackground()
        {
            if ( _loadingBackgroundDialog != null )
            {
                _loadingBackgroundDialog.Close();
            }
        }

        //Is Show Loading
        public bool IsLoading()
        {
            if ( _loadingDialog == null )
                return false;

            return _loadingDialog.IsShow();
        }

        public void Update()
        {
            // The tip timer counts down each frame, and UpdateText picks a new tip only after it
            // runs out.
            if ( _loadingInfotime >= 0f )
            {
                _loadingInfotime -= Time.deltaTime;
            }
        }

        #region Loading Dialog

        /// <summary>
        /// The first three background choices use the first image before random picks begin.
        /// </summary>
        private int _beginLogingBGCount = 3;

        /// <summary>
        /// 开始显示加载界面
        /// </summary>
        public void OpenLoading()
        {
            _isOpenLoading = true;

            _loadingPercent = 0.0f;

            ShowLoadingBackground();

            bool isFirstLoading = true;
            // A new background image is chosen only when the loading dialog is not already
            // showing, so a second OpenLoading during loading keeps the current image.
            if ( _loadingDialog != null && _loadingDialog.IsShow() == true )
            {
                isFirstLoading = false;
            }

            if ( isFirstLoading == true )
            {
                //显示随机图
                ShowLoadingBG();
            }

            if ( _loadingDialog == null )
            {
                UIAssets.LoadUIPanel( "LoadingPanel.dat", LoadingDialogLoadCallback );
                return;
            }
            OnLoadLoadingDialog();
        }

        private void LoadingDialogLoadCallback(float progress)
        {
            if ( progress < 1.0f )
                return;
            OnLoadLoadingDialog();
        }

        private void OnLoadLoadingDialog()
        {
            if ( _loadingDialog == null )
            {
                _loadingDialog = UIAssets.CreateDialog < LoadingDialog >( "LoadingPanel.dat", "LoadingDialog" );

                _loadingDialog.onLoadingEnd = OnLoadEnd;
                _loadingDialog.onLoadingValueUpdate = OnValueUpdate;
            }
            // Covers the case where CloseLoadingDialog ran while the panel was still loading.
            if ( _isOpenLoading == false )
                return;

            _loadingDialog.Show();
            UpdateLoadingPercent();
            UpdateText();
        }

        /// <summary>
        /// 主界面的资源加载完成后调用这个函数来通知加载下一步步骤
        /// </summary>
        public void OnMainUILoadComplete()
        {
            float sceneProgress = World.WorldSingleton < World.SceneManager >.Instance().GetLoadProgress();
            float allProgress =  sceneProgress;
            if ( allProgress >= 1.0f )
            {
                CloseLoadingDialog();
            }
        }

        private void OnLoadEnd()
        {
            World.WorldSingleton < World.MapManager >.Instance().RemoveAllLoadPercentListener();

            // If the main UI is still loading, closing waits for OnMainUILoadComplete.
            if ( MainUILogic.Instance().IsMainUILoadComplete() )
            {
               CloseLoadingDialog();
            }

            // During the game-play step, the scene-side panels are refreshed once loading ends.
            if ( GameStepManager.Instance().IsGamePlayStep() )
            {
                MainUILogic.Instance().OpenSceneProfileDialog();
                MainUILogic.Instance().CloseOccupyInfoDialog();
                SmallMapLogic.Instance().ChekMapOccupyButton();

                //打开游戏内容推荐面板
                GameContentLogic.Instance().CheckAutoOpen();
            }
        }

        private void UpdateLoadingPercent()
        {
            _loadingDialog.SetLoadingProgress( _loadingPercent, false );

            OnValueUpdate( _loadingPercent );
        }

        private void OnValueUpdate(float value)
        {
            if ( _loadingDialog != null )
            {
                OnUpdatePercent( value );
            }
        }

        private void OnUpdatePercent(float value)
        {
            // Truncates to a whole percent; for example, 0.456 gives 45 and "45%".
            int count = (int)(value * 100);
            string countStr = string.Format("{0}%", count);
        }

        /// <summary>
        /// 设置进度条的百分比
        /// </summary>
        /// <param name="percent">进度条的百分比</param>
        public void SetLoadingValue(float percent)
        {
            // Clamps the value to 0..1, so 1.3 becomes 1.0. The value is kept even without a
            // dialog, so the next show applies it.
            if ( percent < 0.0f )
                percent = 0.0f;

            if ( percent > 1.0f )
                percent = 1.0f;

            _loadingPercent = percent;

            if ( _loadingDialog == null )
            {
                return;
            }

            _loadingDialog.SetLoadingProgress( _loadingPercent, true );
        }

        /// <summary>
        /// 关闭加载界面
        /// </summary>
        public void CloseLoadingDialog( )
        {
            _isOpenLoading = false;

            // Unity's object truth test also treats a destroyed dialog as absent.
            if ( _loadingDialog )
            {
                _loadingDialog.Close();
            }

            HideLoadingBackground();

            _loadingPercent = 0.0f;
        }
        #endregion


        public string[] LoadingBGName
        {
            get
            {
                return _loadingBGName;
            }
        }

        private void ShowLoadingBG()
        {
            if ( _loadingBackgroundDialog != null )
            {
                // Random.Range with ints excludes the upper bound, so any of the five names can be
                // picked.
                int index = Random.Range( 0, _loadingBGName.Length );

                // The counter drops on every call: 3 to 2, 2 to 1 and 1 to 0 keep index 0, and
                // from the fourth call on, the random index is used.
                if ( ( _beginLogingBGCount -= 1 ) >= 0 )
                {
                    index = 0;
                }

                _loadingBackgroundDialog.SetLoadingBackground( _loadingBGName[index] );
            }
        }

        //随机文本
        private void UpdateText()
        {
            // While the timer runs, the current tip stays; otherwise a random tip is set and the
            // timer restarts at 3 seconds.
            if ( _loadingInfotime > 0f )
                return;

            _loadingInfotime = 3f;

            string text = LoadingData.Instance().RandomText();
            if ( _loadingDialog != null )
            {
                _loadingDialog.SetLoadingText( text );
            }
        }
    }
}
