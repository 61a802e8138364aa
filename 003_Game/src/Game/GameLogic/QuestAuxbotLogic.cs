/*
 * A small state machine that presses quest dialog buttons for the player after a delay.
 * Dialog-open and accepted events record a state and start a countdown from GlobalValueData, but
 * only for quests on trace panel index 0. Update counts down while enabled and, when the countdown
 * reaches zero, triggers accept or submit, or the first traced quest, depending on the state. An
 * event for any other quest resets the state and sets the countdown to -1, so Update stays idle.
 */
using UnityEngine;

using Data;

using Module = global::Module;


using World;

using Game.Control;



//任务辅助，打开任务对话框和任务完成后，自动点击接任务、提交任务、接下一条任务任务

namespace Game.GameLogic

{
    public class QuestAuxbotLogic : LogicBase

    {

        private enum AuxbotStatus

        {

            None,

            Accepting,

            Submiting,

            Accepted,

            Finishing,

        };



        const float AUXBOT_DELAY = 2f;

        private static QuestAuxbotLogic s_instance;



        private AuxbotStatus m_auxbotStauts = AuxbotStatus.None;

        private uint m_questID = 0;



        /// <summary>
        /// Positive while a trigger is pending. Update fires once when it falls to 0 or below, and
        /// it then stays non-positive until the next event sets it again.
        /// </summary>
        private float mAuxBotCD = 0f;

        /// <summary>
        /// While disabled the countdown is frozen rather than cleared, so enabling again resumes
        /// it.
        /// </summary>
        private bool mIsAuxbotEnabled = true;

        public QuestAuxbotLogic()

        {

        }

        public static QuestAuxbotLogic Instance()

        {

            if (s_instance == null)

            {

                s_instance = new QuestAuxbotLogic();

            }

            return s_instance;

        }



        public override void Update(float delay)

        {

            base.Update(delay);



            if(mIsAuxbotEnabled)

            {

                //自动点击接任务等

                if (mAuxBotCD > 0f)

                {

                    mAuxBotCD -= delay;

                    if (mAuxBotCD <= 0f)

                    {

                        OnAutoQuestInfo();

                    }

                }

            }

        }



        public void EnableAuxbot(bool enable)

        {

            mIsAuxbotEnabled = enable;

        }



        private void OnAutoQuestInfo()

        {

            // None and Finishing trigger no action, but OnManualOperating is still called after
            // the switch.
            switch (m_auxbotStauts)

            {

                case AuxbotStatus.Accepting:

                    QuestLogic.Instance().ManualTriggerAcceptOrSubmit();

                    break;



                case AuxbotStatus.Submiting:

                    QuestLogic.Instance().ManualTriggerAcceptOrSubmit();

                    break;



                case AuxbotStatus.Accepted:

                    //自动制导

                    QuestLogic.Instance().ManualTriggerFirstQuest();

                    break;

            }

            DebugLogic.Instance().OnManualOperating();

        }



	    //接任务对话框

        public void OnQuestAcceptDialogOpen(ushort questID)

        {

            if (IsCurTrace(questID) == false)

            {

                return;

            }



            m_auxbotStauts = AuxbotStatus.Accepting;

            mAuxBotCD = GlobalValueData.QUEST_AUXBOT_TIME;

            m_questID = questID;
        }



        //提交任务对话框

        public void OnQuestSubmitDialogOpen(ushort questID)

        {

            if (IsCurTrace(questID) == false)

            {

                return;

            }



            m_auxbotStauts = AuxbotStatus.Submiting;

            mAuxBotCD = GlobalValueData.QUEST_AUXBOT_SUBMIT_TIME;

            m_questID = questID;
        }



        public void OnQuestAccepted(ushort questID)

        {

            if (IsCurTrace(questID) == false)

            {

                return;

            }



            m_auxbotStauts = AuxbotStatus.Accepted;

            mAuxBotCD = GlobalValueData.QUEST_AUXBOT_TIME;

            m_questID = questID;
        }



        /// <summary>
        /// Rejecting a quest also resets any pending trigger, so an event for another quest cancels
        /// the current one.
        /// </summary>
        private bool IsCurTrace(ushort questID)

        {

            if (CheckTriggerCondition(questID) == false)

            {

                ResetAutobot();

                return false;

            }



            return true;

        }



        private void ResetAutobot()

        {

            m_auxbotStauts = AuxbotStatus.None;

            mAuxBotCD = -1f;

        }



        private bool CheckTriggerCondition(ushort questID)

        {

            // A missing template counts as not traced.
            QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);

            if (template == null)

            {

                return false;

            }



            //只有当前StageID所在的任务连才会自动推进

            return (QuestLogic.Instance().GetTracePanelIndex(template) == 0);

        }

    }

}
