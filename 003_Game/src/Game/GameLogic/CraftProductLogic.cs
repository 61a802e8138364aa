/*
 * Keeps the client's per-role fail counts in step with the server through CraftProductInfoManager.
 * The constructor subscribes two message handlers, so nothing is received until Instance() first
 * builds the singleton. A full-list message replaces every stored count, while a change message
 * updates only the entries it carries.
 */
using Data;
using DalvoMex;
using TELNERIO;
using World;
using TELNERIO.Common;
using TELNERIO.Proto;
using PKit;

namespace Game.GameLogic
{
    using S2C_Common = TELNERIO.Proto.S2C_Common;
    public class CraftProductLogic : LogicBase
    {
        private static CraftProductLogic s_craftProductLogic;



        public CraftProductLogic()
        {
            MessageCenter.Instance().Register<S2C_Common.NotifyRoleFailCountInfo>(OnNotifyRoleFailCountInfo);
            MessageCenter.Instance().Register<S2C_Common.NotifyRoleFailCountChange>(OnNotifyRoleFailCountChange);
        }

        public static CraftProductLogic Instance()
        {
            if (null == s_craftProductLogic)
            {
                s_craftProductLogic = new CraftProductLogic();
            }

            return s_craftProductLogic;
        }

        public override void Init()
        {
        }


        public override void Clear()
        {
            // Dropping the stored counts here means the next full-list message starts from empty.
            CraftProductInfoManager.Instance().Clear();
        }


        private void OnNotifyRoleFailCountInfo(S2C_Common.NotifyRoleFailCountInfo msg)
        {
            // Clearing first means counts left out of the new list do not survive from an earlier
            // snapshot.
            CraftProductInfoManager.Instance().Clear();
            foreach(FailCountDef.FailCountData item in msg.fail_count_list)
            {
                CraftProductInfoManager.Instance().SetFailedCount(item);
            }
        }

        private void OnNotifyRoleFailCountChange(S2C_Common.NotifyRoleFailCountChange msg)
        {
            CraftProductInfoManager.Instance().UpdateFailedCount(msg.fail_count_changed);
        }

    }

}
