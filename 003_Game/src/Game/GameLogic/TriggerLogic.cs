/*
 * Receives trigger expiry callbacks from TriggerManager, which the singleton joins as listener
 * when it is constructed. OnTriggerTimeEnd forwards property type 4 to RandomShopLogic so its
 * refresh cooldown updates; every other type is ignored.
 */
using Data;
using World;

namespace Game.GameLogic
{
    public class TriggerLogic :LogicBase,ITriggerListener
    {
        private static TriggerLogic s_TriggerLogic;

        public TriggerLogic()
        {
            WorldSingleton<TriggerManager>.Instance().SetTriggerListener(this);
        }

        public static TriggerLogic Instance()
        {
            if (null == s_TriggerLogic)
            {
                s_TriggerLogic = new TriggerLogic();
            }

            return s_TriggerLogic;
        }

        public void OnTriggerTimeEnd(TriggerPropertyTemplate ptemp)
        {
            switch (ptemp.property_type)
            {
                //百宝仙缘刷新CD
                case 4:
                {
                    RandomShopLogic.Instance().OnRefreshCDChange();
                    break;
                }
                
            }
        }
    }
}
