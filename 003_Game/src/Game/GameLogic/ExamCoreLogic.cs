/*
 * Keeps the exam page in step with ExamManager. The private constructor registers the singleton as
 * the manager's listener, so count and reward changes arrive through the IExamListener callbacks
 * and are pushed to the page. Page updates first check IsCurLogic, so changes made while the page
 * is hidden or unset are dropped, and OnEnter redraws them all. Start, answer and end events
 * switch the page between its start view, the current question with four choices, and the end
 * status.
 */
using UnityEngine;
using Engine.Utility;
using Game.UI;
using World;
using Data;
using PKit;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using World.AoI;


namespace Game.GameLogic
{
	public class ExamCoreLogic : ExamCoreBase, IExamListener
	{
		private static ExamCoreLogic instance=null;
		private ExamCoreLogic()
		{
			WorldSingleton<ExamManager>.Instance().SetListener(this);
		}
		public static ExamCoreLogic Instance()
		{
			return instance ?? (instance = new ExamCoreLogic());
		}

		private ExamPage examPage = null;
		public void SetExamPage(ExamPage page){
			examPage = page;
		}

		public override bool IsCurLogic(){
			return examPage != null && examPage.IsShow();
		}

		public override void OnEnter()
		{
			base.OnEnter();
			RefreshIfShown();
		}

		private void RefreshIfShown()
		{
			if(!IsCurLogic())	{return;}
			RefreshAll();
		}

		private void RefreshAll()
		{
			UpdateAnswerCount();
			UpdateRightCount();
			UpdateCountDown();
			UpdateRewardMoney();
			UpdateRewardExp();
		}

		/// <summary>
		/// Unlike the guarded updates, the status reset runs regardless, so examPage has to be set
		/// before this is called.
		/// </summary>
		public void UpdateExamOnDialogShow()
		{
			RefreshStartPage(true);
			examPage.SetExamStatus(string.Empty);
		}

		/// <summary>
		/// ShowExamEnd passes showButton false, so the start view appears without its button.
		/// </summary>
		private void RefreshStartPage(bool showStart,bool showButton=true)
		{
			if(!IsCurLogic())	{return;}
			examPage.ShowStartPage(showStart);
			examPage.ShowStartButton(showButton);
			if(showStart){
				bool hasExamData    = ExamManager.Instance().HasExamData();
				bool isInExamTime    = ExamManager.Instance().IsExamTime();
				string btnText = GlobalStringData.EXAM_START;
				// The button reads continue only when exam data exists, exam time is open and
				// attempts remain; if any check fails, the start text stays.
				if(hasExamData && isInExamTime && ExamManager.Instance().HasRemainCount()){
					btnText = GlobalStringData.EXAM_CONTINUE;
				}
				examPage.SetStartButtonText(btnText);
			}
		}

		public void UpdateQuestion()
		{
			if(!IsCurLogic())	{return;}
			ushort questionID = ExamManager.Instance().GetQuestionID();
			// With question ID 0 or no template, the page keeps its previous question.
			if(questionID == 0)	{return;}
			Data.ExamQuestionTemplate template = ExamQuestionData.Instance().GetQuestionTemplate(questionID);
			if(template == null)    {return;}
			examPage.SetQuestion(template.ExamQuestion);
			examPage.SetChoiceText(0, template.SelectA);
			examPage.SetChoiceText(1, template.SelectB);
			examPage.SetChoiceText(2, template.SelectC);
			examPage.SetChoiceText(3, template.SelectD);
		}

		/// <summary>
		/// Both values are zero-based choice indices, and a negative answer clears all four marks.
		/// For answer 1 and correctAnswer 2, choice 1 is marked wrong and choice 2 right.
		/// </summary>
		public void UpdateAnswerResult(int answer,int correctAnswer){
			if(!IsCurLogic())	{return;}
			if(answer<0){
				for(int index=0;index<4;index++){
					examPage.ResetResult(index);
				}
			}else{
				bool correct = (answer == correctAnswer);
				if(correct){
					examPage.ShowResult(answer,true);
				}else{
					examPage.ShowResult(answer,false);
					examPage.ShowResult(correctAnswer,true);
				}
			}
		}

		public void OnStartExam()
		{
			if(!IsCurLogic())	{return;}
			RefreshStartPage(false);
			UpdateQuestion();
			// Passing -1 clears the marks left from the previous question.
			UpdateAnswerResult(-1,-1);
		}

		public void OnCancelExam()
		{
			ExamLogic.Instance().CloseExamDialog();
		}

		public void OnAnswerRight(ushort questionId, int answer)
		{
			// Template answers are one-based, so Answer 3 becomes index 2 for the marking.
			Data.ExamQuestionTemplate template = ExamQuestionData.Instance().GetQuestionTemplate(questionId);
			if(template != null)	{UpdateAnswerResult(answer,template.Answer-1);}
		}

		public void OnAnswerWrong(ushort questionId, int answer)
		{
			Data.ExamQuestionTemplate template = ExamQuestionData.Instance().GetQuestionTemplate(questionId);
			// UpdateAnswerResult decides right or wrong by comparing the indices, not by which
			// callback ran.
			if(template != null)	{UpdateAnswerResult(answer,template.Answer-1);}
		}

		public void ShowExamEnd()
		{
			if(!IsCurLogic())	{return;}
			RefreshStartPage(true,false);
			examPage.SetExamStatus(GlobalStringData.EXAM_END);
		}

		private void UpdateRightCount()
		{
			if(!IsCurLogic())	{return;}
			ushort   rightCount     = ExamManager.Instance().GetRightCount();
			examPage.SetRightCount(rightCount.ToString());
		}

		private void UpdateCountDown()
		{
			if(!IsCurLogic())	{return;}
			int remainTime = GetRemainTime();
			bool isInExamTime = ExamManager.Instance().IsExamTime();
			examPage.SetCountDown(isInExamTime, remainTime);
		}

		private void UpdateRewardMoney()
		{
			if(!IsCurLogic())	{return;}
			uint money = ExamManager.Instance().GetRewardMoney();
			examPage.SetRewardMoney(money.ToString());
		}

		private void UpdateRewardExp()
		{
			if(!IsCurLogic())	{return;}
			uint exp = World.WorldSingleton<ExamManager>.Instance().GetRewardExp();
			examPage.SetRewardExp(exp.ToString());
		}

		public void UpdateAnswerCount()
		{
			if(!IsCurLogic())	{return;}
			ushort answerCount  = ExamManager.Instance().GetAnswerCount();
			// While the player is in an exam, one is added before the count is capped. With 4
			// answered the page shows 5, and with a max of 20, 20 answered still shows 20.
			if(MainPlayer.Instance().IsExamming()){
				answerCount++;
			}
			if(answerCount>GlobalValueData.EXAM_MAX_COUNT){
				answerCount=GlobalValueData.EXAM_MAX_COUNT;
			}
			string countText    = string.Format(GlobalStringData.EXAM_COUNT, answerCount, GlobalValueData.EXAM_MAX_COUNT);
			examPage.SetAnswerCount(countText);
		}

		private int GetRemainTime(){
			// With no world activity 32 entry, the remaining time is 0.
			WorldActivityTimeInst info = World.WorldSingleton<WorldActivityManager>.Instance().GetWorldActivityTime(32);
			if(info == null){
				return 0;
			}
			return info.GetRemainTime();
		}

		public void OnQuestionIDChange(ushort oldID, ushort newID)
		{
		}

		public void OnAnswerCountChange(ushort answerCount)
		{
			UpdateAnswerCount();
		}

		public void OnRightCountChange(ushort rightCount)
		{
			UpdateRightCount();
		}

		public void OnExamStatusChange(bool status)
		{
		}

		public void OnRewardExpChange(uint exp)
		{
			UpdateRewardExp();
		}

		public void OnRewardMoneyChange(uint money)
		{
			UpdateRewardMoney();
		}

		public void OnMyRankChange(ushort rank)
		{
		}
	}//end of class ExamCoreLogic
}//end of namespace Game.GameLogic
