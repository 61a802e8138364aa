/*
 * Manages the player's system settings: option toggles, graphic quality, audio, visible-player
 * limit and the auxiliary bot (仙童) settings, all kept as int bitmasks and stored in PlayerPrefs.
 * Each option toggle has a SystemConfigCoreBase subclass that applies its effect in DoExecute.
 * SystemConfigLogic keeps these objects in an array indexed by option number, and option number n
 * is stored in bit n-1 of mSystemConfig. InitSystemConfig must run first: it loads the stored
 * values, may lower quality when free memory is low, fills defaults from the quality table and
 * applies every setting. The settings dialog writes back through callbacks, which are ignored
 * while the dialog is being refreshed, and all values are saved when the dialog closes.
 */
using UnityEngine;
using Game.UI;
using Game.External;
using Data;
using Engine.Utility;
using Engine.Audio;
using VFS;
using World;
using World.AoI;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.C2S_Common;

namespace Game.GameLogic
{
    /// <summary>
    /// Base for one toggleable option: it holds the checked state and leaves the effect to the
    /// DoExecute override.
    /// </summary>
    public class SystemConfigCoreBase
    {
        private int _soonfigIndex;
        private SystemConfigTemplate mSoonfigTemplate;
        protected bool _isCheck;
        protected SystemConfigDialog _dialog;

        /// <summary>
        /// Stores the option number and looks up that option's config template by the same number.
        /// </summary>
        public SystemConfigCoreBase(int index)
        {
            _soonfigIndex = index;
            mSoonfigTemplate = SystemConfigData.Instance().GetSystemConfig(_soonfigIndex);
        }

        /// <summary>
        /// Setting the current value again does nothing, including no DoExecute. Passing
        /// noExecute=true records the new state silently, which InitSystemConfig uses before it
        /// calls DoExecute itself.
        /// </summary>
        public void SetCheck(bool isCheck, bool noExecute = false)
        {
            if (_isCheck == isCheck)
            {
                return;
            }

            _isCheck = isCheck;

            if (false == noExecute)
            {
                DoExecute();
            }
        }

        /// <summary>
        /// Empty in the base; subclasses apply their option from _isCheck.
        /// </summary>
        public virtual void DoExecute()
        {
        }

        public bool IsEnable()
        {
            return _isCheck;
        }
    }

    public class SystemConfig_TransLook : SystemConfigCoreBase
    {
        public SystemConfig_TransLook(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            // Only applied while a main player exists; otherwise the stored state is kept and is
            // applied when InitSystemConfig next calls DoExecute.
            if (MainPlayer.isValid)
            {
                MainPlayer.Instance().SetTransLook(_isCheck);
            }
        }
    }

    public class SystemConfig_DamageDigit : SystemConfigCoreBase
    {
        public SystemConfig_DamageDigit(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            // Writes a static flag on Unit, so it takes effect for every unit at once.
            Unit.SHOW_DAMAGE_DIGIT = _isCheck;
        }
    }

    public class SystemConfig_AutoCamera : SystemConfigCoreBase
    {
        public SystemConfig_AutoCamera(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            base.DoExecute();
            // Forwards to SystemConfigLogic, which turns camera zoom off while automatic camera
            // control is on.
            SystemConfigLogic.Instance().SetAutoCameraControl(_isCheck);
        }
    }
    
    public class SystemConfig_HUD : SystemConfigCoreBase
    {
        public SystemConfig_HUD(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            base.DoExecute();
            WorldSingleton<AoIObjectManager>.Instance().SetShowHud(_isCheck);
        }
    }

    public class SystemConfig_RefuseTeam : SystemConfigCoreBase
    {
        public SystemConfig_RefuseTeam(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            base.DoExecute();
            RequestLogic.Instance().SetRefuseTeam(_isCheck);
        }
    }

    public class SystemConfig_HideFX : SystemConfigCoreBase
    {
        public SystemConfig_HideFX(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            base.DoExecute();
            // The option means hide, so it is inverted before being passed to the visibility
            // setter: checked gives SetFXVisible(false).
            WorldSingleton<AoIObjectManager>.Instance().SetFXVisible(!_isCheck);
        }
    }

    public class SystemConfig_HideModel : SystemConfigCoreBase
    {
        public SystemConfig_HideModel(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            WorldSingleton<AoIObjectManager>.Instance().SetHidePlayer(_isCheck);
        }
    }

    // 自定义HUD显示：各种角色
    public class SystemConfig_HUD_PLAYER : SystemConfigCoreBase
    {
        public SystemConfig_HUD_PLAYER(int index)
            : base( index )
        {
        }

        public override void DoExecute()
        {
            // The four custom HUD options each toggle one HudType flag on the AoI object manager,
            // using the current checked state.
            WorldSingleton<AoIObjectManager>.Instance().SetHudFlag( (uint)HudType.PLAYER, this.IsEnable() );
        }
    }

    public class SystemConfig_HUD_NPC : SystemConfigCoreBase
    {
        public SystemConfig_HUD_NPC( int index )
            : base(index)
        {
        }

        public override void DoExecute()
        {
            WorldSingleton<AoIObjectManager>.Instance().SetHudFlag( (uint)HudType.NPC_MONSTER, this.IsEnable() );
        }
    }

    public class SystemConfig_HUD_PET : SystemConfigCoreBase
    {
        public SystemConfig_HUD_PET( int index )
            : base(index)
        {
        }

        public override void DoExecute()
        {
            WorldSingleton<AoIObjectManager>.Instance().SetHudFlag( (uint)HudType.PET, this.IsEnable() );
        }
    }

    public class SystemConfig_HUD_HP : SystemConfigCoreBase
    {
        public SystemConfig_HUD_HP( int index )
            : base(index)
        {
        }

        public override void DoExecute()
        {
            WorldSingleton<AoIObjectManager>.Instance().SetHudFlag( (uint)HudType.HEAD, this.IsEnable() );
        }
    }

    public class SystemConfig_GOD_WEAPON_SKILL : SystemConfigCoreBase
    {
        public SystemConfig_GOD_WEAPON_SKILL(int index)
            : base(index)
        {
        }

        public override void DoExecute()
        {
            // Writes the auxiliary bot's static flag directly; SetGtpSetting writes the same flag
            // from mGtpSetting.
            AuxBotCoreBase.useGodWeaponSkill = _isCheck;
        }
    }



    /// <summary>
    /// 系统设置
    /// </summary>
    public class SystemConfigLogic : LogicBase
    {
        /// <summary>
        /// 手机游戏中最大限制玩家数量
        /// </summary>
        private const int PHONE_MAX_PLAYER_COUNT = 150;
        /// <summary>
        /// 手机中画质非最高的最大限制玩家数量
        /// </summary>
        private const int PHONE_MAX_PLAYER_COUNT_MID = 250;

        /// <summary>
        /// 配置项索引，内存分配相关
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_MEMORY = 0; 
        /// <summary>
        /// 配置项索引，是否置底
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_TRANSLOOK = 1;
        /// <summary>
        /// 配置项索引，伤害数字
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_DAMAGEDIGIT = 2;
        /// <summary>
        /// 配置项索引，自动镜头
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_AUTOCAMERA = 3;
        /// <summary>
        /// 配置项索引，头顶HUD显示
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HUD = 4;
        /// <summary>
        /// 配置项索引，拒绝队伍邀请
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_REFUSETEAM = 5;
        /// <summary>
        /// 配置项索引，隐藏光效
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HIDEFX = 6;
        /// <summary>
        /// 配置项索引，隐藏角色模型
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HIDEMODEL = 7;
        /// <summary>
        /// 配置项索引，自定义头顶HUD显示：玩家
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HUD_PLAYER = 8;
        /// <summary>
        /// 配置项索引，自定义头顶HUD显示：NPC
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HUD_NPC = 9;
        /// <summary>
        /// 配置项索引，自定义头顶HUD显示：宠物
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HUD_PET = 10;
        /// <summary>
        /// 配置项索引，自定义头顶HUD显示：血量
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_HUD_HP = 11;
        /// <summary>
        /// Not covered by the _systemConfigLogics array or by the option loops, which all stop at
        /// SYSTEM_CONFIG_INDEX_HUD_HP.
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_GOD_WEAPON_SKILL = 12;

        /// <summary>
        /// 从SYSTEM_CONFIG_INDEX_TRANSLOOK开始有效
        /// </summary>
        private const int SYSTEM_CONFIG_INDEX_START = 1;

        /// <summary>
        /// 游戏中画质级别：低
        /// </summary>
        public const int GRAPHIC_QUALITY_LOW = 0;
        /// <summary>
        /// 游戏中画质级别：中
        /// </summary>
        public const int GRAPHIC_QUALITY_MIDDLE = 1;
        /// <summary>
        /// 游戏中画质级别：高
        /// </summary>
        public const int GRAPHIC_QUALITY_HIGH = 2;
        /// <summary>
        /// Count of quality levels 0 to 2, which are used as column indexes into the config tables
        /// and GlobalValueData.FRATE_RATE.
        /// </summary>
        public const int GRAPHIC_QUALITY_COUNT = 3;

        private static SystemConfigLogic mInstance = null;
        /// <summary>
        /// 当前画质设置
        /// </summary>
        private int _nowQuality;
        /// <summary>
        /// 是否存在自定义配置
        /// </summary>
        private bool _customerConfig = false;
        /// <summary>
        /// 最大可见玩家数量
        /// </summary>
        private int _playerCount = 0;

        /// <summary>
        /// Indexed by option number 0 to 11. Slot 0 (memory) is always null because that row only
        /// supplies the player-count limit per quality.
        /// </summary>
        private SystemConfigCoreBase[] _systemConfigLogics = new SystemConfigCoreBase[(int)SYSTEM_CONFIG_INDEX_HUD_HP + 1];

        /// <summary>
        /// 游戏设置对话框
        /// </summary>
        public SystemConfigDialog _systemConfigDialog = null;
        /// <summary>
        /// 正在刷新设置界面，忽略界面回调
        /// </summary>
        private bool _isRefreshingDialog = false;

        /// <summary>
        /// 系统配置项存储键
        /// </summary>
        private const string PERFS_SYSTEMCONFIG_KEY = "SystemConfig";
        /// <summary>
        /// 最大玩家数量存储键
        /// </summary>
        private const string PERFS_PLAYERCOUNT_KEY = "PlayerCount";
        /// <summary>
        /// 其他配置存储键
        /// </summary>
        private const string PERFS_OTHERCONFIG_KEY = "OtherConfig";
        /// <summary>
        /// 画质配置存储键
        /// </summary>
        private const string PERFS_GRAPHIC_QUALITY = "GraphicQuality";
        /// <summary>
        /// PlayerPrefs key for mGtpSetting, whose high bit holds the god-weapon flag and whose low
        /// 16 bits hold the pick type.
        /// </summary>
        private const string PREFS_GTP_SETTING_KEY = "AuxBotConfig";
        /// <summary>
        /// 背景音乐静音
        /// </summary>
        private const int OTHER_CONFIG_SOUND_BACKGROUND_MUTE = 1;
        /// <summary>
        /// 左键自动寻路
        /// </summary>
        private const int OTHER_CONFIG_LEFTBUTTON_SEEK_PATH = 3;
        /// <summary>
        /// 音效静音
        /// </summary>
        private const int OTHER_CONFIG_SOUND_MUTE = 2;
        /// <summary>
        /// 仙童使用神技能标记
        /// </summary>
        private const int GTP_USE_GOD_WEAPON = 0x10000;
        /// <summary>
        /// 拾取类型上限，低位保存拾取类型
        /// </summary>
        private const int GTP_PICK_TYPE_LIMIT = 0x10000;

        /// <summary>
        /// 系统设置相关
        /// </summary>
        private int mOtherConfig = OTHER_CONFIG_SOUND_BACKGROUND_MUTE | OTHER_CONFIG_SOUND_MUTE;
        /// <summary>
        /// 系统配置项
        /// </summary>
        private int mSystemConfig;
        /// <summary>
        /// 仙童设置
        /// </summary>
        private int mGtpSetting = GTP_USE_GOD_WEAPON;
        /// <summary>
        /// 自动摄像头
        /// </summary>
        private bool _isAutoCameraControl = false;
        /// <summary>
        /// The constructor does no setup; InitSystemConfig must be called before the settings are
        /// used.
        /// </summary>
        public SystemConfigLogic()
        {
        }

        /// <summary>
        /// Lazily created singleton, not guarded against concurrent first calls.
        /// </summary>
        public static SystemConfigLogic Instance()
        {
            if (null == mInstance)
            {
                mInstance = new SystemConfigLogic();
            }

            return mInstance;
        }

        /// <summary>
        /// Reads every stored value, using the defaults when a key is missing. mSystemConfig is
        /// read only when its key exists, and that existence marks a custom configuration. It then
        /// converts free memory to MB and may lower the quality. For example, a saved quality of 2
        /// with 200 MB free gives MIDDLE (1), which is lower, so the quality is forced to 1. With
        /// 300 MB free nothing changes. If free memory is reported as 0 or less, the check is
        /// skipped. Quality is only ever lowered here, never raised.
        /// </summary>
        private void LoadSystemConfig()
        {
            mGtpSetting = PlayerPrefs.GetInt(PREFS_GTP_SETTING_KEY, GTP_USE_GOD_WEAPON);
            
            mOtherConfig = PlayerPrefs.GetInt(PERFS_OTHERCONFIG_KEY, OTHER_CONFIG_SOUND_BACKGROUND_MUTE | OTHER_CONFIG_SOUND_MUTE);

            _playerCount = PlayerPrefs.GetInt(PERFS_PLAYERCOUNT_KEY, 0);
            _customerConfig = PlayerPrefs.HasKey(PERFS_SYSTEMCONFIG_KEY);
            if (_customerConfig)
            {
                mSystemConfig = PlayerPrefs.GetInt(PERFS_SYSTEMCONFIG_KEY);
            }
            // 默认设置为玩家上次退出游戏时候的画质
            _nowQuality = PlayerPrefs.GetInt(PERFS_GRAPHIC_QUALITY, GlobalValueData.SYSTEM_SETTING_LEVE);

            int newquality = _nowQuality;
            // 检查手机内存情况
            long freeMem = ExtHelper.GetFreeMemory();
            // Shifting right by 20 divides by 1,048,576, which turns a byte count into whole
            // megabytes.
            freeMem = freeMem >> 20; // 转换为M
            if ( freeMem > 0 )
            {
                // 内存低于150M就按照低画质显示
                if ( freeMem < PHONE_MAX_PLAYER_COUNT )
                {
                    newquality = GRAPHIC_QUALITY_LOW;
                }
                // 内存低于250M则不显示最高画质
                else if ( freeMem < PHONE_MAX_PLAYER_COUNT_MID )
                {
                    newquality = GRAPHIC_QUALITY_MIDDLE;
                }
            }
            // Setting _customerConfig to false makes InitSystemConfig rebuild the option bits and
            // player count from the table at the lowered quality.
            if ( newquality < _nowQuality )
            {
                // 强制修改画质
                _customerConfig = false;
                _nowQuality = -1; // 把画质设置为非法，这样SystemConfigLogic里判断就不会直接返回了
                SetSystemConfigQuality( newquality );
            }
        }

        public bool IsAuxbotUseGodWeapon()
        {
            // The god-weapon flag is the 0x10000 bit of mGtpSetting, so it sits above the pick
            // type stored in the low bits.
            return 0 != BitHelper.CheckBit( this.mGtpSetting, GTP_USE_GOD_WEAPON );
        }

        private int GetGtpPickType()
        {
            // Masks with 0xFFFF, keeping the low 16 bits; for example, 0x10003 gives pick type 3.
            return ( this.mGtpSetting & ( GTP_PICK_TYPE_LIMIT - 1 ) );
        }

        public void EnableAuxbotUseGodWeapon( bool enable )
        {
            if ( enable )
            {
                BitHelper.SetBit( ref this.mGtpSetting, GTP_USE_GOD_WEAPON );
            }
            else
            {
                BitHelper.ClearBit( ref this.mGtpSetting, GTP_USE_GOD_WEAPON );
            }
        }

        // 根据索引获取逻辑，内部用
        private SystemConfigCoreBase GetConfigLogicByIndex(int index)
        {
            // Accepts 0 to 11. Index 0 passes the check but its slot is null, so callers must
            // handle null.
            if (index < SYSTEM_CONFIG_INDEX_MEMORY || index > SYSTEM_CONFIG_INDEX_HUD_HP)
            {
                Module.Log.Error("SystemConfigLogic.GetLogic index out of range:" + index);
                return null;
            }
            return _systemConfigLogics[index];
        }

        private bool IsConfigEnable(int config, int index)
        {
            // Index 0 (memory) has no bit and is always reported off; any other index n reads bit
            // n-1.
            if (index < SYSTEM_CONFIG_INDEX_TRANSLOOK)
            {
                return false;
            }
            return 0 == BitHelper.CheckBitIndex(config, getBitIndex(index)) ? false : true;
        }

        private void SetConfig(ref int config, int index, bool enable)
        {
            int bitIndex = getBitIndex(index);
            if (enable)
            {
                BitHelper.SetBitIndex(ref config, bitIndex);
            }
            else
            {
                BitHelper.ClearBitIndex(ref config, bitIndex);
            }
        }

        /// <summary>
        /// Option number n is stored in bit n-1: TRANSLOOK (1) uses bit 0 and HUD_HP (11) uses bit
        /// 10.
        /// </summary>
        private int getBitIndex(int index)
        {
            return index - 1;
        }

        /// <summary>
        /// 系统设置，根据项目设置摄像头
        /// </summary>
        public bool IsAutoCameraControl()
        {
            return _isAutoCameraControl;
        }

        public void SetAutoCameraControl(bool isControl)
        {
            // Repeated calls with the same value return early and do not touch the camera.
            if (_isAutoCameraControl == isControl)
            {
                return;
            }
            _isAutoCameraControl = isControl;
            if (Game.Control.CameraController.Instance() != null)
            {
                // Zoom is enabled only while automatic camera control is off.
                Game.Control.CameraController.Instance().EnableZoom(false == _isAutoCameraControl);
            }
        }

        private int systemButtonIndexChange(int index)
        {
            // Dialog buttons are numbered from 0 while options start at 1, so button 0 maps to
            // TRANSLOOK.
            return index + 1;
        }

        /// <summary>
        /// 是否播放背景音乐
        /// </summary>
        private bool getBackgroundMusicEnable()
        {
            // A set bit means background music is enabled, so the default of both bits set starts
            // with sound on.
            return BitHelper.CheckBit(mOtherConfig, OTHER_CONFIG_SOUND_BACKGROUND_MUTE) != 0;
        }

        /// <summary>
        /// 是否播放音效
        /// </summary>
        private bool isSoundEnable()
        {
            return BitHelper.CheckBit(mOtherConfig, OTHER_CONFIG_SOUND_MUTE) != 0;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitSystemConfig()
        {
            // 读取配置
            LoadSystemConfig();

            // 初始化配置逻辑类
            if (_systemConfigLogics[SYSTEM_CONFIG_INDEX_TRANSLOOK] == null)
            {
                // The option objects are created only once, detected by the TRANSLOOK slot still
                // being null, so calling InitSystemConfig again reloads the values but keeps the
                // same objects.
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_MEMORY] = null;
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_TRANSLOOK] = new SystemConfig_TransLook(SYSTEM_CONFIG_INDEX_TRANSLOOK);
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_DAMAGEDIGIT] = new SystemConfig_DamageDigit(SYSTEM_CONFIG_INDEX_DAMAGEDIGIT);
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_AUTOCAMERA] = new SystemConfig_AutoCamera(SYSTEM_CONFIG_INDEX_AUTOCAMERA);
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HUD] = new SystemConfig_HUD(SYSTEM_CONFIG_INDEX_HUD);
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_REFUSETEAM] = new SystemConfig_RefuseTeam(SYSTEM_CONFIG_INDEX_REFUSETEAM);
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HIDEFX] = new SystemConfig_HideFX(SYSTEM_CONFIG_INDEX_HIDEFX);
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HIDEMODEL] = new SystemConfig_HideModel(SYSTEM_CONFIG_INDEX_HIDEMODEL);

                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HUD_PLAYER] = new SystemConfig_HUD_PLAYER( SYSTEM_CONFIG_INDEX_HUD_PLAYER );
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HUD_NPC] = new SystemConfig_HUD_NPC( SYSTEM_CONFIG_INDEX_HUD_NPC );
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HUD_PET] = new SystemConfig_HUD_PET( SYSTEM_CONFIG_INDEX_HUD_PET );
                _systemConfigLogics[SYSTEM_CONFIG_INDEX_HUD_HP] = new SystemConfig_HUD_HP( SYSTEM_CONFIG_INDEX_HUD_HP );
            }

            // 没有自定义
            if (!_customerConfig)
            {
                // Without a custom configuration, each option bit is taken from its table row at
                // the current quality, where a value greater than 0 turns it on. Rows that are
                // missing leave their bit unchanged.
                SystemConfigTemplate data;
                // 初始化
                for (int index = SYSTEM_CONFIG_INDEX_START; index < SYSTEM_CONFIG_INDEX_HUD_HP + 1; ++index)
                {
                    data = SystemConfigData.Instance().GetSystemConfigByIndex(index);
                    if (data != null)
                    {
                        int tempInx = getBitIndex(index);
                        // 设置选项
                        if (data.GetConfigData(_nowQuality) > 0)
                        {
                            BitHelper.SetBitIndex(ref mSystemConfig, tempInx);
                        }
                        // 取消
                        else
                        {
                            BitHelper.ClearBitIndex(ref mSystemConfig, tempInx);
                        }
                    }
                }
                // 玩家数量
                _playerCount = getPlayerConfig(_nowQuality);
            }

            // 设置游戏背景音
            SetBackgroundMusic();
            // 设置声音 
            this.SetSoundMute();

            // 设置帧率
            UpdateFrameRate();
            // 设置显示玩家数量
            SetPlayerCountConfig();
            // 仙童设置
            SetGtpSetting();

            // 自动事件回调
            for (int i = SYSTEM_CONFIG_INDEX_START; i < SYSTEM_CONFIG_INDEX_HUD_HP + 1; ++ i )
            {
                // SetCheck with noExecute=true only records the state, and the DoExecute call that
                // follows applies it. Each option is therefore applied exactly once here, even
                // when its state did not change.
                if ( _systemConfigLogics[i] != null )
                {
                    _systemConfigLogics[i].SetCheck( this.IsConfigEnable( this.mSystemConfig, i ), true );
                    _systemConfigLogics[i].DoExecute();
                }
            }
        }

        /// <summary>
        /// 根据画质设置帧率
        /// </summary>
        public void UpdateFrameRate()
        {
            // _nowQuality indexes the frame-rate table directly, so it must be within 0 to 2 when
            // this runs.
            DebugLogic.Instance().SetFrameRate(GlobalValueData.FRATE_RATE[_nowQuality]);
        }

        private void SetBackgroundMusic()
        {
            AudioSystem.Instance().SetBGMMute(!getBackgroundMusicEnable());
        }

        private void SetSoundMute()
        {
            // Channels 0 and 1 are muted or unmuted together, and the mutex sound follows the same
            // flag.
            for (int channel = 0; channel < 2; ++channel)
            {
                AudioSystem.Instance().SetAudioMute(channel, !isSoundEnable());
            }
            AudioSystem.Instance().SetMutexSoundMute(!isSoundEnable());
        }

        private void SetPlayerCountConfig()
        {
            WorldSingleton<AoIObjectManager>.Instance().SetMaxPlayerCount(_playerCount);
        }

        private void SetGtpSetting()
        {
            // Pushes both parts of mGtpSetting into the bot: the god-weapon flag and the low-bit
            // pick type, cast to TargetPickType.
            AuxBotCoreBase.useGodWeaponSkill = IsAuxbotUseGodWeapon();
            AuxBotLogic.Instance().SetFixedPointPickType((AuxBotFixedPoint.TargetPickType)GetGtpPickType());
        }

        public bool IsObstacleTransLookEnable()
        {
            SystemConfigCoreBase logic = GetConfigLogicByIndex(SYSTEM_CONFIG_INDEX_TRANSLOOK);
            if (logic == null)
            {
                return false;
            }
            return logic.IsEnable();
        }

        public void ClearAllConfig()
        {
            // PlayerPrefs.DeleteAll removes every key in the application's PlayerPrefs, not only
            // the keys used here.
            PlayerPrefs.DeleteAll();
        }

        private void SaveSystemConfig()
        {
            SaveOtherConfig();
            SavePlayerCount();
            SaveSystemConfigFlags();
            SaveGraphicQuality();
            SaveGtpSetting();
            // The Set calls above only stage the values; PlayerPrefs.Save writes them to storage.
            PlayerPrefs.Save();
        }

        private void SaveOtherConfig()
        {
            PlayerPrefs.SetInt(PERFS_OTHERCONFIG_KEY, mOtherConfig);
        }

        private void SavePlayerCount()
        {
            PlayerPrefs.SetInt(PERFS_PLAYERCOUNT_KEY, _playerCount);
        }

        private void SaveSystemConfigFlags()
        {
            PlayerPrefs.SetInt(PERFS_SYSTEMCONFIG_KEY, mSystemConfig);
        }

        private void SaveGraphicQuality()
        {
            PlayerPrefs.SetInt(PERFS_GRAPHIC_QUALITY, _nowQuality);
        }

        private void SaveGtpSetting()
        {
            PlayerPrefs.SetInt(PREFS_GTP_SETTING_KEY, mGtpSetting);
        }

        public void CloseSystemSettingDailog()
        {
            if (_systemConfigDialog != null)
            {
                _systemConfigDialog.Close();
            }
        }

        /// <summary>
        /// 打开游戏设置界面
        /// </summary>
        public void OpenSystemSettingDailog()
        {
            if (_systemConfigDialog == null)
            {
                // On the first open, the panel asset is loaded asynchronously and returns early;
                // the dialog is created in the load callback.
                UIAssets.LoadUIPanel("SystemSettingPanel.dat", OnSystemSettingPanelLoaded);
                return;
            }
            ShowSystemSettingDialog();
        }

        private void OnSystemSettingPanelLoaded(float progress)
        {
            // 加载成功
            if (progress >= 1.0f)
            {
                ShowSystemSettingDialog();
            }
        }

        private void ShowSystemSettingDialog()
        {
            // Creates the dialog once and hooks its close (save) and dispose (reset) handlers.
            // Option labels are filled only on creation, while the values are refreshed on every
            // show. _isRefreshingDialog stays true throughout, so change callbacks fired by the
            // widgets during setup do not write back.
            bool isCreated = false;
            if (_systemConfigDialog == null)
            {
                _systemConfigDialog = UIAssets.CreateDialog<SystemConfigDialog>("SystemSettingPanel.dat", "SystemSettingDialog");
                if (_systemConfigDialog == null)
                {
                    return;
                }
                _systemConfigDialog.closeDialogHandle += OnSystemConfigDialogClose;
                _systemConfigDialog.disposeHandle += OnSystemConfigDialogDispose;
                AddDialog(_systemConfigDialog);
                isCreated = true;
            }

            _isRefreshingDialog = true;
            _systemConfigDialog.Show();
            GUIDialogManager.Instance().AddDialog(_systemConfigDialog, true);
            if (isCreated)
            {
                InitOptionText();
            }
            RefreshSystemConfigDialog();
            _isRefreshingDialog = false;
        }

        private void OnSystemConfigDialogDispose()
        {
            // Clearing the reference makes the next open load and create the dialog again.
            _systemConfigDialog = null;
            _isRefreshingDialog = false;
        }

        private void RefreshSystemConfigDialog()
        {
            _isRefreshingDialog = true;
            _systemConfigDialog.SelectMusic(getBackgroundMusicEnable());
            _systemConfigDialog.SelectSound(isSoundEnable());
            // SelectQuality can fire the quality callback, and SetSystemConfigQuality ignores it
            // because _isRefreshingDialog is set.
            _systemConfigDialog.SelectQuality(_nowQuality, true);
            _systemConfigDialog.SelectAuxBotType(GetGtpPickType());
            _systemConfigDialog.SelectGodWeapon(IsAuxbotUseGodWeapon());
            UpdatePlayerBar();
            UpdateOptionSelection();
            _isRefreshingDialog = false;
        }

        /// <summary>
        /// 关闭设置界面时保存配置
        /// </summary>
        private void OnSystemConfigDialogClose()
        {
            // Saves every setting, then applies the player count, which OnPlayerBarChange only
            // records while the slider is moving.
            SaveSystemConfig();
            SetPlayerCountConfig();
        }

        private void InitOptionText()
        {
            SystemConfigTemplate data;
            for (int index = SYSTEM_CONFIG_INDEX_START; index < SYSTEM_CONFIG_INDEX_HUD_HP + 1; ++index)
            {
                data = SystemConfigData.Instance().GetSystemConfig(index);
                if (data == null)
                {
                    continue;
                }
                // Option n is shown in dialog row n-1, matching systemButtonIndexChange and the
                // bit layout.
                _systemConfigDialog.SetOptionText(index - 1, data.Desc);
            }
        }

        public void OnSystemSetingConfigChange(int buttonIndex, bool enable)
        {
            // Ignored during programmatic refreshes, so values being displayed are not written
            // back as user changes.
            if (_isRefreshingDialog)
            {
                return;
            }

            // 挡位索引更新到记录索引
            int index = systemButtonIndexChange(buttonIndex);
            // Updates the stored bit first, then applies the effect through the option object. For
            // index 0 there is no object, and only the bit is written.
            SetConfig(ref mSystemConfig, index, enable);

            SystemConfigCoreBase logic = GetConfigLogicByIndex(index);
            if (logic != null)
            {
                logic.SetCheck(enable, false);
            }
        }

        private void UpdateOptionSelection()
        {
            if (_systemConfigDialog == null || !_systemConfigDialog.IsShow())
            {
                return;
            }

            // Shows every option 1 to 11 from its bit. It returns early when the dialog is not
            // visible, and the next refresh shows the values then.
            for (int index = SYSTEM_CONFIG_INDEX_START; index < SYSTEM_CONFIG_INDEX_HUD_HP + 1; ++index)
            {
                bool enable = IsConfigEnable(mSystemConfig, index);
                _systemConfigDialog.SelectOption(getBitIndex(index), enable);
            }
        }

        /// <summary>
        /// 设置画质，并按画质重置各配置项
        /// </summary>
        public void SetSystemConfigQuality(int quality)
        {
            // Ignored during dialog refreshes and when the quality is unchanged, which is why
            // LoadSystemConfig first sets _nowQuality to -1 to force this to run.
            if (_isRefreshingDialog)
            {
                return;
            }
            if (_nowQuality == quality)
            {
                return;
            }

            _nowQuality = quality;
            // All option bits are cleared, then set from each table row at the new quality, where
            // a missing row counts as off. The player limit and frame rate follow the quality too.
            // Nothing is saved until the dialog closes.
            mSystemConfig = 0;

            SystemConfigTemplate data;
            for (int index = SYSTEM_CONFIG_INDEX_START; index < SYSTEM_CONFIG_INDEX_HUD_HP + 1; ++index)
            {
                data = SystemConfigData.Instance().GetSystemConfigByIndex(index);
                SetConfig(ref mSystemConfig, index, IsConfigPlayerTransLoook(data, _nowQuality));
            }

            UpdateOptionSelection();
            _playerCount = getPlayerConfig(_nowQuality);
            UpdatePlayerBar();
            UpdateFrameRate();
        }

        private void UpdatePlayerBar()
        {
            if (_systemConfigDialog == null || !_systemConfigDialog.IsShow())
            {
                return;
            }

            // The slider position is (count-1)/(max-1). A count of 0, or one at or above
            // SYSTEM_SETTING_PLAYER_MAX, is shown as no limit with the slider full.
            float percent = 1.0f;
            string countText = string.Format("{0}", _playerCount);
            if (_playerCount < GlobalValueData.SYSTEM_SETTING_PLAYER_MAX && _playerCount > 0)
            {
                percent = (float)(_playerCount - 1) / (float)(GlobalValueData.SYSTEM_SETTING_PLAYER_MAX - 1);
            }
            else
            {
                countText = GlobalStringData.NO_LIMIT;
            }

            // Restores the previous flag instead of clearing it, so a call made inside
            // RefreshSystemConfigDialog leaves the flag set for the rest of that refresh.
            bool isRefreshing = _isRefreshingDialog;
            _isRefreshingDialog = true;
            _systemConfigDialog.SetLimitPlayerBar(percent);
            _systemConfigDialog.SetLimitPlayerCount(countText);
            _isRefreshingDialog = isRefreshing;
        }

        public void OnPlayerBarChange(float value)
        {
            if (_isRefreshingDialog)
            {
                return;
            }

            // The 0.01 offset lets a position near the end reach the maximum: 0.995 becomes 1.005
            // and maps to SYSTEM_SETTING_PLAYER_MAX. Lower positions map to
            // (int)(value*(max-1))+1, so the result is always at least 1.
            value += 0.01f;
            if (value >= 1.0f)
            {
                _playerCount = GlobalValueData.SYSTEM_SETTING_PLAYER_MAX;
            }
            else
            {
                _playerCount = (int)(value * (GlobalValueData.SYSTEM_SETTING_PLAYER_MAX - 1)) + 1;
            }

            string countText = string.Format("{0}", _playerCount);
            if (_playerCount >= GlobalValueData.SYSTEM_SETTING_PLAYER_MAX)
            {
                countText = GlobalStringData.NO_LIMIT;
            }
            // Only the label is updated here; the count is applied to the world in
            // OnSystemConfigDialogClose.
            _systemConfigDialog.SetLimitPlayerCount(countText);
        }

        private int getPlayerConfig(int index)
        {
            // The player limit comes from option row 0 at the given quality; without that row it
            // is 0, which UpdatePlayerBar shows as no limit.
            SystemConfigTemplate data = SystemConfigData.Instance().GetSystemConfig(SYSTEM_CONFIG_INDEX_MEMORY);
            if (data == null)
            {
                return 0;
            }

            return data.GetConfigData(index);
        }

        private bool IsConfigPlayerTransLoook(SystemConfigTemplate data, int index)
        {
            if (data == null)
            {
                return false;
            }

            // A table value greater than 0 means the option is on for that quality, and a missing
            // row counts as off.
            return data.GetConfigData(index) > 0;
        }

        public void SetBackgroundMusic(bool enable)
        {
            if (getBackgroundMusicEnable() == enable)
            {
                return;
            }

            if (enable)
            {
                // Unlike SetSound, this does not save straight away; the music flag is saved when
                // the dialog closes.
                BitHelper.SetBit(ref mOtherConfig, OTHER_CONFIG_SOUND_BACKGROUND_MUTE);
            }
            else
            {
                BitHelper.ClearBit(ref mOtherConfig, OTHER_CONFIG_SOUND_BACKGROUND_MUTE);
            }

            SetBackgroundMusic();
        }

        public void SetAuxbotUseGodWeapon( bool enable )
        {
            if ( this.IsAuxbotUseGodWeapon() == enable )
            {
                return;
            }
            this.EnableAuxbotUseGodWeapon( enable );
            this.SetGtpSetting();
        }

        public void SetAuxBotType( int type )
        {
            if ( this.GetGtpPickType() == type )
            {
                return;
            }
            // Keeps the high 16 bits, including the god-weapon flag, and replaces the low 16 bits
            // with type. For example, 0x10003 with type 5 gives 0x10005.
            this.mGtpSetting = this.mGtpSetting & unchecked( ( int )0xffff0000 );
            this.mGtpSetting |= type;
            this.SetGtpSetting();
        }

        public void SetSound(bool enable)
        {
            if (isSoundEnable() == enable)
            {
                return;
            }

            if (enable)
            {
                BitHelper.SetBit(ref mOtherConfig, OTHER_CONFIG_SOUND_MUTE);
            }
            else
            {
                BitHelper.ClearBit(ref mOtherConfig, OTHER_CONFIG_SOUND_MUTE);
            }

            // The sound flag is saved immediately, in addition to being saved when the dialog
            // closes.
            SaveOtherConfig();
            SetSoundMute();
        }

        /// <summary>
        /// GM界面
        /// </summary>
        public void OnTriggerGMButton()
        {
            Game.External.EventHelper.DoEvent( EventID.CMD_SHOW_WINDOW, null, null, 1, 0.5f );
        }
        /// <summary>
        /// 换角色按钮事件
        /// </summary>
        public void OnTriggerExchangeRole()
        {
            // ExchangeRole is passed as the callback of the EXCHANGE_ROLE system info, and when it
            // runs it requests a logout.
            SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.EXCHANGE_ROLE, new Callback( this.ExchangeRole ) );
        }
        private void ExchangeRole()
        {
            LoginLogic.Instance().RequestPlayerLogout();
        }

        /// <summary>
        /// 退出游戏按钮
        /// </summary>
        public void OnTriggerGameExit()
        {
            //显示退出界面
            DebugLogic.Instance().ShowExitConfirm();
        }
    }
}
