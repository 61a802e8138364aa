/*
 * Central helper for UI assets: it holds asset file names relative to UI_PATH and cached icon
 * atlases, and it loads a panel's dependency bundles, instantiates panels, registers them with
 * PanelManager and attaches Dialog components to their children. Loading comes before creation:
 * LoadUIPanel makes sure a panel's dependency bundles are present and reports through the progress
 * callback, then CreateUIPanel or CreateDialog instantiates the prefab, whose dependencies
 * PanelManager reference-counts. A second, delayed preload list is loaded through LoadPreload2,
 * with its progress fed into the UIAssetsLoader singleton. UpdateItemIcon fills an item slot from
 * an item template using the cached atlases.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using VFS;
using Engine;
using Engine.Utility;
using Game.UI;
using System;
using System.Reflection;

namespace Game.UI
{
public class UIAssets
{
    /// <summary>
    /// Every name constant below is relative to this folder; CreateUIPanel and UnloadUIAssets
    /// prepend it.
    /// </summary>
    public const string UI_PATH = "media/UI/";

    public const string SKILL_PREFAB = "SkillPrefab.dat";
    public const string LOGIN_ALTAS = "LoginPrefab.dat";
    public const string ROLE_CREATE_PREFAB = "RoleCreatePrefab.dat";
    public const string ROLE_CREATE_1_PREFAB = "CreateRole1Prefab.dat";
    public const string ROLE_CREATE_2_PREFAB = "CreateRole2Prefab.dat";
    public const string SKILLCONTROL_PREFAB = "SkillControlPrefab.dat";
    public const string COMMON_PREFAB2 = "CommonPrefab2.dat";
    public const string COMMON_BG_02_PREFAB = "CommonBg02Prefab.dat";
    public const string SPELL_PREFAB = "SpellPrefab.dat";

    
	public const string CONSOLE = "ConsolePanel.dat";
	public const string DEBUG = "DebugPanel.dat";
	public const string LOGIN = "LoginPanel.dat"; 
	public const string ROLECREATE = "RoleCreatePanel.dat";
    public const string MAINUI = "MainUIPanel.dat";
	public const string FUNCTION = "FunctionPanel.dat";
    public const string MAINUI_TOP = "MainUITopPanel.dat";
	public const string JOYSICK = "JoyStickPanel.dat";
	public const string LOADING = "LoadingPanel.dat";
    public const string COMBATFX = "CombatFXPanel.dat";
    public const string CONFIRM = "ConfirmPanel.dat";
    public const string ACTIVITY = "ActivityPanel.dat";
    public const string FACTION = "FactionPanel.dat";
	public const string QUEST = "QuestPanel.dat";
	public const string QUEST_TRACE = "QuestTracePanel.dat";
	public const string ITEM = "ItemPanel.dat";
	public const string ITEM_DETAIL = "ItemDetailPanel.dat";
	public const string ITEM_REMAKE = "ItemRemakePanel.dat";
	public const string ITEM_COMPOSE = "ItemComposePanel.dat";
	public const string MAP = "MapPanel.dat";
	public const string FRIEND = "FriendPanel.dat";
	public const string SPELL = "SpellPanel.dat";
	public const string MAIL = "MailPanel.dat";
	public const string CHAT = "ChatPanel.dat";
    public const string CHAT_TOP = "ChatTopPanel.dat";
	public const string BILLBOARD = "BillboardPanel.dat";
	public const string TUTORIAL = "TutorialPanel.dat";
	public const string GAMELEVEL = "GameLevelPanel.dat";
	public const string BATTLEFIELD = "BattleFieldPanel.dat";
    public const string AUCTION = "AuctionPanel.dat";
    public const string POPUP = "PopupPanel.dat";
    public const string TREASURE_HUNT = "TreasureHuntPanel.dat";
    public const string SHOP = "ShopPanel.dat";
    public const string GUILD = "GuildPanel.dat";
    public const string GUILD_DOMAIN = "GuildDomainPanel.dat";
    public const string TOOLTIP = "ToolTipPanel.dat";
    public const string SCENARIO = "ScenarioPanel.dat";
    public const string MALL = "MallPanel.dat";
    public const string REQUEST = "RequestPanel.dat";
    public const string WING = "WingPanel.dat";
    public const string FATE = "FatePanel.dat";
    public const string TEAM = "TeamPanel.dat";
    public const string PET = "PetPanel.dat";
    public const string RIDE = "RidePanel.dat";
    public const string EXCHANGE = "ExchangePanel.dat";
    public const string PULSE = "PulsePanel.dat";
    public const string SYSTEM_SETTING = "SystemSettingPanel.dat";
    public const string LADDER = "LadderPanel.dat";
    public const string VIP = "VIPInfoPanel.dat";
    public const string JOB = "JobPanel.dat";
    public const string WELFARE = "WelfarePanel.dat";
    public const string PAY = "PayPanel.dat";
    public const string ACTIVITY_GAMELEVEL = "ActivityGameLevelPanel.dat";
    public const string MASK = "MaskPanel.dat";
    public const string WEB_ACTIVITY = "WebActivityPanel.dat";
    public const string TIME_SCROLL = "TimeScrollPanel.dat";
    public const string DOMAIN_SCORE = "DomainScorePanel.dat";
    public const string AUXBOT = "AuxBotPanel.dat";
    public const string RESULT = "ResultPanel.dat";
    public const string SCORE = "ScorePanel.dat";
    public const string ROLE_IMPROVE = "RoleImprovePanel.dat";
    public const string PUSH = "AccuratePushPanel.dat";
    public const string COMMON_INFO = "CommonInfoPanel.dat";
    public const string TITLE = "TitlePanel.dat";
    public const string ACTIVITY_INVITE = "ActivityInvitePanel.dat";
    public const string GAME_CONTENT = "GameContentPanel.dat";
    public const string ACHIEVEMENT = "AchievementPanel.dat";
    public const string AUTO_USE = "AutoUsePanel.dat";
    public const string COUPLE = "CouplePanel.dat";
    public const string BROTHERHOOD = "BrotherhoodPanel.dat";
    public const string SCREEN_EFFECT = "ScreenEffectPanel.dat";
    public const string CHEST = "ChestPanel.dat";
    public const string GOD_WEAPON = "GodWeaponPanel.dat";
    public const string SEAL = "SealPanel.dat";
    public const string ACTIVITY_RANK = "ActivityRankPanel.dat";
    public const string ACTIVITY_REWARD = "ActivityRewardPanel.dat";
    public const string NPC_RADAR = "NpcRadarPanel.dat";
    public const string RING = "RingPanel.dat";
    public const string EXAM = "ExamPanel.dat";

    /// <summary>
    /// Passed to AssetLoadManager.LoadAssets both for panel dependencies and for the delayed
    /// preload list.
    /// </summary>
    const int RES_LOAD_FRAME_COUNT = 350;
	
	/// <summary>
	/// The three atlases are null until InitAtlas runs. Their bundles are in PanelManager's preload
	/// set, so PanelManager's panel disposal does not delete them from under these references.
	/// </summary>
	private static UIAtlas s_petAtlas;

	private static UIAtlas s_itemAtlas = null;
	private static UIAtlas s_equipAtlas;

    public static UIAtlas GetPetAtlas()
    {
        return s_petAtlas;
    }

	public static UIAtlas GetItemAtlas()
	{
		return s_itemAtlas;
	}

	/// <summary>
	/// Pet souls use the pet atlas, equipment and moulds use the equip atlas, and a null template
	/// or any other item uses the item atlas.
	/// </summary>
	public static UIAtlas GetItemAtlas(ItemTemplate it)
	{
		if (it == null)
		{
			return s_itemAtlas;
		}

		if (it.IsPetSoul())
		{
			return s_petAtlas;
		}
		else if (it.IsEquip() || it.IsMould())
		{
			return s_equipAtlas;
		}
		
		return s_itemAtlas;
	}

	/// <summary>
	/// Reads the atlases from bundles that are already loaded; GetAltas logs and yields null for a
	/// bundle that is not.
	/// </summary>
	public static void InitAtlas()
	{
		s_petAtlas = GetAltas("media/UI/PetIconPrefab.dat");
		s_itemAtlas = GetAltas("media/UI/ItemPrefab.dat");
		s_equipAtlas = GetAltas("media/UI/EquipIconPrefab.dat");
	}
	
	
	/// <summary>
	/// Calls progress(1.0f) at once when the panel already exists, when it has no dependency list,
	/// or when every dependency bundle is already loaded; only otherwise does it start an
	/// asynchronous load that reports through the same callback.
	/// </summary>
	public static void LoadUIPanel(string strPanelName, AssetBundleManager.LoadProgress progress)
	{
		Panel panel = PanelManager.Instance().TryGetPanel(strPanelName);
		if (panel != null)
		{
		    if (null != progress)
		    {
		        progress(1.0f);
		    }
            else
		    {
		        Module.Log.Error("UIAssets.LoadUIPanel fatal progress is empty???");
		    }
			return;
		}
		
		List<string> depAssets = UIAssetData.Instance().GetDepData(strPanelName);

		if (null == depAssets)
		{
		    if (null != progress)
		    {
                progress(1.0f);
		    }
            return;
		}

        bool bNeed = false;
        foreach (var assetName in depAssets )
	    {
           // A missing bundle is expected here, and finding the first one is enough to require a
           // load.
           if (null == AssetBundleManager.Instance().GetAssetBundle(assetName , false))
           {
               bNeed = true;
               break;
           }
	    }

	    if (!bNeed)
	    {
		    if (null != progress)
		    {
                // On this path an exception thrown by the callback is logged instead of reaching
                // the caller.
                try
                {
                    progress(1.0f);
                }
                catch (Exception e)
                {
			        Module.Log.Error("UIAssets.LoadUIPanel " + e.Message);
                }
		    }
            return;
	    }

		World.WorldSingleton<World.MapManager>.Instance().PluginLoadPercentListener(UIAssetsLoader.Instance());
		VFS.AssetLoadManager.Instance().LoadAssets(depAssets, progress, RES_LOAD_FRAME_COUNT, true);
	}

    /// <summary>
    /// Set once the delayed preload list has finished loading or when there is nothing to delay;
    /// the shown code never resets it.
    /// </summary>
    private static bool s_bPreload2 = false;
    public static bool IsPreload2Complete()
    {
        if (!Main.Game.Instance().IsDelayLoad())
        {
            return true;
        }

        return s_bPreload2;
    }

    /// <summary>
    /// Repeated calls return early once the flag is set. With delayed loading off, or with an empty
    /// delay list, the preload counts as complete without loading anything.
    /// </summary>
    public static void LoadPreload2()
    {
        if (s_bPreload2)
        {
            return;
        }

        if (!Main.Game.Instance().IsDelayLoad())
        {
            s_bPreload2 = true;
            return;
        }
        var dependList = Main.Game.Instance().delayLoadList;

        if (dependList.Count == 0)
        {
            s_bPreload2 = true;
            return;
        }

        VFS.AssetLoadManager.Instance().LoadAssets(dependList, OnPreload2Loaded, RES_LOAD_FRAME_COUNT, true);
    }

    /// <summary>
    /// Values below 1 only update the loader's progress. At completion the flag is set before
    /// InitOthers and the HUD refresh, so IsPreload2Complete already returns true while they run.
    /// </summary>
    private static void OnPreload2Loaded(float percent)
    {
        UIAssetsLoader.Instance().Progress = percent;
        if (percent >= 1.0f)
        {
            s_bPreload2 = true;
            Main.Game.Instance().InitOthers();
            World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().RefreshAllHud();
        }
    }

    public static void UnloadUIAssets(string strAssetName)
	{
		// Takes the short asset name and deletes the bundle at UI_PATH plus that name.
		string strFullPath = UIAssets.UI_PATH + strAssetName;
		AssetBundleManager.Instance().DeleteAsset(strFullPath , false);
	}
	
	/// <summary>
	/// Same as CreateUIPanel, but returns the panel's GameObject and logs when the panel cannot be
	/// created.
	/// </summary>
	public static GameObject CreateUIAssets(string strAssetName)
	{
		Panel panel = CreateUIPanel(strAssetName);
		if (panel == null)
		{
            Module.Log.Error("UIAssets.CreateUIAssets cannot create panel:" + strAssetName);
			return null;
		}		
		return panel.gameObject;
	}
	
	/// <summary>
	/// Returns the registered panel when one exists, so repeated calls instantiate the prefab only
	/// once; returns null when instantiation fails.
	/// </summary>
	public static Panel CreateUIPanel(string strAssetName)
	{		
		Panel panel = PanelManager.Instance().TryGetPanel(strAssetName);
		if (panel != null)
		{
			return panel;
		}
		
		GameObject preload = null;
		string strFullPath = UIAssets.UI_PATH + strAssetName;
		preload = ResourceManager.Instance().Instantiate(strFullPath);
		
		if (preload == null)
		{
			return null;
		}
		panel = preload.AddComponent<Panel>();
		// The object is named without its extension, so "ShopPanel.dat" becomes "ShopPanel", and
		// that name keys the panel template lookup. The asset name must contain a '.', since
		// otherwise LastIndexOf returns -1 and Substring throws.
		preload.name = strAssetName.Substring(0 , strAssetName.LastIndexOf('.'));
        preload.SetActive(true);

        UIPanelTemplate template = UIPanelData.Instance().GetPanelTemplate(preload.name);
        if (template != null)
        {
            // A nonzero AutoDestroy allows disposal by PanelManager; without a template the panel
            // keeps the default false and is not auto-disposed.
            panel.AutoDestroy = template.AutoDestroy == 0 ? false:true;
        }
        // The panel is registered under the same short name it is looked up by, which is also the
        // name PanelManager later removes it by.
        panel.SetPanelName(strAssetName);
		PanelManager.Instance().AddPanel(strAssetName, panel);
		
		return panel;
	}

    #region Generic Dialog
    /// <summary>
    /// Finds the child dialogName under the panel and returns its existing T component, or adds one
    /// and registers it with the panel so that Panel.CanDispose and panel disposal cover it. A
    /// component that already existed is not registered again here.
    /// </summary>
    [Obfuscation(Exclude=true)]
    public static T CreateDialog<
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter") ]
        T>(string assetName, string dialogName) where T : Dialog
    {
        Panel panel = CreateUIPanel(assetName);
        if (panel == null)
        {
            return null;
        }

        GameObject go = panel.gameObject;
        if (go == null)
        {
            return null;
        }
        Transform t = go.transform.FindChild(dialogName);
        if (t == null)
        {
            Module.Log.Error("UIAsset.CreateDialog Failded " + assetName);
            return null;
        }
        T dialog =null;
        dialog = t.gameObject.GetComponent<T>();
        if (dialog != null)
        {
            return dialog;
        }
        dialog = t.gameObject.AddComponent<T>();
        panel.AddDialog(dialog);
        return dialog;
    }
    #endregion

    /// <summary>
    /// Returns the UIAtlas on the main asset of an already loaded bundle. It returns null, with an
    /// error, when the bundle is missing, when its main asset is not a GameObject, or when the
    /// asset has no UIAtlas; log set to false silences only this method's missing-bundle message.
    /// </summary>
    public static UIAtlas GetAltas(string strAssetName , bool log = true)
	{
		AssetBundle ab = AssetBundleManager.Instance().GetAssetBundle(strAssetName, log);
		// Unity's bool conversion treats a destroyed AssetBundle like null.
		if (!ab)
		{
            if (log)
            {
			    Module.Log.Error("ResourceManager.GetAltas can't find the resource" + strAssetName);
            }
			return null;
		}
		
		GameObject go = ab.mainAsset as GameObject;
		if (go == null)
		{
			Module.Log.Error("UIAssets.GetAltas invalid assetbundle:" + strAssetName);
			return null;
		}
		
		UIAtlas ret = go.GetComponent<UIAtlas>();
		if (ret == null)
		{
			Module.Log.Error("UIAssets.GetAltas no atlas:" + strAssetName);
		}
		
		return ret;
	}

	/// <summary>
	/// A null slot is ignored and an unknown item id empties the slot. Otherwise the slot gets the
	/// id as user data, the atlas chosen by item type, the icon, the quality sprite and effect, and
	/// the level sprite.
	/// </summary>
	public static void UpdateItemIcon(Engine.UI.UIItemSlot slot, ushort item)
	{
		if (slot == null)
		{
			return;
		}
		ItemTemplate it = ItemTemplateData.Instance().GetItemTemplate(item);
		if (it == null)
		{
		    slot.DeleteItem();
			return;
		}
		
		slot.SetUserData(item);
		
		slot.SetAtlas(UIAssets.GetItemAtlas(it));
		
		slot.SetIcon(it.Icon);
        // Quality is used directly as an index into both quality tables.
        slot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)it.Quality]);
        slot.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)it.Quality]);
		
		slot.SetLevel(it.GetLevelSpriteIndex());
	}
}
}

namespace Game.UI
{
    /// <summary>
    /// Lazily created singleton that represents UI asset loading in load-percent reporting: its
    /// weight is fixed at 0.5, and its percent is whatever was last written to Progress, either by
    /// OnPreload2Loaded or through the interface setter.
    /// </summary>
    internal class UIAssetsLoader : ILoadPercentListener
    {
        private static UIAssetsLoader s_inst;
        private float m_fProgress;

        public float Progress
        {
            get
            {
                return m_fProgress;
            }
            set
            {
                m_fProgress = value;
            }
        }

        public static UIAssetsLoader Instance()
        {
            return s_inst ?? (s_inst = new UIAssetsLoader());
        }
        #region ILoadPercentListener Members

        public float Percent
        {
            get { return 0.5f; }
        }

        float ILoadPercentListener.loadWeight { get { return Percent; } }
        float ILoadPercentListener.loadPercent { get { return Progress; } set { Progress = value; } }

        #endregion
    }
}
