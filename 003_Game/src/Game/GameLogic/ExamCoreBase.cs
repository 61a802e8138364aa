using Game.UI;
using UnityEngine;
using World;

namespace Game.GameLogic
{
	/// <summary>
	/// Base for the exam pages; every hook is empty and a page is never current by default.
	/// </summary>
	public class ExamCoreBase
	{
		public ExamCoreBase(){}

		public virtual void OnEnter(){}

		public virtual void OnLeave(){}

		public virtual void Update(float deltaTime){}

		public virtual bool IsCurLogic(){
			return false;
		}

	}//end of class ExamCoreBase
}//end of namespace Game.GameLogic
