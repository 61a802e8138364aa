using Engine;
using Engine.Audio;
using Engine.UI;
using Game.Control;
using Game.External;
using Game.GameLogic;
using Game.GameStep;
using Game.UI;
using Module;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using World;
using World.AoI;
using World.Loot;
using VFS;

namespace Game.Main
{
	public class Game : MonoBehaviour
	{
        public static Game Instance()
        {
            return _instance;
        }

        void Awake()
        {
#if !UNITY_EDITOR
			Debug.Log(SystemInfo.deviceUniqueIdentifier);
			Debug.Log(SystemInfo.deviceModel);
#endif

            _instance = this;
            _deltaStartTime = 0f;

			if (string.IsNullOrEmpty(GameConfig.VERSION)) {
				GameConfig.VERSION = "Internal";
			}

            GameConfig.Init("Sword7cn.lang");
			if(GameConfig.LANG == "p7") {
				GameConfig.LANG = "vt";
			}
			else if(GameConfig.LANG == "p7cn") {
				GameConfig.LANG = "zhCN";
			}

			ExtSDK.Init();		
			Module.Log.logLevel = Module.Log.LogLevel.Error; 
            ConsoleHelper.Start();
            ReadDebugSetting();

            _EngineSheath = new Sheath();
            WorldManager wmgr = WorldManager.Instance();

            GameLayer.InitLayerID();
            GameShader.Init();

            DontDestroyOnLoadAllObjects();
            CreateSplash();

            DebugLogic.Instance().CloseStatsPanel();
        }
		
		    void ReadDebugSetting()
		    {
			    string debugFile = GameConfig.PERSISTENT_PATH + "debug.json";
			    if (File.Exists(debugFile)) {
		            try {
				        string txt = File.ReadAllText(debugFile);
				        DebugSetting setting = LitJson.JsonMapper.ToObject<DebugSetting>(txt);
				        if (setting != null) {
					        Module.Log.logLevel = (Module.Log.LogLevel)setting.logLevel;
				        }
			        }
			        catch(Exception) {

			        }
		        }
		    }

        private void CreateSplash()
        {
            _LoadPercentHelper = new LoadPercentHelper();
            _SplashRoot = GameObject.Find("Splash");
            _Tween = _SplashRoot.GetComponentInChildren<TweenAlpha>();
            _Tween.enabled = false;
            _Tween.SetOnFinished(OnSplashClose);
            _SplashProgress = UIComponent.FindObjectComponent<UpdateProgressBar>("SplashProgress");
            _SplashProgress.SetProgress(0f);

            _LogoDialog = UIComponent.GetChild<LogoDialog>(_SplashRoot, "LogoDialog", false);
            string iconName = "logo_zhCN";
            if (!string.IsNullOrEmpty(GameConfig.LANG))
                iconName = "logo_" + GameConfig.LANG;
            if (_LogoDialog != null)
                _LogoDialog.SetLogo(iconName);
        }

        private void DontDestroyOnLoadAllObjects()
        {
            GameObject[] allGo = Resources.FindObjectsOfTypeAll<GameObject>();
            for (int i = 0; i < allGo.Length; ++i)
            {
                DontDestroyOnLoad(allGo[i]);
            }
        }

		void OnApplicationQuit() {

            ConsoleHelper.Stop();
			World.CommManager.Instance().Disconnect();

		}

        void Start()
        {
            CameraController.Instance().SetEnable(false);

            AssetLoadManager.Instance().LoadBytes(DATA_LOCALIZATION, OnLoadLocalizationBytesComplete, null);

            // load to dependency
            List<string> list = new List<string>();
            list.Add("media/UI/Font/NormalFont.dat");
            list.Add("media/UI/CommonPrefab.dat");
			AssetLoadManager.Instance().LoadAssets(list, new AssetBundleManager.LoadProgress(OnLoadTempDepFileProgress), 500, false);

            AssetLoadManager.Instance().LoadText(PRELOAD_PATH2, OnLoadPreloadPath2Complete);
            AssetLoadManager.Instance().LoadText(PRELOAD_PATH, OnLoadPreloadPathComplete);
        }

        public List<string> delayLoadList { get { return _DelayLoadList; } }

        void OnLoadPreloadPath2Complete(string url, string content, object param)
        {
            if(string.IsNullOrEmpty(content)) return;
            string[] array = content.Split(S_SPLIT_LINES, StringSplitOptions.RemoveEmptyEntries);
            if( array != null && array.Length > 0)
                _DelayLoadList.AddRange(array);

        }

        public bool IsDelayLoad()
        {
            return _DelayLoadList.Count > 0;
        }

		void OnLoadPreloadPathComplete(string url, string content, object param)
        {
            OnLoadPathComplete(content);
        }

        private void OnLoadPathComplete(string content)
        {
            List<string> pathList = new List<string>();
            if (string.IsNullOrEmpty(content))
                Log.Error("Game.OnLoadPreloadPathComplete empty content");
            else
            {
                string[] array = content.Split(S_SPLIT_LINES, StringSplitOptions.RemoveEmptyEntries);
                if (array != null && array.Length > 0)
                    pathList.AddRange(array);
            }


            if (pathList.Count == 0)
            {
                pathList.Add("media/UI/CommonBgPrefab.dat");
                pathList.Add("media/UI/ItemPrefab.dat");
                pathList.Add("media/UI/PetIconPrefab.dat");
                pathList.Add("media/UI/EquipIconPrefab.dat");
                pathList.Add("media/UI/HudPanel.dat");
                pathList.Add("media/UI/HudFXPanel.dat");
                pathList.Add("media/UI/CombatFXPrefab.dat");
                pathList.Add("media/UI/ConfirmPanel.dat");

                pathList.Add("media/UI/ToolTipPanel.dat");
                pathList.Add("media/Map/508.dat");
            }


            AssetLoadManager.Instance().Enqueue(pathList);
            
            AssetLoadManager.Instance().Enqueue(DATA_COMPOSE); // Compose.bin
            
            Data.DataManager.Instance().LoadAllFile();
            AssetLoadManager.Instance().LoadCurQueue(new AssetBundleManager.LoadProgress(OnLoadResProgress), true);
        }

        void OnLoadLocalizationBytesComplete(string url, byte[] assetObj, object param)
        {
            if (assetObj == null)
                return;

            Localization.loadFunction = LoadLocalizationBytes;
            Localization.language = GameConfig.LANG;

            _SplashProgress.SetText(Localization.Get("SplashLoading"));
        }

        static byte[] LoadLocalizationBytes(string filename)
        {
            return AssetBundleManager.Instance().GetBytes(DATA_LOCALIZATION);
        }

        void OnLoadTempDepFileProgress(float percent)
        {
            if (percent < 1f)
                return;
        }

        void OnLoadResProgress(float percent)
        {
            _LoadPercentHelper.loadResPercent = percent;
            _SplashProgress.SetProgress(_LoadPercentHelper.GetShowPercent());
            if (percent < 1f)
                return;

            StartCoroutine(LoadData());
        }

        IEnumerator LoadData()
        {
            yield return new WaitForSeconds(0.001f);

            float curTime = Time.realtimeSinceStartup;
            Log.Info(String.Format("[Game] Loading - {0:f3}s", (curTime - _deltaStartTime)));
            Data.DataManager.Instance().onLoadComplete = OnLoadDataComplete;
            Data.DataManager.Instance().onLoadProgress = OnLoadDataProgress;
            _deltaDataLoadingTime = Time.realtimeSinceStartup;
            Data.DataManager.Instance().LoadAllData();
        }

        void OnLoadDataProgress(float percent)
        {
            _LoadPercentHelper.loadDataPercent = percent;
            _SplashProgress.SetProgress(_LoadPercentHelper.GetShowPercent());
        }

        void OnLoadDataComplete()
        {
            _SplashProgress.SetProgress(_LoadPercentHelper.GetShowPercent());
            Log.Info(String.Format("[Game] DataManager.LoadAllData() - {0:f3}s", (Time.realtimeSinceStartup - _deltaDataLoadingTime)));
            float halfDeltaTime = Time.realtimeSinceStartup;
            EntityProperty.LoadDataCache(AssetBundleManager.Instance().GetBytes(DATA_COMPOSE));
            Log.Info(String.Format("[Game] EntityProperty.LoadDataCache() - {0:f3}s", (Time.realtimeSinceStartup - halfDeltaTime)));

            RoleCreateLogic.Instance().PreloadAllRoleCreateRes();

            AssetLoadManager.Instance().LoadCurQueue(new AssetBundleManager.LoadProgress(OnLoadEntityProgress), true);
        }

        //加载动画指令
        void LoadAnimationSeqData()
        {
            Dictionary<int, Data.AnimationTemplate> animlist = Data.AnimationData.Instance().hbg;
            foreach (KeyValuePair<int, Data.AnimationTemplate> kv in animlist)
            {
                Data.AnimationTemplate temp = kv.Value;
                AnimationControl.AddAnimationSeqEntry(temp.ID, temp.AnimationName, temp.FadeLength, temp.Priority);
            }
        }

        void OnLoadEntityProgress(float percent)
        {
            _LoadPercentHelper.loadEntityPercent = percent;
            _SplashProgress.SetProgress(_LoadPercentHelper.GetShowPercent());
            if (percent < 1f)
                return;

            Log.Info(String.Format("[Game] Total - {0:f3}s", (Time.realtimeSinceStartup - _deltaStartTime)));

            StartAudioSystem();
        }

		void StartAudioSystem()
		{
			_LoadPercentHelper.SetComplete();
			_SplashProgress.SetProgress(1.0f, false);

            AudioSystem.Instance().SetAudioVolume((int)AudioCategory.kUI, Data.GlobalValueData.DEFAULT_SOUND_VOLUME);
            AudioSystem.Instance().SetAudioVolume((int)AudioCategory.kWorld, Data.GlobalValueData.DEFAULT_SOUND_VOLUME);
            AudioSystem.Instance().SetMutexSoudVolume(Data.GlobalValueData.DEFAULT_SOUND_VOLUME);
            AudioSystem.Instance().SetBGMVolume(Data.GlobalValueData.DEFAULT_MUSIC_VOLUME);

            LootObject.GRAVITY_FACTOR = -Data.GlobalValueData.LOOT_ACCELERATE;
            AudioContainer.MAX_AUDIO_COUNT = Data.GlobalValueData.HIT_SOUND_COUNT;
            TeamDataManager.MAX_MEMBER_COUNT = Data.GlobalValueData.MAX_TEAM_MEMBER_COUNT;
            AoIFXManager.MAX_FX_COUNT = Data.GlobalValueData.MAX_FX_COUNT;
            GameConfig.GOV_REVIEW = (Data.GlobalValueData.GOV_REVIEW != 0 || false);
            ChatVoiceLogic.MAX_VOICE_TIME = Data.GlobalValueData.MAX_SPEAK_TIME;
            ChatLogic.DEFAULT_AUTOPLAY_FLAG = Data.GlobalValueData.AUTO_PLAY_VOICE_FLAG;
            ChatInstManager.MAX_CHAT_COUNT = Data.GlobalValueData.CHAT_CHANNEL_HISTORY_COUNT;
            ChatLogic.MAX_HISTORY_COUNT = Data.GlobalValueData.CHAT_TOTOAL_HISTORY_COUNT;

            if (Data.GlobalValueData.RESOUCE_TIME > 0.0f)
                EntityComponentManager.ACTIVE_TIME = Data.GlobalValueData.RESOUCE_TIME;

            //时间格式
            GlobalVar.YEAR = Data.GlobalStringData.YEAR;
            GlobalVar.MONTH = Data.GlobalStringData.MONTH;
            GlobalVar.DAY = Data.GlobalStringData.DAY;
            GlobalVar.HOUR = Data.GlobalStringData.HOUR;
            GlobalVar.MINUTE = Data.GlobalStringData.MINUTE;
            GlobalVar.SECOND = Data.GlobalStringData.SECOND;

            //LOD
            AoILODManager.LOD_CELL_SIZE = Data.GlobalValueData.LOD_CELL_SIZE;
            AoILODManager.LOD_UPDATE_TIME = Data.GlobalValueData.LOD_UPDATE_TIME;
            AoILODManager.LOD_DIST_RATE = Data.GlobalValueData.LOD_DIST_RATE;
            AoILODManager.LOD_COUNT_RATE = Data.GlobalValueData.LOD_COUNT_RATE;

            LoadAnimationSeqData();

            if(!IsDelayLoad())
                InitOthers();

            GC.Collect();
            StartCoroutine(WaitAndStartGame());
        }

		// some minor initialization
        public void InitOthers()
        {
            HudPanel.initDepComplete = true;
            HudFXPanel.initDepComplete = true;

            HudPanel.InitPool();
            HudFXPanel.InitPool();
            
			UIAssets.InitAtlas();
			RepositoryListItemData.InitPool();
			SystemParamLogic.Instance().Init();
			SystemConfigLogic.Instance().InitSystemConfig();
            World.CrossMapPathFinder.Instance().InitMapLink();

            ReleaseTempManifest();
        }

        private IEnumerator WaitAndStartGame()
        {
            //等待0.1秒让 animator 有时间释放资源，
            //这样才不会导致 所有动画数据全部加载，再立刻release
            yield return new WaitForSeconds(0.1f);
            GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_LOGIN); 
        }

        void ReleaseTempManifest()
        {
            AssetBundleManager.Instance().DeleteBytes(DATA_COMPOSE);
        }

        public void HideSplash()
        {
            if (_SplashProgress != null)
            {
                _SplashProgress.SetVisible(false);
            }

            if (_LogoDialog != null)
                _LogoDialog.FadeOut();

            if (_Tween != null)
            {
                _Tween.enabled = true;
            }

        }

        public void HideLogo()
        {
            if (_LogoDialog != null)
            {
                _LogoDialog.SetLogo(string.Empty);
            }
        }

        void OnSplashClose()
        {
            _SplashProgress = null;
            _Tween = null;
			_LogoDialog = null;
            if (_SplashRoot != null)
            {
                GameObject.Destroy(_SplashRoot);
                _SplashRoot = null;
            }
            DebugLogic.Instance().OnSplashDestroy();
        }

        private static Game _instance;
        private Sheath _EngineSheath;
        private float _deltaStartTime;
        private const string DATA_LOCALIZATION = "media/Data/Localization.csv";
        private const string DATA_COMPOSE     = "media/Compose.bin";
        private const string PRELOAD_PATH     = "media/Preload.bin";
		public const string PRELOAD_PATH2	  = "media/Preload2.bin";
		List<string>			_DelayLoadList = new List<string>();
		LoadPercentHelper		_LoadPercentHelper;

        static readonly char[]	S_SPLIT_LINES = new char[2]{'\r', '\n'};

        private GameObject _SplashRoot;
        private TweenAlpha _Tween;
        private UpdateProgressBar _SplashProgress;
        private float _deltaDataLoadingTime;
        private LogoDialog _LogoDialog;

    }

	class LoadPercentHelper
	{
		const float	LOAD_RES_PERCENT             = 0.6f;
		const float	LOAD_DATA_PERCENT            = 0.3f;
		const float LOAD_ENTITY_PERCENT          = 0.099999964f;
		
		public float loadResPercent = 0f;
		public float loadDataPercent = 0f;
		public float loadEntityPercent = 0f;
		
		public float GetShowPercent() {
			return loadResPercent * LOAD_RES_PERCENT
				+ loadDataPercent * LOAD_DATA_PERCENT
				+ loadEntityPercent * LOAD_ENTITY_PERCENT;
		}
		
		public void SetComplete() {
			loadResPercent = 1f;
			loadDataPercent = 1f;
			loadEntityPercent = 1f;
		}
		
		public void Reset() {
			loadResPercent = 0f;
			loadDataPercent = 0f;
			loadEntityPercent = 0f;
		}
	}

	[System.Reflection.Obfuscation(Exclude = true)]
	class DebugSetting {
		public int	logLevel;
	}

	/// <summary>
	/// The sheath the Game keeps around the engine for its lifetime; it holds nothing of its own.
	/// </summary>
	class Sheath
	{
	}

	/// <summary>The audio groups of AudioSystem.</summary>
	enum AudioCategory { kUI = AudioSystem.GROUP_UI, kWorld = AudioSystem.GROUP_FX }
}
