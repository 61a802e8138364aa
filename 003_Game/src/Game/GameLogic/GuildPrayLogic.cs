/*
 * Builds the guild prayer page. Each of the three prayer types maps to a commercial action id, and
 * its row shows the action's cost, icons, up to four guild gains and a text list of personal
 * rewards for the player's level. The remaining prayer count comes from the GUILD_PRAY role limit,
 * which also drives the red point. RequestPray checks count and cost when client pre-checks are on
 * and logs an event for two of the ids. It then asks CommercialLogic to buy the action.
 */
using System.Collections.Generic;
using System.Text;
using Game.UI;
using TELNERIO;
using Data;

namespace Game.GameLogic
{
    public class GuildPrayLogic : GuildCoreBase
    {
        public const int PRAY_TYPE_LOW = 0;
        public const int PRAY_TYPE_MIDDLE = 1;
        public const int PRAY_TYPE_HIGH = 2;
        private const int MAX_PRAY_TYPE_COUNT = 3;

        public const int MAX_GUILD_GAIN_COUNT = 4;

        private GuildPrayPage _guildPrayPage = null;
        public GuildPrayLogic()
        {
        }

        /// <summary>
        /// Shared by all instances and cleared at the start of each row, so reward text is built
        /// without creating new builders.
        /// </summary>
        static System.Text.StringBuilder _sb = new System.Text.StringBuilder();
        public void SetGuildPrayPage(GuildPrayPage page)
        {
            _guildPrayPage = page;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            UpdatePrayPage();
        }

        public void UpdatePrayPage()
        {
            RefreshPrayList();
            UpdatePrayCount();
        }

        private void RefreshPrayList()
        {
            if (!IsCurLogic())
            {
                return;
            }
            _guildPrayPage.RemoveAllPray();
            // After the page is emptied, rows are appended for indexes 0 to 2 in order.
            for (int i = 0; i < MAX_PRAY_TYPE_COUNT; ++i )
            {
                UpdateOnePrayType(i, false);
            }
        }

        public void UpdatePrayCount()
        {
            if (!IsCurLogic())
            {
                return;
            }
            int cur;
            int total;
            // cur and total are read from the GUILD_PRAY role limit and shown through the
            // PRAY_COUNT format.
            World.WorldSingleton<World.RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RoleLimitDef.GUILD_PRAY, out cur, out total, false);
            string strText = string.Format(GlobalStringData.PRAY_COUNT, cur, total);
            _guildPrayPage.SetPrayCount(strText);
        }

        public override bool IsShowRedPoint()
        {
            return World.WorldSingleton<World.RoleLimitManager>.Instance().GetRoleLimitRemainCount((ushort)RoleLimitDef.GUILD_PRAY) > 0;
        }

        /// <summary>
        /// This method does not check IsCurLogic itself. prayIndex must be a valid index into the
        /// GUILD_PRAY_* string arrays used below.
        /// </summary>
        public void UpdateOnePrayType(int prayIndex, bool isUpdate = true)
        {
            GuildPrayListItemData item = Engine.Pool.SimplePool<GuildPrayListItemData>.FromPool();
            ushort actionId = (ushort)GetActionDefId(prayIndex);
            // Consume entries for the action at the player's level are written into the pooled
            // item's consume field.
            CommercialLogic.Instance().GetActionConsume(actionId, World.AoI.MainPlayer.Instance().GetLevel(), item.consume);
            item.prayIndex = (ushort)prayIndex;
            item.prayType = Data.GlobalStringData.GUILD_PRAY_TYPE[prayIndex];
            item.consumeIcon = Data.GlobalStringData.GUILD_PRAY_CONSUME_ICON[prayIndex];
            item.typeIcon = Data.GlobalStringData.GUILD_PRAY_TYPE_ICON[prayIndex];
            // 返回值文字
            _sb.Remove(0, _sb.Length);
            ActionGainTemplate data = ActionGainData.Instance().GetActionGain(actionId, World.AoI.MainPlayer.Instance().GetLevel());
            int gainValue = 0;
            string value = string.Empty;
            if (data != null)
            {
                int index = 0;
                // Guild gains: kinds from SILVER to CIRCULATION_CONTRIBUTE are scanned, zero
                // values are skipped, and nonzero ones fill slots in order until
                // MAX_GUILD_GAIN_COUNT is reached. Example: values 0, 200, 0, 50 fill two slots,
                // with 200 and 50.
                for (int kind = (int)ACTION_GAIN_KIND.SILVER; kind <= (int)ACTION_GAIN_KIND.CIRCULATION_CONTRIBUTE; ++kind)
                {
                    gainValue = data.GetGainValue(kind);
                    if(0==gainValue){
                        continue;
                    }
                    item.guildGain[index].type = ActionGainTemplate.GetMoneyType(kind);
                    item.guildGain[index].info = gainValue.ToString();
                    ++ index;
                    if (index >= MAX_GUILD_GAIN_COUNT)
                    {
                        break;
                    }
                }
                int[] gains = data.GetAllGain();
                // Personal rewards: every gain kind that IsGuildGain does not flag and whose value
                // is nonzero adds to the text. It adds two lines, name then value, when Isvt is
                // true, and otherwise one CONSUME_TWO_VALUE line.
                for (int i = 0; i < (int)(ACTION_GAIN_KIND.COUNT) ; ++i)
                {
					if(ActionGainTemplate.IsGuildGain(i)){
						continue;
					}
						
                    gainValue = gains[i];
                    if(0==gainValue){
                        continue;
                    }
                    if(DebugLogic.Instance().Isvt()){
                        _sb.AppendLine(GlobalStringData.ACTION_GAIN_TYPE[i]);
                        value = string.Format("{0}", gainValue);
                        _sb.AppendLine(value);
                    }else{
                        value = string.Format(GlobalStringData.CONSUME_TWO_VALUE, GlobalStringData.ACTION_GAIN_TYPE[i], gainValue);
                        _sb.AppendLine(value);
                    }
                }
                item.personalReward = _sb.ToString();
            }
            else
            {
                // Without a gain template the reward text is empty and no guild gain slot is
                // written.
                item.personalReward = string.Empty;
            }
            
           
            if (isUpdate)
            {
                _guildPrayPage.UpdatePray(item);
            }
            else
            {
                _guildPrayPage.AddPray(item);
            }
        }

        public void RequestPray(int prayIndex)
        {
            ushort actionId = (ushort)GetActionDefId(prayIndex);
            // Without client pre-checks the buy request is sent directly, with no count check,
            // cost check or event log.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                int remainCount = World.WorldSingleton<World.RoleLimitManager>.Instance().GetRoleLimitRemainCount((ushort)RoleLimitDef.GUILD_PRAY);
                if ( remainCount <= 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.GUILD_PRAY_NO_COUNT);
                    return;
                }
                // 检测货币是否足够消费
                if (!CommercialLogic.Instance().CheckActionConsume(actionId, World.AoI.MainPlayer.Instance().GetLevel(), true))
                {
                    return;
                }
                LogActionToTG(actionId);
            }           
            CommercialLogic.Instance().RequestBuyAction(actionId);
        }

        private void LogActionToTG(ushort actionId)
        {
            // Only action ids 34 and 35 are logged, with events 65009 and 65010 respectively; id
            // 33 logs nothing.
            if (actionId != 34 && actionId != 35)
            {
                return;
            }
            int eventId;
            if (actionId == 34)
            {
                eventId = 65009;
            }
            else
            {
                eventId = 65010;
            }
            CommercialLogic.Instance().LogActionEvent(eventId, actionId, World.AoI.MainPlayer.Instance().GetLevel());
        }

        private int GetActionDefId(int index)
        {
            switch (index)
            {
                case PRAY_TYPE_LOW:
                    return 33;
                case PRAY_TYPE_MIDDLE:
                    return 34;
                case PRAY_TYPE_HIGH:
                    return 35;
                // An unknown index logs an error and falls through to 33, the same id as
                // PRAY_TYPE_LOW.
                default:
                    Module.Log.Error("GuildPrayLogic.GetPrayActionID unknown pray:" + index);
                    break;
            }
            return 33;
        }
    }

}
