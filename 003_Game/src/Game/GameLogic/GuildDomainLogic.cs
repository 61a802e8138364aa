/*
 * Client-side controller for guild domains. It turns server domain messages into updates of the
 * shared GuildDomainManager and drives three dialogs: a domain map with one item per domain and a
 * detail panel, a per-domain management dialog, and a bid dialog. It also sends the player's
 * requests to enter, occupy, declare war on, give up or harvest a domain. Server replies arrive
 * through MessageCenter handlers, and changes the manager reports come back through the
 * IGuildDomainListener callbacks near the end, which redraw whichever dialogs are showing. Every
 * dialog reads the one selected domain held in m_guildDomainInst, and while the map or management
 * dialog is visible, Update polls the server once per second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Global;
using Module;
using Engine.Utility;
using Engine;
using PKit;

using VFS;
using Data;
using World;
using Game.UI;
using TELNERIO.Proto;
using TELNERIO.Common;
using World.Guild;

namespace Game.GameLogic
{
    /// <summary>
    /// Singleton logic object. It implements IGuildDomainListener so GuildDomainManager can push
    /// domain changes to it, and IUsingTextureListener so it can report the minimap texture its
    /// management dialog displays.
    /// </summary>
    public class GuildDomainLogic : LogicBase, Engine.UI.IUsingTextureListener, IGuildDomainListener
    {
        /// <summary>
        /// Polling period in seconds for both the map dialog and the management dialog; Update
        /// resets timer to this after each round of requests.
        /// </summary>
        private const float GUILD_DOMAIN_MAP_UPDATE_INTERVAL = 1.0f; // 1s
        /// <summary>
        /// Created by Instance() on first use; the same object is returned afterwards.
        /// </summary>
        private static GuildDomainLogic instance = null;

        /// <summary>
        /// Countdown to the next poll. Each dialog's open handler sets it to 0 so the very next
        /// Update sends requests at once.
        /// </summary>
        private float timer;

        /// <summary>
        /// Pending callback for the next OnMapLoadFinish, set by EnterDomain and
        /// CheckAndLeaveDomain and consumed once.
        /// </summary>
        private IEnterDomainListener m_enterDomainListener = null; // 进入后回调

        /// <summary>
        /// Scratch lists used only inside OnNotifyYourMGDomainList to hold the diff between the
        /// server's domain list and the manager's; they are emptied at the end of each call.
        /// </summary>
        private List<ushort> m_addDomainMapIdList = new List<ushort>();
        private List<ushort> m_removeDomainMapIdList = new List<ushort>();

        /// <summary>
        /// Currently selected domain, shared by the map detail panel, the management dialog, the
        /// bid dialog and the click handlers; null until a domain is picked, and kept across dialog
        /// disposal.
        /// </summary>
        private GuildDomainInst m_guildDomainInst = null;
        /// <summary>
        /// Set to null by OnDomainMapDialoDispose, so the next open loads the panel again.
        /// </summary>
        private GuildDomainMapDialog m_domainMapDialog = null; // 领土地图对话框
        /// <summary>
        /// Ensures RequestDomainTime is sent only on the first map open after each Clear.
        /// </summary>
        private bool m_initTime = false; // 是否已经初始化时间
        /// <summary>
        /// True once the map dialog's item list has been built for the current dialog object; reset
        /// on dispose and in Clear so a recreated dialog gets its items again.
        /// </summary>
        private bool m_domainListShow = false;

        /// <summary>
        /// Both dialog fields are set to null by their dispose handlers, which is what
        /// IsDomainListShow and the Open methods test.
        /// </summary>
        private GuildDomainDialog m_domainListDialog = null; // 领土列表界面
        private GuildDomainBidDialog m_bidDialog = null; // 竞标界面

        /// <summary>
        /// Wires this object to every source it reacts to; through Instance() this runs once.
        /// </summary>
        public GuildDomainLogic()
        {
            // Makes this object the manager's listener, so the listener methods near the end
            // receive domain changes.
            WorldSingleton<GuildDomainManager>.Instance().SetListener(this);

            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);

            // Each server message type is routed to the matching private handler below.
            MessageCenter.Instance().Register<OS2C_MG.ReplyDomainList>(OnReplyDomainList);
            MessageCenter.Instance().Register<OS2C_MG.ReplyDomainInfo>(OnReplyDomainInfo);
            MessageCenter.Instance().Register<OS2C_MG.NotifyDomainDeclareSuccess>(OnNotifyDomainDeclareSuccess);
            MessageCenter.Instance().Register<OS2C_MG.NotifyGiveUpDomain>(OnNotifyGiveUpDomain);
            MessageCenter.Instance().Register<OS2C_MG.NotifyDomainRealOccupiedChange>(OnNotifyDomainRealOccupiedChange);
            MessageCenter.Instance().Register<OS2C_MG.NotifyYourMGDomainList>(OnNotifyYourMGDomainList);
        }

        public static GuildDomainLogic Instance()
		{
			if( instance == null )
			{
                instance = new GuildDomainLogic();
			}
			return instance;
		}

        public override void Init()
        {
            // Base logic is initialized first, then the shared domain manager.
            base.Init();
            WorldSingleton<GuildDomainManager>.Instance().Init();
        }

        public override void Clear()
        {
            // Resets the session flags so the next map open requests domain times again and
            // rebuilds its item list; dialog fields and the selected domain are left unchanged.
            base.Clear();
            m_initTime = false;  
            m_domainListShow = false;
        }

        public override void Update(float deltaTime)
        {
            // Polls only while one of the two domain dialogs is visible. Example: right after a
            // dialog opens timer is 0, so a frame with deltaTime 0.016 brings it to -0.016, the
            // requests go out and timer becomes 1.0; the next round follows about one second
            // later.
            base.Update(deltaTime);
            
            if(IsDomainMapShow() || IsDomainListShow())
            {
                timer -= deltaTime;
				if( timer <= 0.0f  ) 
				{
					timer = GUILD_DOMAIN_MAP_UPDATE_INTERVAL;
                    // Detail info is refreshed for the selected domain whichever of the two
                    // dialogs is showing.
                    if(null != m_guildDomainInst)
                    {
                        RequestDomainInfo(m_guildDomainInst.domainID);
                    }
                    // The full list is requested only for the map dialog, which shows every
                    // domain.
                    if (IsDomainMapShow())
                    {
                        RequestDomainList();
                    }
				}
            }
        }

        // 通知涌别自己领土列表
        private void OnNotifyYourMGDomainList(OS2C_MG.NotifyYourMGDomainList tmp)
        {
            // Syncs the manager's own-domain IDs with the server list as a diff. An empty server
            // list means the guild holds no domain, so the official quest is dropped before the
            // sync.
            if(tmp.domain_list.Count == 0)
            {
                // 放弃领地后, 去掉领地的官方任务
                QuestLogic.Instance().RequestDropOfficialQuest();
            }

            // Reference to the manager's list, read before any Add/RemoveOwnDomain call so the
            // diff is taken against the old state.
            List<ushort> currentDomainList = WorldSingleton<GuildDomainManager>.Instance().ownDomainIDs;
            
            // Example: old list {1, 2} and server list {2, 3} give add {3} and remove {1}; domain
            // 2 is untouched, so the manager only receives real changes.
            foreach (var curDomain in tmp.domain_list)
            {
                if (!currentDomainList.Contains(curDomain))
                {
                    m_addDomainMapIdList.Add(curDomain);
                }
            }
            
            foreach (ushort oldDomain in currentDomainList)
            {
                if (!tmp.domain_list.Contains(oldDomain))
                {
                    m_removeDomainMapIdList.Add(oldDomain);
                }
            }
      
            // Removals are applied before additions, and both loops walk the scratch lists rather
            // than the manager's list that these calls change.
            foreach (ushort removeDomain in m_removeDomainMapIdList)
            {
                WorldSingleton<GuildDomainManager>.Instance().RemoveOwnDomain(removeDomain);
            }

            foreach (ushort addDomain in m_addDomainMapIdList)
            {
                WorldSingleton<GuildDomainManager>.Instance().AddOwnDomain(addDomain);
            }
            
            // Emptied here so the next message starts from empty lists.
            m_removeDomainMapIdList.Clear();
            m_addDomainMapIdList.Clear();
        }

        // 通知涌别领地被占领后没有真正占领
        private void OnNotifyDomainRealOccupiedChange(OS2C_MG.NotifyDomainRealOccupiedChange tmp)
        {
            // The message carries a real-occupied flag while the manager takes the opposite, a
            // fake-occupy flag, hence the negation.
            WorldSingleton<GuildDomainManager>.Instance().UpdateDomainFakeOccupy(tmp.domain_id, !tmp.is_real_occupied);
        }

        // 响应放弃成功
        private void OnNotifyGiveUpDomain(OS2C_MG.NotifyGiveUpDomain tmp)
        {
            // After giving up, the management dialog closes and the map dialog opens in its place.
            SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_GIVE_SUCCESS); // 放弃成功
            CloseDomainDialog();
            OpenGuildDomainMapDialog();
        }

        // 响应领地列表
        private void OnReplyDomainList(OS2C_MG.ReplyDomainList tmp)
        {
            // Walks every configured domain template, not only the domains in the reply. A
            // template found in the reply updates its instance; a template missing from it is
            // reset. The inner search is linear, so the cost is templates times reply entries.
            bool find = false;
            // The template table is the master list of domains; the reply may cover only some of
            // them.
            Dictionary<ushort, GuildDomainTemplate> templateDict = GuildDomainData.Instance().domianMap;
            foreach (var keyValue in templateDict)
            {
                GuildDomainTemplate tmpTemplate = keyValue.Value;
                // Null template entries are skipped, so they are neither updated nor reset.
                if(null == tmpTemplate)
                {
                    continue;
                }
                // Reset for each template; a match breaks out of the inner loop.
                find = false;
                foreach(var domain in tmp.domains)
                {
                    if(tmpTemplate.DomainID == domain.domain_id)
                    {
                        WorldSingleton<GuildDomainManager>.Instance().UpdateDomainInst(domain);
                        find = true;
                        break;
                    }
                }
                // 服务器没有发的
                if(!find)
                {
                    WorldSingleton<GuildDomainManager>.Instance().ResetDomainInst(tmpTemplate.DomainID);
                }
            }
        }

        // 地图详细信息
        private void OnReplyDomainInfo(OS2C_MG.ReplyDomainInfo tmp)
        {
            // Updates only the single domain carried in the reply.
            WorldSingleton<GuildDomainManager>.Instance().UpdateDomainInst(tmp.domain_detail_data);
        }

        // 响应宣战成功
        private void OnNotifyDomainDeclareSuccess(OS2C_MG.NotifyDomainDeclareSuccess tmp)
        {
            // When is_real_occupied is set, the declare message is shown and the domain's bid
            // price is set from bid_mg_fund; otherwise the occupy message is shown and the detail
            // panel is redrawn.
            if(tmp.is_real_occupied)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_DECLARE_SUCCESS); // 宣战成功
                // 更新地图价钱
                WorldSingleton<GuildDomainManager>.Instance().UpdateDomainBidPrice(tmp.domain_id, tmp.bid_mg_fund);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_OCCUPY_SUCCESS); // 占领成功
                // 刷新详细信息
                RefreshDomainInfo();
            }
        }
         
        // 放弃领地
        private void RequestGiveUpDomain(ushort mapID)
        {
            // Fire-and-forget request: it builds one message and sends it, and the outcome comes
            // back through the handlers registered in the constructor.
            C2OS_MG.RequestGiveUpDomain tmp = new C2OS_MG.RequestGiveUpDomain();
            tmp.domain_id = mapID;
            CommManager.Instance().Send(tmp);
        }

        // 请求领地列表
        private void RequestDomainList()
        {
            C2OS_MG.RequestDomainList tmp = new C2OS_MG.RequestDomainList();
            CommManager.Instance().Send(tmp);
        }

        // 请求详细信息, 单个地图
        private void RequestDomainInfo(ushort mapID)
        {
            C2OS_MG.RequestDomainInfo tmp = new C2OS_MG.RequestDomainInfo();
            tmp.domain_id = mapID;
            CommManager.Instance().Send(tmp);
        }

        // 请求宣战
        private void RequestDomainDelcareWar(ushort mapID, int bidPrice)
        {
            // A bid_mg_fund of 0 is sent on the occupy path through OnClickDomainOccupyButton; any
            // other value is a bid that OnClickBidButton has already checked when pre-check is on.
            C2OS_MG.RequestDeclareWarDomain tmp = new C2OS_MG.RequestDeclareWarDomain();
            tmp.domain_id = mapID;
            tmp.bid_mg_fund = bidPrice;
            CommManager.Instance().Send(tmp);
        }

        // 请求领取奖励
        private void RequestTakeDomainReward(ushort mapID)
        {
            C2OS_MG.RequestTakeDomainReward tmp = new C2OS_MG.RequestTakeDomainReward();
            tmp.domain_id = mapID;
            CommManager.Instance().Send(tmp);
        }

        // 请求进入领地
        public bool EnterDomain(ushort mapID, IEnterDomainListener listener)
        {
            // All checks run only under the client pre-check; without it the request goes out
            // unconditionally. With it, the guild must own the domain, a transfer must be allowed,
            // the instance must exist and CanEnterDomainWar must pass silently.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                if(!WorldSingleton<GuildDomainManager>.Instance().HasDomain(mapID))
                {
                    return false;
                }

                // Transfer condition 0 is the same argument OnClickEnterWarButton passes.
                if(!MapLogic.Instance().CheckTransferCondition(0))
                {
                    return false;
                }

                GuildDomainInst inst = WorldSingleton<GuildDomainManager>.Instance().GetDomainInst(mapID, true);
                if(null == inst)
                {
                    return false;
                }
                // 检查竞争状态下, 是否可以进入
                if(!CanEnterDomainWar(inst, false))
                {
                    return false;
                }
            }
            
            // The listener is stored only once every check has passed, so a failed check leaves
            // any earlier listener in place, while a null listener clears a pending one.
            m_enterDomainListener = listener;
            RequestEnterDomain(mapID);
            return true;
        }

        // 设置进入领地请求
        private void RequestEnterDomain(ushort mapID)
        {
            // Sent as a C2SS_Common message, not the C2OS_MG family used by the other requests.
            var msg = new C2SS_Common.RequestEnterDomain();
			msg.domain_id = mapID;
			CommManager.Instance().Send(msg);
        }

        public bool IsDomainMap(ushort mapID)
        {
            return GuildDomainData.Instance().IsDomainMap(mapID);
        }

        public bool IsOwnDomainByMapID(ushort mapID)
        {
            // Maps the map ID to its domain template, then asks the manager whether the guild owns
            // that domain ID. Returns false without a guild or when the map has no domain
            // template.
            if(!GuildDataManager.Instance().HasGulid())
            {
                return false;
            }
            GuildDomainTemplate template = GuildDomainData.Instance().GetDomainByMapID(mapID);
            if(null == template)
            {
                return false;
            }
            return WorldSingleton<GuildDomainManager>.Instance().HasDomain(template.DomainID);
        }
 
        // 检查当前是否在自己的领地地图
        public bool IsInSelfDomainMap()
        {
            // Uses the map the player is on now.
            ushort mapID = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            return IsOwnDomainByMapID(mapID);
        }

        // 检查是否可以自动进入自己的领地
        public bool CanAutoEnterSelfDomain()
        {
            // Without pre-check, auto-entry is always allowed. With it, the player needs a guild
            // and must stand in a city map that is not itself a domain map.
            if(!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            // 判断有没有工会
            if(!GuildDataManager.Instance().HasGulid())
            {
                return false;
            }
            // 判断当前所在地图是否是领地地图
            ushort mapID = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            if(IsDomainMap(mapID))
            {
                return false;
            }

            // 判断当前所在地图是否是主城
            MapLogicTemplate mapLogic = MapLogicData.Instance().GetMapTemplate(mapID);
            if(null == mapLogic)
            {
                return false;
            }

            if(mapLogic.MapType != (int)eMapType.MT_City)
            {
                return false;
            }
            
            return true;
        }

        // 检查和进入领地地图
        public bool CheckAndEnterDomain(ushort mapID, IEnterDomainListener listener)
        {
            // When the target is a domain map and the player is not already in an own domain, the
            // call is redirected into a random owned domain and returns false; otherwise it
            // returns true and the caller's target is left alone.
            if(IsDomainMap(mapID) && !IsInSelfDomainMap())
            {
                if(!CanAutoEnterSelfDomain())
                {
                    return false;
                }

                // With a null or empty own-domain list there is nowhere to redirect, so false is
                // returned without sending anything.
                List<ushort> domainList = WorldSingleton<GuildDomainManager>.Instance().ownDomainIDs;
                if(null == domainList || domainList.Count == 0)
                {
                    return false;
                }
                // Random.Range with int arguments excludes the maximum, so with three owned
                // domains idx is 0, 1 or 2, each equally likely.
                int idx = UnityEngine.Random.Range(0, domainList.Count); 
                ushort enterDomainID = domainList[idx]; // 等概率进入一个地图
                // The branch returns false whatever EnterDomain returns.
                EnterDomain(enterDomainID, listener);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查当前地图是否需要离开回到领地地图
        /// </summary>
        /// <param name="mapID"></param>
        /// <param name="listener"></param>
        /// <returns></returns>
        public bool CheckAndLeaveDomain(ushort mapID, IEnterDomainListener listener)
        {
            // 如果传送到的地图是普通地图, 而且当前是领地地图
            if(!IsDomainMap(mapID) && IsInSelfDomainMap())
            {
                // Leaving goes through RequestLeaveCurScene, and the stored listener fires on the
                // next OnMapLoadFinish.
                m_enterDomainListener = listener;
                AoILogic.Instance().RequestLeaveCurScene(); // 离开当前地图
                return false;
            }
            return true;
        }

        public void OnMapLoadFinish()
        {
            // Fires the pending listener at most once. The field is cleared before the callback
            // runs, so a listener that starts another enter can register its own listener without
            // it being wiped.
            if(null != m_enterDomainListener)
            {
                IEnterDomainListener listener = m_enterDomainListener;
                m_enterDomainListener = null;
                if(null != listener)
                {
                    listener.OnEnterDomainSuccess();
                } 
            }
        }

        // 检查地图是否是领地地图类型
        public bool IsDomainGameLevel(ushort mapID)
        {
            // Same lookup as IsDomainMap.
            return GuildDomainData.Instance().IsDomainMap(mapID);
        }

        // 打开领地地图列表
        public void OpenGuildDomainMapDialog()
        {
            // Domain times are requested only once until Clear resets the flag.
            if (!m_initTime)
            {
                m_initTime = true;
                WorldActivityLogic.Instance().RequestDomainTime();
            }
   
            // The first open, or the first after the dialog was disposed, loads the panel
            // asynchronously and shows it from the progress callback; later opens show the
            // existing dialog directly.
            if (null == m_domainMapDialog)
            {
                UIAssets.LoadUIPanel("GuildDomainPanel.dat", LoadDomainMapDialogProgress);
                return;
            }
            DoShowGuildDomainMapDialog();
        }

        // 关闭领地对话框
        public void CloseGuildDomainMapDialog()
        {
            if (m_domainMapDialog != null)
            {
                m_domainMapDialog.Close();
            }
        }

        private void LoadDomainMapDialogProgress(float fProgress)
        {
            // Intermediate progress is ignored; the dialog is shown only once loading reports 1.0
            // or more.
            if (fProgress >= 1.0f)
            {
                DoShowGuildDomainMapDialog();
            }
        }

        // 显示领地对话框
        private void DoShowGuildDomainMapDialog()
        {
            // Creates and hooks the dialog once per dialog lifetime. If creation fails nothing is
            // shown and the field stays null, so the next open retries the load.
            if (m_domainMapDialog == null)
            {
                m_domainMapDialog = UIAssets.CreateDialog<GuildDomainMapDialog>("GuildDomainPanel.dat", "GuildDomainMapDialog");
                if (m_domainMapDialog == null)
                {
                    return;
                }

                AddDialog(m_domainMapDialog);
                // The open handler fills the dialog and the dispose handler clears the field, so
                // this object's state follows the dialog's lifetime.
                m_domainMapDialog.openDialogHandle += OnMapDialgoOpen;
                m_domainMapDialog.disposeHandle += OnDomainMapDialoDispose;
              
            }
            m_domainMapDialog.Show();
        }

        // 领地地图显示
        private bool IsDomainMapShow()
        {
            // Polling and listener redraws depend on this, so a dialog that exists but is hidden
            // receives no updates.
            return (m_domainMapDialog != null && m_domainMapDialog.IsShow());
        }
    
        // 添加节点
        private void AddAllDomainListItem()
        {
            // Rebuilds one item per domain template from pooled item data. Existing items are
            // removed first so a rebuild does not duplicate entries; cd starts at 0 and live
            // values are filled later by SetDomainListItemInfo.
            if (null == m_domainMapDialog)
            {
                return;
            }
            m_domainMapDialog.RemoveAllDomainItem();
            
            Dictionary<ushort, GuildDomainTemplate> templateDict = GuildDomainData.Instance().domianMap;
            foreach (var keyValue in templateDict)
            {
                GuildDomainTemplate tmpTemplate = keyValue.Value;
                // Item data is drawn from SimplePool for each template on every rebuild.
                DomainListItemData itemData = Engine.Pool.SimplePool<DomainListItemData>.FromPool();
                itemData.domainID = tmpTemplate.DomainID;
                itemData.domainName = tmpTemplate.DomainName;
                itemData.cd = 0;
                itemData.posX = tmpTemplate.PosX;
                itemData.posY = tmpTemplate.PosY;
                m_domainMapDialog.AddDomainItem(itemData);
            }
        }
        
        // 领地地图打开
        private void OnMapDialgoOpen()
        {
            // Items are built only on the first open of this dialog object. Every open then
            // registers with GUIDialogManager, forces an immediate poll, fills item states and the
            // selection, and redraws the detail panel.
            if (null == m_domainMapDialog)
            {
                return;
            }
            if (!m_domainListShow)
            {
                m_domainListShow = true;
                AddAllDomainListItem();
            }

            GUIDialogManager.Instance().AddDialog(m_domainMapDialog, false);
            timer = 0.0f;
            SetAllDomainListItemInfo(); // 需要每秒刷新
            RefreshDomainInfo();
        }

        // 领地对话框销毁
        private void OnDomainMapDialoDispose()
        {
            // Resetting the flag lets a recreated dialog rebuild its items; the selection in
            // m_guildDomainInst is kept.
            m_domainListShow = false;
            m_domainMapDialog = null;
        }

        // 添加节点
        private void SetAllDomainListItemInfo()
        {
            // Fills every known domain instance into its item. If nothing is selected yet, the
            // first non-null instance met while enumerating the dictionary becomes the selection.
            // It is called from OnMapDialgoOpen after that method's null check, which is why
            // m_domainMapDialog is used here without one.
            Dictionary<ushort, GuildDomainInst> domainDict = WorldSingleton<GuildDomainManager>.Instance().wholeDomainInsts;
            foreach(var keyValue in domainDict)
            {
                GuildDomainInst inst = keyValue.Value;
                if(null == inst)
                {
                    continue;
                }
                if(null == m_guildDomainInst)
                {
                    m_guildDomainInst = inst;
                } 
                SetDomainListItemInfo(inst);
                
            }
            if(null != m_guildDomainInst)
            {
                // Highlights the selection in the list so it matches the detail panel.
                m_domainMapDialog.SetSelectDomainItem(m_guildDomainInst.domainID);
            }
        }

        // 添加节点
        private void SetDomainListItemInfo(GuildDomainInst inst)
        {
            if(null == inst || null == m_domainMapDialog)
            {
                return;
            }

            // Gathers icon, names, combat state and protect CD for one item; protectCD is
            // truncated to int, so 2.9 shows as 2.
            string icon = GetDomainItemImage(inst);
            string domainName = inst.GetDomainName();
            string guildName = GetDomainOccupyGuildName(inst);
            string occupyGuildName = inst.occupyGuildName; 
            ushort combatState = GetDomainItemState(inst);
            m_domainMapDialog.SetDomainItem(inst.domainID, icon, domainName, guildName, occupyGuildName, combatState, (int)inst.protectCD);
        }

        private void SetDomainListItemCD(GuildDomainInst inst)
        {
            if(null == inst || null == m_domainMapDialog)
            {
                return;
            }
            // Updates only the CD, for the CD-end callback.
            m_domainMapDialog.SetDomainItemCD(inst.domainID, (int)inst.protectCD);
        }

        // 获取领地图片
        private string GetDomainItemImage(GuildDomainInst inst)
        {
            // Returns empty when the instance or its template is missing; otherwise the icon
            // follows the occupying side: justice, evil, or the base icon.
            if(null == inst || null == inst.domainTemplate)
            {
                return string.Empty;
            }

            if(inst.IsJusticeGuild())
            {
                return inst.domainTemplate.JusticeIcon;
            }
            else if(inst.IsEvilGuild())
            {
                return inst.domainTemplate.EvilIcon;
            }
            else
            {
                return inst.domainTemplate.BaseIcon;
            }
        }

        // 获取领地占领的工会的名称, 如果没有占领则为,匿名
        private string GetDomainOccupyGuildName(GuildDomainInst inst)
        {
            return string.Empty;
        }

        // 获取领地item状态
        private ushort GetDomainItemState(GuildDomainInst inst)
        {
            if(null == inst)
            {
                return (ushort)GuildDomainItemState.NONE;
            }

            // The first matching state wins: declared war, then open war, then ready; anything
            // else is NONE.
            if(inst.IsDeclaredWar())
            {
                return (ushort)GuildDomainItemState.DECLARE_WAR;
            }
            else if(inst.IsOpenWar())
            {
                return (ushort)GuildDomainItemState.FIGHTING;
            }
            else if(inst.IsInReadyStep())
            {
                return (ushort)GuildDomainItemState.READY;
            }
            else
            {
                return (ushort)GuildDomainItemState.NONE;
            }
        }

        // 刷新领地详细信息
        private void RefreshDomainInfo()
        {
            if(null == m_domainMapDialog)
            {
                return;
            }
            
            // The panel is cleared first, so with no selection or no template it stays empty
            // rather than showing stale data.
            m_domainMapDialog.ClearDomainInfo();

            if(null == m_guildDomainInst)
            {
                return;
            }
            GuildDomainTemplate template = m_guildDomainInst.domainTemplate;
            if(null == template)
            {
                return;
            }
            
            SetDomainName(template);
            SetDomainResources(template);
            SetOccupyInfo(template);
       
            // A fake-occupied domain gets the fighting layout, any other domain the
            // attacker/declarer layout.
            if(m_guildDomainInst.IsFakeOccupy())
            {
                SetDomainFightingInfo(template);
            }
            else
            {
                SetAttackInfo(template);
            }
            
            // These three run after the branch in every case.
            SetDomainRequireCombatValueInfo(template);
            SetNextWarTimeInfo();
            SetEnterButtonInfo();
        }

        private void SetEnterButtonInfo()
        {
            // The label choice follows the same branch order as OnClickMapEnterButton, so the
            // button text names the action a click will take.
            string buttonLabelText = GetEnterButtonLabelText(m_guildDomainInst);
            m_domainMapDialog.SetEnterLabel(buttonLabelText);
        }

        private void SetDomainRequireCombatValueInfo(GuildDomainTemplate template)
        {
            bool showRequiredCV = false;
            // The required combat value is shown in the peace, declared or ready states, but never
            // to the owning guild itself.
            showRequiredCV = m_guildDomainInst.IsPeace() || 
                            m_guildDomainInst.IsDeclaredWar() ||
                            m_guildDomainInst.IsInReadyStep();
            // 自己工会
            if(GuildDataManager.Instance().HasGulid() && m_guildDomainInst.IsOwnGuild())
            {
                showRequiredCV = false;
            }
            m_domainMapDialog.ShowRequireCombatValue(showRequiredCV);
            // The label reads as an attack requirement for occupied domains and as a register
            // requirement for free ones; the value comes from the template either way.
            if(m_guildDomainInst.HasOccupy())
            {
                m_domainMapDialog.SetRequireCombatValueLabel(Data.GlobalStringData.GUILD_DOMAIN_ATTACK_COMBATVALUE);
            }
            else
            {
                m_domainMapDialog.SetRequireCombatValueLabel(Data.GlobalStringData.GUILD_DOMAIN_REGISTER_COMBATVALUE);
            }
            m_domainMapDialog.SetRequireCombatValue(TextParser.FormatCombatValue(template.ReqCombatValue));
        }

        // 设置占领中详细信息
        private void SetDomainFightingInfo(GuildDomainTemplate template)
        {
            if(null == template || null == m_domainMapDialog)
            {
                return;
            }
            
            // Attacker info is always shown here, filled with the fake occupier's guild name; the
            // bid row is shown only when an attacker exists.
            m_domainMapDialog.SetDomainFighting(GetFightingLabelText(m_guildDomainInst));
            m_domainMapDialog.ShowAttackGuildInfo(true);
            m_domainMapDialog.SetAttackGuildLabelText(GlobalStringData.GUILD_DOMAIN_READY);
            m_domainMapDialog.SetAttackGuild(m_guildDomainInst.GetFakeOccupyGuildName());
            // 如果已经有人占领, 显示宣战工会信息
            if(m_guildDomainInst.HasAttacker())
            {
                // 显示押金
                m_domainMapDialog.ShowBidPrice(true);
                m_domainMapDialog.SetBidPriceLabelText(GlobalStringData.GUILD_DOMAIN_READY);
                m_domainMapDialog.SetBidPrice(m_guildDomainInst.GetAttackGuildName());
            }
        }

        // 设置宣战中详细信息
        private void SetAttackInfo(GuildDomainTemplate template)
        {
            if(null == template || null == m_domainMapDialog)
            {
                return;
            }

            // Attacker label during the ready step or open war, declarer label otherwise.
            if(m_guildDomainInst.IsInReadyStep() || m_guildDomainInst.IsOpenWar())
            {
                m_domainMapDialog.SetAttackGuildLabelText(GlobalStringData.GUILD_DOMAIN_ATTACKER);
            }
            else
            {
                m_domainMapDialog.SetAttackGuildLabelText(GlobalStringData.GUILD_DOMAIN_DECLAROR);
            }
            
            m_domainMapDialog.SetDomainFighting(GetFightingLabelText(m_guildDomainInst));
            // Attack info is visible only with an attacker and the bid row only while war is
            // declared, but the values are set even when hidden.
            m_domainMapDialog.ShowAttackGuildInfo(m_guildDomainInst.HasAttacker());
            m_domainMapDialog.SetAttackGuild(m_guildDomainInst.GetAttackGuildName());
            // 设置押金信息
            bool showBidInfo = m_guildDomainInst.IsDeclaredWar();
            m_domainMapDialog.ShowBidPrice(showBidInfo);
            m_domainMapDialog.SetBidPrice(string.Format("{0}", m_guildDomainInst.bidPrice));
        }

        private void SetOccupyInfo(GuildDomainTemplate template)
        {
            if(null == template || null == m_domainMapDialog)
            {
                return;
            }
            // Unoccupied domains show the NO_GEM placeholder for owner and leader.
            if(m_guildDomainInst.HasOccupy())
            {
                m_domainMapDialog.SetDomainOwner(m_guildDomainInst.occupyGuildName);
                m_domainMapDialog.SetDomainLeader(m_guildDomainInst.occupyLeaderName);
            }
            else
            {
                m_domainMapDialog.SetDomainOwner(GlobalStringData.NO_GEM);
                m_domainMapDialog.SetDomainLeader(GlobalStringData.NO_GEM);
            }
        }

        // 显示领地名称
        private void SetDomainName(GuildDomainTemplate template)
        {
            if(null == template || null == m_domainMapDialog)
            {
                return;
            }
            // 显示领地名称
            m_domainMapDialog.SetDomainName(template.DomainName); 
            // The template's DomainArea supplies the power range text.
            m_domainMapDialog.SetPowerRange(template.DomainArea);
        }

        // 设置领地资源信息
        private void SetDomainResources(GuildDomainTemplate template)
        {
            if(null == template || null == m_domainMapDialog)
            {
                return;
            }

            // 显示收益资源
            int domainResourceStartIndex = 0;
            // ConsumeType 0 is guild fund; any other type t uses icon index t - 1 and takes the
            // next free resource slot. Example: rewards [fund 500, type 2 x 30, type 1 x 10] set
            // fund 500, slot 0 to icon 1 with 30, and slot 1 to icon 0 with 10.
            List<PublicConsumeInfo> reward = template.GetDailyRewardList();
            foreach(PublicConsumeInfo curData in reward)
            {
                if(null == curData)
                {
                    continue;
                }

                // 资金
                if(curData.ConsumeType == 0)
                {
                    m_domainMapDialog.SetGuildFund(string.Format("{0}", curData.ConsumeCount));
                }
                else
                {
                    // 资源
                    string iconName = GlobalStringData.GUILD_TECH_RESOUCE_ICON[curData.ConsumeType - 1];
                    string countText = string.Format("{0}", curData.ConsumeCount);
                    m_domainMapDialog.SetResource(domainResourceStartIndex, iconName, countText);
                    ++domainResourceStartIndex;
                }
            }
        }

        private void SetNextWarTimeInfo()
        {
            if(null == m_domainMapDialog || null == m_guildDomainInst)
            {
                return;
            }
            // The time label is visible only when the domain is neither fighting nor at peace; in
            // that case it shows the formatted start time of the domain war activity, which is
            // formatted from 0 when no activity time exists.
            bool bFighting = m_guildDomainInst.IsOpenWar();
            bool bPeace = m_guildDomainInst.IsPeace();
            bool bHasNextWar = !bFighting && !bPeace;
            m_domainMapDialog.ShowNextWarTimeLabel(bHasNextWar);
            if(bPeace)
            {
                // 和平时期
                m_domainMapDialog.SetNextWarTime(GlobalStringData.GUILD_NO_WAR_TEXT);
            }
            else if(bFighting)
            {
                // 战争中
                m_domainMapDialog.SetNextWarTime(GlobalStringData.GUILD_DOMAIN_FIGHTING);
            }
            else
            {
                int nextWarTime = GetDomainActivityStartTime(m_guildDomainInst.domainID);
                string nextWarTimeStr = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.WEBACTIVITY_TIME, nextWarTime);
                m_domainMapDialog.SetNextWarTime(nextWarTimeStr);
            }
        }

        private string GetFightingLabelText(GuildDomainInst inst)
        {
            if(null == inst)
            {
                return string.Empty;
            }
            // Order matters: declared war outranks the ready and register steps, which outrank
            // open war; anything else reads as peace.
            if(inst.IsDeclaredWar())
            {
                return GlobalStringData.GUILD_DECLARED_WAR_TEXT;
            }
            else if(inst.IsInReadyStep() || inst.IsRegisterStep())
            {
                return GlobalStringData.GUILD_DOMAIN_READY;
            }
            else if(inst.IsOpenWar())
            {
                return GlobalStringData.GUILD_DOMAIN_WARING;
            }
            else
            {
                return GlobalStringData.GUILD_DOMAIN_PEACE;
            }
        }

        private string GetEnterButtonLabelText(GuildDomainInst inst)
        {
            if(null == inst)
            {
                return string.Empty;
            }

            if(inst.IsOwnGuild())
            {
                return GlobalStringData.GUILD_DECLARED_WAR_BUTTON; // 管理
            }
            else if(inst.IsOpenWar())
            {
                return GlobalStringData.GUILD_WARING_BUTTON; // 进入战场
            }
            else if(!inst.HasOccupy())
            {
                return GlobalStringData.GUILD_DOMAIN_REGISTER; // 注册
            }
            else
            {
                return GlobalStringData.GUILD_NO_WAR_BUTTON; // 宣战
            }
        }

        // 获取领地下一次开战时间
        private int GetDomainActivityStartTime(ushort domainID)
        {
            // Looks up the war activity for this domain ID; 0 when no activity time exists.
            WorldActivityTimeInst activityTime = WorldSingleton<WorldActivityManager>.Instance().GetWorldActivityTime((int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_WAR, domainID);
            if(null != activityTime)
            {
                return activityTime.GetOpenTime();
            }
            return 0;
        }

        // 领地战活动是否开启
        private bool IsDomainActivityOpen(ushort domainID)
        {
            return WorldSingleton<WorldActivityManager>.Instance().IsOpenWorldActivity((int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_WAR, domainID);
        }

        // 选择了领地列表中的item
        public void OnDomainSelectChange(ushort domainID)
        {
            // Selecting the domain that is already selected does nothing. Otherwise the selection
            // switches, fresh info is requested, and the panel is redrawn from cached data at
            // once; the server reply later updates the manager through OnReplyDomainInfo.
            if(null != m_guildDomainInst && m_guildDomainInst.domainID == domainID)
            {
                return;
            }
            m_guildDomainInst = WorldSingleton<GuildDomainManager>.Instance().GetDomainInst(domainID, true);
            // 刷新地图
            RequestDomainInfo(domainID);
            RefreshDomainInfo();
        }

        // 点击地图, 进入或者战斗按钮
        public void OnClickMapEnterButton()
        {
            // 检查自己领地
            if(null == m_guildDomainInst || null == m_guildDomainInst.domainTemplate)
            {
                return;
            }
            
            // One button, four actions checked in this order: manage the guild's own domain, join
            // an open war, pay to occupy a free domain after a confirmation, or open the bid
            // dialog to declare war if CheckCanDeclareWar passes, which shows its reason
            // otherwise.
            if(m_guildDomainInst.IsOwnGuild())
            {
                OpenDomainDialog();
                return;
            }
            
            if(m_guildDomainInst.IsOpenWar())
            {
                OnClickEnterWarButton();
                return;
            }

            if(!m_guildDomainInst.HasOccupy())
            {
                // 征居权
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_OCCUPY_COST, OnClickDomainOccupyButton);
                return;
            }
            
            if(!CheckCanDeclareWar(m_guildDomainInst, true))
            {
                return;
            }
            OpenBidDialog();
        }

        // 确认消耗征居权
        private void OnClickDomainOccupyButton()
        {
            // Occupying is sent as a declare-war request with bid 0, which skips the price checks
            // in OnClickBidButton.
            OnClickBidButton(0);
        }

        // 检查是否可以宣战, 不可以的话, 返回失败原因
        private bool CheckCanDeclareWar(GuildDomainInst inst, bool sendClient = true)
        {
            // Fails when the instance or its template is missing, even without pre-check. Under
            // pre-check the rules are tested in order and the first failure shows its message when
            // sendClient is true: guild may declare, combat value, not the own domain, no protect
            // CD, not occupied and ready, not already the attacker, declare activity open, no
            // pending occupy, previous level owned.
            if(null == inst || null == inst.domainTemplate)
            {
                return false;
            }
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                // 检查是否已经宣战了
                if(!GuildDataManager.Instance().CanDeclaredDomainWar())
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)(SYSTEM_INFO_ID.GUILD_DOMAIN_DECLARE_LIMIT));
                    }
                    return false;
                }

                // 检查工会战力
                if(GuildDataManager.Instance().ginfo.combat_value < inst.domainTemplate.ReqCombatValue)
                {
                    if(sendClient)
                    {
                        SystemInfoArgs info = new SystemInfoArgs(1);
				        info.SetValue(0, TextParser.FormatCombatValue(inst.domainTemplate.ReqCombatValue));
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_COMBAT_VALUE_LESS, info);
                    }
                    return false;
                }
                // 已经是自己的工会
                if(inst.IsOwnGuild())
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_IS_OWN_GUILD);
                    }
                    return false;
                }

                // 防御CD期
                if(inst.protectCD > 0.0f)
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_PROTECT_CD);
                    }
                    return false;
                }
                
                // 已经有人宣战也不是当前的状态
                if(inst.HasOccupy() && inst.IsInReadyStep())
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_NOT_DECLARE_WAR);
                    }
                    return false;
                }

                // 当前领地正在建设
                if(inst.attackGuildID == GuildDataManager.Instance().GetGuildID())
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_CONSTRUCTION);
                    }
                    return false;
                }
                
                // 领地宣战开放
                if(!WorldSingleton<WorldActivityManager>.Instance().IsOpenWorldActivity((int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_DECLARE, inst.domainID))
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_WAR_NOT_OPEN);
                    }
                    return false;
                }

                // 如果有人支付征居权后, 客户端需要等待服务器响应
                if(!inst.HasOccupy() && inst.IsFakeOccupy() && inst.HasAttacker())
                {
                    if(sendClient)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_DECLARE_FINISH_OCCUPY);
                    }
                    return false;
                }

                // 从2级去参与
                if(inst.domainTemplate.Level > 1)
                {
                    // Level - 1 fits in ushort because Level is above 1 here.
                    ushort beforeLevel = (ushort)(inst.domainTemplate.Level - 1);
                    if(!IsOwnLevelDomain(beforeLevel))
                    {
                        if(sendClient)
                        {
                            SystemInfoArgs info = new SystemInfoArgs(1);
				            info.SetValue(0, beforeLevel);
                            SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_NO_BEFORE_LEVEL, info);
                        }
                        return false;
                    }
                }
           
            }
            return true;
        }

        // 检查是否拥有其它等级的领地
        private bool IsOwnLevelDomain(ushort level)
        {
            // Scans the owned domain IDs for any whose template has the given level; IDs without a
            // template are skipped.
            List<ushort> domainIDList = WorldSingleton<GuildDomainManager>.Instance().ownDomainIDs;
            foreach(ushort curDomainID in domainIDList)
            {
                GuildDomainTemplate template = GuildDomainData.Instance().GetTemplate(curDomainID, true);
                if(null == template)
                {
                    continue;
                }
                if(template.Level == level)
                {
                    return true;
                }
            }
            return false;
        }

        // 获取下一次竞拍金额
        private int GetNextBidPrice(GuildDomainInst inst)
        {
            if(null == inst)
            {
                return 0;
            }
            // A domain without an occupier or without an attacker starts at the template's
            // DomainWarCost. Otherwise the next bid is the current bid plus the fixed addition, so
            // bidPrice 1000 with an addition of 100 gives 1100. With a null template the first
            // case falls through to the addition formula.
            if(!inst.HasOccupy() || !inst.HasAttacker())
            {
                GuildDomainTemplate template = inst.domainTemplate;
                if(null != template)
                {
                    return template.DomainWarCost;
                }
            }
            return inst.bidPrice + GlobalValueData.GUILD_DOMAIN_DECLARE_ADDITION;
        }

        // 刷新宣战界面
        private void RefreshBidDialog()
        {
            if(null == m_bidDialog)
            {
                return;
            }
            if(null == m_guildDomainInst)
            {
                return;
            }
            int nextBidPrice = GetNextBidPrice(m_guildDomainInst);
            // The current bid is shown only when there is an attacker; the input is always
            // prefilled with the minimum next bid.
            if(m_guildDomainInst.HasAttacker())
            {
                m_bidDialog.SetBidPrice(m_guildDomainInst.bidPrice.ToString());
            }
            else
            {
                m_bidDialog.SetBidPrice(GlobalStringData.NO_GEM);
            }
            m_bidDialog.SetBidInputPrice(nextBidPrice.ToString());
        }

        // 点击确定按钮
        private void OnClickBidButton(int bidPrice)
        {
            if(null == m_guildDomainInst || null == m_guildDomainInst.domainTemplate)
            {
                return;
            }
            
            // Under pre-check, a bid of 0 (occupy) only needs CheckCanDeclareWar. Any other bid
            // must reach the next bid price and must not exceed the guild fund. Example: with a
            // next price of 1100 an input of 1050 is refused with the addition message, and an
            // input of 1200 with a fund of 1150 is refused as too little money.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                if(!CheckCanDeclareWar(m_guildDomainInst))
                {
                    return;
                }

                if(bidPrice != 0)
                {
                    int nextBidPrice = GetNextBidPrice(m_guildDomainInst);
                    // 竞拍金额少了
                    if(bidPrice < nextBidPrice)
                    {
                        // The refusal message follows the case GetNextBidPrice used: the base-cost
                        // case names the war consume fund, the raise case names the addition.
                        if(!m_guildDomainInst.HasOccupy() || !m_guildDomainInst.HasAttacker())
                        {
                            SystemInfoArgs info = new SystemInfoArgs(1);
				            info.SetValue(0, Data.GlobalValueData.GUILD_DOMAIN_WAR_CONSUME_FUND);
                            SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_KEEP_FUND, info);
                        }
                        else
                        {
                            SystemInfoArgs info = new SystemInfoArgs(1);
				            info.SetValue(0, Data.GlobalValueData.GUILD_DOMAIN_DECLARE_ADDITION);
                            SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_DECLARE_ADDITION, info);
                        }
                        return;
                    }
                    // 资金不足
                    if(bidPrice > GuildDataManager.Instance().ginfo.fund)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_MONEY_LOW);
                        return;
                    }
                }
            }
            
            // The bid dialog closes as soon as the request is sent, before any reply arrives.
            RequestDomainDelcareWar(m_guildDomainInst.domainID, bidPrice);
            CloseBidDialog(); // 关闭竞价窗口
        }

        // 点击进入战场
        public void OnClickEnterWarButton()
        {
            if(null == m_guildDomainInst || null == m_guildDomainInst.domainTemplate)
            {
                return;
            }
            // Under pre-check a transfer must be allowed and CanEnterDomainWar must pass with
            // messages shown; unlike EnterDomain, no listener is stored.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                // 检查是否可以跳转
                if(!MapLogic.Instance().CheckTransferCondition(0))
                {
                    return;
                }
                if(!CanEnterDomainWar(m_guildDomainInst, true))
                {
                    return;
                }
            }
            
            RequestEnterDomain(m_guildDomainInst.domainID);
        }

        // 打开领地兑换对话框
        public void OpenDomainDialog()
        {
            // Same load-then-show pattern as the map dialog, here for the management dialog; all
            // three dialogs come from the same panel file.
            if (null == m_domainListDialog)
            {
                UIAssets.LoadUIPanel("GuildDomainPanel.dat", LoadDomainDialogProgress);
                return;
            }
            DoShowGuildDomainBidDialog();
        }

        // 关闭领地兑换对话框
        public void CloseDomainDialog()
        {
            // The field is set to null only by the dispose handler, not here.
            if ( m_domainListDialog != null )
            {
                m_domainListDialog.Close();
            }
        }

        private void LoadDomainDialogProgress(float fProgress)
        {
            if (fProgress >= 1.0f)
            {
                DoShowGuildDomainBidDialog();
            }
        }

        // 显示领地对话框
        private void DoShowGuildDomainBidDialog()
        {
            // Creates the management dialog (GuildDomainDialog) once per dialog lifetime.
            if (null == m_domainListDialog)
            {
                m_domainListDialog = UIAssets.CreateDialog<GuildDomainDialog>("GuildDomainPanel.dat", "GuildDomainDialog");
                if (m_domainListDialog == null)
                {
                    return;
                }
                
                AddDialog( m_domainListDialog );
                m_domainListDialog.openDialogHandle += OnDomainDialogOpen;
                m_domainListDialog.disposeHandle += OnDomainDialogDispose;
            }
            m_domainListDialog.Show();
        }

        // 领地列表打开
        private bool IsDomainListShow()
        {
            // Gates polling and redraws for the management dialog, the same way IsDomainMapShow
            // does for the map.
            return (m_domainListDialog != null && m_domainListDialog.IsShow());
        }

        private void OnDomainDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(m_domainListDialog, false);
            // Setting timer to 0 makes the next Update request detail info for the selected domain
            // immediately.
            timer = 0.0f;
            RefreshDomainDialogInfo();   
        }

        private void OnDomainDialogDispose()
        {
            // Clearing the field makes IsDomainListShow return false and makes the next open
            // reload the panel.
            m_domainListDialog = null;
        }

        // 刷新列表数据
        private void RefreshDomainDialogInfo()
        {
            if(null == m_domainListDialog)
            {
                return;
            }
            // Cleared first; with no selection the dialog stays empty.
            m_domainListDialog.Clear();

            if(null == m_guildDomainInst)
            {
                return;
            }

            // Attacker label only in the ready step; the declarer label in every other state.
            if(m_guildDomainInst.IsInReadyStep())
            {
                m_domainListDialog.SetAttackGuildLabelText(GlobalStringData.GUILD_DOMAIN_ATTACKER);
            }
            else
            {
                m_domainListDialog.SetAttackGuildLabelText(GlobalStringData.GUILD_DOMAIN_DECLAROR);
            }
            //领地名称
            string titleText = string.Format(GlobalStringData.GUILD_DOMAIN_NAME, m_guildDomainInst.GetDomainName());
            m_domainListDialog.SetTitle(titleText);
            m_domainListDialog.ShowAttacker(m_guildDomainInst.HasAttacker());
            m_domainListDialog.SetDomainOwner(m_guildDomainInst.GetOccupyGuildName());
            m_domainListDialog.SetAttackGuild(m_guildDomainInst.GetAttackGuildName());
            // Attacker combat value and bid price are written even when the attacker row is
            // hidden.
            m_domainListDialog.SetCombatValue(string.Format("{0}", TextParser.FormatCombatValue(m_guildDomainInst.attackGuildCombatValue)));
            m_domainListDialog.SetBidPrice(string.Format("{0}", m_guildDomainInst.bidPrice));
            SetModelNextWarTime();
            SetDomainDialogCollectButton();

            GuildDomainTemplate template = m_guildDomainInst.domainTemplate;
            if(null != template)
            {
                // The minimap comes from the template's map; AppendUsingTexture reports the same
                // resource.
                MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(template.MapID);
                if(null != mapDisplay)
                {
                    m_domainListDialog.SetDomainMap(mapDisplay.MiniMapResource); 
                }
            }
        }
        // 设置领取奖励按钮显示
        private void SetDomainDialogCollectButton()
        {
            // Only a visible dialog is touched, and the check is silent because it only drives the
            // button state.
            if(!IsDomainListShow())
            {
                return;
            }
            bool show = CanTakeDomainReward(m_guildDomainInst, false);
            m_domainListDialog.EnableCollectButton(show);
        }

        // 设置地图的下一场战争时间
        private void SetModelNextWarTime()
        {
            if(null == m_domainListDialog || null == m_guildDomainInst)
            {
                return;
            }
            // Unlike SetNextWarTimeInfo, fighting here means the war activity is open and an
            // attacker exists. Peace is checked first, and every other case shows the next start
            // time.
            bool bFighting = IsDomainActivityOpen(m_guildDomainInst.domainID);
            bool bPeace = m_guildDomainInst.IsPeace();
            if(bPeace)
            {
                m_domainListDialog.SetNextWarTime(GlobalStringData.GUILD_NO_WAR_TEXT);
            }
            else if(bFighting && m_guildDomainInst.HasAttacker())
            {
                // 战争中
                m_domainListDialog.SetNextWarTime(GlobalStringData.GUILD_DOMAIN_FIGHTING);
            }
            else
            {
                // 下一场战争
                int nextWarTime = GetDomainActivityStartTime(m_guildDomainInst.domainID);
                string nextWarTimeStr = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.WEBACTIVITY_TIME, nextWarTime);
                m_domainListDialog.SetNextWarTime(nextWarTimeStr);
            }
        }
        
        // 放弃领地
        public void OnClickGiveButton()
        {
            if(null == m_guildDomainInst)
            {
                return;
            }
            // Under pre-check, giving up needs the member's permission and the give-up activity
            // window open for this domain; success arrives as NotifyGiveUpDomain.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                if(!GuildDataManager.Instance().CanGiveUpDomain())
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_POS_NO_POWER);
                    return;
                }
                if(!WorldSingleton<WorldActivityManager>.Instance().IsOpenWorldActivity((int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_GIVE, m_guildDomainInst.domainID))
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_NO_NEED_GIVEUP);
                    return;
                }
            }

            RequestGiveUpDomain(m_guildDomainInst.domainID);
        }

        // 点击领取
        public void OnClickCollectButton()
        {
            if(null == m_guildDomainInst)
            {
                return;
            }
            // With messages on, a failure here only writes an error log; no player-facing message
            // is shown.
            if(!CanTakeDomainReward(m_guildDomainInst))
            {
                return;
            }
            RequestTakeDomainReward(m_guildDomainInst.domainID);
        }

        // 检查是否可以领取奖励
        private bool CanTakeDomainReward(GuildDomainInst inst, bool sendClient = true)
        {
            // Without pre-check this is always true, so the collect button is enabled. With it,
            // the domain must be the guild's own and its harvest count must be 0.
            if(!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            if(null == inst)
            {
                return false;
            }

            // 自己的领土
            if(!inst.IsOwnGuild())
            {
	            if(sendClient)
                {
                    Log.Error("GuildDomainLogic.CanTakeDomainReward not your domain:" + inst.domainID);
                }
                return false;
            }

            // 已经领取过
            if(GetDomainTakenCount(inst.domainID) > 0)
            {
	            if(sendClient)
                {
                    Log.Error("GuildDomainLogic.CanTakeDomainReward already get:" + inst.domainID);
                }
                return false;
            }
            return true;
        }

        public void OnClickEnterButton()
        {
            if(null == m_guildDomainInst)
            {
                return;
            }
            // No listener is passed, so when the checks pass any pending enter listener is
            // cleared.
            EnterDomain(m_guildDomainInst.domainID, null); // 进入领地
        }
        

        // 检查是否允许进入当前的领地地图
        private bool CanEnterDomainWar(GuildDomainInst inst, bool sendClient = true)
        {
            // A guild is required. Own domains can always be entered. During open war, a
            // fake-occupied domain admits the attacking guild or the fake occupier, otherwise only
            // the attacker; every other case fails.
            if(null == inst)
            {
                return false;
            }
            
            if(!GuildDataManager.Instance().HasGulid())
            {
                if(sendClient)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_HAS_NO_GUILD);
                }
                return false;
            }
            // 自己领土
            if(inst.IsOwnGuild())
            {
                // Entering the guild's own domain skips the war checks entirely.
                return true;
            }
            
            if(inst.IsOpenWar())
            {
                // Guild identity is compared by the ulong mg_id against both guild IDs.
                ulong ownGuildID = GuildDataManager.Instance().ginfo.mg_id;
                if(inst.IsFakeOccupy())
                {
                    // 当前的宣战工会, 或者伪占领工会可以进入
                    if(inst.GetAttackGuildID() == ownGuildID || inst.GetFakeOccupyGuildID() == ownGuildID)
                    {
                        return true;
                    }
                }
                else
                {
                    // 只有当前的宣战工会才允许进入
                    if(inst.GetAttackGuildID() == ownGuildID)
                    {
                        return true;
                    }
                }
            }
            if(sendClient)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO_ID.GUILD_DOMAIN_HAS_NO_GUILD);
            }
            return false;
        }

        //==========================================================================
        // 竞拍对话框
        
        // 显示竞拍对话框
        public void OpenBidDialog()
        {
            // Same load-then-show pattern, here for the bid dialog.
            if (null == m_bidDialog)
            {
                UIAssets.LoadUIPanel("GuildDomainPanel.dat", LoadDomainBidDialogProgress);
                return;
            }
            DoShowGuildDomainDialog();
        }

        // 关闭竞拍对话框
        private void CloseBidDialog()
        {
            if (m_bidDialog != null)
            {
                m_bidDialog.Close();
            }
        }

        private void LoadDomainBidDialogProgress(float fProgress)
        {
            if (fProgress >= 1.0f)
            {
                DoShowGuildDomainDialog();
            }
        }

        // 显示拍卖对话框
        private void DoShowGuildDomainDialog()
        {
            if (null == m_bidDialog)
            {
                // Created once per dialog lifetime; its open handler clears it and fills the
                // prices from the selected domain.
                m_bidDialog = UIAssets.CreateDialog<GuildDomainBidDialog>("GuildDomainPanel.dat", "GuildDomainBidDialog");
                if (m_bidDialog == null)
                {
                    return;
                }
                
                AddDialog( m_bidDialog );
                m_bidDialog.openDialogHandle += OnBidDialogOpen;
                m_bidDialog.disposeHandle += OnBidDialogDispose;
            }

            m_bidDialog.Show();
        }

        private void OnBidDialogOpen()
        {
            // Cleared before the refresh so a reused dialog shows no stale values.
            m_bidDialog.Clear();
            RefreshBidDialog();
        }

        private void OnBidDialogDispose()
        {
            m_bidDialog = null;
        }
        
        // 点击竞拍按钮
        public void OnClickBidButton(string inputContent)
        {
            // Receives the bid dialog's text. Non-digit input is logged and ignored, and any
            // exception from int.Parse is logged before the value is passed on.
            if(!StringValidateManager.Instance().IsDigitText(inputContent))
            {
                Log.Error("请输入数字");
                return;
            }

            int nextBidPrice = 0;
            try
            {
                nextBidPrice = int.Parse(inputContent);
            }
            catch(Exception e)
            {
                Log.Error("GuildDomainLogic.OnClickAuctionOKButton :" + e.Message);
            }
            OnClickBidButton(nextBidPrice);
        }

        //==========================================Start=======================
        // 获取当前已经领取的资源次数
        private int GetDomainTakenCount(ushort domainID)
        {
            // Each domain has its own role-limit flag counted from GuildDomainHarvest: domain 1
            // uses the base flag, domain 3 uses base + 2. The stored value is the number of
            // harvests already taken, which CanTakeDomainReward requires to be 0.
            int flagID = (int)GuildLogic.eRoleLimitFlag.GuildDomainHarvest + (domainID - 1);
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(flagID);
        }
            
        // 响应地图家族占领状态信息
        public void OnUpdateGuildDomainInst(GuildDomainInst inst)
        {
            // 更新地图占领信息 : 更新列表数据/更新地图数据
            OnUpdateDomainInstInfo(inst);
        }

        // 占位状态修改, 响应地图家族占领状态信息
        public void OnDomainFakeOccupyChange(GuildDomainInst inst)
        {
            // 更新地图占领信息 : 更新列表数据/更新地图数据
            OnUpdateDomainInstInfo(inst);
        }
        

        // 放弃某个领地, 响应地图家族占领状态信息
        public void OnGiveUpGuildDomainInst(GuildDomainInst inst)
        {
            // 更新地图占领信息 : 更新列表数据/更新地图数据
            OnUpdateDomainInstInfo(inst);
        }

        // 自己占领领地,刷新领地任务
        public void OnOwnGuildDomainAdd(ushort domainID)
        {
            // Quests that depend on domain ownership are refreshed with a delay rather than at
            // once.
            QuestLogic.Instance().DelayRefreshCanAcceptQuest();
        }

        // 自己失去领地, 刷新领地任务
        public void OnOwnGuildDomainRemove(ushort domainID)
        {
            QuestLogic.Instance().DelayRefreshCanAcceptQuest();
        }

        // 自己失去全部领地, 刷新领地任务
        public void OnOwnGuildDomainRemoveAll()
        {
            // 放弃领地后, 去掉领地的官方任务
            QuestLogic.Instance().RequestDropOfficialQuest();
            // Unlike a single removal, losing every domain also drops the official quest before
            // the refresh.
            QuestLogic.Instance().DelayRefreshCanAcceptQuest();
        }

        // 更新地图占领信息 : 更新列表数据/更新地图数据
        private void OnUpdateDomainInstInfo(GuildDomainInst inst)
        {
            // With the map shown, the changed domain's item is always updated, and the detail
            // panel only when that domain is the selected one. The management dialog is redrawn
            // for any change, even one to another domain.
            if(IsDomainMapShow())
            {
                SetDomainListItemInfo(inst);
                if(null != m_guildDomainInst && m_guildDomainInst.domainID == inst.domainID)
                {
                    RefreshDomainInfo();
                }
            }

            if(IsDomainListShow())
            {
                RefreshDomainDialogInfo();
            } 
        }

        // 响应领地冷却结束
        public void OnGuildDomainInstCDEnd(GuildDomainInst inst)
        {
            // Only the item's CD is refreshed when a protect CD ends.
            if(IsDomainMapShow())
            {
                SetDomainListItemCD(inst);
            }
        }

        // 响应领地时间数据
        public void OnDomainWorldActivityUpdate(WorldActivityTimeInst timeInst)
        {
            // War activity updates refresh both dialogs, while give-up and declare updates refresh
            // only the map dialog's war time; other types are ignored.
            switch(timeInst.GetActivityType())
            {
                case (int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_WAR:
                {
                    if(IsDomainMapShow())
                    {
                        SetNextWarTimeInfo();
                    }
                    if(IsDomainListShow())
                    {
                        SetModelNextWarTime();
                    }
                }
                break;

                case (int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_GIVE:
                {
                    if(IsDomainMapShow())
                    {
                        SetNextWarTimeInfo();
                    }
                }
                break;

                case (int)WorldActivityManager.WAR_ACTIVITY_TYPE.GUILD_DOMAIN_DECLARE:
                {
                    if(IsDomainMapShow())
                    {
                        SetNextWarTimeInfo();
                    }
                }
                break;
            }
        }

        // 领地活动阶段改变
        public void OnDomainActivityPhaseChange(WorldActivityTimeInst timeInst, int oldPhase)
        {
            // Fires only when a single change jumps from before the entrance phase to the attack
            // phase or later; a change that starts at or past the entrance phase does not count.
            if(oldPhase < WorldActivityTimeInst.PHASE_ENTRANCE && timeInst.GetCurPhase() >= WorldActivityTimeInst.PHASE_ATTACK)
            {
                // 更新公会分数信息
                GuildScoreLogic.Instance().OnDomainFightTimeStart();
            }
        }

        // 领地可领取奖励次数发生变化
        public void OnDomainTakeRewardCountChange(ushort domainID)
        {
            // Recomputes the collect button, which does nothing unless the management dialog is
            // showing.
            SetDomainDialogCollectButton();
        }

        //========================listener=======================================================
        // 加载图片
        public void AppendUsingTexture(HashSet<string> setTextures)
        {
            // Adds the selected domain's minimap texture while the management dialog exists,
            // matching the image set in RefreshDomainDialogInfo.
            if(null != m_domainListDialog && m_guildDomainInst != null)
            {
                GuildDomainTemplate template = m_guildDomainInst.domainTemplate;
                if(null != template)
                {
                    MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(template.MapID);
                    if(null != mapDisplay)
                    {
                        setTextures.Add(mapDisplay.MiniMapResource);
                    } 
                }
            }
        }
    }
}
