using System.Collections.Generic;
using Game.GameLogic;

namespace Game.GameStep
{
    /// <summary>
    /// A client phase and the logics it runs: entering inits them in the order added, leaving
    /// clears them (then PostClear), and updates and layout changes reach each of them.
    /// </summary>
    public class GameStepBase
    {
        public string mOwnStepName;

        protected string m_strName { get { return mOwnStepName; } set { mOwnStepName = value; } }

        private List<LogicBase> mLogics = new List<LogicBase>();

        /// <summary>A logic already added is not added again, so it is inited and cleared once.</summary>
        protected void AddLogic(LogicBase logic)
        {
            if (logic != null && !mLogics.Contains(logic))
                mLogics.Add(logic);
        }

        public virtual void OnEnter()
        {
            foreach (LogicBase logic in mLogics)
                logic.Init();
        }

        public virtual void OnLeave()
        {
            foreach (LogicBase logic in mLogics)
                logic.Clear();
            foreach (LogicBase logic in mLogics)
                logic.PostClear();
        }

        public virtual void Update(float elapseTime)
        {
            foreach (LogicBase logic in mLogics)
                logic.Update(elapseTime);
        }

        public virtual void OnScreenSizeChange()
        {
            foreach (LogicBase logic in mLogics)
                logic.OnScreenSizeChange();
        }

        public virtual void OnCommonLayerChange(bool bCommonLayerState)
        {
            foreach (LogicBase logic in mLogics)
                logic.OnCommonLayerChange(bCommonLayerState);
        }
    }
}
