/*
 * Tracks one guild war at a time in a GuildWarInst and shows it in three dialogs: a manor score
 * dialog, a simple score dialog and an expanded domain score dialog. Server notices write scores
 * and kills into the war instance and refresh or open the simple dialog. While the manor or domain
 * dialog is the shown m_curDialog, Update asks the server for full war data once per second, and
 * each reply redraws that dialog. Opening the simple or the domain dialog closes the other. A map
 * change, a war finish or a domain war end resets the war and closes both. Each dialog is created
 * after its panel asset loads.
 */
using Data;
using Engine.Utility;
using Game.Misc;
using Game.UI;
using World;
using World.AoI;
using World.Guild;
using Module;
using PKit;
using TELNERIO.Common;
using TELNERIO.Proto;
using VFS;
using UnityEngine;

namespace Game.GameLogic
{
    public class GuildScoreLogic : LogicBase
    {
        /// <summary>
        /// Polling interval in seconds for full war data while a detailed dialog is shown.
        /// </summary>
        private const float PER_SECOND = 1.0f;
        /// <summary>
        /// domainID value that marks the manor war, as opposed to a domain war.
        /// </summary>
        public const ushort TYPE_MANOR_ID = 0;

        private static GuildScoreLogic _instance;
        /// <summary>
        /// Countdown to the next poll. It is zeroed when a detailed dialog opens, so the first
        /// Update after that requests at once.
        /// </summary>
        private float m_updateNotifyTime;
        private GuildWarInst m_warInst;
        /// <summary>
        /// Detailed dialog (manor or domain) that is currently open, or null. It drives both
        /// polling and redraws.
        /// </summary>
        private GuildScoreBaseDialog m_curDialog;

        /// <summary>
        /// 实例对象
        /// </summary>
        public GuildScoreLogic()
        {
            // The handlers are registered when the singleton is first created.
            m_warInst = new GuildWarInst();
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplyViewMGWarData>(OnNetReplyViewMGWarData);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyYourMGWarKill>(OnNetNotifyYourMGWarKill);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyYourMGWarScore>(OnNetNotifyYourMGWarScore);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyMGWarFinish>(OnNetNotifyMGWarFinish);
        }

        public static GuildScoreLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new GuildScoreLogic();
            }
            return _instance;
        }

        public override void Init()
        {
            base.Init();
            
            // Clears the war so no dialog shows scores left over from before.
            m_warInst.Reset();
        }

        void OnNetNotifyMGWarFinish(TELNERIO.Proto.OS2C_MG.NotifyMGWarFinish message)
        {
            // Only a finish for the war being tracked clears it; a finish for another domain is
            // ignored.
            if (m_warInst.IsValid() && (m_warInst.domainID == message.domain_id))
            {
                ResetGuildWar();
            }
        }

        private void OnNetReplyViewMGWarData(TELNERIO.Proto.OS2C_MG.ReplyViewMGWarData message)
        {
            // Replies are kept only for the domain currently tracked, so replies for any other
            // domain are dropped.
            if (m_warInst.domainID != message.domain_id)
            {
                return;
            }

            m_warInst.domainID = message.domain_id;
            m_warInst.targetGuildID = message.tar_mg_id;
            m_warInst.targetGuildName = message.tar_mg_name;
            m_warInst.targetGuildScore = message.tar_mg_score;
            m_warInst.targetGuildKill = message.tar_mg_kill;
            m_warInst.guildScore = message.mg_score;
            m_warInst.guildKill = message.mg_kill;
            m_warInst.selfScore = message.your_score;
            m_warInst.selfKill = message.your_kill;

             // Redraws the detailed dialog only when it is shown.
             if (IsValidDialog(m_curDialog))
             {
                    FreshScore(m_curDialog);
            }

            // For a domain war, the remaining time is also requested from WorldActivityLogic.
            if (m_warInst.IsDomain())
            {
                WorldActivityLogic.Instance().RequestDomainTime(m_warInst.domainID);
            }

            // The simple dialog gets faction names even when it is hidden, since it is only
            // checked for null here.
            if (m_simpleScoreDialog != null)
            {
                m_simpleScoreDialog.SetLeftFactionName(MainPlayer.Instance().GetGuildName());
                m_simpleScoreDialog.SetRightFactionName(message.tar_mg_name);
            }
        }

        void OnNetNotifyYourMGWarScore(TELNERIO.Proto.OS2C_MG.NotifyYourMGWarScore message)
        {
            Log.Info("服务器通知帮派张正积分");
            // A score notice switches the tracked domain to the one in the message. The simple
            // dialog is refreshed if it is shown; otherwise it is opened only when that domain is
            // valid.
            m_warInst.domainID = message.domain_id;
            m_warInst.selfScore = message.your_score;
            if (IsValidDialog(m_simpleScoreDialog))
            {
                FreshSelfScore();
            }
            else if (m_warInst.IsValid())
            {
                OpenSimpleScoreDialog();
            }

        }

        public void OnDomainFightTimeStart()
        {
            if (m_warInst.IsValid())
            {
            }
        }

        public void OnManorFightTimeStart()
        {
        }

        void OnNetNotifyYourMGWarKill(TELNERIO.Proto.OS2C_MG.NotifyYourMGWarKill message)
        {
            // Unlike the score notice, a kill notice opens the simple dialog without a validity
            // check.
            m_warInst.domainID = message.domain_id;
            m_warInst.selfKill = message.your_kill;

            if (IsValidDialog(m_simpleScoreDialog))
            {
                FreshSelfKill();
            }
            else
            {
                OpenSimpleScoreDialog();
            }
        }

        /// <summary>
        /// 请求服务器帮派战数据
        /// </summary>
        public void RequestViewGuildWarData(ushort domainID)
        {
            TELNERIO.Proto.C2OS_MG.RequestViewMGWarData request = new TELNERIO.Proto.C2OS_MG.RequestViewMGWarData();
            request.domain_id = domainID;
            CommManager.Instance().Send(request);
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            // Example: right after a dialog opens the timer is 0, so the first Update sends a
            // request and sets the timer to 1.0. With dt of 0.25, the fourth Update after that
            // brings it to 0 and sends the next one. Polling stops once the dialog is hidden or
            // cleared.
            if (IsValidDialog(m_curDialog))
            {
                m_updateNotifyTime -= dt;
                if (m_updateNotifyTime <= 0)
                {
                    m_updateNotifyTime = PER_SECOND;
                    RequestViewGuildWarData(m_warInst.domainID);
                }
            }
        }

        public void OnMapChange()
        {
            ResetGuildWar();
        }

        void ResetGuildWar()
        {
            // Clears the war data and closes the simple and domain dialogs; the manor dialog is
            // left as it is.
            m_warInst.Reset();

            CloseSimpleScoreDialog();
            CloseDomainScoreDialog();
        }

        public void OnDomainWarEnd(ushort domainID)
        {
            if (m_warInst.domainID != domainID)
            {
                return;
            }

            ResetGuildWar();
        }

        bool isInvalidDomainID(ushort domainID)
        {
            return (domainID == 0);
        }

        private GuildManorScoreDialog m_manorScoreDialog;
        public void OpenManorScoreDialog()
        {
            // Setting the domain to the manor ID first makes the war valid and of manor type
            // before the dialog opens and polls. The first open loads the GuildPanel asset and
            // creates the dialog when loading finishes; later opens reuse it.
            m_warInst.domainID = GuildScoreLogic.TYPE_MANOR_ID;

            if (m_manorScoreDialog == null)
            {
                UIAssets.LoadUIPanel("GuildPanel.dat", LoadCreateManorScoreDialogProcess);
                return;
            }

            CreateManorScoreDialog();
        }

        void LoadCreateManorScoreDialogProcess(float progress)
        {
            // Intermediate progress values are ignored; the dialog is created once loading reports
            // 1 or more.
            if (progress >= 1.0f)
            {
                CreateManorScoreDialog();
            }
        }

        void CreateManorScoreDialog()
        {
            if (m_manorScoreDialog == null)
            {
                // If creation fails the field stays null, so the next open tries again. The
                // handlers are attached only once, at creation.
                m_manorScoreDialog = UIAssets.CreateDialog<GuildManorScoreDialog>("GuildPanel.dat", "GuildManorScoreDialog");
                if (m_manorScoreDialog == null)
                {
                    return;
                }
                AddDialog(m_manorScoreDialog);
                m_manorScoreDialog.openDialogHandle += OnGuildManorScoreDialogOpened;
                m_manorScoreDialog.closeDialogHandle += OnGuildManorScoreDialogClosed;
                m_manorScoreDialog.disposeHandle += OnGuildManorScoreDialogDispose;
            }
            m_manorScoreDialog.Show();
        }

        void OnGuildManorScoreDialogOpened()
        {
            GUIDialogManager.Instance().AddDialog(m_manorScoreDialog);
            // Zeroing the timer makes the next Update poll at once.
            m_updateNotifyTime = 0.0f;
            m_curDialog = m_manorScoreDialog;
            FreshScore(m_curDialog);
        }

        void OnGuildManorScoreDialogClosed()
        {
            m_curDialog = null;
        }

        void OnGuildManorScoreDialogDispose()
        {
            // Dropping the reference makes the next open load the asset and create a new dialog.
            m_manorScoreDialog = null;
        }

        private GuildSimpleScoreDialog m_simpleScoreDialog;
        public void OpenSimpleScoreDialog()
        {
            if (m_simpleScoreDialog == null)
            {
                UIAssets.LoadUIPanel("DomainScorePanel.dat", LoadCreateSimpleScoreDialogProcess);
                return;
            }

            CreateSimpleScoreDialog();
        }

        void LoadCreateSimpleScoreDialogProcess(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateSimpleScoreDialog();
            }
        }

        void CreateSimpleScoreDialog()
        {
            if (m_simpleScoreDialog == null)
            {
                m_simpleScoreDialog = UIAssets.CreateDialog<GuildSimpleScoreDialog>("DomainScorePanel.dat", "GuildSimpleScoreDialog");
                if (m_simpleScoreDialog == null)
                {
                    return;
                }

                AddDialog(m_simpleScoreDialog);

                m_simpleScoreDialog.openDialogHandle += OnOpenSimpleScoreDialogHanlder;
                m_simpleScoreDialog.disposeHandle += OnDisposleSimpleScoreDialogHandler;
            }
            m_simpleScoreDialog.Show();
        }

        void OnOpenSimpleScoreDialogHanlder()
        {
            // Opening the simple dialog closes the domain dialog, so only one of the two is shown.
            CloseDomainScoreDialog();
            FreshSelfScore();
            FreshSelfKill();
        }

        void OnDisposleSimpleScoreDialogHandler()
        {
            m_simpleScoreDialog = null;
        }

        void FreshSelfScore()
        {
            if (m_simpleScoreDialog == null)
            {
                return;
            }

            // A request for full war data goes out every time this runs, so each score notice
            // while the simple dialog exists triggers one.
            RequestViewGuildWarData(m_warInst.domainID);
            m_simpleScoreDialog.SetScore(string.Format("{0}", m_warInst.selfScore));
        }

        void FreshSelfKill()
        {
            if (m_simpleScoreDialog == null)
            {
                return;
            }

            m_simpleScoreDialog.SetKillCount(string.Format("{0}", m_warInst.selfKill));
        }

        private void CloseSimpleScoreDialog()
        {
            if (m_simpleScoreDialog != null)
            {
                m_simpleScoreDialog.Close();
            }
        }

        public void OnClickExpandButton()
        {
            OpenDomainScoreDialog();
        }

        private GuildDomainScoreDialog m_domainScoreDialog;
        public void OpenDomainScoreDialog()
        {
            if (m_domainScoreDialog == null)
            {
                UIAssets.LoadUIPanel("DomainScorePanel.dat", LoadCreateDomainScoreDialogProcess);
                return;
            }

            CreateDomainScoreDialog();
        }

        void LoadCreateDomainScoreDialogProcess(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateDomainScoreDialog();
            }
        }

        void CreateDomainScoreDialog()
        {
            if (m_domainScoreDialog == null)
            {
                m_domainScoreDialog = UIAssets.CreateDialog<GuildDomainScoreDialog>("DomainScorePanel.dat", "GuildDomainScoreDialog");
                if (m_domainScoreDialog == null)
                {
                    return;
                }

                AddDialog(m_domainScoreDialog);

                m_domainScoreDialog.openDialogHandle += OnOpenDomainScoreDialogHandler;
                m_domainScoreDialog.closeDialogHandle += OnCloseDomainScoreDialogHandler;
                m_domainScoreDialog.disposeHandle += OnDisposeDomainScoreDialogHandler;
            }
            m_domainScoreDialog.Show();
        }

        void OnOpenDomainScoreDialogHandler()
        {
            // Mirrors the manor open handler and also closes the simple dialog.
            CloseSimpleScoreDialog();
            m_updateNotifyTime = 0.0f;
            m_curDialog = m_domainScoreDialog;
            FreshScore(m_curDialog);
        }

        void OnCloseDomainScoreDialogHandler()
        {
            m_curDialog = null;
        }

        void OnDisposeDomainScoreDialogHandler()
        {
            m_domainScoreDialog = null;
        }

        private void CloseDomainScoreDialog()
        {
            if (m_domainScoreDialog != null)
            {
                m_domainScoreDialog.Close();
            }
        }

        public void OnClickNarrowButton()
        {
            OpenSimpleScoreDialog();
        }

        public void OnDomainWarTimeChange(WorldActivityTimeInst inst)
        {
            // Redraws only the time and the enemy name, and only for a domain war with a detailed
            // dialog shown.
            if (!m_warInst.IsDomain())
            {
                return;
            }

            if (!IsValidDialog(m_curDialog))
            {
                return;
            }

            FreshCDLabel(m_curDialog);
        }

        void FreshScore(GuildScoreBaseDialog dialog)
        {
            if (!IsValidDialog(dialog))
            {
                return;
            }

            // Each of the four parts checks the dialog again on its own.
            FreshCDLabel(dialog);
            FreshSelfInfo(dialog);
            FreshGuildInfo(dialog);
            FreshEnemyGuildInfo(dialog);
        }

        void FreshCDLabel(GuildScoreBaseDialog dialog)
        {
            if (!IsValidDialog(dialog))
            {
                return;
            }

            string _enemyGuild = m_warInst.targetGuildName;
            int _timeLeft = GetGuildWarTimeLeft();
            dialog.SetEnemyGuild(_enemyGuild);
            dialog.SetCD(_timeLeft);
        }

        void FreshSelfInfo(GuildScoreBaseDialog dialog)
        {
            if (!IsValidDialog(dialog))
            {
                return;
            }

            string _killCount = GetKillCount(m_warInst.selfKill);
            string _score = GetScore(m_warInst.selfScore);
            dialog.SetLeftFactionName(MainPlayer.Instance().GetGuildName());
            dialog.SetSelfKillCount(_killCount);
            dialog.SetSelfScore(_score);
        }

        void FreshGuildInfo(GuildScoreBaseDialog dialog)
        {
            if (!IsValidDialog(dialog))
            {
                return;
            }

            string _killCount = GetKillCount(m_warInst.guildKill);
            string _score = GetScore(m_warInst.guildScore);
            dialog.SetGuildKillCount(_killCount);
            dialog.SetGuildScore(_score);
        }

        void FreshEnemyGuildInfo(GuildScoreBaseDialog dialog)
        {
            if (!IsValidDialog(dialog))
            {
                return;
            }

            string _killCount = GetKillCount(m_warInst.targetGuildKill);
            string _score = GetScore(m_warInst.targetGuildScore);
            dialog.SetRightFactionName(m_warInst.targetGuildName);
            dialog.SetEnemyGuildKillCount(_killCount);
            dialog.SetEnemyGuildScore(_score);
        }

        int GetGuildWarTimeLeft()
        {
            // Returns 0 when no war is tracked or no matching activity time exists. The manor war
            // looks up the manor PvP activity with ID 0; a domain war looks it up by its domain
            // ID.
            int _totalTime = 0;

            if (m_warInst.IsValid())
            {
                if (m_warInst.IsManor())
                {
                    WorldActivityTimeInst _manorFightTime = WorldActivityManager.Instance().GetWorldActivityTime((ushort)WorldActivityManager.ActivityType.ACT_MANOR_PVP, 0);
                    if (_manorFightTime != null)
                    {
                        _totalTime = _manorFightTime.GetRemainTime();
                    }
                }
                else if (m_warInst.IsDomain())
                {
                    WorldActivityTimeInst _domainFightTime = WorldActivityManager.Instance().GetWorldActivityTime((ushort)WorldActivityManager.ActivityType.ACT_DOMAIN_PVP, m_warInst.domainID, false);
                    if (_domainFightTime != null)
                    {
                        _totalTime = _domainFightTime.GetRemainTime();
                    }
                }
            }

            return _totalTime;
        }

        bool IsValidDialog(Dialog dialog)
        {
            // A dialog counts only when it exists and is shown; a dialog that is created but
            // hidden neither polls nor redraws.
            return (dialog != null) && (dialog.IsShow());
        }

        string GetKillCount(int count)
        {
            return string.Format(GlobalStringData.GUILD_KILL_COUNT_FORMAT, count);
        }

        string GetScore(int score)
        {
            return string.Format("{0}", score);
        }

        public void OnClickAttackButton()
        {
            // Enters the target guild's manor instance, using the ID from the last war data reply;
            // the defend button below enters the player's own.
            GuildManorLogic.Instance().RequestEnterGuildInst(m_warInst.targetGuildID);
        }

        public void OnClickDefendButton()
        {
            ulong _ownGuildID = GuildDataManager.Instance().ginfo.mg_id;
            GuildManorLogic.Instance().RequestEnterGuildInst(_ownGuildID);
        }
    }
}
