/*
 * Runs the client side of the battlefield activity as a singleton whose constructor registers
 * handlers for the server's battlefield messages. Roster, score, position and result data from
 * those messages go into FactionBattleFieldManager, and enter, position and reward requests go out
 * through CommManager. It holds one core per battlefield type in m_logic and keeps the active one
 * in m_current, which CheckBattleFieldMap chooses by asking each core whether the player is inside
 * its battlefield; Update, AoI leave and dialog refreshes go only to that core. The score, result
 * and profile score dialogs are loaded lazily from UI panel assets and created once. Each is
 * linked to every core, and its dispose handler unlinks it and nulls the field so the next open
 * builds it again.
 */
using World;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.C2SS_Common;
using World.BattleField;
using Data;
using Game.UI;
using PKit;
using AoI = World.AoI;

namespace Game.GameLogic
{
	public class BattleFieldLogic : LogicBase
	{
		/// <summary>
		/// Index of the faction core in m_logic; TYPE_COUNT is the array length.
		/// </summary>
		public const int TYPE_FACTION = 0;
		/// <summary>
		/// Every loop over m_logic calls a method on each element, so any slot added by raising
		/// this count must also be filled in the constructor or those loops throw
		/// NullReferenceException.
		/// </summary>
		public const int TYPE_COUNT = 1;

		/// <summary>
		/// Created by the first Instance call.
		/// </summary>
		private static BattleFieldLogic s_instance;
		private BattleFieldCoreBase[] m_logic;
		private FactionBattleFieldLogic m_factionBattleFieldLogic;
		/// <summary>
		/// Core of the battlefield the player is in, or null outside any; it is changed only
		/// through RefreshCurrent so that each OnEnter is paired with an OnLeave.
		/// </summary>
		private BattleFieldCoreBase m_current;
		private BattleFieldScoreDialog m_battleFieldScoreDialog;
		private BattleFieldResultDialog m_battleFieldReslutDialog;
		private BattleFieldProfileScoreDialog m_battleProfileScoreDialog;
		/// <summary>
		/// True while the profile score dialog is the one on screen; OnTriggerSwitchScoreDialog
		/// flips it to choose which dialog to show.
		/// </summary>
		private bool m_scoreDialogIsBillboards = true;

		/// <summary>
		/// The handlers are registered only here, when Instance first builds the singleton, so this
		/// class handles no battlefield messages before that call.
		/// </summary>
		public BattleFieldLogic()
		{
			m_logic = new BattleFieldCoreBase[TYPE_COUNT];
			// The faction core is kept both in the array and in its own field so the trigger
			// methods can compare m_current against it by reference.
			m_logic[TYPE_FACTION] = m_factionBattleFieldLogic = new FactionBattleFieldLogic(TYPE_FACTION);

			MessageCenter.Instance().Register<NotifyRoleEnterSongJinFight>(OnNotifyRoleEnterSongJinFight);
			MessageCenter.Instance().Register<NotifyRoleSongJinFightData>(OnNotifyRoleSongJinFightData);
			MessageCenter.Instance().Register<NotifyRoleSongJinConsumableScore>(OnReplyRoleSongJinConsumableScore);
			MessageCenter.Instance().Register<NotifyPosListInSongJinFight>(OnNotifyBattleFieldPos);
			MessageCenter.Instance().Register<NotifyRoleLeaveSongJinFight>(OnNotifyRoleLeaveSongJinFight);
			MessageCenter.Instance().Register<NotifySongJinFightScroeChangeList>(OnNotifySongJinFightScroeChangeList);
			MessageCenter.Instance().Register<NotifySongJinFightTotalScroe>(OnNotifySongJinFightTotalScroe);
			MessageCenter.Instance().Register<NotifySongJinFightCalc>(OnNotifySongJinFightCalc);
			MessageCenter.Instance().Register<ReplyTakeSongJinReward>(OnNetReplyTakeSongJinReward);
		}

		public static BattleFieldLogic Instance()
		{
			if (s_instance == null)
			{
				s_instance = new BattleFieldLogic();
			}

			return s_instance;
		}

		/// <summary>
		/// Clears the base state and the shared battlefield manager's data; m_current and the
		/// dialogs are left as they are.
		/// </summary>
		public override void Clear()
		{
			base.Clear();

            FactionBattleFieldManager.Instance().Clear();
		}

		/// <summary>
		/// Only the active core is ticked; the other cores get no Update.
		/// </summary>
		public override void Update(float delta)
		{
			base.Update(delta);

			if(m_current != null)
			{
				m_current.Update(delta);
			}
		}

		public void OnPlayerLeaveAoI(ulong roleID)
		{
			if(m_current != null)
			{
				m_current.OnPlayerLeaveAoI(roleID);
			}
		}

		/// <summary>
		/// result_code 1 is success: it records a level pass under the same id 9 used by StartLevel
		/// in RequestEnterFactionBattleField and tells the active core. A success with no active
		/// core is dropped, and any other code is only logged.
		/// </summary>
		void OnNetReplyTakeSongJinReward(ReplyTakeSongJinReward rsp)
		{
			if(rsp.result_code == 1)
			{
				if(m_current != null)
				{
					AoILogic.Instance().GetStatisticsLevelData().PassLevel(9, false);

					m_current.OnGetRewardSuccess();
				}
			}
			else
			{
				Module.Log.Error("BattleFieldLogic.OnNetReplyTakeSongJinReward errorCode:" + rsp.result_code);
			}
		}

		/// <summary>
		/// The client checks run only when GetClientPreCheck is true, otherwise the request is sent
		/// unchecked. In order they require the activity to be open, a nonzero faction level (else
		/// system info 3009 is shown) and the transfer condition for 8.
		/// </summary>
		public void RequestEnterFactionBattleField()
		{
			if (DebugLogic.Instance().GetClientPreCheck())
			{
				if (!IsFactionBattleFieldOpen())
				{
					Module.Log.Error("BattleFieldLogic.RequestEnterFactionBattleField no open");
					return;
				}

				if (AoI.MainPlayer.Instance().GetFactionLevel() == 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(3009);
					return;
				}

				if (!MapLogic.Instance().CheckTransferCondition(8, true))
				{
					return;
				}
			}

			// The statistics level is started before the request is sent, whatever the server then
			// answers.
			AoILogic.Instance().GetStatisticsLevelData().StartLevel(9, 10, 0);

			var request = new RequestEnterSongJinFightInst();
			CommManager.Instance().Send(request);
		}

 		void OnReplyRoleSongJinConsumableScore(NotifyRoleSongJinConsumableScore msg)
		{
			AoI.MainPlayer.Instance().SetConsumableScore(msg.consumable_score);
		}

		/// <summary>
		/// The stored positions are cleared first so that roles missing from this message do not
		/// linger. Then the Song list, the Jin list and the player's own position are added, and
		/// last the big map is redrawn through the active core.
		/// </summary>
		void OnNotifyBattleFieldPos(NotifyPosListInSongJinFight msg)
		{
			FactionBattleFieldManager.Instance().RemoveAllProfilePos();

			for (int i = 0; i < msg.song.Count; ++i)
			{
				SongJinRoleMapInfo info = msg.song[i];

				FactionBattleFieldManager.Instance().AddProfilePos(FactionBattleFieldManager.TEAM_SONG, info.pos.x, info.pos.y);
			}

			for (int i = 0; i < msg.jin.Count; ++i)
			{
				SongJinRoleMapInfo info = msg.jin[i];

				FactionBattleFieldManager.Instance().AddProfilePos(FactionBattleFieldManager.TEAM_JIN, info.pos.x, info.pos.y);
			}

			FactionBattleFieldManager.Instance().SetMyProfilePos(msg.self.pos.x, msg.self.pos.y);

			if(m_current != null)
			{
				m_current.RefreshBigMapAllRole();
			}
		}

		/// <summary>
		/// win_side_type 0 is a draw, 1000 maps to TEAM_SONG and any other nonzero value to
		/// TEAM_JIN, which is then compared with the team set in OnNotifyRoleSongJinFightData.
		/// Example: win_side_type 1000 with my team TEAM_JIN gives Fail.
		/// </summary>
		void OnNotifySongJinFightCalc(NotifySongJinFightCalc msg)
		{
			int result = (int)EFactionBattleResult.Draw;

			if(msg.win_side_type != 0)
			{
				int winTeam = msg.win_side_type == 1000 ? FactionBattleFieldManager.TEAM_SONG : FactionBattleFieldManager.TEAM_JIN;

				if(winTeam == FactionBattleFieldManager.Instance().GetMyTeam().team)
				{
					result = (int)EFactionBattleResult.Win;
				}
				else
				{
					result = (int)EFactionBattleResult.Fail;
				}
			}

			// Rank and score are stored in the reward module before activity reward 1 is opened.
			FactionBattleFieldManager.Instance().SetResult(result);
			ActivityReward_BattleField.Instance().SetRank(msg.your_rank);
            ActivityReward_BattleField.Instance().SetScore(msg.your_score);
            ActivityRewardLogic.Instance().OpenActivityReward(1);
		}

		/// <summary>
		/// Sets the player's own team (1000 is Song, anything else Jin) and adds the player as a
		/// member, using the local role ID and name with the server's score and reach time.
		/// </summary>
		void OnNotifyRoleSongJinFightData(NotifyRoleSongJinFightData rsp)
		{
			int team = rsp.song_jin_role_data_enter_scene.side_type == 1000 ? FactionBattleFieldManager.TEAM_SONG : FactionBattleFieldManager.TEAM_JIN;
			FactionBattleFieldManager.Instance().SetMyTeam(team);
			FactionBattleFieldManager.Instance().AddMember(team, AoI.MainPlayer.Instance().GetRoleID(), AoI.MainPlayer.Instance().GetRoleData().name,
															rsp.song_jin_role_data_enter_scene.fight_score, rsp.song_jin_role_data_enter_scene.reach_time);
		}

		/// <summary>
		/// Each role is added to the team of the list it arrives in.
		/// </summary>
		void OnNotifyRoleEnterSongJinFight(NotifyRoleEnterSongJinFight rsp)
		{
			foreach (RoleEnterSongJinFight role in rsp.song_role_list)
			{
				FactionBattleFieldManager.Instance().AddMember(FactionBattleFieldManager.TEAM_SONG, role.role_id, role.role_name, role.fight_score, role.reach_time);
			}

			foreach (RoleEnterSongJinFight role in rsp.jin_role_list)
			{
				FactionBattleFieldManager.Instance().AddMember(FactionBattleFieldManager.TEAM_JIN, role.role_id, role.role_name, role.fight_score, role.reach_time);
			}
		}

		/// <summary>
		/// Updates the total of only the one side named in the message.
		/// </summary>
		void OnNotifySongJinFightTotalScroe(NotifySongJinFightTotalScroe rsp)
		{
			int team = rsp.side_type == 1000 ? FactionBattleFieldManager.TEAM_SONG : FactionBattleFieldManager.TEAM_JIN;
			FactionBattleFieldManager.Instance().UpdateTeamScore(team, rsp.total_score);
		}

		/// <summary>
		/// Per-role scores are applied first, then both team totals.
		/// </summary>
		void OnNotifySongJinFightScroeChangeList(NotifySongJinFightScroeChangeList rsp)
		{
			foreach (var c in rsp.score_list)
			{
				FactionBattleFieldManager.Instance().UpdateScore(c.role_id, c.fight_score, c.reach_time);
			}

			FactionBattleFieldManager.Instance().UpdateTeamScore(FactionBattleFieldManager.TEAM_SONG, rsp.song_fight_score_total);
			FactionBattleFieldManager.Instance().UpdateTeamScore(FactionBattleFieldManager.TEAM_JIN, rsp.jin_fight_score_total);
		}

		/// <summary>
		/// Removal goes by role ID alone, with no team given.
		/// </summary>
		void OnNotifyRoleLeaveSongJinFight(NotifyRoleLeaveSongJinFight rsp)
		{
			FactionBattleFieldManager.Instance().RemoveMember(rsp.role_id);
		}

		/// <summary>
		/// The first core that reports the player inside its battlefield becomes current and the
		/// profile score dialog is opened, and the method returns true. If none does, the current
		/// core is cleared (running its OnLeave) and the method returns false.
		/// </summary>
		public bool CheckBattleFieldMap()
		{
			foreach (var logic in m_logic)
			{
				if (logic.IsInBattleField())
				{
					RefreshCurrent(logic);

					OpenProfileScoreDialog();
					return true;
				}
			}

			RefreshCurrent(null);
                
			return false;
		}

		/// <summary>
		/// OnLeave on the old core runs before OnEnter on the new one; passing the core that is
		/// already current still runs both.
		/// </summary>
		void RefreshCurrent(BattleFieldCoreBase current)
		{
			if(m_current != null)
			{
				m_current.OnLeave();
				m_current = null;
			}

			m_current = current;

			if(m_current != null)
			{
				m_current.OnEnter();
			}
		}

		/// <summary>
		/// If the dialog does not exist yet, the panel asset is loaded first and the dialog is
		/// built only once the load callback reports progress of 1 or more; lower progress values
		/// are ignored.
		/// </summary>
		public void OpenBattleFieldScoreDialog()
		{
			if (m_battleFieldScoreDialog == null)
			{
				UIAssets.LoadUIPanel("ScorePanel.dat", (float progress) =>
				{
					if (progress >= 1.0f)
					{
						OpenBattleFieldScoreDialogImpl();
					}
				});
			}
			else
			{
				OpenBattleFieldScoreDialogImpl();
			}
		}

		public void CloseBattleFieldScoreDialog()
		{
			if(m_battleFieldScoreDialog != null)
			{
				m_battleFieldScoreDialog.Close();
			}
		}

		/// <summary>
		/// On first creation the dialog is given to every core and its handlers are hooked before
		/// Show; later calls only Show.
		/// </summary>
		void OpenBattleFieldScoreDialogImpl()
		{
			if (m_battleFieldScoreDialog == null)
			{
				m_battleFieldScoreDialog = UIAssets.CreateDialog<BattleFieldScoreDialog>("ScorePanel.dat", "BattleFieldScoreDialog");
				AddDialog(m_battleFieldScoreDialog);

				// The open handler refreshes the active core's view each time the dialog opens,
				// and the dispose handler undoes the links made here.
				m_battleFieldScoreDialog.openDialogHandle += OnBattleFieldScoreDialogOpened;
				m_battleFieldScoreDialog.disposeHandle += UnInitBattleFieldScoreDialog;

				#region 设置所有的battleFieldScoreDialog
				foreach (var logic in m_logic)
				{
					logic.SetScoreDialog(m_battleFieldScoreDialog);
				}
				#endregion
			}

			m_battleFieldScoreDialog.Show();
		}

		void OnBattleFieldScoreDialogOpened()
		{
			if(m_current != null)
			{
				m_current.UpdateScoreDialog();
			}
		}

		/// <summary>
		/// Unlinking from every core before dropping the field keeps cores from touching a disposed
		/// dialog; the null field makes the next open create a new one.
		/// </summary>
		void UnInitBattleFieldScoreDialog()
		{
			#region 关闭前消除所有关联
			foreach (var logic in m_logic)
			{
				logic.SetScoreDialog(null);
			}
			#endregion

			m_battleFieldScoreDialog = null;
		}

		/// <summary>
		/// Open means world activity 13 is active.
		/// </summary>
		public bool IsFactionBattleFieldOpen()
		{
			return WorldActivityManager.Instance().IsActive(13);
		}

		/// <summary>
		/// Decided by the current map's template; a map without a template counts as not a
		/// battlefield.
		/// </summary>
		public bool IsInFactionBattleField()
		{
			MapLogicTemplate tpl = MapLogicData.Instance().GetMapTemplate(MapManager.Instance().GetCurrentMap());

			if (tpl == null)
			{
				return false;
			}

			return tpl.IsFactionBattleField();
		}

		/// <summary>
		/// 阵营战，触发了Trigger，显示红方/金
		/// </summary>
		public void OnTriggerShowRedTeam()
		{
			// Acts only when the faction core is the active one.
			if(m_current == m_factionBattleFieldLogic)
			{
				m_factionBattleFieldLogic.SetScoreTeam(FactionBattleFieldManager.TEAM_JIN);
			}
		}

		/// <summary>
		/// 阵营战，触发了Trigger，显示蓝方/宋
		/// </summary>
		public void OnTriggerShowBlueTeam()
		{
			if (m_current == m_factionBattleFieldLogic)
			{
				m_factionBattleFieldLogic.SetScoreTeam(FactionBattleFieldManager.TEAM_SONG);
			}
		}

		/// <summary>
		/// 阵营战，结果界面
		/// </summary>
		public void OpenBattleFieldResultDialog()
		{
			// Uses the same lazy-load pattern as the score dialog, with BattleFieldPanel.dat.
			if (m_battleFieldReslutDialog == null)
			{
				UIAssets.LoadUIPanel("BattleFieldPanel.dat", (float progress) =>
				{
					if (progress >= 1.0f)
					{
						OpenBattleFieldResultDialogImpl();
					}
				});
			}
			else
			{
				OpenBattleFieldResultDialogImpl();
			}
		}

		public void CloseBattleFieldResultDialog()
		{
			if(m_battleFieldReslutDialog != null)
			{
				m_battleFieldReslutDialog.Close();
			}
		}

		void OpenBattleFieldResultDialogImpl()
		{
			if (m_battleFieldReslutDialog == null)
			{
				m_battleFieldReslutDialog = UIAssets.CreateDialog<BattleFieldResultDialog>("BattleFieldPanel.dat", "BattleFieldResultDialog");
				AddDialog(m_battleFieldReslutDialog);
				
				m_battleFieldReslutDialog.openDialogHandle += OnBattleFieldResultDialogOpened;
				m_battleFieldReslutDialog.disposeHandle += OnBattleFieldResultDialogHide;
			}

			m_battleFieldReslutDialog.Show();
		}

		/// <summary>
		/// The result dialog is linked to the cores here, only on its first open, along with its
		/// reward rate texts; every open then refreshes it through the active core. The null check
		/// covers a dialog already cleared by its dispose handler.
		/// </summary>
		void OnBattleFieldResultDialogOpened()
		{
			if (m_battleFieldReslutDialog == null)
			{
				return;
			}

			#region 在此设置battleFieldDialogReslut
			if (m_battleFieldReslutDialog.IsFirstOpen)
			{
				foreach (var logic in m_logic)
				{
					logic.SetResultDialog(m_battleFieldReslutDialog);
				}

				UpdateBattleFieldResultDialogLaudRate();
			}
			#endregion

			if (m_current != null)
			{
				m_current.UpdateResultDialog();
			}
		}

		/// <summary>
		/// Unlinks the result dialog from every core and nulls the field so the next open creates
		/// it again.
		/// </summary>
		void OnBattleFieldResultDialogHide()
		{
			#region 在此把battleFieldDialogReslut的关联消除
			foreach (var logic in m_logic)
			{
				logic.SetResultDialog(null);
			}
			#endregion

			m_battleFieldReslutDialog = null;
		}

		/// <summary>
		/// Fills three reward rate labels from FACTION_BATTLEFIELD_RATE[0..2] formatted with
		/// PVP_REWARD_RATE, so that array needs at least three entries.
		/// </summary>
		void UpdateBattleFieldResultDialogLaudRate()
		{
			for (int i = 0; i < 3; ++i)
			{
				string str = string.Format(GlobalStringData.PVP_REWARD_RATE, GlobalValueData.FACTION_BATTLEFIELD_RATE[i]);
				m_battleFieldReslutDialog.SetRewardRateText(i, str);
			}
		}

		public void RequestBattleFieldPos()
		{
			var request = new RequestPosListInSongJinFight();
			CommManager.Instance().Send(request);
		}

		/// <param name="index">index= button index, reward_multi = index + 1</param>
		public void OnTriggerRewardButton(int index)
		{
			if (m_current == null)
			{
				return;
			}

			if (DebugLogic.Instance().GetClientPreCheck() && !m_current.CanReward(index))
			{
				return;
			}

			var request = new RequestTakeFightReward();
			request.reward_multi = (ushort)(index + 1);
			CommManager.Instance().Send(request);
		}

		/// <summary>
		/// Sorts each team index from 0 up to TEAM_COUNT - 1.
		/// </summary>
		public void SortBattleFieldScore()
		{
			for (int i = 0; i < FactionBattleFieldManager.TEAM_COUNT; ++i)
			{
				FactionBattleFieldManager.Instance().SortBattleFieldScore(i);
			}
		}

		/// <summary>
		/// While the profile dialog is showing, it is closed and the score dialog opened; otherwise
		/// the profile dialog is opened and the score dialog closed.
		/// </summary>
		public void OnTriggerSwitchScoreDialog()
		{
			if (m_scoreDialogIsBillboards)
			{
				m_scoreDialogIsBillboards = false;
				CloseProfileScoreDialog();
				OpenBattleFieldScoreDialog();
			}
			else
			{
				m_scoreDialogIsBillboards = true;
				OpenProfileScoreDialog();
				CloseBattleFieldScoreDialog();
			}
		}

		/// <summary>
		/// 头像分数对话框
		/// </summary>
		public void OpenProfileScoreDialog()
		{
			// Setting the flag here keeps the switch state right when CheckBattleFieldMap opens
			// this dialog directly.
			m_scoreDialogIsBillboards = true;

			if (m_battleProfileScoreDialog == null)
			{
				// Loads the same ScorePanel.dat asset as the score dialog.
				UIAssets.LoadUIPanel("ScorePanel.dat", (float progress) =>
				{
					if (progress >= 1.0f)
					{
						OpenProfileScoreDialogImpl();
					}
				});
			}
			else
			{
				OpenProfileScoreDialogImpl();
			}
		}

		public void CloseProfileScoreDialog()
		{
			if (m_battleProfileScoreDialog != null)
			{
				m_battleProfileScoreDialog.Close();
			}
		}

		/// <summary>
		/// Unlike the score dialog, which refreshes through its open handler, this one is refreshed
		/// through the active core right after every Show.
		/// </summary>
		void OpenProfileScoreDialogImpl()
		{
			if (m_battleProfileScoreDialog == null)
			{
				m_battleProfileScoreDialog = UIAssets.CreateDialog<BattleFieldProfileScoreDialog>("ScorePanel.dat", "BattleFieldProfileScoreDialog");
				AddDialog(m_battleProfileScoreDialog);

				m_battleProfileScoreDialog.disposeHandle += UnInitBattleFieldProfileScoreDialog;

				#region 设置所有的battleFieldScoreDialog
				foreach (var logic in m_logic)
				{
					logic.SetProfileScoreDialog(m_battleProfileScoreDialog);
				}
				#endregion
			}

			m_battleProfileScoreDialog.Show();

			if(m_current != null)
			{
				m_current.UpdateScoreDialog();
			}
		}

		/// <summary>
		/// Unlinks the profile dialog from every core and nulls the field so it is rebuilt on the
		/// next open.
		/// </summary>
		void UnInitBattleFieldProfileScoreDialog()
		{
			#region 关闭前消除所有关联
			foreach (var logic in m_logic)
			{
				logic.SetProfileScoreDialog(null);
			}
			#endregion

			m_battleProfileScoreDialog = null;
		}

	}
}
