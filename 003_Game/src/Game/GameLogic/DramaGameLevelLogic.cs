/*
 * Drives the drama-level detail dialog. Server notifications fill DramaGameLevelManager, whose
 * listener callbacks come back here and refresh the dialog only when the changed level is the one
 * on display. Opening the dialog stores the chosen mode group, difficulty index and template in
 * _templateGroup, _level and _gameLevel. Later refreshes, mode changes, entries and sweeps all
 * read that state, so OpenDramaGameLevelDialog must run before they do anything. Entry and sweep
 * run local checks only when DebugLogic's pre-check flag is on, then send one RequestUseDramaGL;
 * results arrive as notifications that open the auto-closing finish or sweep-success dialogs.
 */
using System.Collections.Generic;
using Game.UI;
using UnityEngine;
using TELNERIO.Common.GameLevelDef;
using Data;
using GameLevelTemplate = Data.GameLevelTemplate;
using PKit;
using TELNERIO.Common.SystemParam;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.C2SS_Common;
using World;
using World.AoI;
using World.Faction;
using World.Social;
using VFS;

namespace Game.GameLogic
{
	/// <summary>
	/// One shared object reached through Instance(). It is both the UI logic for the drama dialog
	/// and the listener that DramaGameLevelManager calls when drama data changes.
	/// </summary>
	public class DramaGameLevelLogic : GameLevelDetailCore, IDramaGameLevelListener
	{
		private static DramaGameLevelLogic _instance;
		
		/// <summary>
		/// Index into _templateGroup; OpenDramaGameLevelDialog and OnModeChange set it together
		/// with _gameLevel, the template at that index.
		/// </summary>
		private int _level;		// 难度
		/// <summary>
		/// Null until the dialog is first opened and again after it is disposed; IsOpenDialog
		/// relies on that.
		/// </summary>
		private DarmaGameLevelDialog _dialog;
		private GameLevelModeGroup _templateGroup;
		private GameLevelTemplate _gameLevel;	// 副本
		
		/// <summary>
		/// Created lazily after MainUITopPanel.dat has loaded, reused while alive, and set back to
		/// null by its dispose handler.
		/// </summary>
		private AutoCloseDialog _dialog_sweepSuccess;
		private AutoCloseDialog _dialog_finish;
		
		/// <summary>
		/// Wires the manager listener and the three server notification handlers once per
		/// constructed object; nothing here unregisters them.
		/// </summary>
		public DramaGameLevelLogic()
		{
			DramaGameLevelManager.Instance().SetListener(this);
			
			MessageCenter.Instance().Register<NotifyDramaGLDataList>(OnNotifyDramaGLDataList);
			MessageCenter.Instance().Register<NotifyDramaGLDataChange>(OnNotifyDramaGLDataChange);
			MessageCenter.Instance().Register<NotifySweepDramaGLFail>(OnNotifySweepDramaGLFail);
		}

		//=============================
		// 静态方法
		//=============================
		// 获取实例.
		public static DramaGameLevelLogic Instance()
		{
			// Lazy creation, so the first call also performs the registrations in the constructor.
			if ( _instance == null )
			{
				_instance = new DramaGameLevelLogic();
			}
			return _instance;
		}
		
		// 清理.
		public override void Clear()
		{
			// Besides the base cleanup, drops every drama instance cached by the manager.
			base.Clear();
			
			DramaGameLevelManager.Instance().Clear();
		}

		// 收到剧情副本列表
		void OnNotifyDramaGLDataList(NotifyDramaGLDataList pro)
		{
			// The list is treated as a full snapshot: the cache is emptied first and null entries
			// are skipped.
			DramaGameLevelManager.Instance().Clear();
			
			for ( int i = 0; i < pro.datum.Count; i++ )
			{
				DramaGLData data = pro.datum[i];
				if ( data == null )
				{
					continue;
				}
				
				DramaGameLevelManager.Instance().AddDramaGameLevelInst(data);
			}
		}

		// 收到剧情副本数据变化
		void OnNotifyDramaGLDataChange(NotifyDramaGLDataChange pro)
		{
			DramaGameLevelManager.Instance().AddDramaGameLevelInst(pro.data);
			
			// Reason 1 opens the finish dialog and records a pass in the statistics, and reason 4
			// opens the sweep-success dialog. Reasons 0, 2, 3 or any other value only store the
			// changed record above.
			switch ( pro.reason )
			{
			case 0:{}break;
			case 1:
				{
					DramaGameLevelLogic.Instance().OpenFinishDialog();
					AoILogic.Instance().GetStatisticsLevelData().PassLevel(0, false);
				}break;
			case 2: break;
			case 3: break;
			case 4:
				{
					DramaGameLevelLogic.Instance().OpenSweepSuccessDialog();
				}break;
			}
		}

		// 收到扫荡剧情副本失败
		void OnNotifySweepDramaGLFail(NotifySweepDramaGLFail pro)
		{
			// Codes 22, 24 and 25 show message 2015, the one CanSweepGameLevel shows when sweeping
			// is not allowed. Code 23 shows 2018, the one it shows when no uses remain. Any other
			// code shows nothing.
			switch ( pro.err_code )
			{
			case 23:
				{
					SystemInfoManager.Instance().ShowSystemInfo(2018);
				}break;
			case 22:
			case 24:
				{
					SystemInfoManager.Instance().ShowSystemInfo(2015);
				}break;
			case 25:
				{
					SystemInfoManager.Instance().ShowSystemInfo(2015);
				}break;
			}
		}

		//=============================
		// 继承方法
		//=============================
		// 剧情副本添加
		public void OnDramaGameLevelAdd(DramaGameLevelInst add)
		{
			// GameLevelLogic is told first so the level list stays current even when the dialog
			// shows another level. The rest refreshes only the remaining count and record, and
			// only when this template is the one on display (reference comparison) and is a drama
			// level.
			GameLevelLogic.Instance().OnDramaGameLevelAdd(add);
			
			GameLevelTemplate template = add.GetGameLevelTemplate();
			if ( template == null )
			{
				return;
			}
			
			if ( template != _gameLevel )
			{
				return;
			}
			
			if ( !template.IsDramaGameLevel() )
			{
				return;
			}
			
			UpdateDramaGameLevelTimes(template, add);
		}
		
		// 剧情副本更新
		public void OnDramaGameLevelUpdate(DramaGameLevelInst add)
		{
			// Same forwarding and same filter as OnDramaGameLevelAdd.
			GameLevelLogic.Instance().OnDramaGameLevelUpdate(add);	
			
			GameLevelTemplate template = add.GetGameLevelTemplate();
			if ( template == null )
			{
				return;
			}
			
			if ( template != _gameLevel )
			{
				return;
			}
			
			if ( !template.IsDramaGameLevel() )
			{
				return;
			}
			
			UpdateDramaGameLevelTimes(template, add);
		}
		
		// 剧情副本使用次数更新
		public void OnDramaGameLevelCountUpdate(DramaGameLevelInst instance)
		{
			// Only forwarded; this dialog is not refreshed here.
			GameLevelLogic.Instance().OnDramaGameLevelCountUpdate(instance);
		}
		
		//=============================
		// 方法
		//=============================
		
		// 根据难度打开对话框
		public void OpenDramaGameLevelDialog(GameLevelModeGroup templates, int level)
		{
			// State is stored before the dialog is created or shown because OnDialogShow, hooked
			// to openDialogHandle, reads _level and _gameLevel.
			_level = level;
			
			_templateGroup = templates;
			_gameLevel = templates.GetTemplateByIndex(level);
			
			if ( _dialog == null )
			{
				// The dialog is built once and reused. If creation fails the call returns without
				// showing anything, and the stored state stays for the next attempt.
				_dialog = UIAssets.CreateDialog<DarmaGameLevelDialog>("GameLevelPanel.dat", "DramaGameLevelDialog");
				if ( _dialog == null )
				{
					return;
				}
				AddDialog(_dialog);
				SetBaseDialog(_dialog);
				
				// Attached only at creation, so each dialog object gets the handlers once.
				_dialog.openDialogHandle += OnDialogShow;
				_dialog.disposeHandle += OnDialogDisposed;
			}
			
			_dialog.Show();
		}
		
		// ui窗口打开回调
		void OnDialogShow()
		{
			// Registers with the global dialog manager, pushes the difficulty index, then fills
			// every field.
			GUIDialogManager.Instance().AddDialog(_dialog);
			
			_dialog.SetLevel(_level);
			
			UpdateDramaGameLevels();
		}
		
		// ui窗口关闭回调
		void OnDialogDisposed()
		{
			// Dropping the reference makes IsOpenDialog false and makes the next
			// OpenDramaGameLevelDialog build a new dialog.
			_dialog = null;
		}
		
		// 界面是否打开
		bool IsOpenDialog()
		{
			// Needs both a live dialog and that it is currently shown, so a hidden but alive
			// dialog is not refreshed.
			return _dialog != null && _dialog.IsShow();
		}

		/// <summary>
		/// Full refresh of the displayed level; skipped when the dialog is not visible or no group
		/// or template has been chosen.
		/// </summary>
		void UpdateDramaGameLevels()
		{
			if ( !IsOpenDialog() )
			{
				return;
			}
			
			if ( _templateGroup == null || _gameLevel == null )
			{
				return;
			}
			
			UpdateOneGameLevel(_gameLevel);
		}

		void UpdateOneGameLevel(GameLevelTemplate template)
		{
			if ( template == null )
			{
				return;
			}
			
			// Clears the dialog before writing the base info, then writes the drama fields from
			// the instance cached for this ID and mode. That instance may be null, and later steps
			// read null as no uses and no pass.
			_dialog.Clear();
			
			// 副本基础信息
			UpdateBaseInfo(template);
			
			// 获得扫荡数据
			DramaGameLevelInst dramaInstance = DramaGameLevelManager.Instance().GetDramaGameLevelInst(template.GameLevelID, template.GameLevelMode, false);
			
			UpdateDramaGameLevelBaseInfo(template, dramaInstance);
		}
		
		// 更新剧情副本次数
		void UpdateDramaGameLevelTimes(GameLevelTemplate template, DramaGameLevelInst dramaInstance)
		{
			// Partial refresh used by the manager callbacks: remaining count and record only.
			if ( template == null || _gameLevel != template )
			{
				return;
			}
			
			if ( !IsOpenDialog() )
			{
				return;
			}
			
			// 剩余次数, 重置时间
			int remainCount = (int)(dramaInstance == null ? template.GameLevelCount : (uint)template.GameLevelCount - (uint)dramaInstance.use_count);
			string remainText = string.Format(GlobalStringData.REMAIN_COUNT, remainCount);
			if ( remainCount <= 0 )
			{
				remainText = GlobalStringData.FormatColorText(remainText, GlobalStringData.CONSUME_LESS_COLOR);
			}
			_dialog.SetRemainCount(remainText);
			
			// 我的记录
			string recordText = GetDramaGameLevelRecord(dramaInstance);
			_dialog.SetMyRecord(recordText);
		}
		
		// 更新剧情副本基础信息
		void UpdateDramaGameLevelBaseInfo(GameLevelTemplate template, DramaGameLevelInst dramaInstance)
		{
			if ( template == null )
			{
				return;
			}
			
			// Writes open condition, sweep time, record, remaining count and buttons.
			// OnRoleLevelChange calls it again so the level check follows the player.
			bool pass = HasPassPreMode(template);
			bool levelPass = MainPlayer.Instance().GetLevel() >= template.ReqLevel;
			
			// 开启条件
			string text = string.Empty;
			// The level line is coloured when the player is below ReqLevel. The previous-mode line
			// is appended only when the template requires a mode, coloured when that mode is not
			// passed.
			text = string.Format(GlobalStringData.OPEN_CONDITION_OF_LEVEL, RoleDataLogic.GetLevelText(template.ReqLevel));
			if ( !levelPass )
			{
				text = GlobalStringData.FormatColorText(text, GlobalStringData.CONSUME_LESS_COLOR);
			}
			if ( template.ReqGameLevelMode != 0 )
			{
				if ( pass )
				{
					text += GlobalStringData.PASS_PRE_MODE;
					
				}
				else
				{
					text += GlobalStringData.FormatColorText(GlobalStringData.PASS_PRE_MODE, GlobalStringData.CONSUME_LESS_COLOR);
				}
			}
			_dialog.SetOpenCondition(text);
			
			// 扫荡时间
			text = string.Format(GlobalStringData.SWEEP_REQUIRE, (int)(template.SweepReqTime / 60), (int)(template.SweepReqTime % 60));
			if ( dramaInstance == null || !dramaInstance.CanSweepGameLevel() )
			{
				text = GlobalStringData.FormatColorText(text, GlobalStringData.CONSUME_LESS_COLOR);
			}
			_dialog.SetSweepRequire(text);
			
			// 我的记录
			text = GetDramaGameLevelRecord(dramaInstance);
			_dialog.SetMyRecord(text);
			
			// 剩余次数, 重置时间
			int remainCount = GetDramaRemainCount(template);
			text = string.Format(GlobalStringData.REMAIN_COUNT, remainCount);
			if ( remainCount <= 0 )
			{
				text = GlobalStringData.FormatColorText(text, GlobalStringData.CONSUME_LESS_COLOR);
			}
			_dialog.SetRemainCount(text);
			
			// 按钮
			_dialog.SetSweepButtonDisable(!pass || !levelPass);
			_dialog.SetEnterButtonDisable(!pass || !levelPass);
		}
		
		// 获取剧情副本记录
		string GetDramaGameLevelRecord(DramaGameLevelInst dramaInstance)
		{
			// No instance or no pass gives NO_PASS_GAME_LEVEL. Otherwise best_pass_time in seconds
			// is split, e.g. 125 gives 2 and 5.
			string recordText = GlobalStringData.NO_PASS_GAME_LEVEL;
			if ( dramaInstance != null && dramaInstance.IsPassGameLevel() )
			{
				recordText = string.Format(GlobalStringData.MY_RECORD_TIME, dramaInstance.best_pass_time / 60, dramaInstance.best_pass_time % 60);
			}
			
			return recordText;
		}

		// 副本难度变化回调
		public void OnModeChange(int level)
		{
			// The same difficulty is ignored, and without a chosen group there is nothing to
			// index.
			if ( _level == level )
			{
				return;
			}
			
			if ( _templateGroup == null )
			{
				return;
			}
			
			// 改变难度
			_level = level;
			_gameLevel = _templateGroup.GetTemplateByIndex(_level);
			
			UpdateDramaGameLevels();	// 刷新所有副本信息
		}

		/// <summary>
		/// Checks in order: an instance that allows sweeping (else message 2015), then remaining
		/// uses (else 2018). Only the first failing check shows a message.
		/// </summary>
		bool CanSweepGameLevel(GameLevelTemplate template)
		{
			if ( template == null )
			{
				return false;
			}
			
			DramaGameLevelInst instance = DramaGameLevelManager.Instance().GetDramaGameLevelInst(template.GameLevelID, template.GameLevelMode, false);
			if ( instance == null || !instance.CanSweepGameLevel() )
			{
				SystemInfoManager.Instance().ShowSystemInfo(2015);
				return false;
			}
			
			if ( GetDramaRemainCount(template) <= 0 )
			{
				SystemInfoManager.Instance().ShowSystemInfo(2018);
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Silent check with no messages, in order: not in PK combat, required quest done, previous
		/// mode passed, player level, remaining uses.
		/// </summary>
		bool CanEnterGameLevel(GameLevelTemplate template)
		{
			if ( template == null )
			{
				return false;
			}
			
			// 是否在PK战斗中
			if ( MainPlayer.Instance().IsPKCombat() )
			{
				return false;
			}

			// 是否完成已知任务
			if ( !IsFinishReqQuest(template) )
			{
				return false;
			}
			
			// 通过前置难度
			if ( !HasPassPreMode(template) )
			{
				return false;
			}
			
			// 人物等级
			if ( MainPlayer.Instance().GetLevel() < template.ReqLevel )
			{
				return false;
			}
			
			// 剩余进入次数
			if ( GetDramaRemainCount(template) <= 0 )
			{
				return false;
			}
			
			return true;
		}
		
		// 扫荡剧情副本
		public void SweepDramaGameLevel()
		{
			// 副本模板
			if ( _templateGroup == null || _gameLevel == null )
			{
				return;
			}
			
			// With the pre-check flag off, the sweep request goes to the server with none of these
			// local checks.
			if ( DebugLogic.Instance().GetClientPreCheck() )
			{
				// 判断是否能进入
				if ( !CanSweepGameLevel(_gameLevel) )
				{
					return;
				}
				
				// 已死亡则不能进入
				if( MainPlayer.Instance().IsDead() )
				{
					SystemInfoManager.Instance().ShowSystemInfo(1012);
					return;
				}
			}
			
			// 请求副本扫荡
			RequestUseDramaGameLevel(_gameLevel.GameLevelID, _gameLevel.GameLevelMode, true);
		}

		// 自动扫荡剧情副本
		public void AutoSweep()
		{
			// 副本实例
			Dictionary<uint, DramaGameLevelInst> dicInstances = DramaGameLevelManager.Instance().dramaGameLevelContainer;
			
			// For every cached instance that allows sweeping, sends one sweep request per
			// remaining use, e.g. 5 allowed and 2 used gives 3 requests. The counts come from the
			// cache as it stands before any reply, and the instance's id is passed as the level
			// ID.
			foreach( KeyValuePair<uint, DramaGameLevelInst> p in dicInstances )
			{
				DramaGameLevelInst inst = p.Value;
				if ( inst == null )
				{
					continue;
				}
				
				GameLevelTemplate instTemplate = inst.GetGameLevelTemplate();
				if ( instTemplate == null )
				{
					continue;
				}
				
				// 判断次数
				if ( inst.CanSweepGameLevel() && inst.use_count < instTemplate.GameLevelCount )
				{
					int remain = instTemplate.GameLevelCount - (int)inst.use_count;
					for( int i = 0; i < remain; ++i )
					{
						// 请求副本扫荡
						RequestUseDramaGameLevel(inst.id, instTemplate.GameLevelMode, true);
					}
				}
			}
		}
		
		// 进入剧情副本
		public void EnterDramaGameLevel()
		{
			// 副本模板
			if ( _gameLevel == null )
			{
				return;
			}
			
			// The order decides which message the player sees: transfer condition 4, required
			// quest (2016), previous mode (2017), level (2017), then remaining uses (2002).
			if ( DebugLogic.Instance().GetClientPreCheck() )
			{
				if ( !MapLogic.Instance().CheckTransferCondition(4) )
				{
					return;
				}
				
				// 判断是否能进入
				if( !IsFinishReqQuest(_gameLevel) )
				{
					SystemInfoManager.Instance().ShowSystemInfo(2016);
					return;
				}
				
				// 判断是否通过前置难度
				if( !HasPassPreMode(_gameLevel) )
				{
					SystemInfoManager.Instance().ShowSystemInfo(2017);
					return;
				}

				// 判断等级
				if ( _gameLevel.IsCoupleGameLevel() )
				{
					if ( CoupleManager.Instance().GetSocialLevel() < _gameLevel.ReqLevel )
					{
						SystemInfoManager.Instance().ShowSystemInfo(2017);
						return;
					}
				}
				else
				{
					if ( MainPlayer.Instance().GetLevel() < _gameLevel.ReqLevel )
					{
						SystemInfoManager.Instance().ShowSystemInfo(2017);
						return;
					}
				}
				
				if ( GetDramaRemainCount(_gameLevel) <= 0 )
				{
					SystemInfoManager.Instance().ShowSystemInfo(2002);
					return;
				}
			}
			
			// 请求进入副本
			RequestUseDramaGameLevel(_gameLevel.GameLevelID, _gameLevel.GameLevelMode, false);
			// Statistics start as soon as the request is sent, not when the server confirms entry.
			AoILogic.Instance().GetStatisticsLevelData().StartLevel(0, _gameLevel.GameLevelID, _gameLevel.GameLevelMode);
		}
		
		// 是否通过前置难度
		public bool HasPassPreMode(GameLevelTemplate template)
		{
			// ReqGameLevelMode 0 means no prerequisite. Otherwise the same level ID in the
			// required mode must have a cached instance marked passed.
			if ( template.ReqGameLevelMode == 0 )
			{
				return true;
			}

			DramaGameLevelInst preInstance = DramaGameLevelManager.Instance().GetDramaGameLevelInst(template.GameLevelID, template.ReqGameLevelMode, false);
			if ( preInstance != null && preInstance.IsPassGameLevel() )
			{
				return true;
			}

			return false;
		}
		
		// 剩余可进入次数
		public int GetDramaRemainCount(GameLevelTemplate template)
		{
			// A missing instance counts as zero uses. The result goes negative if use_count
			// exceeds GameLevelCount, so callers test <= 0.
			int use = 0;
			
			DramaGameLevelInst dramaInstance = DramaGameLevelManager.Instance().GetDramaGameLevelInst(template.GameLevelID, template.GameLevelMode, false);
			if ( dramaInstance != null )
			{
				use = dramaInstance.use_count;
			}

			return template.GameLevelCount - use;
		}

		// 是否完成副本需要的前置任务
		public bool IsFinishReqQuest(GameLevelTemplate template)
		{
			if ( template == null )
			{
				return false;
			}
			
			// A null or empty list means no requirement; otherwise finishing any one of the listed
			// quests is enough.
			List<ushort> list = template.GetQuestIDList();
			if ( list == null || list.Count == 0 )
			{
				return true;
			}
			
			for ( int i = 0; i < list.Count; i++ )
			{
				ushort questID = list[i];
				if ( QuestDataManager.Instance().IsQuestFinish(questID) )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Entry and sweep share this message, and is_sweep tells them apart.
		/// </summary>
		public void RequestUseDramaGameLevel(ushort level, ushort mode, bool is_sweep)
		{
			RequestUseDramaGL pro = new RequestUseDramaGL();
			
			pro.gl_id = level;
			pro.gl_mode = mode;
			pro.is_sweep = is_sweep;
			
			CommManager.Instance().Send(pro);
		}

		// 展示剧情副本扫荡成功dialog
		public void OpenSweepSuccessDialog()
		{
			// If the dialog does not exist yet, the panel bundle is loaded first and creation runs
			// from the progress callback once it reports 1 or more. The call itself returns before
			// the dialog appears.
			if ( _dialog_sweepSuccess == null )
			{
				UIAssets.LoadUIPanel("MainUITopPanel.dat", delegate (float obj)
				                     {
					                     if ( obj >= 1 )
					                     {
						                     OpenSweepDialog();
					                     }
				                     });
				return;
			}
			
			OpenSweepDialog();
		}

		void OpenSweepDialog()
		{
			if ( _dialog_sweepSuccess == null )
			{
				// Built once and reused until disposed; a failed creation returns without showing
				// anything.
				_dialog_sweepSuccess = UIAssets.CreateDialog<AutoCloseDialog>("MainUITopPanel.dat", "DramaGameLevelSweepDialog");
				if ( _dialog_sweepSuccess == null )
				{
					return;
				}
				AddDialog(_dialog_sweepSuccess);
				
				_dialog_sweepSuccess.disposeHandle += OnDispose_Sweep;
			}
			
			_dialog_sweepSuccess.Show();
		}

		void OnDispose_Sweep()
		{
			_dialog_sweepSuccess = null;
		}

		/// <summary>
		/// Re-runs the base info on a player level change so the level colour and buttons follow
		/// the new level, only while the dialog is visible.
		/// </summary>
		public void OnRoleLevelChange()
		{
			if ( IsOpenDialog() && _gameLevel != null )
			{
				DramaGameLevelInst instance = DramaGameLevelManager.Instance().GetDramaGameLevelInst(_gameLevel.GameLevelID, _gameLevel.GameLevelMode, false);
				UpdateDramaGameLevelBaseInfo(_gameLevel, instance);
			}
		}

		// 展示剧情副本完成dialog
		public void OpenFinishDialog()
		{
			// Same deferred bundle loading as OpenSweepSuccessDialog, for the finish dialog.
			if ( _dialog_finish == null )
			{
				UIAssets.LoadUIPanel("MainUITopPanel.dat", delegate (float obj)
				                     {
					                     if ( obj >= 1 )
					                     {
						                     OpenFinish();
					                     }
				                     });
				return;
			}
			
			OpenFinish();
		}
		
		void OpenFinish()
		{
			if ( _dialog_finish == null )
			{
				// OnDispose_Finish clears the field, so the next call after disposal builds a new
				// dialog.
				_dialog_finish = UIAssets.CreateDialog<AutoCloseDialog>("MainUITopPanel.dat", "DramaGameLevelFinishDialog");
				AddDialog(_dialog_finish);
				
				_dialog_finish.disposeHandle += OnDispose_Finish;
			}
			
			_dialog_finish.Show();
		}
		
		void OnDispose_Finish()
		{
			_dialog_finish = null;
		}
	}
}
