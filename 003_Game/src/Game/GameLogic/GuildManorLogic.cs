/*
 * Drives the guild manor page. It keeps the page in step with the manor NPC state held by
 * GuildManorManager, sends manor, guard-purchase and enter-instance requests, and handles moving
 * into and out of the manor map. Server replies and notices come in through handlers registered in
 * the constructor and are written into GuildManorManager. GuildManorManager then calls back
 * through the IGuildManorListener methods to redraw single items while this logic is current.
 * SetManorPage must run before OnEnter: every redraw returns early without a page, and the map
 * helper it builds is needed for item positions. The domain list, the guard list and the purchase
 * flow all share the selected guard post.
 */
namespace Game.GameLogic
{
    using System;
    using System.Collections.Generic;
    using Data;
    using Engine.Utility;
    using PKit;
    using TELNERIO.Common;
    using TELNERIO.Proto;
    using UnityEngine;
    using Game.Misc;
    using TELNERIO.Common.MediumGuildDef;
    using Engine.Pool;
    using Game.UI;
    using World;
    using World.Guild;
    using VFS;
    using Module;

    public class GuildManorLogic : GuildCoreBase, World.Guild.IGuildManorListener
    {
        private static GuildManorLogic _instance;
        /// <summary>
        /// Post whose guard choices are listed and which a purchase targets. OnEnter resets it to
        /// the first non-beast NPC, and OnSelectDomain changes it.
        /// </summary>
        private World.Guild.ManorNpcInst m_selectGuard;
        private MapHelper m_mapHelper;
        private GuildManorPage m_manorPage;
        /// <summary>
        /// Callback waiting for the next map load. EnterGuildManor or CheckAndLeaveManor sets it,
        /// and OnMapLoadFinish uses it once.
        /// </summary>
        private IEnterManorListener m_enterManorListener;
        /// <summary>
        /// While true, the next OnEnter adds domain items with map positions and loads the map
        /// image, instead of updating existing items in place.
        /// </summary>
        private bool m_isFirstShow = true;

        public GuildManorLogic()
        {
            // Creating the singleton is what subscribes this object to GuildManorManager and to
            // the three server messages, so Instance must be called before those messages are
            // expected.
            GuildManorManager.Instance().SetListener(this);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplyManorInfo>(OnNetReplyManorInfo);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyManorNpcEvent>(OnNetNotifyManorNpcEvent);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyDeclareWarManor>(OnNetNotifyDeclareWarManor);
        }

        public static GuildManorLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new GuildManorLogic();
            }
            return _instance;
        }

        private void OnNetNotifyManorNpcEvent(TELNERIO.Proto.OS2C_MG.NotifyManorNpcEvent message)
        {
            
            Log.Info("领地npc事件:"+message.event_type);
            // Only event types 2 and 6 (RefreshManorNpc) and 5 and 8 (ManorNpcDeath) change state;
            // every other value is only logged. Both refresh cases pass the position and the
            // parsed type in the same way.
            switch (message.event_type)
            {
                case 0:
                    break;
                case 1:
                    Log.Info("GuildLogic.OnNetNotifyManorNpcEvent() npc init");
                    break;

                case 2:
                    Log.Info("祭坛刷出");
                    // param1 must hold a decimal number in the ushort range, or ushort.Parse
                    // throws.
                    GuildManorManager.Instance().RefreshManorNpc(message.position_id,
                                                                 ushort.Parse(message.param1));
                    break;

                case 3:
                    Log.Info("GuildLogic.OnNetNotifyManorNpcEvent() beast out");
                    break;

                case 4:
                    Log.Info("GuildLogic.OnNetNotifyManorNpcEvent() beast attacked");
                    break;

                case 5:
                    Log.Info("祭坛死亡"+ message.position_id);
                    GuildManorManager.Instance().ManorNpcDeath(message.position_id);
                    break;

                case 6:
                    
                    Log.Info("守卫刷出:"+message.position_id);
                    GuildManorManager.Instance().RefreshManorNpc(message.position_id,
                                                                 ushort.Parse(message.param1));
                    break;

                case 7:
                    Log.Info("GuildLogic.OnNetNotifyManorNpcEvent() guard attacked");
                    break;

                case 8:
                    
                    Log.Info("守卫死亡"+ message.position_id);
                    GuildManorManager.Instance().ManorNpcDeath(message.position_id);
                    break;
            }
        }

        private void OnNetReplyManorInfo(TELNERIO.Proto.OS2C_MG.ReplyManorInfo message)
        {

            // Loads the full manor snapshot into GuildManorManager and skips null entries in
            // npc_list. The request flag is set last, after all NPCs are stored, and it stops
            // OnEnter from asking for this data again.
            GuildManorManager.Instance().SetRootTechLevel(message.root_tech_level);
            GuildManorManager.Instance().SetGuildID(message.mg_manor_data.mg_id);
            foreach (MGManorNpcData _data in message.mg_manor_data.npc_list)
            {
                if (_data == null)
                {
                    continue;
                }

                GuildManorManager.Instance().UpdateManorNpcInst(_data);
            }
            GuildManorManager.Instance().SetRequestData(true);
        }

        /// <summary>
        /// 宣战对方帮派id和名字
        /// </summary>
        private void OnNetNotifyDeclareWarManor(TELNERIO.Proto.OS2C_MG.NotifyDeclareWarManor message)
        {
            Log.Info("宣战对方帮派id和名字:"+message.mg_id+"&"+message.mg_name);
            // A zero guild ID leaves the war status untouched, but the target ID and name below
            // are still stored, so a zero ID still overwrites the stored target.
            if (message.mg_id != 0)
            {
                GuildDataManager.Instance().SetManorWarStatus(3);
            }
            GuildDataManager.Instance().SetWarTargetGuildID(message.mg_id);
            GuildDataManager.Instance().SetWarTargetGuildName(message.mg_name);
        }

        public void RequestEnterGuildInst(ulong targetGuildID)
        {
            // Asks the server to enter the manor instance of the given guild. It is used both for
            // the player's own guild and, from GuildScoreLogic, for a war target.
            TELNERIO.Proto.C2SS_Common.RequestEnterGuildInst req = new TELNERIO.Proto.C2SS_Common.RequestEnterGuildInst();
            req.guild_id = targetGuildID;
            CommManager.Instance().Send(req);
        }

        public void RequestBuyGuard(ushort posID, uint npcType)
        {
            // Sends only the post and the type and changes no local state.
            TELNERIO.Proto.C2OS_MG.RequestBuyGuard request = new TELNERIO.Proto.C2OS_MG.RequestBuyGuard();
            request.pos_id = posID;
            request.npc_type = npcType;
            CommManager.Instance().Send(request);
        }

        public void RequestManorInfo()
        {
            TELNERIO.Proto.C2OS_MG.RequestManorInfo request = new TELNERIO.Proto.C2OS_MG.RequestManorInfo();
            
            CommManager.Instance().Send(request);
        }

        public void SetManorPage(GuildManorPage page)
        {
            m_manorPage = page;

            // Each call builds a fresh MapHelper for the manor scene with full clip scales. The
            // center size comes from the page, so with a null page the helper keeps its defaults
            // and m_isFirstShow becomes false, which stops OnEnter from loading the map. Passing a
            // page again re-arms the first-show path.
            m_mapHelper = new MapHelper();
            m_mapHelper.mSceneID = (ushort) GlobalValueData.GUILD_MANOR_MAP_ID;
            m_mapHelper.mRightClipScale = 1.0f;
            m_mapHelper.mBottomClipScale = 1.0f;
            if (page != null)
            {
                m_mapHelper.mCenterHeight = m_manorPage.GetManorMapHeight();
                m_mapHelper.mCenterWidth = m_manorPage.GetManorMapWidth();
            }

            m_isFirstShow = (page != null);
        }

        public override void OnEnter()
        {
            // Order matters. FreshDomains picks the selected post before FreshGuards lists its
            // choices. It also reads m_isFirstShow before the flag is cleared below, so on first
            // show domain items are added with map positions rather than updated. The manor
            // request is repeated on every entry until OnNetReplyManorInfo has set the request
            // flag.
            base.OnEnter();

            if (!GuildManorManager.Instance().IsRequestData())
            {
                RequestManorInfo();
            }

            FreshAltarLevel();
            FreshDomains();
            FreshGuards();

            
            if (m_isFirstShow)
            {
                m_isFirstShow = false;
                ShowManorMap();
            }
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        private void ShowManorMap()
        {
            if (m_manorPage == null)
            {
                return;
            }

            m_manorPage.SetManorMap(m_mapHelper.GetMapPath());
        }

        private void FreshAltarLevel()
        {
            FreshRootTechLevel();
            FreshAltarStatus();
        }

        private void FreshRootTechLevel()
        {
            if (m_manorPage == null)
            {
                return;
            }

            // Formats the root tech level with the FEW_LEVEL format string.
            m_manorPage.SetAltarLevel(string.Format(GlobalStringData.FEW_LEVEL, GuildManorManager.Instance().GetRootTechLevel()));
        }

        private void FreshAltarStatus()
        {
            if (m_manorPage == null)
            {
                return;
            }

            // With no guard beast returned, the status label is blanked rather than left showing
            // old text.
            ManorNpcInst _inst = GuildManorManager.Instance().GetManorGuardBeast(true);
            if (_inst == null)
            {
                m_manorPage.SetAltarStatus(string.Empty);
                return;
            }

            string _statusText = _inst.IsActive() ? GlobalStringData.GUILD_ACTIVE_TEXT : GlobalStringData.GUILD_NO_ACTIVE_TEXT;
            m_manorPage.SetAltarStatus(_statusText);
        }

        private void FreshGuards()
        {
            if (m_manorPage == null)
            {
                return;
            }

            // The list is cleared first, so with no selected post or no post template the page
            // ends up with an empty guard list.
            m_manorPage.RemoveAllGuardItem();
            if (m_selectGuard == null)
            {
                return;
            }

            GuildNpcPosTemplate _template = m_selectGuard.GetGuildNpcPosTemplate();
            if (_template == null)
            {
                return;
            }

            ushort _rootTechLevel = GuildManorManager.Instance().GetRootTechLevel();
            // Choices depend on both the post's EmployValue and the current root tech level, which
            // is why OnTechLevelChange reruns this method.
            List<GuildNpcTemplate> templates = GuildNpcData.Instance().GetNpcTemplate(_template.EmployValue, _rootTechLevel);
            foreach (GuildNpcTemplate _npcTemplate in templates)
            {
                if (_npcTemplate == null)
                {
                    continue;
                }

                // false selects the add path, since the list was just emptied.
                AddGuardItem(_npcTemplate, false);
            }
        }

        private void AddGuardItem(GuildNpcTemplate template, bool isFresh = true)
        {
            if (m_manorPage == null || template == null)
            {
                return;
            }

            // isFresh true updates an existing entry on the page; false appends a new one.
            GuardItemData _guardItemData = SimplePool<GuardItemData>.FromPool();
            _guardItemData.guardType = template.NpcType;
            _guardItemData.guardIcon = getManorIcon(template.NpcType);
            _guardItemData.consume = GetGuardMoney(template);
            if (isFresh)
            {
                m_manorPage.UpdateGuardItem(_guardItemData);
            }
            else
            {
                m_manorPage.AddGuardItem(_guardItemData);
            }
        }

        private void FreshDomains()
        {
            if (m_manorPage == null)
            {
                return;
            }

            // Marks that the next usable entry is the first one, so it becomes the selection.
            Boolean isSelected = true;
            Dictionary<ushort, ManorNpcInst> inst = GuildManorManager.Instance().GetData();
            foreach (KeyValuePair<ushort, ManorNpcInst> _kv in inst)
            {
                ManorNpcInst _inst = _kv.Value;
                if (_inst == null)
                {
                    continue;
                }

                // The guard beast is shown through the altar status, not as a domain item.
                if (_inst.IsGuardBeast())
                {
                    continue;
                }

                // The first non-beast entry the enumeration yields replaces any earlier selection,
                // so a post picked with OnSelectDomain does not survive a new OnEnter.
                if (isSelected)
                {
                    isSelected = false;
                    m_selectGuard = _inst;
                }

                // Adds items on first show and updates them afterwards, matching whether the page
                // already holds them.
                AddDomainItem(_inst, !m_isFirstShow);
            }

            // The selection is highlighted only if at least one non-beast NPC exists.
            if (m_selectGuard != null)
            {
                m_manorPage.SetSelectDomain(m_selectGuard.pos_id);
            }
        }

        private void AddDomainItem(ManorNpcInst inst, bool isFreash = true)
        {
            if (m_manorPage == null || inst == null)
            {
                return;
            }

            // An update sends only the text, cooldown, guard flag and icons. The map location is
            // computed only on the add path, from the post template's scene position through
            // m_mapHelper, which SetManorPage must have created.
            SentryItemData domainItemData = SimplePool<SentryItemData>.FromPool();
            domainItemData.posID = inst.pos_id;
            domainItemData.info = getDomainInfo(inst);
            domainItemData.cd = (int) inst.cd_expire_time;
            domainItemData.hasGuard = inst.IsActive();
            // Check and uncheck icons are set only for an active post.
            if (inst.IsActive())
            {
                domainItemData.checkGuard = GetDomainCheckGuardIcon(inst.npc_type);
                domainItemData.uncheckGuard = GetDomainUncheckGuardIcon(inst.npc_type);
            }

            if (isFreash)
            {
                m_manorPage.UpdateDomainItem(domainItemData);
            }
            else
            {
                GuildNpcPosTemplate template = inst.GetGuildNpcPosTemplate();
                if (template != null)
                {
                    m_mapHelper.CalUIPosFromScenePos(ref (domainItemData.location), template.PosX, template.PosY, 0.0f, 0.0f);
                }

                m_manorPage.AddDomainItem(domainItemData);
            }
        }

        private string getDomainInfo(ManorNpcInst inst)
        {
            // Cooldown wins: a post in cooldown shows no text even if it is active. An active post
            // shows its guard name, and a free post shows the can-guard text.
            if (inst == null || inst.IsCD())
            {
                return string.Empty;
            }

            if (inst.IsActive())
            {
                return inst.GetGuardName();
            }

            return GlobalStringData.GUILD_CAN_GUARD_TEXT;
        }

        private String getManorIcon(uint type)
        {
            int _index = getIconArrayIndex(type);
            return GlobalStringData.GUILD_MANOR_GUARD_ICON[_index];
        }

        private string GetDomainCheckGuardIcon(uint npcType)
        {
            int _index = getIconArrayIndex(npcType);
            return GlobalStringData.GUILD_SENTRY_GUARD_CHECK_ICON[_index];
        }

        private string GetDomainUncheckGuardIcon(uint npcType)
        {
            int _index = getIconArrayIndex(npcType);
            return GlobalStringData.GUILD_SENTRY_GUARD_UNCHECK_ICON[_index];
        }

        private int getIconArrayIndex(uint npcType)
        {
            // Returns one less than the first index from 0 up to NpcType.NUM minus one for which
            // BitHelper.CheckBitIndex reports nonzero. If none match, the loop stops at
            // NpcType.NUM and the result is NpcType.NUM minus one. Example: a first match at index
            // 3 returns 2. The three icon getters above use this as an array index.
            int _index = 0;
            for (; _index < (int) NpcType.NUM; _index++)
            {
                if (BitHelper.CheckBitIndex(npcType, _index) != 0)
                {
                    break;
                }
            }
            _index--;
            return _index;
        }

        private string GetGuardMoney(GuildNpcTemplate template)
        {
            if (template == null)
            {
                return string.Empty;
            }

            // The cost is shown as the plain number, with no grouping or unit.
            return string.Format("{0}", template.ConsumeMoney);
        }

        private bool isGuardBeast(uint type)
        {
            return type == (uint)NpcType.BEAST;
        }

        /// <summary>
        /// 根据类型获取帮派NPC模板
        /// </summary>
        /// <returns>
        /// 可能返回空
        /// </returns>
        private GuildNpcTemplate getManorGuardTempate(uint type)
        {
            // Looks up the NPC group for the type, then the template for the current root tech
            // level, so the cost checked by the purchase flow follows the altar level. It returns
            // null when the type has no group.
            ushort _rootLevel = GuildManorManager.Instance().GetRootTechLevel();
            GuildNpcGroup _guildNpcTemplate = GuildNpcData.Instance().GetNpcType(type);
            if (_guildNpcTemplate != null)
            {
                GuildNpcTemplate _template = _guildNpcTemplate.GetNpcTemplate(_rootLevel);
                return _template;
            }

            return null;
        }

        public void OnSelectDomain(ushort posID)
        {
            // Selecting the post that is already selected is a no-op, so the guard list is not
            // rebuilt.
            if (m_selectGuard != null && m_selectGuard.pos_id == posID)
            {
                return;
            }

            m_selectGuard = GuildManorManager.Instance().GetManorNpcInst(posID);
            FreshGuards();
        }

        /// <summary>
        /// Type chosen by the last send click, kept for OnContinueSend after the cost notice.
        /// </summary>
        private uint m_sendBuyType = 0;
        public void OnClickSendButton(uint type)
        {
            // Type 0 is ignored. With client pre-check on, the checks below run in order and the
            // first failure shows its message and stops. A guard with a nonzero cost goes through
            // the consume notice, whose callback OnContinueSend sends the request. A free guard
            // falls through to the send at the end.
            if (type == 0)
            {
                return;
            }

            m_sendBuyType = type;
            // Checks on the client only run when client pre-check is on; with it off only a
            // selected post is required before the request goes straight to the server.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!GuildDataManager.Instance().CanEmployGuard())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8208);
                    return;
                }

                if (m_selectGuard == null)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8257);
                    return;
                }

                if (m_selectGuard.IsActive())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8258);
                    return;
                }

                if (m_selectGuard.IsCD())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8259);
                    return;
                }

                GuildNpcTemplate template = getManorGuardTempate(type);
                if (template != null && template.ConsumeMoney != 0)
                {
                    SystemInfoArgs _args = new SystemInfoArgs(2);
                    _args.SetValue(0, template.ConsumeMoney);
                    _args.SetValue(1, GlobalStringData.GUILD_FUND_TEXT);
                    // Compares the guild fund with the cost only to tell the notice whether funds
                    // suffice; the purchase itself waits for OnContinueSend.
                    bool _enough = (GuildDataManager.Instance().ginfo.fund >= template.ConsumeMoney);
                    ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_GUILD_EMPLOY_GUARD, _enough, 8261, _args, OnContinueSend);
                    return;
                } 
            }

            if (m_selectGuard == null)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8257);
                return;
            }

            RequestBuyGuard(m_selectGuard.pos_id, type);
        }

        void OnContinueSend()
        {
            // Runs after the cost notice is confirmed and reads the selection at that moment, so a
            // post selected while the notice was open is the one requested. Under pre-check the
            // cost is checked again against the current guild fund.
            if (m_selectGuard == null)
            {
                return;
            }

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                GuildNpcTemplate template = getManorGuardTempate(m_sendBuyType);
                if (template != null && template.ConsumeMoney > GuildDataManager.Instance().ginfo.fund)
                {
                    // 不足
                    SystemInfoManager.Instance().ShowSystemInfo(8207);
                    return;
                }
            }


            RequestBuyGuard(m_selectGuard.pos_id, m_sendBuyType);
        }

        public void OnClickEnterButton()
        {
            EnterGuildManor(null);
        }

        public bool EnterGuildManor(IEnterManorListener callback)
        {
            // Returns false only when pre-check is on and the transfer condition fails. Otherwise
            // it stores the callback for OnMapLoadFinish, sends the request for the player's own
            // guild instance, and returns true before the server answers.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!MapLogic.Instance().CheckTransferCondition((int) TargetConditionType.WORLD_BEHAVIOR_CHECK))
                {
                    return false;
                }
            }

            m_enterManorListener = callback;
            ulong _ownTargetGuildID = GuildDataManager.Instance().ginfo.mg_id;
            RequestEnterGuildInst(_ownTargetGuildID);
            return true;
        }

        public bool CanAutoEnterSelfManor()
        {
            // With pre-check off this always allows entry. Otherwise the player needs a guild,
            // must not already be on the manor map, and the current map needs a template whose
            // type is city.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            if (!GuildDataManager.Instance().HasGulid())
            {
                return false;
            }

            ushort _sceneID = MapManager.Instance().GetCurrentMap();
            if (IsManorMap(_sceneID))
            {
                return false;
            }

            MapLogicTemplate template = MapLogicData.Instance().GetMapTemplate(_sceneID);
            if (template == null)
            {
                return false;
            }

            if (template.MapType != (uint) eMapType.MT_City)
            {
                return false;
            }

            return true;
        }

        public bool CheckAndEnterManor(ushort curMapID, IEnterManorListener callback)
        {
            // Returns true when the caller may go on normally. On the manor map but outside the
            // player's own manor, it returns false whether or not the move into the own manor was
            // started; that move is skipped when CanAutoEnterSelfManor refuses.
            if (IsManorMap(curMapID) && !IsInSelfManorMap())
            {
                // 禁止访问
                if (!CanAutoEnterSelfManor())
                {
                    return false;
                }

                EnterGuildManor(callback);
                return false;
            }

            return true;
        }

        public bool CheckAndLeaveManor(ushort curMapID, IEnterManorListener callback)
        {
            // When curMapID is not the manor map but the current map is still the player's own
            // manor, this asks to leave and returns false. The callback then waits for the next
            // map load.
            if (!IsManorMap(curMapID) && IsInSelfManorMap())
            {
                m_enterManorListener = callback;
                AoILogic.Instance().RequestLeaveCurScene();
                return false;
            }

            return true;
        }

        public void OnMapLoadFinish()
        {
            // The listener is cleared before it is called, so each callback fires at most once,
            // and a callback that stores a new listener during the call keeps it.
            if (m_enterManorListener != null)
            {
                IEnterManorListener _tmp = m_enterManorListener;
                m_enterManorListener = null;
                if (_tmp != null)
                {
                    _tmp.OnEnterManorSuccess();
                }
            }
        }

        public void OnUpdateManorNpcInst(ManorNpcInst inst)
        {
            // Changes are ignored unless this logic is current. The beast only changes the altar
            // label; any other NPC updates its existing domain item in place.
            if (!IsCurLogic())
            {
                return;
            }

            if (inst.IsGuardBeast())
            {
                FreshAltarStatus();
            }
            else
            {
                AddDomainItem(inst);
            }
        }

        public void OnManorNpcInstEndCD(ManorNpcInst inst)
        {
            OnUpdateManorNpcInst(inst);
        }

        public void OnManorNpcInstDeath(ManorNpcInst inst)
        {
            OnUpdateManorNpcInst(inst);
        }

        public void OnManorNpcInstRefresh(ManorNpcInst inst)
        {
            // The message naming the guard is shown even when this logic is not current; only the
            // redraw in OnUpdateManorNpcInst checks that.
            SystemInfoArgs _args = new SystemInfoArgs(1);
            _args.SetValue(0, inst.GetGuardName());
            SystemInfoManager.Instance().ShowSystemInfo(8260, _args);
            OnUpdateManorNpcInst(inst);
        }

        public void OnTechLevelChange()
        {
            if (!IsCurLogic())
            {
                return;
            }

            // Both the level label and the guard choices depend on the root tech level.
            FreshRootTechLevel();
            FreshGuards();
        }

        public bool IsInSelfManorMap()
        {
            // True only when the current map is the manor map, the player has a guild, and the map
            // belongs to that guild.
            ushort _sceneID = MapManager.Instance().GetCurrentMap();
            if (_sceneID != GlobalValueData.GUILD_MANOR_MAP_ID)
            {
                return false;
            }

            if (!GuildDataManager.Instance().HasGulid())
            {
                return false;
            }

            if (MapManager.Instance().GetBelongGuildID() != GuildDataManager.Instance().GetGuildID())
            {
                return false;
            }

            return true;
        }

        public bool IsManorMap(ushort mapID)
        {
            // The nonzero test means map 0 is never treated as the manor map.
            return (mapID != 0) && (mapID == GlobalValueData.GUILD_MANOR_MAP_ID);
        }
    }
}
