/*
 * Runs the client side of the gold boss battlefield. Server rank, score and settlement messages
 * are written into GoldBossDamageManager, and this instance is that manager's listener, so its
 * callbacks redraw two views. The real-time list goes to the quest trace dialog's gold boss page,
 * and the full list with scores goes to a separately loaded rank dialog. A redraw is skipped while
 * its view is hidden and done again when the view opens. Update, called each frame, runs a leave
 * countdown after the reward is taken and re-requests the rank list while the rank dialog is
 * shown; all of this is gated on m_isCurMapGoldBoss, which CheckGoldBossMap keeps current.
 */
using Engine.Pool;
using Module;
using Game.UI;
using UnityEngine;
using World;
using System.Collections.Generic;
using VFS;
using TELNERIO.Proto;
using TELNERIO.Common;
using TELNERIO.Proto.S2C_BattleField;
using TELNERIO.Proto.C2SS_BattleField;
using PKit;
using Game.UI;

namespace Game.GameLogic
{
	public class GoldBossLogic : LogicBase, World.IDamageRankListener, IRealTimeDamageRankListener
	{
		/// <summary>
		/// Seconds between rank list requests while the rank dialog is shown, counted down against
		/// the frame time in Update.
		/// </summary>
		const float RANK_UPDATE_INTERVAL = 1.0f;

        /// <summary>
        /// Created on the first Instance() call; creating it registers the message handlers and the
        /// manager listeners.
        /// </summary>
        private static GoldBossLogic m_instance;

        private bool m_isLeaving = false;
        /// <summary>
        /// True while the current scene is a gold boss map. It is changed only by CheckGoldBossMap
        /// (on transitions) and by Clear, and it gates everything Update does.
        /// </summary>
        private bool m_isCurMapGoldBoss = false;
        private QuestTraceDialog m_questTraceDialog;
        private GoldBossRankPage m_goldBossRankPage;
        private GoldBossRankDialog m_goldBossRankDialog;
        /// <summary>
        /// Seconds left before leaving the scene; a negative value means no countdown is running,
        /// so the initial -1 keeps Update idle.
        /// </summary>
        private float m_leavingTime = -1.0f;
        /// <summary>
        /// Seconds until the next rank request. It stays -1 until RequestRankList first runs, so
        /// polling only starts once the rank dialog has opened.
        /// </summary>
        private float m_requestRankTime = -1.0f;

        /// <summary>
        /// Registers this instance as both the real-time and the full-rank listener of
        /// GoldBossDamageManager and subscribes to the five gold boss server messages.
        /// </summary>
        public GoldBossLogic()
        {
            GoldBossDamageManager.Instance().SetRealTimeListener(this);
            GoldBossDamageManager.Instance().SetListener(this);

            MessageCenter.Instance().Register<NotifyGoldBossCalc>(OnNotifyGoldBossCalc);
            MessageCenter.Instance().Register<ReplyTakeGoldBossReward>(OnNetReplyTakeGoldBossReward);
            MessageCenter.Instance().Register<NotifyGoldBossRank>(OnNetNotifyGoldBossRank);
            MessageCenter.Instance().Register<NotifyYourRank>(OnNetNotifyYourRank);
            MessageCenter.Instance().Register<ReplyGoldBossRank>(OnNetReplyGoldBossRank);
        }

        public static GoldBossLogic Instance()
        {
            return m_instance ?? (m_instance = new GoldBossLogic());
        }

        /// <summary>
        /// Settlement message: the killed bosses, final score and rank are stored in
        /// ActivityReward_GoldBoss before the activity reward view is opened, so the view reads the
        /// new values.
        /// </summary>
        private void OnNotifyGoldBossCalc(NotifyGoldBossCalc msg)
        {
            ActivityReward_GoldBoss.Instance().SetKillBoss(msg.kill_boss_list);
            ActivityReward_GoldBoss.Instance().SetScore(msg.your_score);
            ActivityReward_GoldBoss.Instance().SetRank(msg.your_rank);
            ActivityRewardLogic.Instance().OpenActivityReward(0);
        }

        /// <summary>
        /// A result code of 1 starts the leave countdown with the battlefield leave time; any other
        /// code is only logged, and the player stays in the scene.
        /// </summary>
        private void OnNetReplyTakeGoldBossReward(ReplyTakeGoldBossReward msg)
        {
            if (msg.result_code == 1)
            {
                SetLeaving(true, Data.GlobalValueData.BATTLEFIELD_LEAVE_TIME);
            }
            else
            {
                Log.Error("GoldBossLogic.OnNetReplyTakeGoldBossReward code:" + msg.result_code);
            }
        }

        /// <summary>
        /// Reply to RequestRankList for the full list. RemoveAfterCount first gets the reply's
        /// entry count, then each non-null entry is written at its position i with its score, so
        /// reply entry 0 fills slot 0. A null entry leaves its slot unwritten. The player's own
        /// rank and score are set last.
        /// </summary>
        private void OnNetReplyGoldBossRank( ReplyGoldBossRank msg )
        {
            GoldBossDamageManager.Instance().RemoveAfterCount(msg.top_roles.Count);

            for (int i = 0; i < msg.top_roles.Count; i++)
            {
                GoldBossRankData data = msg.top_roles[i];
                if(data == null)
                {
                    continue;
                }

                GoldBossDamageManager.Instance().SetDamageRank(i, data.name, false, data.score);
            }

            GoldBossDamageManager.Instance().SetMyRank(msg.your_rank);
            GoldBossDamageManager.Instance().SetMyScore(msg.your_score);
        }

        /// <summary>
        /// Sets only the player's own rank; neither list is touched.
        /// </summary>
        private void OnNetNotifyYourRank( NotifyYourRank msg )
        {
            GoldBossDamageManager.Instance().SetMyRank(msg.your_rank);
        }

        /// <summary>
        /// The real-time list carries names only, so each slot is written with a score of 0.
        /// RemoveRealTimeAfterCount gets the new name count first.
        /// </summary>
        private void OnNetNotifyGoldBossRank( NotifyGoldBossRank msg )
        {
            GoldBossDamageManager.Instance().RemoveRealTimeAfterCount(msg.top_names.Count);

            for (int i = 0; i < msg.top_names.Count; i++)
            {
                GoldBossDamageManager.Instance().SetRealTimeRank(i, msg.top_names[i], false, 0);
            }
        }

        /// <summary>
        /// Both timers count down by the frame time and fire once they drop below zero. For
        /// example, an interval of 1.0 at 0.25 per frame fires on the fifth frame, because 0.0 is
        /// not yet below zero. After firing, the leave timer stays negative and stops, while the
        /// rank timer is reset by RequestRankList.
        /// </summary>
        public override void Update(float fFrame)
        {
            base.Update(fFrame);

            if(m_isCurMapGoldBoss)
            {
                if (m_isLeaving && m_leavingTime >= 0.0f)
                {
                    m_leavingTime -= fFrame;
                    if (m_leavingTime < 0.0f)
                    {
                        AoILogic.Instance().RequestLeaveCurScene();
                    }
                }

                // Polling pauses while the rank dialog is hidden; opening the dialog calls
                // RequestRankList, which restarts the interval.
                if( IsGoldBossRankDialogShow() && m_requestRankTime >= 0.0f  )
                {
                    m_requestRankTime -= fFrame;
                    if (m_requestRankTime < 0.0f)
                    {
                        RequestRankList();
                    }
                }
            }
        }

        /// <summary>
        /// Arms the leave countdown. Passing false disarms it but keeps the old time, which Update
        /// ignores because it checks m_isLeaving first.
        /// </summary>
        public void SetLeaving(bool isLeaving, float time = 100 )
        {
            m_isLeaving = isLeaving;
            if (m_isLeaving)
            {
                m_leavingTime = time;
            }
        }

        /// <summary>
        /// Sends the full rank request and restarts the poll timer; the answer arrives in
        /// OnNetReplyGoldBossRank.
        /// </summary>
        private void RequestRankList()
        {
            C2SS_BattleField.RequestGoldBossRank msg = new C2SS_BattleField.RequestGoldBossRank();
            CommManager.Instance().Send(msg);
            m_requestRankTime = RANK_UPDATE_INTERVAL;
        }

        /// <summary>
        /// Resets the map and leaving flags and empties the manager's ranks; the timers and dialog
        /// references are kept.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            m_isCurMapGoldBoss = false;
            m_isLeaving = false;

            GoldBossDamageManager.Instance().RemoveAllRank();
        }

        /// <summary>
        /// Compares the current scene with the cached flag and acts only on a change, so repeated
        /// calls within the same map do nothing. The trace page is refreshed before the enter or
        /// exit step runs.
        /// </summary>
        public void CheckGoldBossMap()
        {
            bool isGoldBoss = IsCurSceneGoldBoss();
            if (m_isCurMapGoldBoss == isGoldBoss)
            {
                return;
            }

            m_isCurMapGoldBoss = isGoldBoss;

            UpdateTraceDialog();

            if (m_isCurMapGoldBoss)
            {
                OnEnterGoldBossMap();
            }
            else
            {
                OnExitGoldBossMap();
            }
        }

        /// <summary>
        /// Shows or hides the gold boss page on the trace dialog. On leaving the map the page rows
        /// are dropped. On entering, the score, own rank and real-time list are redrawn, and each
        /// of those redraws does nothing while the trace dialog is hidden.
        /// </summary>
        private void UpdateTraceDialog()
        {
            if (m_questTraceDialog != null)
            {
                m_questTraceDialog.ShowGoldBossPage(m_isCurMapGoldBoss);

                if (!m_isCurMapGoldBoss)
                {
                    m_goldBossRankPage.RemoveAllRank();
                }
                else
                {
                    UpdateTeamResource();

                    UpdateMyRank();

                    UpdateAllDamageRank();
                }
            }
        }

        private void OnEnterGoldBossMap()
        {
            m_isLeaving = false;
        }

        /// <summary>
        /// Leaving the map closes the rank dialog and empties the manager's rank data.
        /// </summary>
        private void OnExitGoldBossMap()
        {
            m_isLeaving = false;
            CloseTopList();
            GoldBossDamageManager.Instance().RemoveAllRank();
        }

        private void CloseTopList()
        {
            if (m_goldBossRankDialog != null)
            {
                m_goldBossRankDialog.Close();
            }
        }

        /// <summary>
        /// Sets the trace dialog and its gold boss page together, so m_goldBossRankPage is non-null
        /// exactly when m_questTraceDialog is; the page methods rely on this pairing. A new dialog
        /// is redrawn at once and again each time it opens.
        /// </summary>
        public void SetQuestTraceDialog( QuestTraceDialog dialog )
        {
            m_questTraceDialog = dialog;
            if (m_questTraceDialog != null)
            {
                m_goldBossRankPage = m_questTraceDialog.goldBossPage;
                m_questTraceDialog.openDialogHandle += OnOpenQuestTraceDialog;
                UpdateTraceDialog();
            }
            else
                m_goldBossRankPage = null;
        }

        private void OnOpenQuestTraceDialog()
        {
            UpdateDamageRank();
        }

        /// <summary>
        /// A scene with no map display entry counts as not a gold boss map.
        /// </summary>
        public bool IsCurSceneGoldBoss()
        {
            Data.MapDisplay mapDisplay = Data.MapDisplayData.Instance().GetMapDisplay(World.WorldSingleton<MapManager>.Instance().GetCurrentMap());

            if (mapDisplay == null)
            {
                return false;
            }

            return mapDisplay.IsGoldBoss();
        }

        private bool IsQuestTraceDialogShow()
        {
            return m_questTraceDialog != null && m_questTraceDialog.IsShow();
        }

        private void UpdateDamageRank()
        {
            UpdateMyRank();
            UpdateTeamResource();
            UpdateAllDamageRank();
        }

        /// <summary>
        /// Full rebuild of the trace page: the rows are cleared and then re-added from the
        /// manager's real-time list in list order.
        /// </summary>
        private void UpdateAllDamageRank()
        {
            if (!IsQuestTraceDialogShow())
            {
                return;
            }

            m_goldBossRankPage.RemoveAllRank();

            List<DamageRankInst> rankList = GoldBossDamageManager.Instance().RealTimeRankList;
            for (int i = 0; i < rankList.Count; i++)
            {
                UpdateOneDamageRank(i, rankList[i], false);
            }
        }

        /// <summary>
        /// Builds one pooled row for the trace page. index is the row position, while the rank
        /// sprite comes from the entry's own zero-based rankIndex plus one, so rankIndex 0 shows
        /// the sprite for rank 1. isUpdate chooses between replacing an existing row and appending
        /// a new one.
        /// </summary>
        private void UpdateOneDamageRank(int index, DamageRankInst inst, bool isUpdate )
        {
            DamageRankListItemData it = SimplePool<DamageRankListItemData>.FromPool();
            it.rankIndex = index;
            it.roleName = TargetDamageRankLogic.FormatRankRoleName(inst.roleName, inst.isTeam);
            it.rank = TargetDamageRankLogic.GetRankSprite(inst.rankIndex + 1);

            if(isUpdate)
            {
                m_goldBossRankPage.UpdateDamageRank(it);
            }
            else
            {
                m_goldBossRankPage.AddRank(it);
            }
        }

        /// <summary>
        /// Real-time listener callbacks mirror each change to the trace page only while it is
        /// shown. OnOpenQuestTraceDialog rebuilds the page when it opens, so changes made while it
        /// was hidden still appear.
        /// </summary>
        public void OnRealTimeRankAdd( DamageRankInst inst )
        {
            if (IsQuestTraceDialogShow())
            {
                UpdateOneDamageRank(inst.rankIndex, inst, false);
            }
        }

        public void OnRealTimeRankChange( DamageRankInst inst )
        {
            if (IsQuestTraceDialogShow())
            {
                UpdateOneDamageRank(inst.rankIndex, inst, true);
            }
        }

        public void OnRealTimeRankRemove( int index )
        {
            if(IsQuestTraceDialogShow())
            {
                m_goldBossRankPage.RemoveRank(index);
            }
        }

        public void OnRemoveAllRealTimeRank()
        {
            if( IsQuestTraceDialogShow())
            {
                m_goldBossRankPage.RemoveAllRank();
            }
        }

        /// <summary>
        /// The player's own rank appears in both views, so both are refreshed, each reading the
        /// value back from the manager.
        /// </summary>
        public void OnMyRankChange( int rank )
        {
            UpdateMyRank();
            UpdateMyRankList();
        }

        private void UpdateMyRank()
        {
            if (IsQuestTraceDialogShow())
            {
                int rank = GoldBossDamageManager.Instance().GetMyRank();
                string rankStr = TargetDamageRankLogic.FormatRankTitle(rank);
                m_goldBossRankPage.SetMyRank(rankStr);
            }
        }

        /// <summary>
        /// Writes the player's own score, read from the manager, to the trace page.
        /// </summary>
        private void UpdateTeamResource()
        {
            if (IsQuestTraceDialogShow())
            {
                int score = GoldBossDamageManager.Instance().GetMyScore();
                string scoreStr = score.ToString();
                m_goldBossRankPage.SetMyScore(scoreStr);
            }
        }

        public void OnMyScoreChange( int score )
        {
            UpdateTeamResource();
            UpdateMyScore();
        }

        /// <summary>
        /// The first open loads the panel asset asynchronously and shows the dialog from the load
        /// callback. Later opens reuse the existing dialog until it is disposed.
        /// </summary>
        public void OpenGoldBossRankDialog()
        {
            if( m_goldBossRankDialog == null )
            {
                UIAssets.LoadUIPanel("ActivityRankPanel.dat", LoadCallBack);
            }
            else
            {
                ShowRankDialog();
            }
        }

        /// <summary>
        /// Only a progress of 1 or more, meaning the load is complete, shows the dialog.
        /// </summary>
        void LoadCallBack(float progress)
        {
            if (progress >= 1f)
            {
                ShowRankDialog();
            }
        }

        /// <summary>
        /// Creates the dialog once and hooks its open, close and dispose handlers; if creation
        /// returns null, nothing is shown.
        /// </summary>
        void ShowRankDialog()
        {
            if (m_goldBossRankDialog == null)
            {
                m_goldBossRankDialog = UIAssets.CreateDialog<GoldBossRankDialog>(
                        "ActivityRankPanel.dat", "GoldBossRankDialog");
                if (m_goldBossRankDialog == null)
                {
                    return;
                }

                m_goldBossRankDialog.openDialogHandle += OnOpenGoldBossRankDialog;
                m_goldBossRankDialog.closeDialogHandle += OnCloseGoldBossRankDialog;
                m_goldBossRankDialog.disposeHandle += OnDisposeGoldBossRankDialog;
            }

            m_goldBossRankDialog.Show();
        }

        bool IsGoldBossRankDialogShow()
        {
            return m_goldBossRankDialog != null && m_goldBossRankDialog.IsShow();
        }

        /// <summary>
        /// On open, a fresh request is sent, which also restarts polling, and the view is filled at
        /// once from the manager's cached data.
        /// </summary>
        void OnOpenGoldBossRankDialog()
        {
            RequestRankList();

            UpdateRankList();
            UpdateMyScore();
            UpdateMyRankList();
        }

        void OnCloseGoldBossRankDialog()
        {
            if (m_goldBossRankDialog != null)
            {
                m_goldBossRankDialog.RemoveAllRank();
            }
        }

        /// <summary>
        /// Dropping the reference makes the next OpenGoldBossRankDialog load and create the dialog
        /// again.
        /// </summary>
        void OnDisposeGoldBossRankDialog()
        {
            m_goldBossRankDialog = null;
        }

        void UpdateRankList()
        {
            if (!IsGoldBossRankDialogShow())
            {
                return;
            }

            m_goldBossRankDialog.RemoveAllRank();

            List<DamageRankInst> rankList = GoldBossDamageManager.Instance().RankList;
            for (int i = 0; i < rankList.Count; i++)
            {
                UpdateOneRankListItem(i, rankList[i], false);
            }
        }

        void UpdateMyRankList()
        {
            if (IsGoldBossRankDialogShow())
            {
                int rank = GoldBossDamageManager.Instance().GetMyRank();
                string rankText = TargetDamageRankLogic.FormatRankTitle(rank);
                m_goldBossRankDialog.SetMyRank(rankText);
            }
        }

        void UpdateMyScore()
        {
            if (IsGoldBossRankDialogShow())
            {
                int score = GoldBossDamageManager.Instance().GetMyScore();
                string scoreText = score.ToString();
                m_goldBossRankDialog.SetMyScore(scoreText);
            }
        }

        /// <summary>
        /// Builds a row like the trace row, but with a text rank title instead of a sprite and the
        /// entry's commonParam as the score text; for example, rankIndex 2 gets the title for rank
        /// 3.
        /// </summary>
        void UpdateOneRankListItem(int index, DamageRankInst inst, bool isUpdate)
        {
            DamageRankListItemData it = SimplePool<DamageRankListItemData>.FromPool();
            it.rankIndex = index;
            it.roleName = TargetDamageRankLogic.FormatRankRoleName(inst.roleName, inst.isTeam);
            it.rank = TargetDamageRankLogic.FormatRankTitle(inst.rankIndex + 1);
            it.score = inst.commonParam.ToString();

            if (isUpdate)
            {
                m_goldBossRankDialog.UpdateDamageRank(it);
            }
            else
            {
                m_goldBossRankDialog.AddRank(it);
            }
        }

        /// <summary>
        /// Full-list listener callbacks change the rank dialog only while it is shown;
        /// OnOpenGoldBossRankDialog rebuilds it on open.
        /// </summary>
        public void OnDamageRankAdd( DamageRankInst inst )
        {
            if (IsGoldBossRankDialogShow())
            {
                UpdateOneRankListItem(inst.rankIndex, inst, false);
            }
        }

        public void OnDamageRankChange( DamageRankInst inst )
        {
            if (IsGoldBossRankDialogShow())
            {
                UpdateOneRankListItem(inst.rankIndex, inst, true);
            }
        }

        public void OnDamageRankRemove( int index )
        {
            if (IsGoldBossRankDialogShow())
            {
                m_goldBossRankDialog.RemoveRank(index);
            }
        }

        public void OnRemoveAllRank()
        {
            if (IsGoldBossRankDialogShow())
            {
                m_goldBossRankDialog.RemoveAllRank();
            }
        }
    }
}
