/*
 * Drives the invest plan tab: a plan bought with SMoney rather than through PayLogic, after which
 * gifts keyed by a condition value become claimable through PayDataManager. Paying first shows a
 * confirmation notice carrying the cost, and only the confirm callback sends the buy request. The
 * pay button and the tab status both follow PayDataManager's HasBuyInvestPlan flag.
 */
using Module;
using Engine;
using Engine.Utility;

using VFS;

using Game.UI;

using TELNERIO.Proto;
using Data;

namespace Game.GameLogic
{
    public class InvestPlanLogic : SortGiftLogic
    {
        private static InvestPlanLogic _Instance = null;
        private InvestPlanLogic() : base(16)
        {

        }

        public static InvestPlanLogic Instance()
        {
            if(_Instance == null)
            {
                _Instance = new InvestPlanLogic();
            }
            return _Instance;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            UpdatePayButton();
        }

        public void UpdatePayButton()
        {
            if(IsCurLogic() == false)
            {
                return;
            }
            // The pay button stays visible until the plan is bought.
            _giftPage.ShowPayButton(World.WorldSingleton<World.PayDataManager>.Instance().HasBuyInvestPlan() == false);
        }

        //============= override =================
        protected override string GetGiftTitle()
        {
            return GlobalStringData.INVEST_PLAN_TITLE;
        }

        protected override string GetConditionText(GiftTemplate template)
        {
            return string.Format(GlobalStringData.INVEST_PLAN_CONDITION, template.GetCondition);
        }

        public override bool HasGainPrivilege(uint conditionRule)
        {
            return World.WorldSingleton<World.PayDataManager>.Instance().CanGetInvestPlanGift((int)conditionRule);
        }

        public override void OnTriggerPay()
        {
            World.SystemInfoArgs info = new World.SystemInfoArgs(1);
            info.SetValue(0, GlobalValueData.INVEST_PLAN_CONSUME);
            // _DoBuyInvestPlan runs only if the player confirms the notice; argument slot 0 of the
            // notice holds the consume amount.
            SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.WELFARE_INVEST_PLAN_CONSUME, info, _DoBuyInvestPlan);
        }

        private void _DoBuyInvestPlan()
        {
            // With client pre-check on, too little SMoney shows the not-enough notice and stops
            // before any request is built; with it off, the request is sent without the local
            // money check.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                if(World.AoI.MainPlayer.Instance().GetSMoney() < GlobalValueData.INVEST_PLAN_CONSUME)
                {
                    SystemInfoManager.Instance().OnNotEnoughSMoney();
                    return;
                }

            }

            C2SS_Shop.RequestBuyInvestPlan request = new C2SS_Shop.RequestBuyInvestPlan();
            World.CommManager.Instance().Send(request);
        }

        public override ushort GetStatus()
        {
            // Once bought the tab reports the has-buy status; before that it reports the recommend
            // status.
            if(World.WorldSingleton<World.PayDataManager>.Instance().HasBuyInvestPlan())
            {
                return WelfareBaseCore.STATUS_HAS_BUY;
            }
            return WelfareBaseCore.STATUS_RECOMMAND;
        }
    }
}
