/*
 * Drives the client side of the exam activity: it owns the exam dialog, switches between an exam
 * page and a rank page, sends start, answer and rank requests, and applies the server replies to
 * ExamManager. The singleton constructor registers the four server handlers once. Each reply
 * updates ExamManager and then calls into ExamCoreLogic or ExamRankLogic to refresh the views.
 * After each answer reply a cooldown timer runs in Update, blocking further choices until it
 * expires, and then either advances to the next question or shows the end screen. Page switching
 * goes through SetCoreLogic, which pairs OnLeave on the old core with OnEnter on the new one.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Module;
using Data;
using World;
using World.AoI;
using TELNERIO.Proto;
using TELNERIO.Common;
using Game.UI;
using PKit;
using VFS;


namespace Game.GameLogic
{
    public class ExamLogic : LogicBase
    {
        /// <summary>
        /// Page indices double as slots in _coreLogic; PAGE_COUNT is both the array size and the
        /// exclusive upper bound that SetCoreLogic(int) accepts.
        /// </summary>
        public const int PAGE_EXAM = 0;
        public const int PAGE_RANK = 1;
        public const int PAGE_COUNT = 2;

        static private ExamLogic _instance = null;

        private ExamCoreBase _curCore = null;
        private ExamDialog _examDialog = null;

        /// <summary>
        /// Seconds left before the next answer may be sent; any value of zero or below, including
        /// the idle value -1, means no cooldown is running.
        /// </summary>
        private float _examCDTimer=-1;

        private ExamCoreBase[] _coreLogic = new ExamCoreBase[PAGE_COUNT];

        /// <summary>
        /// Currently selected page, or -1 when no page is active; SetCoreLogic(int) compares
        /// against it, so selecting the same page again does nothing.
        /// </summary>
        private int _curPage = -1;

        /// <summary>
        /// Zero-based index of the last choice sent, kept so the answer reply can tell the core
        /// logic which choice was picked.
        /// </summary>
        private int _triggerIndex = -1;

        private ExamLogic()
        {
            _coreLogic[PAGE_EXAM] = ExamCoreLogic.Instance();
            _coreLogic[PAGE_RANK] = ExamRankLogic.Instance();
            // Handlers are registered only here, so each exists once for the lifetime of the
            // singleton.
            MessageCenter.Instance().Register<S2C_Exam.NotifyCurExamData>(OnNetNotifyCurExamData);
            MessageCenter.Instance().Register<S2C_Exam.ReplyStartExam>(OnNetReplyStartExam);
            MessageCenter.Instance().Register<S2C_Exam.ReplyCommitAnswer>(OnNetReplyCommmitAnwser);
            MessageCenter.Instance().Register<S2C_Exam.ReplyLastExamData>(OnNetReplyLastExamData);
        }

        /// <summary>
        /// Lazily creates the single instance on first call; 'new' hides the base class Instance.
        /// </summary>
        static public new ExamLogic Instance()
        {
            if (_instance == null)
                _instance = new ExamLogic();

            return _instance;
        }

        private void OnNetReplyLastExamData(S2C_Exam.ReplyLastExamData msg)
        {
            ExamManager.Instance().SetLastExamTime(msg.last_exam_time);
            // The rank list is rebuilt from scratch on every reply rather than merged, so entries
            // from an earlier reply do not linger.
            ExamManager.Instance().RemoveAllRank();
            foreach(var data in msg.roles)
            {
                ExamManager.Instance().AddRankInst(data.role_name,data.anser_right_count);
            }
            ExamManager.Instance().SetMyRank(msg.my_rank);
            // The rank page is notified only after all entries and my rank are stored.
            ExamRankLogic.Instance().MakeRankChange();
        }

        private void OnNetNotifyCurExamData(S2C_Exam.NotifyCurExamData msg)
        {
            // Overwrites the local exam state with the server snapshot without touching any view.
            ExamManager.Instance().SetQuestionID(msg.cur_question_id);
            ExamManager.Instance().SetAnswerCount(msg.answer_count);
            ExamManager.Instance().SetRightCount(msg.answer_right_count);
            ExamManager.Instance().SetRewardExp(msg.total_exp);
            ExamManager.Instance().SetRewardMoney(msg.total_money);
        }

        private void OnNetReplyStartExam(S2C_Exam.ReplyStartExam replyData)
        {
            // A result of 1 marks success; any other value only logs and leaves the exam state
            // unchanged.
            if(replyData.result == 1)
            {
                ExamManager.Instance().SetQuestionID(replyData.next_question_id);
                ExamManager.Instance().SetIsExamming(true);
                ExamCoreLogic.Instance().OnStartExam();
            }
            else
            {
                Log.Error("ExamLogic.OnNetReplyStartExam error:" + replyData.result);
            }
        }

        private void OnNetReplyCommmitAnwser(S2C_Exam.ReplyCommitAnswer replyData)
        {
            // The answer count is advanced locally and clamped at EXAM_MAX_COUNT; for example,
            // with a maximum of 20 and 20 already answered, it stays at 20.
            ushort answerCount = (ushort)(ExamManager.Instance().GetAnswerCount() + 1);
            if(answerCount > GlobalValueData.EXAM_MAX_COUNT)
            {
                answerCount = GlobalValueData.EXAM_MAX_COUNT;
            }
            ExamManager.Instance().SetAnswerCount(answerCount);
            // The question just answered is read before the next id overwrites it, so the right or
            // wrong feedback refers to that question.
            ushort questionID = ExamManager.Instance().GetQuestionID();
            ExamManager.Instance().SetQuestionID(replyData.next_question_id);
            if (replyData.is_success)
            {
                ushort rightCount = (ushort)(ExamManager.Instance().GetRightCount() + 1);
                if (rightCount > GlobalValueData.EXAM_MAX_COUNT)
                {
                    rightCount = GlobalValueData.EXAM_MAX_COUNT;
                }
                ExamManager.Instance().SetRightCount(rightCount);
                ExamManager.Instance().SetRewardExp(replyData.total_exp);
                ExamManager.Instance().SetRewardMoney(replyData.total_money);
                ExamCoreLogic.Instance().OnAnswerRight(questionID,_triggerIndex);
            }
            else
            {
                ExamCoreLogic.Instance().OnAnswerWrong(questionID,_triggerIndex);
            }
            // Starts the answer cooldown; Update counts it down, and IsCD rejects new choices
            // until it reaches zero.
            _examCDTimer = GlobalValueData.EXAM_ANSWER_TIME;
        }

        public override void Clear()
        {
            base.Clear();
            _examCDTimer = -1;
            // Passing -1 runs OnLeave on the active core and leaves no core selected.
            SetCoreLogic(-1);
            ExamManager.Instance().Clear();
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);

            if(_curCore != null)
            {
                _curCore.Update(elapsedTime);
            }

            // The expiry branch runs once per cooldown, because the timer is decremented only
            // while positive. For example, 0.1 s left and a 0.15 s frame leaves -0.05, which fires
            // the branch.
            if(_examCDTimer>0)
            {
                _examCDTimer -= elapsedTime;
                if(_examCDTimer<=0)
                {
                    // With no questions left the end screen is shown; otherwise the next question
                    // is displayed and the previous answer highlight is cleared with (-1, -1).
                    if (ExamManager.Instance().HasRemainCount() == false)
                    {
                        ExamCoreLogic.Instance().ShowExamEnd();
                    }
                    else
                    {
                        ExamCoreLogic.Instance().UpdateQuestion();
                        ExamCoreLogic.Instance().UpdateAnswerResult(-1, -1);
                    }
                }
            }
        }

        public void OpenExamDialog()
        {
            // The first open loads the panel asynchronously and finishes in
            // OnLoadDialogResourceProgress; later opens reuse the existing dialog.
            if (_examDialog == null)
            {
                UIAssets.LoadUIPanel("ExamPanel.dat", OnLoadDialogResourceProgress);
            }
            else
            {
                OpenExamDialogInternal();
            }
        }

        public void CloseExamDialog()
        {
            if (_examDialog != null)
            {
                _examDialog.Close();
            }
        }

        private void OnLoadDialogResourceProgress(float progress)
        {
            // Progress callbacks before completion are ignored; the dialog is created only once
            // loading reaches 1.
            if (progress >= 1.0f)
            {
                OpenExamDialogInternal();
            }
        }

        private void OpenExamDialogInternal()
        {
            // The dialog and its event hooks are created only once; OnExamDialogDispose drops them
            // again.
            if (_examDialog == null)
            {
                _examDialog = UIAssets.CreateDialog <ExamDialog>("ExamPanel.dat", "ExamDialog");
                if (_examDialog == null)
                {
                    return;
                }
                AddDialog(_examDialog);
                _examDialog.openDialogHandle += OnExamDialogOpen;
                _examDialog.closeDialogHandle += OnExamDialogClose;
                _examDialog.disposeHandle += OnExamDialogDispose;
            }
            _examDialog.Show();
        }

        public void OnSelExamPage(int page)
        {
            SetCoreLogic(page);
        }


        private void OnExamDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(_examDialog, true);
            // The page views are handed to the core logics only on the first open, since the same
            // dialog object keeps them until it is disposed.
            if (_examDialog.IsFirstOpen)
            {
                ExamCoreLogic.Instance().SetExamPage(_examDialog.ExamPage);
                ExamRankLogic.Instance().SetRankPage(_examDialog.RankPage);
            }
            // Defaults to the exam page when no page was active, then syncs the dialog's selected
            // tab with _curPage.
            if (_curPage == -1)
                SetCoreLogic(0);
            _examDialog.SetCurSelPage(_curPage);
            if(_curCore != null)
            {
                _curCore.OnEnter();
            }
            // Refreshes the exam page from the current ExamManager state each time the dialog is
            // shown.
            ExamCoreLogic.Instance().UpdateExamOnDialogShow();
        }

        private void OnExamDialogClose()
        {
            // Closing leaves the active core but keeps the dialog, so reopening selects the exam
            // page again through OnExamDialogOpen.
            SetCoreLogic(-1);
        }

        private void OnExamDialogDispose()
        {
            SetCoreLogic(-1);
            ExamCoreLogic.Instance().SetExamPage(null);
            ExamRankLogic.Instance().SetRankPage(null);
            // Clearing the reference makes the next OpenExamDialog load the panel again.
            _examDialog = null;
        }

        private void SetCoreLogic(int newPage)
        {
            // Reselecting the active page is a no-op, so OnLeave and OnEnter are not repeated; any
            // index outside 0..PAGE_COUNT-1 deselects.
            if (_curPage == newPage)
                return;
            _curPage = newPage;
            if (_curPage >= 0 && _curPage < PAGE_COUNT)
                SetCoreLogic(_coreLogic[_curPage]);
            else
                SetCoreLogic(null);
        }

        private void SetCoreLogic(ExamCoreBase newCore)
        {
            // Leaves the old core before entering the new one; passing null only leaves.
            if(_curCore != null)
            {
                _curCore.OnLeave();
                _curCore = null;
            }
            _curCore = newCore;
            if(_curCore != null)
            {
                _curCore.OnEnter();
            }
        }

        public void RequestExamRank()
        {
            C2S_Exam.RequestLastExamData msg = new C2S_Exam.RequestLastExamData();
            // Sends the last exam time the client knows; OnNetReplyLastExamData handles the reply.
            msg.last_exam_time = ExamManager.Instance().GetLastExamTime();
            CommManager.Instance().Send(msg);
        }

        public void OnTriggerChoice(int index)
        {
            // Choices made during the cooldown are dropped with only a log entry.
            if(IsCD())
            {
                Log.Error("ExamLogic.OnTriggerChoice CD");
                return;
            }
            _triggerIndex = index;
            C2S_Exam.RequestCommitAnswer msg = new C2S_Exam.RequestCommitAnswer();
            // The server's select id is one-based, so index 0 is sent as 1.
            msg.select_id = (ushort)(_triggerIndex+1);
            CommManager.Instance().Send(msg);
        }

        public void OnTriggerCancel()
        {
            // A confirmation with OnQuitExam as its callback is shown only while the same world
            // activity checked in CheckFuncOpen is open, the player is examming and questions
            // remain; in every other case the dialog closes at once.
            if(WorldActivityManager.Instance().IsOpenWorldActivity(32,0))
            {
                MainPlayer mainPlayer = MainPlayer.Instance();
                if(mainPlayer.IsExamming())
                {
                    if(ExamManager.Instance().HasRemainCount())
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13406, OnQuitExam);
                        return;
                    }
                }
            }
            CloseExamDialog();
        }
        private void OnQuitExam()
        {
            CloseExamDialog();
        }

        public void OnTriggerStartExam()
        {
            // A start request is sent only when every client-side precondition in CheckFuncOpen
            // passes; the reply arrives in OnNetReplyStartExam.
            if (CheckFuncOpen() == false)
                return;
            C2S_Exam.RequestStartExam msg = new C2S_Exam.RequestStartExam();
            CommManager.Instance().Send(msg);
        }

        private bool IsCD()
        {
            return _examCDTimer>0;
        }

        private bool CheckFuncOpen()
        {
            // With client pre-checks turned off, every check is skipped and the start request is
            // always allowed.
            if(DebugLogic.Instance().GetClientPreCheck() == false)
            {
                return true;
            }
            // The checks run in a fixed order: level, activity open, answer limit reached, dead,
            // in combat, in PK combat. The first one that fails shows its own system message and
            // stops.
            if(MainPlayer.Instance().GetLevel() < GlobalValueData.JOIN_EXAM_LEVEL)
            {
                SystemInfoArgs arg = new SystemInfoArgs(1);
                arg.SetValue(0, GlobalValueData.JOIN_EXAM_LEVEL);
                SystemInfoManager.Instance().ShowSystemInfo(13405, arg);
                return false;
            }
            if (WorldActivityManager.Instance().IsOpenWorldActivity(32, 0) == false)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13401);
                return false;
            }
            if(ExamManager.Instance().GetAnswerCount() >= GlobalValueData.EXAM_MAX_COUNT)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13404);
                return false;
            }
            MainPlayer mainPlayer = MainPlayer.Instance();
            if (mainPlayer.IsDead())
            {
                SystemInfoManager.Instance().ShowSystemInfo(13402);
                return false;
            }
            if (mainPlayer.IsCombat())
            {
                SystemInfoManager.Instance().ShowSystemInfo(13403);
                return false;
            }
            // PK combat uses the same message id as ordinary combat.
            if(mainPlayer.IsPKCombat())
            {
                SystemInfoManager.Instance().ShowSystemInfo(13403);
                return false;
            }
            return true;
        }
    }
}
