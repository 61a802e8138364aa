/*
 * A singleton MonoBehaviour that gathers developer and app-level controls. Each frame it polls
 * hotkeys and runs an idle countdown; when the countdown expires it lowers the frame rate and dims
 * the screen, and any reported input restores both. It lazily loads the console and debug panels.
 * It runs text commands: input is split on ';' and line breaks, a leading '@' sends the rest to
 * the server, and anything else is matched by name against a long chain of client actions, with
 * arguments read from the parentheses. Awake must run first, because it publishes the instance and
 * registers the network handlers that log command replies and show system tips.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using System.Reflection;
using Engine;
using Engine.Utility;
using UnityEngine;
using PKit;
using Game.UI;
using Data;
using Game.Network;
using TELNERIO.Proto;
using Game.External;
using VFS;



using Module;
namespace Game.GameLogic
{
	public class DebugLogic : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so Instance() returns null until this component has woken.
		/// </summary>
		static DebugLogic instance_;
		private GameObject splash_ = null;
		/// <summary>
		/// Separators for batched command input, so several commands can be pasted or typed as
		/// "A;B" or on separate lines.
		/// </summary>
		private readonly static char[] s_splitChars = { ';', '\r', '\n' };
		private static Vector3 s_TeleportHeightOffset = Vector3.one;
		/// <summary>
		/// Static scratch buffer reused by every client command to rebuild the normalised command
		/// text; it is cleared at the start of each use.
		/// </summary>
		private static System.Text.StringBuilder debugCmdBuilder = new System.Text.StringBuilder();
		/// <summary>
		/// Holds only the most recent result of GetDebugParameters and is overwritten on every
		/// call.
		/// </summary>
		private string[] parameters_ = null;
		/// <summary>
		/// True while the idle (low frame rate, dimmed) mode is active; DoSeatLeaving uses it to
		/// skip repeated transitions.
		/// </summary>
		private bool inSeatLeaving_ = false;
		/// <summary>
		/// Seconds left before idle mode starts. It stays at 0, and so inactive, until
		/// OnManualOperating first arms it.
		/// </summary>
		private float seatLeavingTimer_ = 0f;
		public static DebugLogic Instance()
		{
			return instance_;
		}
		/// <summary>
		/// Publishing the instance before Setup lets handlers and other components reach it as soon
		/// as messages are registered.
		/// </summary>
		void Awake()
		{
			instance_ = this;
			splash_ = GameObject.Find( "Splash" );
            Setup();
		}
		public void Setup()
		{
			// Server replies to '@' commands arrive here and are only logged.
			MessageCenter.Instance().Register<TELNERIO.Proto.DebugCommand.ReplyCommand>( OnNetReplyCommand );
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifySystemTip>( OnNetNotifySystemTip );
		}

		void Start()
		{
            // These are plain assignments, so they replace any handler already set on these
            // delegates rather than adding to it.
            World.CommManager.Instance().onPingChange = OnPingChange;
            UICamera.onOperating = this.OnManualOperating;
		}

		/// <summary>
		/// Defaults to true and can be changed at runtime with the SetClientPreCheck command.
		/// </summary>
		bool clientCheck_ = true;
		public void SetClientPreCheck( bool enable )
		{
			clientCheck_ = enable;
		}
		public bool GetClientPreCheck()
		{
			return clientCheck_;
		}

		public bool Isvt()
		{
			// Exact, case-sensitive comparison against the configured language code; the three
			// methods below work the same way.
			return GameConfig.LANG == "vt";
		}
		public bool IszhCN()
		{
			return GameConfig.LANG == "zhCN";
		}
		public bool IszhTW()
		{
			return GameConfig.LANG == "zhTW";
		}
		public bool IskoKR()
		{
			return GameConfig.LANG == "koKR";
		}
		void Update()
		{
			bool handle = false;
			// Ctrl held while 0 is released toggles the debug dialog: the first press loads it,
			// and later presses show or hide it.
			if ( Input.GetKey( KeyCode.LeftControl ) && Input.GetKeyUp( KeyCode.Alpha0 ) )
			{
				OpenDebugDialog();
			}
			handle = true;
			// V toggles dialog visibility, but not while a UI text field is taking input, so
			// typing a 'v' does not trigger it.
			if ( handle && Input.GetKeyUp( KeyCode.V ) && !Engine.UI.UIManager.Instance().IsInputing() )
			{
				DialogManager.Instance().SwitchShow();
			}
			if ( Input.GetKeyDown( KeyCode.Escape ) )
			{
				// Escape counts as user activity and resets the idle countdown before the escape
				// itself is handled.
				OnManualOperating();
				HandleEscape();
			}

            // 挂机计时
            if (seatLeavingTimer_ > 0f)
            {
                // Time.deltaTime is in seconds, so SEAT_LEAVING_TIME is a duration in seconds. For
                // example, with 60 and a 60 fps game, about 3600 frames pass before idle mode
                // starts. After it fires the timer stays at or below zero, so it does not fire
                // again until re-armed.
                seatLeavingTimer_ -= Time.deltaTime;
                if (seatLeavingTimer_ <= 0f)
                {
                    DoSeatLeaving(true);
                }
            }
        }

        /// <summary>
        /// Called on each reported user operation (UICamera.onOperating and Escape). It re-arms the
        /// idle countdown, leaves idle mode if active, and resets the AoI auto-disconnect timer.
        /// </summary>
        public void OnManualOperating()
        {
            seatLeavingTimer_ = GlobalValueData.SEAT_LEAVING_TIME;
            DoSeatLeaving(false);
            AoILogic.Instance().ResetAutoDisconnectTimer();
        }

        private void DoSeatLeaving(bool isLeaving)
        {
            // The guard makes repeated calls with the same state no-ops. This matters because
            // every input calls DoSeatLeaving(false).
            if (inSeatLeaving_ == isLeaving)
                return;
            inSeatLeaving_ = isLeaving;
            if (inSeatLeaving_)
            {
                Log.Info("EnterSeatLeaving");
                // Entering idle mode lowers the frame rate to the configured idle value and
                // darkens the screen; leaving it restores the frame rate from system settings and
                // restores the brightness.
                SetFrameRate((int)GlobalValueData.SEAT_LEAVING_FRAME);
                LightnessControl.SetLightness((int)GlobalValueData.SCREEN_DARK_VALUE);
            }
            else
            {
                Log.Info("LeaveSeatLeaving");
                SystemConfigLogic.Instance().UpdateFrameRate();
                LightnessControl.Restore();
            }
        }

        public void SetFrameRate(int rate)
        {
            Application.targetFrameRate = rate;
            // Unity ignores targetFrameRate while vSyncCount is non-zero, so vsync is switched off
            // for the requested rate to take effect.
            QualitySettings.vSyncCount = 0;
            Log.Info("FrameRate = " + Application.targetFrameRate);
        }

        public void OnSplashDestroy()
		{
			// Called when the splash object is destroyed, so ShowExitConfirm stops checking a
			// destroyed reference.
			splash_ = null;
		}

		public void HandleEscape()
		{
            // While the intro cinematic plays, Escape skips to its end instead of starting the
            // exit flow.
            if (IntroCG.Instance().IsPlaying())
            {
                IntroCG.Instance().GoToEnd();
            }
            else
            {
                ShowExitConfirm();
            }
		}

		public void ShowExitConfirm()
		{
            // Exit is suppressed during loading and while the splash screen is visible; otherwise
            // it is handed to the external SDK's exitGame.
            if (LoadingLogic.Instance().IsLoading() ||  (splash_ != null && splash_.activeSelf) )
				return;
            ExtSDK.User().exitGame();
        }

		void OnRuntimeLog( string[] values )
		{
		}

		public void OpenStatsPanel()
		{
			// If no StatsPanel instance exists yet, the panel's GameObject under GUIRoot is
			// activated and the instance is queried again. If that still yields null, nothing is
			// shown.
			StatsPanel stats = StatsPanel.Instance();
			if ( stats == null )
			{
				GameObject go = GameObject.Find( "GUIRoot/StatsPanel" );
				if ( go != null )
					go.SetActive( true );
				stats = StatsPanel.Instance();
			}
			if ( stats != null )
				stats.ShowPanel( true );
		}
		public void CloseStatsPanel()
		{
			StatsPanel stats = StatsPanel.Instance();
			if ( stats != null )
				stats.ShowPanel( false );
		}

		/// <summary>
		/// Created once, after its panel asset finishes loading, and kept for later toggles.
		/// </summary>
		ConsoleDialog consoleDlg_;
		public void OpenConsoleDialog()
		{
			// The first call starts an asynchronous panel load and the dialog appears in
			// OnLoadConsole. Later calls toggle visibility.
			if ( consoleDlg_ == null )
            {
                UIAssets.LoadUIPanel("ConsolePanel.dat", OnLoadConsole);
			}
            else
            {
                if (consoleDlg_.IsShow())
                {
                    CloseConsoleDialog();
                }
                else
                {
                    consoleDlg_.Show();
                }
            }
		}
		public void CloseConsoleDialog()
        {
            if (consoleDlg_)
            {
                consoleDlg_.Close();
            }
		}

        void OnLoadConsole( float progress )
        {
            // The loader reports progress; the dialog is created only when progress reaches 1. The
            // null check keeps a second load request from creating a duplicate dialog.
            if ( progress >= 1f )
            {
                if ( consoleDlg_ == null )
                {
                    consoleDlg_ = UIAssets.CreateDialog<ConsoleDialog>("ConsolePanel.dat", "ConsoleDialog");
                }
                consoleDlg_.Show();
            }
        }

        private void AddConsoleText(string text)
        {
            // Text sent before the console has been created is dropped.
            if (consoleDlg_ != null)
            {
                consoleDlg_.AddText(text);
            }
        }

        DebugDialog debugDlg_;
        public void OpenDebugDialog()
        {
            // Same lazy-load-then-toggle pattern as the console dialog, but showing it also gives
            // the command input focus.
            if (debugDlg_ == null)
            {
                UIAssets.LoadUIPanel("DebugPanel.dat", OnLoadDebugDialog);
            }
            else
            {
                if (debugDlg_.IsShow())
                {
                    CloseDebugDialog();
                }
                else
                {
                    debugDlg_.Show();
                    debugDlg_.SetInputFocus();
                }
            }
        }
        public void CloseDebugDialog()
        {
            if (debugDlg_)
            {
                debugDlg_.Close();
            }
        }

		public void OnEnterCommand(string command)
		{
			if ( command == null )
				return;
			// For example, "ShowFPS;@cmd(1)\r\n" splits into "ShowFPS", "@cmd(1)", "" and "". The
			// empty pieces are skipped, so two commands run, in input order.
			string[] commands = command.Split( s_splitChars );
			foreach ( string cmd in commands )
			{
				if ( string.IsNullOrEmpty( cmd ) )
					continue;
				DoDebugCommand( cmd );
			}
		}

		private void DoDebugCommand( string command )
		{
			// '@' prefix for server command
			if ( command.Length > 1 && command[0] == '@' )
			{
				DoServerDebugCommand( command.Substring( 1 ) );
			}
			else
			{
				// Client commands parse arguments with Parse and Convert, which throw on bad text.
				// Catching here logs the error and lets the remaining commands in the same batch
				// run.
				try
				{
					DoClientDebugCommand( command );
				}
				catch ( Exception e )
				{
					Log.Error( "DebugLogic.OnEnterCommand :" + e.Message );
				}
			}
		}

		public void DoServerDebugCommand( string cmd )
		{
            // Public so client commands such as "beat" can build server commands; the command is
            // logged before the empty check.
            Log.Info("Server Command:" + cmd);
			if ( string.IsNullOrEmpty( cmd ) )
				return;
			TELNERIO.Proto.DebugCommand.RequestCommand req = new TELNERIO.Proto.DebugCommand.RequestCommand();
			req.command = cmd;
			World.CommManager.Instance().Send( req );
		}

		void OnNetReplyCommand( TELNERIO.Proto.DebugCommand.ReplyCommand cmd )
		{
			// The only handling of a server command reply is this log line.
			Log.Info( "DebugLogic.OnNetReplyCommand : " + cmd.result );
		}

		void OnNetNotifySystemTip( SS2C_Common.NotifySystemTip msg )
		{
			// The server tip carries only an id, so the message is shown with no arguments.
			SystemInfoManager.Instance().ShowSystemInfo( ( int )msg.system_id );
		}

		public static bool IsWifi()
		{
			// The LAN reachability value covers any local network connection, not only Wi-Fi.
			return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		public static bool Is4G()
		{
			// True for any carrier data connection, whatever its generation.
			return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
		}

        void OnLoadDebugDialog(float progress)
        {
            if (progress >= 1f)
            {
                if (debugDlg_ == null)
                {
                    debugDlg_ = UIAssets.CreateDialog<DebugDialog>("DebugPanel.dat", "DebugDialog");
                }
                debugDlg_.Show();
                debugDlg_.SetInputFocus();
            }
        }

        void OnPingChange(int value)
        {
            // The new value is not passed on; the main UI reads the ping itself.
            MainUILogic.Instance().UpdatePingValue();
        }

        private void DoClientDebugCommand( string command )
		{
			Log.Info( "Do client command:" + command );
			// Rebuilds the command so that everything before the first '(' is lower-cased and the
			// arguments keep their case. For example, "PlaySound(UI/Click)" becomes
			// "playsound(UI/Click)", so command names match in any case while paths and text
			// arguments stay intact.
			debugCmdBuilder.Remove( 0, debugCmdBuilder.Length );
			string lowerCmd = command.ToLower();
			int len = command.Length;
			bool handled = false;
			for ( int i = 0; i < len; i++ )
			{
				if ( command[i] == '(' )
				{
					handled = true;
				}
				if ( handled )
				{
					debugCmdBuilder.Append( command[i] );
				}
				else
				{
					debugCmdBuilder.Append( lowerCmd[i] );
				}
			}
			command = debugCmdBuilder.ToString();
			// Branches are tested in order and the first exact name match wins. IsDebugCommand
			// compares the whole name before '(', so "Collect" does not match "CollectUI".
			if ( IsDebugCommand( command, "RemoveAoIObject" ) )
			{
				World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().RemoveAllAoIObject( true );
			}
			else if ( IsDebugCommand( command, "RequestUpdatePKMode" ) )
			{
				int p1;
				// The GetParam overloads succeed only when the argument count is exact. Here
				// "RequestUpdatePKMode(2)" passes 2, while "RequestUpdatePKMode(2,3)" logs an
				// error and does nothing.
				if ( GetParam( command, out p1 ) )
				{
					PvPLogic.Instance().RequestUpdatePKMode( p1 );
				}
			}
			else if ( IsDebugCommand( command, "Login" ) )
			{
                OfficialLoginLogic.Instance().OfficialLogin(null);
			}
            else if ( IsDebugCommand( command, "Logout" ) )
            {
                OfficialLoginLogic.Instance().ResetAccountInfo();
                OfficialLoginLogic.Instance().SaveAccount();
                OfficialLoginLogic.Instance().OfficialLogin(null);
            }
			else if ( IsDebugCommand( command, "ShowFX" ) )
			{
				World.AoI.MainPlayer.Instance().AddAttachmentFX( true, "prefix", "media/Compose/FX/dizziness_eff.json", true, 1f );
			}
			else if ( IsDebugCommand( command, "ShowAoIFX" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 2 )
				{
					// The first argument is parsed as the object's 64-bit id and the second is
					// passed through as text.
					AoILogic.Instance().PlayAoIObjectFX( ulong.Parse( param[0] ), param[1] );
				}
			}
			else if ( IsDebugCommand( command, "System" ) )
			{
				string p1;
				if ( GetParam<string>( command, out p1 ) )
				{
					MainUILogic.Instance().AddSystemNotice( p1 );
				}
			}
			else if ( IsDebugCommand( command, "AutoRelive" ) || IsDebugCommand( command, "AR" ) )
			{
				int p1 = 0;
				if ( GetParam( command, out p1 ) )
				{
					AoILogic.Instance().SetAutoRelive( p1 );
				}
			}
			else if ( IsDebugCommand( command, "NPCCall" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					AoILogic.Instance().CreateOfflineNPC( ushort.Parse( param[0] ) );
				}
			}
            else if (IsDebugCommand(command, "OpenDialog"))
            {
                uint param;
                if (GetParam(command, out param))
                {
                    MainUILogic.Instance().OpenDialog(param, false);
                }
            }
		    else if ( IsDebugCommand( command, "AddUsingTitle" ) )
			{
                ushort param;
				if ( GetParam( command, out param ) )
				{
					World.AoI.MainPlayer.Instance().AddUsingTitle( param );
				}
			}
			else if ( IsDebugCommand( command, "RemoveUsingTitle" ) )
			{
                ushort param;
				if ( GetParam( command, out param ) )
				{
					World.AoI.MainPlayer.Instance().RemoveUsingTitle( param );
				}
			}
            else if (IsDebugCommand(command, "PlayScreenEffect"))
            {
                int param1, param2;
                if (GetParam(command, out param1, out param2))
                {
                    if (param1 == 1)
                        CoupleLogic.Instance().OpenScreenEffectDialog(param2);
                    else
                        BrotherhoodLogic.Instance().OpenScreenEffectDialog(param2);
                }
            }
			else if ( IsDebugCommand( command, "ShowSystemInfo" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param.Length > 0 )
				{
					World.SystemInfoArgs args = null;
					if ( param.Length > 1 )
					{
						ushort count = (ushort)(param.Length - 1);
						args = new World.SystemInfoArgs( count );
						for ( int i = 0; i < count; ++i )
						{
							args.SetValue( i, param[i + 1] );
						}
					}
					SystemInfoManager.Instance().ShowSystemInfo( int.Parse( param[0] ), args );
				}
			}
			else if ( IsDebugCommand( command, "HideLoginObject" ) || IsDebugCommand( command, "HLO" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null )
				{
					LoginLogic.Instance().HideObject( param[0] );
				}
			}
			else if ( IsDebugCommand( command, "SetAddictionData" ) )
			{
				int active, validAge;
				if ( GetParam( command, out active, out validAge ) )
				{
					// Any non-zero first value enables the addiction data; the second value is
					// passed as the age.
					AntiAddictionLogic.Instance().SetAddictionData( (active == 0) ? false : true, validAge );
				}
			}
			else if ( IsDebugCommand( command, "Shake" ) )
			{
				ushort type;
				if ( GetParam( command, out type ) )
				{
					World.WorldSingleton<World.CameraShakeController>.Instance().ActiveShake( type );
				}
			}
			else if ( IsDebugCommand( command, "RefreshLabel" ) )
			{
                NGUITools.Broadcast("Refresh");
            }
            else if ( IsDebugCommand( command, "ShowAllButton" ) )
            {
                SystemButtonLogic.Instance().ShowAllSystemButton();
            }
            else if ( IsDebugCommand( command, "disconnect" ) )
            {
                LoginLogic.Instance().TestDisonnect();
            }
            else if ( IsDebugCommand( command, "RequestLogout" ) )
            {
                LoginLogic.Instance().RequestAccountLogout(true);
            }
            else if ( IsDebugCommand( command, "VFSLog" ) )
            {
                ushort isVerbose;
                if ( GetParam( command, out isVerbose) )
                {
                    AssetBundleManager.Instance().SetVerbose( isVerbose > 0 );
                }
            }
            else if ( IsDebugCommand( command, "SetGodWeaponID" ) )
            {
                ushort weaponID;
                if ( GetParam( command, out weaponID ) )
                {
                    World.AoI.MainPlayer.Instance().SetGodWeponID( weaponID );
                }
            }
            else if ( IsDebugCommand( command, "SetGodWeaponLevel" ) )
            {
                ushort level;
                if ( GetParam( command, out level ) )
                {
                    World.AoI.MainPlayer.Instance().SetGodWeaponLevel( level );
                }
            }
            else if ( IsDebugCommand( command, "ShowGodWeapon" ) )
            {
                ushort show;
                if ( GetParam( command, out show ) )
                {
                    // Zero hides the weapon; any other value shows it.
                    World.AoI.MainPlayer.Instance().ShowGodWeapon( (show == 0) ? false : true );
                }
            }
            else if (IsDebugCommand(command, "CreateRidable"))
            {
                ushort modelID;
                if (GetParam(command, out modelID))
                {
                    World.AoI.MainPlayer.Instance().SetRiable(modelID);
                    World.AoI.MainPlayer.Instance().SetLogicStatus(16u);
                }
            }
            else if ( IsDebugCommand( command, "SkillAct" ) )
            {
                ushort duration;
                if ( GetParam( command, out duration ) )
                {
                    World.AoI.MainPlayer.Instance().SkillAct( duration );
                }
            }
            else if (IsDebugCommand(command, "PlayMutexSound"))
            {
                int musicId;
                if (GetParam(command, out musicId))
                {
                    Engine.Audio.AudioSystem.Instance().PlayMutexSound(musicId);
                }
            }
			else if ( IsDebugCommand( command, "EnableGroundClick" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param.Length > 0 )
				{
					Game.Control.TouchController.Instance().SetGroundClickEnable( param[0] == "1" );
				}
			}
			else if ( IsDebugCommand( command, "MyPos" ) )
			{
				World.AoI.LocationEx location = World.AoI.MainPlayer.Instance().GetLocationEx();
				Log.Info( string.Format( "{0},{1}", location.pos.x, location.pos.z ) );
			}
			else if ( IsDebugCommand( command, "MyHeight" ) )
			{
				Vector3 pos = World.AoI.MainPlayer.Instance().GetLocationEx().pos;
				float height;
				// The height is looked up first with the last argument false. Only if that finds
				// nothing is it queried again with true, and both results are logged.
				bool found = World.WorldSingleton<World.MapManager>.Instance().GetHeight( pos.x, pos.z, out height, false );
				Log.Info( "my height is:" + height );
				if ( !found )
				{
					World.WorldSingleton<World.MapManager>.Instance().GetHeight( pos.x, pos.z, out height, true );
					Log.Info( "my force height is:" + height );
				}
			}
			else if ( IsDebugCommand( command, "PlaySound" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param.Length > 0 )
				{
					Engine.Audio.AudioSystem.Instance().PlaySound( 1, param[0], 0, 0f );
				}
			}
			else if ( IsDebugCommand( command, "CollectUI" ) )
			{
				PanelManager.Instance().CheckAutoDestroyPanel();
			}
			else if ( IsDebugCommand( command, "Collect" ) )
			{
				World.WorldSingleton<World.SceneManager>.Instance().CollectAssetBundle();
			}
			else if ( IsDebugCommand( command, "PlayMusic" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param.Length > 0 )
				{
					Engine.Audio.AudioSystem.Instance().PlayBGM( param[0], 1, false );
				}
			}
			else if ( IsDebugCommand( command, "ShowLog" ) )
			{
				OpenConsoleDialog();
			}
			else if ( IsDebugCommand( command, "SetLogLevel" ) )
			{
				int level;
				if ( GetParam( command, out level ) )
				{
					Log.logLevel = (Log.LogLevel)level;
				}
			}
			else if ( IsDebugCommand( command, "ShowFPS" ) )
			{
				OpenStatsPanel();
			}
			else if ( IsDebugCommand( command, "StartPath" ) )
			{
				float x, z;
				if ( GetParam( command, out x, out z ) )
				{
					// Starts a path to the given x and z on the current map; all the other path
					// options are fixed.
					PathController.Instance().StartPath( World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap(), x, z, false, null, 0ul, 0u, 0u, false );
				}
			}
			else if ( IsDebugCommand( command, "TestDynamicGift" ) )
			{
				ushort giftID;
				if ( GetParam( command, out giftID ) )
				{
					GiftLogic.Instance().TestDynamicGift( giftID );
				}
			}
			else if ( IsDebugCommand( command, "SetLODLevel" ) )
			{
				sbyte level;
				if ( GetParam( command, out level ) && World.AoI.MainPlayer.isValid )
				{
					World.AoI.MainPlayer.Instance().SetLODLevel( level );
				}
			}
			else if ( IsDebugCommand( command, "PlayCutScene" ) )
			{
				int cutSceneID;
				if ( GetParam( command, out cutSceneID ) )
				{
					CutSceneLogic.Instance().PlayCutScene( cutSceneID );
				}
			}
			else if ( IsDebugCommand( command, "AutoCallNPC" ) )
			{
				string[] param = GetDebugParameters( command );
				// Missing trailing arguments default to 1 and 8. For example, "AutoCallNPC(12,3)"
				// calls SetAutoCallNPCID(12, 3, 8) and "AutoCallNPC(12)" calls
				// SetAutoCallNPCID(12, 1, 8).
				if ( param.Length == 3 )
				{
					AoILogic.Instance().SetAutoCallNPCID( ushort.Parse( param[0] ), int.Parse( param[1] ), float.Parse( param[2] ) );
				}
				else if ( param.Length == 2 )
				{
					AoILogic.Instance().SetAutoCallNPCID( ushort.Parse( param[0] ), int.Parse( param[1] ), 8f );
				}
				else if ( param.Length == 1 )
				{
					AoILogic.Instance().SetAutoCallNPCID( ushort.Parse( param[0] ), 1, 8f );
				}
			}
			else if ( IsDebugCommand( command, "InterruptCutScene" ) )
			{
				string[] param = GetDebugParameters( command );
				// Works with or without arguments; the interrupt is forced only when the first
				// argument is exactly "1".
				bool force = param != null && param.Length != 0 && param[0] == "1";
				CutSceneLogic.Instance().InterruptCutScene( force );
			}
			else if ( IsDebugCommand( command, "ClearSystemConfig" ) )
			{
				SystemConfigLogic.Instance().ClearAllConfig();
			}
			else if ( IsDebugCommand( command, "PlayChant" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 3 )
				{
					MainUILogic.Instance().SetChantInfo( "测试文本", int.Parse( param[0] ), float.Parse( param[1] ), float.Parse( param[2] ) );
				}
			}
			else if ( IsDebugCommand( command, "InterruptChant" ) )
			{
				MainUILogic.Instance().InterruptChant( "中断" );
			}
			else if ( IsDebugCommand( command, "SellItem" ) || IsDebugCommand( command, "DestroyItem" ) )
			{
			}
			else if ( IsDebugCommand( command, "Test" ) )
			{
				// Shows a fixed system info with three preset values, for checking argument
				// formatting.
				World.SystemInfoArgs args = new World.SystemInfoArgs( 3 );
				args.SetValue( 0, 1 );
				args.SetValue( 1, 103 );
				args.SetValue( 2, "103,80,80" );
				SystemInfoManager.Instance().ShowSystemInfo( 9601, args );
			}
			else if ( IsDebugCommand( command, "TweenCamera" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length > 0 )
				{
					Game.Control.CameraController.Instance().TweenPinchToValue( float.Parse( param[0] ) );
				}
			}
			else if ( IsDebugCommand( command, "AutoAttack" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length > 0 )
				{
					SkillLogic.Instance().SetAutoNormalAttack( param[0] == "1" );
				}
			}
			else if ( IsDebugCommand( command, "ChangeAvatar" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length > 0 )
				{
					uint itemID = uint.Parse( param[0] );
					ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate( itemID, true );
					// Casting to object makes this a plain reference null check that bypasses any
					// overloaded equality operator on the template type.
					if ( (object)template != null )
					{
						// The equip slot is derived from the item's subclass, so one item id is
						// enough to change the right avatar part.
						int slot = MallLogic.GetEquipSlot( template.ItemSubclass );
						World.AoI.MainPlayer.Instance().ChangeAvatar( slot, itemID );
					}
				}
			}
			else if ( IsDebugCommand( command, "DropQuest" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					ushort questID = ushort.Parse( param[0] );
					QuestLogic.Instance().RequestDropQuest( questID );
				}
			}
			else if ( IsDebugCommand( command, "gc" ) )
			{
				GC.Collect();
			}
			else if ( IsDebugCommand( command, "ShowHudChat" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 && World.AoI.MainPlayer.isValid )
				{
					World.AoI.MainPlayer.Instance().SetChatContent( param[0] );
				}
			}
			else if ( IsDebugCommand( command, "ShowTutorialLog" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					TutorialLogic.Instance().SetVerbose( param[0] == "1" );
				}
			}
			else if ( IsDebugCommand( command, "MousePos" ) )
			{
				Log.Info( Input.mousePosition );
			}
			else if ( IsDebugCommand( command, "SetClientPreCheck" ) )
			{
				string[] param = GetDebugParameters( command );
				SetClientPreCheck( int.Parse( param[0] ) == 1 );
			}
			else if ( IsDebugCommand( command, "ShowControlPath" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					UIWidgetContainer.showControlPath = int.Parse( param[0] ) == 1;
					Log.Info( "Show control Path:" + UIWidgetContainer.showControlPath );
				}
			}
			else if ( IsDebugCommand( command, "ShowTutorial" ) )
			{
				int tutorialID;
				if ( GetParam( command, out tutorialID ) )
				{
					TutorialLogic.Instance().ShowTutorial( tutorialID );
				}
			}
			else if ( IsDebugCommand( command, "ActiveTrigger" ) )
			{
				int triggerID;
				if ( GetParam( command, out triggerID ) )
				{
					TutorialLogic.Instance().ActiveTriggerByID( triggerID );
				}
			}
			else if ( IsDebugCommand( command, "AutoSweep" ) || IsDebugCommand( command, "as" ) )
			{
				DramaGameLevelLogic.Instance().AutoSweep();
			}
			else if ( IsDebugCommand( command, "beat" ) )
			{
				ulong target = AoILogic.Instance().GetTarget();
				// A zero id means no target is selected, in which case no server command is sent.
				if ( target != 0ul )
				{
					DoServerDebugCommand( "beat_out," + target + ",5" );
				}
			}
			else if ( IsDebugCommand( command, "clearPathPoint" ) )
			{
			}
			else if ( IsDebugCommand( command, "roleSprite" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 6 )
				{
					// Needs exactly six arguments: two ints, a 64-bit id, a text value and two
					// floats, in that order.
					MapLogic.Instance().DebugRolePoint( int.Parse( param[0] ), int.Parse( param[1] ), ulong.Parse( param[2] ), param[3], float.Parse( param[4] ), float.Parse( param[5] ) );
				}
			}
			else if ( IsDebugCommand( command, "openskillslot" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 2 )
				{
					ushort slot = ushort.Parse( param[1] );
					// A first argument of "1" opens the slot given by the second argument; any
					// other value closes it.
					if ( param[0] == "1" )
						World.WorldSingleton<World.ShortCutManager>.Instance().OpenSkillSlot( slot );
					else
						World.WorldSingleton<World.ShortCutManager>.Instance().CloseSkillSlot( slot );
				}
			}
			else if ( IsDebugCommand( command, "analyzeviplevel" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					uint vipLevel = uint.Parse( param[0] );
					ChatLogic.Instance().TestAnalyzeVipLevel( vipLevel );
				}
			}
			else if ( IsDebugCommand( command, "addPetEggCD" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 2 )
				{
					PetEggRewardLogic.Instance().AddPetEggCD( ushort.Parse( param[0] ), uint.Parse( param[1] ) );
				}
			}
			else if ( IsDebugCommand( command, "addPetEggreward" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null )
				{
					// Forwards every argument as given, with no count check here.
					PetEggRewardLogic.Instance().AddReward( param );
				}
			}
			else if ( IsDebugCommand( command, "openpetpaytutorialdialog" ) )
			{
				PetPayTutorialLogic.Instance().OpenPetPayTutorialDialog();
			}
			else if ( IsDebugCommand( command, "openactivityresultdialog" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 2 )
				{
					ActivityGameLevelLogic.Instance().TestActivityResultDialog( int.Parse( param[0] ), int.Parse( param[1] ) );
				}
			}
			else if ( IsDebugCommand( command, "openspecialresultdialog" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 2 )
				{
					ActivityGameLevelLogic.Instance().TestSpecialResultDialog( int.Parse( param[0] ), int.Parse( param[1] ) );
				}
			}
			else if ( IsDebugCommand( command, "TestVoice" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					ChatVoiceLogic.Instance().SendTestVoice( param[0] );
				}
			}
			else if ( IsDebugCommand( command, "ShowDress" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 && World.AoI.MainPlayer.isValid )
				{
					EquipLogic.Instance().RequestShowDress( param[0] != "0" );
				}
			}
			else if ( IsDebugCommand( command, "DumpRes" ) || IsDebugCommand( command, "DumpResource" ) )
			{
				AssetBundleManager.Instance().Dump();
			}
			else if ( IsDebugCommand( command, "WeekGiftSelectIndex" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					WeekGiftLogic.Instance().OnSelectIndexChange( int.Parse( param[0] ) );
				}
			}
			else if ( IsDebugCommand( command, "WingPageOpen" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 1 )
				{
					WingRemakeLogic.Instance().OpenWingPageDialog( int.Parse( param[0] ) );
				}
			}
			else if ( IsDebugCommand( command, "openguildmanorscore" ) )
			{
				GuildScoreLogic.Instance().OpenManorScoreDialog();
			}
			else if ( IsDebugCommand( command, "openmalldialog" ) )
			{
				string[] param = GetDebugParameters( command );
				if ( param != null && param.Length == 2 )
				{
					MallLogic.Instance().OpenMallDialog( int.Parse( param[0] ), ushort.Parse( param[1] ) );
				}
			}
			else if ( IsDebugCommand( command, "domainwar" ) )
			{
				GuildDomainLogic.Instance().OnClickEnterWarButton();
			}
			else if ( IsDebugCommand( command, "SetPickType" ) )
			{
				ushort pickType;
				if ( GetParam( command, out pickType ) )
				{
					// The number is cast directly to the pick-type enum, so it must be one of that
					// enum's underlying values.
					AuxBotLogic.Instance().SetFixedPointPickType( (AuxBotFixedPoint.TargetPickType)pickType );
				}
			}
			else if ( IsDebugCommand( command, "SetTime" ) )
			{
				int serverTime;
				if ( GetParam( command, out serverTime ) )
				{
					// Sets the server time only if a valid argument is given. Activity times are
					// re-requested either way, so "SetTime()" still refreshes them.
					World.WorldSingleton<World.ServerTime>.Instance().SetServerTime( serverTime );
				}
				WorldActivityLogic.Instance().RequestAllWorldActivityTime( true );
			}
			else if ( IsDebugCommand( command, "RefreshWebActivity" ) )
			{
				WebActivityTriggerLogic.Instance().RefreshAllActivity();
			}
			else if ( IsDebugCommand( command, "SetCompActiveTime" ) )
			{
				float activeTime;
				if ( GetParam( command, out activeTime ) )
				{
					Engine.EntityComponentManager.ACTIVE_TIME = activeTime;
				}
			}
			else
			{
				// Reached for any name that matches no branch, including names with stray spaces
				// such as "ShowFPS ".
				Log.Info( "Unhandle command" );
			}
		}

		/// <summary>
		/// Generic converter for one argument. For example, "SetLogLevel(2)" yields the single
		/// string "2", which becomes the int 2. On a wrong argument count it logs, leaves the
		/// default value and returns false. A value that cannot be converted throws, and
		/// DoDebugCommand's catch handles it.
		/// </summary>
		[System.Reflection.ObfuscationAttribute( Exclude = true )]
		private bool GetParam<T1>( string input, out T1 t1 )
		{
			t1 = default( T1 );
			string[] param = GetDebugParameters( input );
			if ( param != null && param.Length == 1 )
			{
				// Convert.ChangeType parses with the current culture, so the decimal separator for
				// float arguments follows the device locale. Values outside the target type's
				// range, such as 200 for an sbyte, throw an overflow exception.
				t1 = (T1)System.Convert.ChangeType( param[0], typeof( T1 ) );
				return true;
			}
			Log.Error( "DebugLogic.GetParam invalid param:" + input );
			return false;
		}

		[System.Reflection.ObfuscationAttribute( Exclude = true )]
		private bool GetParam<T1, T2>( string input, out T1 t1, out T2 t2 )
		{
			t1 = default( T1 );
			t2 = default( T2 );
			string[] param = GetDebugParameters( input );
			if ( param != null && param.Length == 2 )
			{
				t1 = (T1)System.Convert.ChangeType( param[0], typeof( T1 ) );
				t2 = (T2)System.Convert.ChangeType( param[1], typeof( T2 ) );
				return true;
			}
			Log.Error( "DebugLogic.GetParam invalid param:" + input );
			return false;
		}

		[System.Reflection.ObfuscationAttribute( Exclude = true )]
		private bool GetParam<T1, T2, T3>( string input, out T1 t1, out T2 t2, out T3 t3 )
		{
			t1 = default( T1 );
			t2 = default( T2 );
			t3 = default( T3 );
			string[] param = GetDebugParameters( input );
			if ( param != null && param.Length == 3 )
			{
				t1 = (T1)System.Convert.ChangeType( param[0], typeof( T1 ) );
				t2 = (T2)System.Convert.ChangeType( param[1], typeof( T2 ) );
				t3 = (T3)System.Convert.ChangeType( param[2], typeof( T3 ) );
				return true;
			}
			Log.Error( "DebugLogic.GetParam invalid param:" + input );
			return false;
		}

		private string[] GetDebugParameters( string input )
		{
			parameters_ = null;
			int firstIndex = input.IndexOf( '(' );
			int lastIndex = input.LastIndexOf( ')' );
			if ( firstIndex > lastIndex )
				return parameters_;
			// Takes everything after the first '(' except the final character, which in
			// well-formed input is the closing ')'. For example, "x(a,b)" gives "a,b" and then
			// ["a","b"]. Empty parentheses as in "x()" give an empty string and return null, so
			// GetParam rejects them.
			string output = input.Substring( firstIndex + 1, input.Length - ( firstIndex + 1 ) - 1 );
			if ( string.IsNullOrEmpty( output ) )
				return parameters_;
			// Empty items are kept and spaces are not trimmed, so "x(1,,2)" yields three items
			// with an empty middle one.
			parameters_ = output.Split( new char[] { ',' } );
			return parameters_;
		}

		private bool IsDebugCommand( string cmd, string debugCmd )
		{
			// The stored command is already lower-cased up to '(', so lower-casing the expected
			// name makes the match case-insensitive. For example, "ShowFPS" matches "showfps" and
			// "showfps(1)".
			debugCmd = debugCmd.ToLower();
			int index = cmd.IndexOf( '(' );
			if ( index < 0 )
				return ( cmd == debugCmd );
			cmd = cmd.Substring( 0, index );
			return ( cmd == debugCmd );
        }


        public bool IsGovReview()
        {
            return GameConfig.GOV_REVIEW;
        }

        public bool IsReview()
        {
            return GameConfig.REVIEW;
        }

        public void QuitGameWithConfirm()
        {
            // The quit happens only through the DoQuitGame callback attached to the confirmation
            // info.
            SystemInfoManager.Instance().ShowSystemInfo( 1011, null, DoQuitGame );
        }

        public void QuitGame()
        {
            // Local notifications are registered before the SDK is cleaned up and the application
            // quits.
            LocalNotificationLogic.Instance().RegisterAllNotification();
            ExtSDK.Cleanup();
            Application.Quit();
        }

        void DoQuitGame()
        {
            QuitGame();
        }
    }
}
