/*
 * Fills the exam ranking page. Entering the logic asks ExamLogic for fresh ranks, and
 * MakeRankChange marks the data dirty. Update redraws once per change, but only while the page is
 * showing, so a change made while it is hidden waits until it is shown.
 */
using Data;
using Engine;
using Engine.Pool;
using Game.UI;
using UnityEngine;
using PKit;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using World;
using World.AoI;


namespace Game.GameLogic
{
	public class ExamRankLogic : ExamCoreBase
	{
		private static ExamRankLogic instance = null;

		public ExamRankLogic()
		{}

		public static ExamRankLogic Instance()
		{
			return instance ?? (instance = new ExamRankLogic());
		}

		private ExamRankPage rankPage = null;

		public void SetRankPage(ExamRankPage page)
		{
			rankPage = page;
		}

		/// <summary>
		/// Starts true, so the first Update with the page showing draws the list.
		/// </summary>
		private bool rankDirty = true;
		public void MakeRankChange()
		{
			rankDirty = true;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			ExamLogic.Instance().RequestExamRank();
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);

			if(rankDirty && IsCurLogic())
			{
				rankDirty = false;
				RefreshRank();
			}
		}

		public override bool IsCurLogic(){
			if(rankPage == null)
			{
				return false;
			}
			return rankPage.IsShow();
		}

		private void RefreshRank()
		{
			if(!IsCurLogic())	{return;}
			string rankText         = GlobalStringData.NO_RANK;
			ushort myRank           = ExamManager.Instance().GetMyRank();
			// Ranks at or above EXAM_RANK_COUNT show the no-rank text instead of a number.
			if(myRank<GlobalValueData.EXAM_RANK_COUNT){
				rankText = myRank.ToString();
			}
			rankPage.SetMyRank(rankText);
			rankPage.RemoveAllRank();
			System.Collections.Generic.List<ExamRankInst> data=ExamManager.Instance().ExamRankList;
			for (int index = 0; index < data.Count; index++) 
			{
				ExamRankInst rankData   = data[index];
				if(rankData == null)	{continue;}
				// Integer division splits entries over panels of EXAM_RANK_COUNT/2. With a count
				// of 20, indices 0-9 go to panel 0 and 10-19 to panel 1; null entries still use up
				// their index.
				int panelIndex      = index / (GlobalValueData.EXAM_RANK_COUNT/2);
				ExamRankListItemData itemData = SimplePool<ExamRankListItemData>.FromPool();
				itemData.rankIndex  = (ushort)index;
				itemData.rank = (index+1).ToString();
				itemData.roleName = rankData.roleName;
				itemData.rightCount = rankData.rightCount.ToString();
				rankPage.AddRankItem(panelIndex, itemData);
			}
		}
	}//end of class ExamRankLogic
}//end of namespace Game.GameLogic
