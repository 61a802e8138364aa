/*
 * Builds the exam screen: a start page with a start button and status line, a question page with
 * up to four answer choices, and labels for right count, rewards and a countdown. Awake resolves
 * each widget by child path once. After that, each setter writes only into a widget that was
 * found, so a missing child makes its setter do nothing. Clicks go out to the ExamLogic singleton:
 * the start button through OnClickStartButton, and each answer through its own ExamChoiceItem
 * carrying its index. The logic then drives the page back through the setters. Choice lookups rely
 * on the list that Awake creates.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class ExamPage : UIPage
    {
        //
        // Widgets
        //
        private UILabel right_count_lbl;
        private UIDigitCountDown count_down_dct;
        private UILabel reward_money_lbl;
        private UILabel reward_exp_lbl;
        private UIWidget start_page_wgt;
        private UIButton start_btn;
        private UILabel start_btn_lbl;
        private UILabel exam_status_lbl;
        private UIWidget exam_page_wgt;
        private UILabel question_lbl;
        private UILabel answer_count_lbl;
        /// <summary>
        /// Answer items in display order. Lookups by index use list position, which matches each
        /// item's choiceIndex only while no Choice child is skipped in Awake.
        /// </summary>
        private List<ExamChoiceItem> choice_item_list;

        public ExamPage()
        {
        }

        protected override void Awake()
        {
            // Runs the UIPage setup before any child widgets are resolved.
            base.Awake();

            right_count_lbl = GetChild<UILabel>("RightCount");
            // The countdown is attached as a component on the CountDown child, unlike the labels,
            // which are only looked up.
            count_down_dct = AddComponentToChild<UIDigitCountDown>("CountDown");
            reward_money_lbl = GetChild<UILabel>("RewardMoney");
            reward_exp_lbl = GetChild<UILabel>("RewardExp");

            start_page_wgt = GetChild<UIWidget>("StartPage");
            start_btn = GetChild<UIButton>("StartPage/StartButton");
            start_btn_lbl = GetChild<UILabel>("StartPage/StartButton/Label");
            exam_status_lbl = GetChild<UILabel>("ExamStatus");

            // The click is hooked only when the button exists; without it this page offers no way
            // to start the exam.
            if (start_btn != null)
            {
                EventDelegate.Add(start_btn.onClick, OnClickStartButton);
            }

            exam_page_wgt = GetChild<UIWidget>("ExamPage");
            question_lbl = GetChild<UILabel>("ExamPage/QuestionContent");
            answer_count_lbl = GetChild<UILabel>("AnswerCount");
            choice_item_list = new List<ExamChoiceItem>();
            // Child objects are named Choice1 to Choice4 while indices run 0 to 3, hence i+1: i=0
            // binds ExamPage/Choice1 and gives it choiceIndex 0.
            for (int i = 0; i < 4; ++i)
            {
                ExamChoiceItem item = AddComponentToChild<ExamChoiceItem>("ExamPage/Choice" + (i+1));
                if (item == null)
                    continue;

                // The item keeps its own index so its click can report which answer was picked
                // without asking the page.
                item.choiceIndex = i;
                choice_item_list.Add(item);
            }
        }

        //-------------------------------------------------------------------
        void OnClickStartButton()
        {
            // Only forwards the click; the exam logic decides what the page shows next and calls
            // the setters below.
            Game.GameLogic.ExamLogic.Instance().OnTriggerStartExam();
        }

        public void SetExamStatus(string status)
        {
            if (exam_status_lbl != null)
                exam_status_lbl.text = status;
        }

        /// <summary>
        /// The two pages are mutually exclusive: true shows the start page and hides the question
        /// page, false does the reverse.
        /// </summary>
        public void ShowStartPage(bool bShow)
        {
            if (start_page_wgt != null)
                start_page_wgt.isVisible = bShow;

            if (exam_page_wgt != null)
                exam_page_wgt.isVisible = !bShow;
        }

        public void ShowStartButton(bool bShow)
        {
            if (start_btn != null)
                start_btn.isVisible = bShow;
        }

        /// <summary>
        /// Replaces the start button's caption with the given text, whatever the parameter is
        /// called.
        /// </summary>
        public void SetStartButtonText(string error)
        {
            if (start_btn_lbl != null)
                start_btn_lbl.text = error;
        }

        public void SetRightCount(string rightCount)
        {
            if (right_count_lbl != null)
                right_count_lbl.text = rightCount;
        }

        /// <summary>
        /// Visibility and remaining time are set together, and the time is pushed to the countdown
        /// even when bShow is false.
        /// </summary>
        public void SetCountDown(bool bShow, int remainTime)
        {
            if (count_down_dct != null)
            {
                count_down_dct.isVisible = bShow;
                count_down_dct.SetRemainTime(remainTime);
            }
        }

        public void SetRewardExp(string expValue)
        {
            if (reward_exp_lbl != null)
                reward_exp_lbl.text = expValue;
        }

        public void SetRewardMoney(string moneyValue)
        {
            if (reward_money_lbl != null)
                reward_money_lbl.text = moneyValue;
        }

        public void SetQuestion(string question)
        {
            if (question_lbl != null)
                question_lbl.text = question;
        }

        public void SetAnswerCount(string answerCountDesc)
        {
            if (answer_count_lbl != null)
                answer_count_lbl.text = answerCountDesc;
        }

        /// <summary>
        /// An out-of-range index gets null from GetChoiceItem, so the call returns quietly.
        /// </summary>
        public void SetChoiceText(int choiceIndex, string choiceDesc)
        {
            ExamChoiceItem item = GetChoiceItem(choiceIndex);
            if (item == null)
                return;

            item.SetText(choiceDesc);
        }

        /// <summary>
        /// Marks one choice as right or wrong; other choices keep whatever marker they had until
        /// ResetResult is called for them.
        /// </summary>
        public void ShowResult(int choiceIndex, bool isRight)
        {
            ExamChoiceItem item = GetChoiceItem(choiceIndex);
            if (item == null)
                return;

            item.ShowResult(isRight);
        }

        public void ResetResult(int choiceIndex)
        {
            ExamChoiceItem item = GetChoiceItem(choiceIndex);
            if (item == null)
                return;

            item.Reset();
        }

        /// <summary>
        /// Returns null instead of throwing for a negative or too-large index; with four items,
        /// index 4 gives null and index 3 gives the last item.
        /// </summary>
        ExamChoiceItem GetChoiceItem(int choiceIndex)
        {
            if (choiceIndex < 0 || choiceIndex >= choice_item_list.Count)
                return null;

            return choice_item_list[choiceIndex];
        }
    }

    /// <summary>
    /// One answer slot: shows its text, reports clicks with its choiceIndex and shows a
    /// right-or-wrong marker.
    /// </summary>
    public class ExamChoiceItem : UIComponent
    {
        private UILabel text_lbl;
        private NGUIExtension.UISpriteSwitch result_sw;
        private UIButton choice_btn;

        /// <summary>
        /// Set by ExamPage.Awake; until then it is 0, so a click would report the first answer.
        /// </summary>
        public int choiceIndex;

        protected override void Awake()
        {
            base.Awake();
            text_lbl = GetChild<UILabel>("Text");
            result_sw = GetChild<NGUIExtension.UISpriteSwitch>("Result");
            choice_btn = GetChild<UIButton>("Button");

            if (choice_btn != null)
            {
                EventDelegate.Add(choice_btn.onClick, OnClickButton);
            }
        }

        //-------------------------------------------------------------------
        void OnClickButton()
        {
            Game.GameLogic.ExamLogic.Instance().OnTriggerChoice(choiceIndex);
        }

        /// <summary>
        /// Hides the marker by deactivating its whole GameObject rather than changing its sprite.
        /// </summary>
        public void Reset()
        {
            if (result_sw != null)
                result_sw.gameObject.SetActive(false);
        }

        public void ShowResult(bool isRight)
        {
            if (result_sw != null)
            {
                result_sw.gameObject.SetActive(true);
                // The GameObject is activated first so the sprite switch is visible; state 0 is
                // used for a right answer and 1 for a wrong one.
                result_sw.SetActive(isRight ? 0 : 1);
            }
        }

        public void SetText(string str)
        {
            if (text_lbl != null)
                text_lbl.text = str;
        }
    }
}
