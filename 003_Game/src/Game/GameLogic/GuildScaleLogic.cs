/*
 * Fills the guild scale page with the guild's current scale, the next scale, and the cost of
 * upgrading to it. All values are read from the current scale_level in the guild data and the
 * matching scale templates. SetGuildScalePage must supply the page before any update, because
 * mScalePage is used without a null check. Entering this logic refreshes both the scale and the
 * cost sections.
 */
using World;
using World.Guild;
using PKit;
namespace Game.GameLogic
{
    public class GuildScaleLogic:GuildCoreBase
    {
        #region

        private UI.GuildScalePage mScalePage;
        public GuildScaleLogic()
            :base()
        {
        }
        public void SetGuildScalePage(UI.GuildScalePage page)
        {
            mScalePage = page;
        }
        #endregion
        public override void OnEnter()
        {
            base.OnEnter();
            UpdateScalePage();
        }
        public void UpdateScalePage()
        {
            UpdateScale();
            UpdateConsume();
        }
        private void UpdateScale()
        {
            // The scale section is only refreshed while this is the current logic; UpdateConsume
            // has no such check.
            if (!IsCurLogic())
            {
                return;
            }
            ushort guildScaleID = GuildDataManager.Instance().ginfo.scale_level;
            Data.GuildScaleTemplate scaleTemplate = Data.GuildScaleData.Instance().GetScaleTemplate(guildScaleID, true);

            string value = string.Empty;
            //当前规模
            if (scaleTemplate != null)
            {
                value = string.Format(Data.GlobalStringData.GUILD_SCALE_FORMAT,scaleTemplate.ScaleName);
                mScalePage.SetCurScale(value);

                //成员上限
                value = string.Format(Data.GlobalStringData.GUILD_MEMBER_COUNT_LIMIT, scaleTemplate.MemberCountLimit);
                mScalePage.SetCurMemberCount(value);
            }

  
            // The next scale is taken as the current ID plus one. For example, level 2 shows the
            // template for level 3. At the final scale, both next-scale fields are cleared.
            if (!Data.GuildScaleData.Instance().IsFinalScale(guildScaleID))
            {   
               
                 //下一级规模
                guildScaleID++;
                scaleTemplate = Data.GuildScaleData.Instance().GetScaleTemplate(guildScaleID, true);
                if (scaleTemplate != null)
                {
                    value = string.Format(Data.GlobalStringData.GUILD_SCALE_FORMAT, scaleTemplate.ScaleName);
                    mScalePage.SetNextScale(value);

                    //成员上限
                    value = string.Format(Data.GlobalStringData.GUILD_MEMBER_COUNT_LIMIT, scaleTemplate.MemberCountLimit);
                    mScalePage.SetNextMemberCount(value);
                }
            }
            else
            {
                mScalePage.SetNextMemberCount(string.Empty);
                mScalePage.SetNextScale(string.Empty);
            }
        }
        public void UpdateConsume()
        {
            ushort guildScaleID = GuildDataManager.Instance().ginfo.scale_level;
            Data.GuildScaleTemplate scaleTemplate = Data.GuildScaleData.Instance().GetScaleTemplate(guildScaleID, true);

            // Without a template for the current level, the cost fields are left untouched.
            if (scaleTemplate == null)
            {
                return;
            }
            if (!Data.GuildScaleData.Instance().IsFinalScale(guildScaleID))
            {
                


                //规模升级资金消耗
                //升级资金
                string curValue = string.Format("{0}", scaleTemplate.ConsumeFund);
                curValue = string.Format(Data.GlobalStringData.GUILD_SCALE_FUND, GuildDataManager.Instance().ginfo.fund, curValue);
                mScalePage.SetConsumeFund(curValue);

                //升级灵石
                curValue = string.Format("{0}", scaleTemplate.ConsumeSmoney);
                curValue = string.Format(Data.GlobalStringData.GUILD_SCALE_SMONEY, curValue);
                mScalePage.SetConsumeSMoney(curValue);
            }
            else
            {
                // At the final scale there is nothing to upgrade to, so both cost fields are
                // cleared.
                mScalePage.SetConsumeFund(string.Empty);
                mScalePage.SetConsumeSMoney(string.Empty);
            }
        }
    }
}
