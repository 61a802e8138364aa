/*
 * Keeps the client's guild technology state and the tech page in step with the server. Server
 * replies and notifications registered in the constructor are written into GuildTechManager,
 * GuildDataManager and GuildTechEffectManager. The class is also registered as their listener, so
 * their callbacks (OnUpdateGuildTech, OnGuild*Change, OnTechEffectChange) refresh the page, but
 * only while IsCurLogic holds. The page reference from SetGuildTechPage and the selected tech in
 * m_selectTechInst are the state that every refresh reads. Outgoing list and level-up requests go
 * through CommManager, and the level-up request is sent only after optional client-side checks.
 */
using System.Collections.Generic;
using League.Template;
using PKit;
using TELNERIO.Common;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    public class GuildTechLogic : GuildCoreBase, World.Guild.IGuildResouceListener, World.IGuildTechEffectListener,
        World.Guild.IGuildTechListener
    {
        /// <summary>
        /// The indexes are 0-based slots for both the page's resource row and
        /// GUILD_TECH_RESOUCE_ICON. Consume types in templates are 1-based, so type 1 is wood, 2 is
        /// mine and 3 is jade.
        /// </summary>
        public const int INDEX_WOOD = 0; //资源在gm_jc.xlsx中的位置：木头
        public const int INDEX_MINE = 1; //资源在gm_jc.xlsx中的位置：矿石,对应MediumGuildDef.RES_MINE
        public const int INDEX_JADE = 2; //资源在gm_jc.xlsx中的位置：玉石,对应MediumGuildDef.RES_JADE

        /// <summary>
        /// This is the lazily created single instance returned by Instance(); creating it is what
        /// registers all the listeners and message handlers.
        /// </summary>
        private static GuildTechLogic m_instance;
        /// <summary>
        /// The page is null until SetGuildTechPage is called, and every UI update method returns
        /// early while it is null.
        /// </summary>
        private global::Game.UI.GuildTechPage mGuildTechPage = null;
        /// <summary>
        /// The selected tech drives the detail panel and the consume list. UpdateGuildTechItems
        /// resets it to the first non-null tech, and OnSelectTech changes it.
        /// </summary>
        private World.Guild.GuildTechInst m_selectTechInst = null;


        public GuildTechLogic()
        {
            // Registering with the three managers lets their changes call back into this class.
            // The message registrations below feed those same managers from server packets.
            World.WorldSingleton<World.Guild.GuildTechManager>.Instance().SetListener(this);
            World.Guild.GuildDataManager.Instance().SetResouceListener(this);
            World.WorldSingleton<World.GuildTechEffectManager>.Instance().SetListener(this);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplyTechList>(OnReplyTechList);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyTechLevelUp>(OnNotifyTechLevelUp);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyChangeWood>(OnNotifyWoodChange);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyChangeMine>(OnNotifyMineChange);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyChangeJade>(OnNotifyJadeChange);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyMGTechEffectSumData>(OnNotifyMGTechEffect);
        }

        /// <summary>
        /// This getter is not thread-guarded. The first call constructs the instance and with it
        /// registers every handler, so calling it early is what starts listening.
        /// </summary>
        public static GuildTechLogic Instance()
        {
            if (m_instance == null)
            {
                m_instance = new GuildTechLogic();
            }
            return m_instance;
        }

        /// <summary>
        /// 公会科技加成
        /// </summary>
        /// <param name="msg"></param>
        private void OnNotifyMGTechEffect(TELNERIO.Proto.OS2C_MG.NotifyMGTechEffectSumData msg)
        {
            // The server's effect value is narrowed to int before it is stored per effect type.
            World.WorldSingleton<World.GuildTechEffectManager>.Instance().SetTechEffect(msg.data.TechnologyEffectType, (int) msg.data.TechnologyEffectValue);
        }

        private void OnReplyTechList(TELNERIO.Proto.OS2C_MG.ReplyTechList response)
        {
            // The fetched flag is set before the list is applied, so a later OnEnter skips
            // RequestGuildTechList even if the list was empty.
            World.WorldSingleton<World.Guild.GuildTechManager>.Instance().SetRequestData(true);
            foreach (var temp in response.tech_list)
            {
                if (temp == null)
                {
                    continue;
                }
                // The false flag here is set against true in OnNotifyTechLevelUp, which separates
                // a bulk load from a single level-up.
                World.WorldSingleton<World.Guild.GuildTechManager>.Instance()
                    .UpdateGuildTech(temp.tech_id, temp.tech_level, false);
            }
        }

        private void OnNotifyTechLevelUp(TELNERIO.Proto.OS2C_MG.NotifyTechLevelUp msg)
        {
            World.WorldSingleton<World.Guild.GuildTechManager>.Instance()
                .UpdateGuildTech(msg.tech_id, msg.tech_level, true);
            // A level-up spends guild stock, so all four balances are overwritten with the
            // server's post-upgrade values.
            World.Guild.GuildDataManager.Instance().SetGuildFund(msg.mg_fund);
            World.Guild.GuildDataManager.Instance().SetGuildWood(msg.mg_wood);
            World.Guild.GuildDataManager.Instance().SetGuildMine(msg.mg_mine);
            World.Guild.GuildDataManager.Instance().SetGuildJade(msg.mg_jade);
        }

        private void OnNotifyWoodChange(TELNERIO.Proto.OS2C_MG.NotifyChangeWood msg)
        {
            World.Guild.GuildDataManager.Instance().SetGuildWood(msg.wood);
        }

        private void OnNotifyMineChange(TELNERIO.Proto.OS2C_MG.NotifyChangeMine msg)
        {
            World.Guild.GuildDataManager.Instance().SetGuildMine(msg.mine);
        }

        private void OnNotifyJadeChange(TELNERIO.Proto.OS2C_MG.NotifyChangeJade msg)
        {
            World.Guild.GuildDataManager.Instance().SetGuildJade(msg.jade);
        }

        public void RequestGuildTechList()
        {
            TELNERIO.Proto.C2OS_MG.RequestTechList request = new TELNERIO.Proto.C2OS_MG.RequestTechList();
            World.CommManager.Instance().Send(request);
        }

        public void RequestLevelUpTech(ushort techId)
        {
            TELNERIO.Proto.C2OS_MG.RequestLevelUpTech request = new TELNERIO.Proto.C2OS_MG.RequestLevelUpTech();
            request.tech_id = techId;
            World.CommManager.Instance().Send(request);
        }

        public void SetGuildTechPage(global::Game.UI.GuildTechPage guildTechPage)
        {
            mGuildTechPage = guildTechPage;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // The full list is requested only once per fetched flag. The page is then filled from
            // whatever the manager holds now, and it is filled again when the reply arrives
            // through the listener callbacks.
            if (!World.WorldSingleton<World.Guild.GuildTechManager>.Instance().HasRequestData())
            {
                RequestGuildTechList();
            }
            UpdateGuildTechItems();
            UpdateGuildItem();
            UpdateTechInfo();
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        private void UpdateGuildTechItems()
        {
            if (mGuildTechPage == null)
            {
                return;
            }
            // This flag captures only the first non-null tech in TechInsts iteration order as the
            // default selection.
            bool autoSelectFirstTech = true;
            m_selectTechInst = null;

            // Existing entries are removed first because the loop below appends every tech with
            // AddTechItem.
            mGuildTechPage.RemoveAllTechItem();
            var inst = World.WorldSingleton<World.Guild.GuildTechManager>.Instance().TechInsts;
            foreach (var pair in inst)
            {
                World.Guild.GuildTechInst techInst = pair.Value;
                if (techInst == null)
                {
                    continue;
                }
                if (autoSelectFirstTech)
                {
                    autoSelectFirstTech = false;
                    m_selectTechInst = techInst;
                }
                UpdateTechItem(techInst, false);
            }
            // The page highlights slot 0, which matches m_selectTechInst because both are the
            // first added item.
            mGuildTechPage.SetSelectTechItem(0);
        }

        /// <summary>
        /// With bUpdate false a new page entry is appended; with the default true the existing
        /// entry with the same techID is refreshed.
        /// </summary>
        private void UpdateTechItem(World.Guild.GuildTechInst techInst, bool bUpdate = true)
        {
            if (mGuildTechPage == null || techInst == null)
            {
                return;
            }
            // The item data object comes from a shared pool rather than being allocated.
            global::Game.UI.GuildTechItemData gtip = Engine.Pool.SimplePool<global::Game.UI.GuildTechItemData>.FromPool();
            gtip.techID = techInst.TechType;
            gtip.name = techInst.GetTechName();
            gtip.icon = GetTechIcon(techInst);
            gtip.level = GetTechLevel(techInst);
            if (bUpdate)
            {
                mGuildTechPage.UpdateTechItem(gtip);
            }
            else
            {
                mGuildTechPage.AddTechItem(gtip);
            }
        }

        private string GetTechIcon(World.Guild.GuildTechInst techInst)
        {
            if (techInst == null)
            {
                return string.Empty;
            }
            string icon;
            // A tech that is not open shows the common lock icon instead of its own.
            if (techInst.IsOpen)
            {
                icon = techInst.GetTechIcon();
            }
            else
            {
                icon = Data.GlobalStringData.GUILD_TECH_LOCK_ICON;
            }
            return icon;
        }

        private string GetTechLevel(World.Guild.GuildTechInst techInst)
        {
            if (techInst == null)
            {
                return string.Empty;
            }
            // The level text is formatted from the current and maximum levels, such as level 3 of
            // 10.
            return string.Format(Data.GlobalStringData.GUILD_TECH_LEVEL, techInst.TechLevel, techInst.GetMaxLevel());
        }

        private void UpdateGuildItem()
        {
            UpdateGuildItem(INDEX_WOOD, World.Guild.GuildDataManager.Instance().ginfo.wood);
            UpdateGuildItem(INDEX_MINE, World.Guild.GuildDataManager.Instance().ginfo.mine);
            UpdateGuildItem(INDEX_JADE, World.Guild.GuildDataManager.Instance().ginfo.jade);
        }

        private void UpdateGuildItem(int itemIndex, int itemValue)
        {
            if (mGuildTechPage == null)
            {
                return;
            }
            // itemIndex selects both the page slot and the icon, so it must stay within 0 to 2.
            mGuildTechPage.SetGuildItemInfo(itemIndex, Data.GlobalStringData.GUILD_TECH_RESOUCE_ICON[itemIndex],
                string.Empty, string.Format("{0}", itemValue));
        }

        private void UpdateTechInfo()
        {
            if (mGuildTechPage == null)
            {
                return;
            }
            if (m_selectTechInst == null)
            {
                return;
            }
            // The template for the current level supplies the description, prerequisite and costs.
            // Without it the whole detail panel is left unchanged.
            Data.GuildTechTemplate template = m_selectTechInst.GetCurTechTemplate();
            if (template == null)
            {
                return;
            }
            // Unlike the list item, the detail panel uses the tech's own icon even while it is
            // locked.
            mGuildTechPage.SetTechItem(m_selectTechInst.GetTechIcon(), string.Empty, m_selectTechInst.GetTechName());
            mGuildTechPage.SetTechLevel(string.Format(Data.GlobalStringData.FEW_LEVEL, m_selectTechInst.TechLevel));
            mGuildTechPage.SetTechInfo(template.Disc);
            // The level-up button is hidden or disabled only at max level. The other conditions
            // are checked in OnClickLevelUp.
            mGuildTechPage.SetLevelUpButton(!m_selectTechInst.IsMaxLevel());
            UpdatePreTechInfo(template);
            UpdateConsumes(template);
        }

        private void UpdatePreTechInfo(Data.GuildTechTemplate template)
        {
            if (mGuildTechPage == null || template == null)
            {
                return;
            }
            // Defaults are written first so that a tech without a prerequisite, or with an unknown
            // one, shows the placeholder text and an empty level rather than stale values.
            mGuildTechPage.SetPreTech(Data.GlobalStringData.NO_GEM);
            mGuildTechPage.SetPreTechLevel(string.Empty);
            // The gate here is a nonzero required level, while GetPreTechTemplate itself returns
            // null when the prerequisite ID is 0.
            if (template.PreTechnologyLevel != 0)
            {
                //前置科技不为空
                Data.GuildTechTemplate preTemplate = GetPreTechTemplate(template);
                if (preTemplate != null)
                {
                    string level = string.Format(Data.GlobalStringData.FEW_LEVEL, template.PreTechnologyLevel);
                    mGuildTechPage.SetPreTech(preTemplate.Name);
                    mGuildTechPage.SetPreTechLevel(level);
                }
            }
        }

        private void UpdateConsumes(Data.GuildTechTemplate template)
        {
            if (mGuildTechPage == null || template == null)
            {
                return;
            }
            bool isMaxLevel = m_selectTechInst != null && m_selectTechInst.IsMaxLevel();
            mGuildTechPage.SetTechMaxLevel(isMaxLevel);
            UpdateConsumeMoney(template);
            // Slots are cleared before they are refilled, because the new template may list fewer
            // costs than the previous one.
            mGuildTechPage.ClearAllConsumeItem();
            List<Data.PublicConsumeInfo> list = template.GetConsumeList();
            // The loop index i is used as the slot even when null entries are skipped. This keeps
            // slots aligned with list positions, which UpdateSelectConsumeItemByResType relies on.
            for (int i = 0; i < list.Count; i++)
            {
                Data.PublicConsumeInfo item = list[i];
                if (item == null)
                {
                    continue;
                }
                UpdateConsumeItem(i, item);
            }
        }

        private void UpdateConsumeMoney(Data.GuildTechTemplate template)
        {
            if (mGuildTechPage == null || template == null)
            {
                return;
            }
            string text = string.Format("{0}", template.LevelUpMoney);
            // The cost turns red when the fund is below it; for example, fund 80 against a cost of
            // 100 is shown in red.
            if (World.Guild.GuildDataManager.Instance().ginfo.fund < template.LevelUpMoney)
            {
                text = Data.GlobalStringData.FormatColorText(text, Data.GlobalStringData.COLOR_RED);
            }
            mGuildTechPage.SetGuildMoneyConsume(text);
        }

        private void UpdateConsumeItem(int itemIndex, Data.PublicConsumeInfo info)
        {
            if (mGuildTechPage == null || info == null)
            {
                return;
            }
            // isEnough starts false, so a consume type outside 1 to 3 is always shown as
            // insufficient (red).
            bool isEnough = false;
            string count = string.Format("{0}", info.ConsumeCount);
            switch (info.ConsumeType)
            {
                case INDEX_WOOD + 1:
                    isEnough = World.Guild.GuildDataManager.Instance().ginfo.wood >= info.ConsumeCount;
                    break;
                case INDEX_MINE + 1:
                    isEnough = World.Guild.GuildDataManager.Instance().ginfo.mine >= info.ConsumeCount;
                    break;
                case INDEX_JADE + 1:
                    isEnough = World.Guild.GuildDataManager.Instance().ginfo.jade >= info.ConsumeCount;
                    break;
            }
            if (!isEnough)
            {
                count = Data.GlobalStringData.FormatColorText(count, Data.GlobalStringData.COLOR_RED);
            }
            // The 1-based consume type is converted back to a 0-based icon index; for example,
            // ConsumeType 2 (mine) uses icon 1.
            string icon = Data.GlobalStringData.GUILD_TECH_RESOUCE_ICON[info.ConsumeType - 1];
            mGuildTechPage.SetConsumeItemInfo(itemIndex, icon, string.Empty, count);
        }

        public void OnSelectTech(ushort techId)
        {
            // Id 0 and the tech that is already selected are ignored, so clicking the same item
            // again does not redraw the panel.
            if (techId == 0)
            {
                return;
            }
            if (m_selectTechInst != null && m_selectTechInst.TechType == techId)
            {
                return;
            }
            World.Guild.GuildTechInst techInst =
                World.WorldSingleton<World.Guild.GuildTechManager>.Instance().GetGuildTech(techId);
            if (techInst == null)
            {
                return;
            }
            m_selectTechInst = techInst;
            UpdateTechInfo();
        }

        public void OnClickLevelUp()
        {
            if (m_selectTechInst == null)
            {
                return;
            }
            // Client checks run only when the debug pre-check is on. With it off, any selected
            // tech is sent straight to the server.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // The checks run in order: authority, max level, template, prerequisite,
                // resources. The first failure shows its message and stops, except a missing
                // template, which stops silently.
                if (!World.Guild.GuildDataManager.Instance().CanUpgradeTech())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoTemplate.SystemInfo.NoGuildAuthority);
                    return;
                }
                if (m_selectTechInst.IsMaxLevel())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildTechIsMaxLevel);
                    return;
                }
                Data.GuildTechTemplate curTempate = m_selectTechInst.GetCurTechTemplate();
                if (curTempate == null)
                {
                    return;
                }
                if (!CheckPreTech(curTempate))
                {
                    SystemInfoManager.Instance()
                        .ShowSystemInfo(SystemInfoTemplate.SystemInfo.PreGuildTechInSufficient);
                    return;
                }

                if (!IsGuildResourceSufficient(curTempate))
                {
                    return;
                }
            }
            RequestLevelUpTech(m_selectTechInst.TechType);
        }

        /// <summary>
        /// Fund is checked first, then LevelUpResource1 to 3 against wood, mine and jade. Only the
        /// first shortfall is reported, so one message appears at most.
        /// </summary>
        private bool IsGuildResourceSufficient(Data.GuildTechTemplate template, bool showInfo = true)
        {
            if (template == null)
            {
                return false;
            }
            if (template.LevelUpMoney > World.Guild.GuildDataManager.Instance().ginfo.fund)
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildMoneyWanted);
                }
                return false;
            }
            if (template.LevelUpResource1 > World.Guild.GuildDataManager.Instance().ginfo.wood)
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance()
                        .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildItemWanted);
                }
                return false;
            }
            if (template.LevelUpResource2 > World.Guild.GuildDataManager.Instance().ginfo.mine)
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance()
                        .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildItemWanted);
                }
                return false;
            }
            if (template.LevelUpResource3 > World.Guild.GuildDataManager.Instance().ginfo.jade)
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance()
                        .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildItemWanted);
                }
                return false;
            }
            return true;
        }

        private bool CheckPreTech(Data.GuildTechTemplate template)
        {
            // A template with no prerequisite, and a null template, both pass.
            if (template == null || template.PreTechnologyID == 0)
            {
                return true;
            }
            World.Guild.GuildTechInst inst =
                World.WorldSingleton<World.Guild.GuildTechManager>.Instance().GetGuildTech(template.PreTechnologyID);
            // The prerequisite must exist, be open and reach the required level; for example, a
            // required level of 3 with level 2 fails.
            if (inst == null || !inst.IsOpen || inst.TechLevel < template.PreTechnologyLevel)
            {
                return false;
            }
            return true;
        }

        private Data.GuildTechTemplate GetLogicTechTemplate()
        {
            if (m_selectTechInst == null)
            {
                return null;
            }
            return m_selectTechInst.GetCurTechTemplate();
        }

        /// <summary>
        /// This returns null when there is no selection or no template for the current level, and
        /// callers must check for that.
        /// </summary>
        private List<Data.PublicConsumeInfo> GetLogicConsumes()
        {
            Data.GuildTechTemplate template = GetLogicTechTemplate();
            if (template == null)
            {
                return null;
            }
            return template.GetConsumeList();
        }

        private Data.GuildTechTemplate GetPreTechTemplate(Data.GuildTechTemplate curTemplate)
        {
            if (curTemplate == null || curTemplate.PreTechnologyID == 0)
            {
                return null;
            }
            // The template looked up is the prerequisite tech at the required level, not at its
            // current level.
            return Data.GuildTechData.Instance()
                .GetTemplate(curTemplate.PreTechnologyID, curTemplate.PreTechnologyLevel);
        }

        public void OnUpdateGuildTech(World.Guild.GuildTechInst techInst, bool showText)
        {
            // The level-up messages are shown even when the tech page is not the current logic.
            if (showText)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildTechLevelUpOk);
                World.SystemInfoArgs args = new World.SystemInfoArgs(2);
                args.SetValue(0, techInst.GetTechName());
                args.SetValue(1, techInst.TechLevel);
                SystemInfoManager.Instance()
                    .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildTechLevelUpToWorld, args);
            }
            if (!IsCurLogic())
            {
                return;
            }
            UpdateTechItem(techInst);
            // The detail panel is redrawn only when the changed instance is the same object as the
            // selection.
            if (m_selectTechInst == techInst)
            {
                UpdateTechInfo();
            }
        }

        public void OnOpenGuildTech(World.Guild.GuildTechInst techInst, bool open)
        {
            if (!IsCurLogic())
            {
                return;
            }
            UpdateTechItem(techInst);
        }

        public void OnGuildFundChange()
        {
            if (!IsCurLogic())
            {
                return;
            }
            // There is nothing to redraw at max level, and only the money cost depends on the
            // fund.
            if (m_selectTechInst == null || m_selectTechInst.IsMaxLevel())
            {
                return;
            }
            Data.GuildTechTemplate template = GetLogicTechTemplate();
            if (template != null)
            {
                UpdateConsumeMoney(template);
            }
        }

        public void OnGuildWoodChange(int addCount)
        {
            // A gain message is shown even when the page is not active. Decreases and zero stay
            // silent.
            if (addCount > 0)
            {
                World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                args.SetValue(0, addCount);
                SystemInfoManager.Instance()
                    .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildWoodNotifyPrev, args);
            }
            if (!IsCurLogic())
            {
                return;
            }
            UpdateGuildItem(INDEX_WOOD, World.Guild.GuildDataManager.Instance().ginfo.wood);
            // Only the consume entries of the changed type are refreshed; the value passed is the
            // 1-based consume type, here 1 for wood.
            UpdateSelectConsumeItemByResType(INDEX_WOOD + 1);
        }

        public void OnGuildMineChange(int addCount)
        {
            if (addCount > 0)
            {
                World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                args.SetValue(0, addCount);
                SystemInfoManager.Instance()
                    .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildMineNotifyPrev, args);
            }
            if (!IsCurLogic())
            {
                return;
            }
            UpdateGuildItem(INDEX_MINE, World.Guild.GuildDataManager.Instance().ginfo.mine);
            UpdateSelectConsumeItemByResType(INDEX_MINE + 1);
        }

        public void OnGuildJadeChange(int addCount)
        {
            if (addCount > 0)
            {
                World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                args.SetValue(0, addCount);
                SystemInfoManager.Instance()
                    .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildJadeNotifyPrev, args);
            }
            if (!IsCurLogic())
            {
                return;
            }
            UpdateGuildItem(INDEX_JADE, World.Guild.GuildDataManager.Instance().ginfo.jade);
            UpdateSelectConsumeItemByResType(INDEX_JADE + 1);
        }

        private void UpdateSelectConsumeItemByResType(ushort resType)
        {
            if (m_selectTechInst == null || m_selectTechInst.IsMaxLevel())
            {
                return;
            }
            List<Data.PublicConsumeInfo> list = GetLogicConsumes();
            if (list == null)
            {
                return;
            }
            // The list index is used as the slot, matching the slots written by UpdateConsumes.
            for (int i = 0; i < list.Count; i++)
            {
                Data.PublicConsumeInfo item = list[i];
                if (item == null || item.ConsumeType != resType)
                {
                    continue;
                }
                UpdateConsumeItem(i, item);
            }
        }

        public void OnTechEffectChange(ushort effectType, int effectValue)
        {
            // Only this effect type affects member limits, so only it triggers a member count
            // refresh in GuildLogic.
            if (effectType == 1 /*无视会员人数限制ET_EFFECT_IGNORE_LIMIT改为1*/)
            {
                GuildLogic.Instance().OnMemberCountChange();
            }
        }
    }
}
