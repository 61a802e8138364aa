/*
 * Drives the guild list dialog, which serves two uses chosen by a stored type: applying to join
 * other guilds and declaring manor war on them. Opening the dialog loads its panel if needed, asks
 * the server once for the player's pending applications, and requests the current page of guilds.
 * While the dialog shows, Update asks for that page again every two seconds. Server replies are
 * written into OtherGuildDataManager, and the listener callbacks at the end of the class redraw
 * the dialog rows. Button handlers check locally when client pre-checks are on, then send join,
 * cancel or war requests.
 */
namespace Game.GameLogic
{
    public class GuildJoinLogic : LogicBase, World.Guild.IOtherGuildListener
    {
        /// <summary>
        /// Seconds between automatic page refreshes while the dialog is visible.
        /// </summary>
        private const float REQUEST_GUILD_LIST_CD = 2f;

        /// <summary>
        /// Values of _type. The type picks the header text, whether the create button shows, the
        /// row button label and which request a row button sends.
        /// </summary>
        public const int TYPE_APPLY_GUILD = 0;

        public const int TYPE_WAR_GUILD = 1;

        /// <summary>
        /// Cooldown type given to CDManager. It is used both to block join requests and to show the
        /// remaining seconds in the dialog.
        /// </summary>
        private const ushort GUILD_JOIN_CD_TYPE = 25;

        private static GuildJoinLogic _Instance;

        /// <summary>
        /// Counts down in Update while the dialog shows. Setting it to zero forces a list request
        /// on the next Update.
        /// </summary>
        private float _requestGuildListCountDown;

        /// <summary>
        /// Target guild kept between the war confirmation prompt and its callback, because the
        /// callback takes no arguments.
        /// </summary>
        private ulong _warGuildID;

        private int _type;

        private global::Game.UI.GuildListDialog _guildListDialog;

        /// <summary>
        /// Passed to GUIDialogManager each time the dialog is shown.
        /// </summary>
        private bool _hideCommonUI = true;

        /// <summary>
        /// Runs once through Instance(), so this object becomes the data manager's listener and
        /// each of the four server messages gets one handler.
        /// </summary>
        public GuildJoinLogic()
        {
            World.Guild.OtherGuildDataManager.Instance().SetListener(this);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplyMGList>(new PKit.MessageHandler<TELNERIO.Proto.OS2C_MG.ReplyMGList>(this.__HandleGuildListReply));
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplyMGJoinApplicationList>(new PKit.MessageHandler<TELNERIO.Proto.OS2C_MG.ReplyMGJoinApplicationList>(this.__HandleApplyGuildListReply));
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplytMGJoin>(new PKit.MessageHandler<TELNERIO.Proto.OS2C_MG.ReplytMGJoin>(this.__HandleRequestGuildJoinReply));
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyRefuseMGJoin>(new PKit.MessageHandler<TELNERIO.Proto.OS2C_MG.NotifyRefuseMGJoin>(this.__HandleNotifyGuildJoinRefuse));
        }

        public static GuildJoinLogic Instance()
        {
            if (_Instance == null)
            {
                _Instance = new GuildJoinLogic();
            }
            return _Instance;
        }

        /// <summary>
        /// Also empties the shared guild data, so cached pages and application state do not outlive
        /// this logic's reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            World.Guild.OtherGuildDataManager.Instance().Clear();
        }

        /// <summary>
        /// Example: with dt of 0.5 the countdown reaches 0 on the fourth frame, then a request is
        /// sent and the countdown resets to 2. Nothing counts down while the dialog is hidden.
        /// </summary>
        public override void Update(float dt)
        {
            base.Update(dt);
            if (this.__IsGuildDialogShowing())
            {
                this._requestGuildListCountDown -= dt;
                if (this._requestGuildListCountDown <= 0f)
                {
                    this._requestGuildListCountDown = 2f;
                    this.__RequestGuildList();
                }
            }
        }

        /// <summary>
        /// A refusal drops the guild from the pending applications, so its row shows the apply
        /// label again once it is redrawn.
        /// </summary>
        private void __HandleNotifyGuildJoinRefuse(TELNERIO.Proto.OS2C_MG.NotifyRefuseMGJoin rsp)
        {
            Module.Log.Info(("refuse by " + rsp.mg_name));
            World.Guild.OtherGuildDataManager.Instance().RemoveApplyJoinGuild(rsp.mg_id);
        }

        /// <summary>
        /// Replaces the whole set instead of merging, so any ID missing from the reply no longer
        /// counts as applied.
        /// </summary>
        private void __HandleApplyGuildListReply(TELNERIO.Proto.OS2C_MG.ReplyMGJoinApplicationList rsp)
        {
            World.Guild.OtherGuildDataManager.Instance().RemoveAllApplyJoinGuild();
            for (int i = 0; i < rsp.mg_ids.Count; i++)
            {
                World.Guild.OtherGuildDataManager.Instance().AddApplyJoinGuild(rsp.mg_ids[i]);
            }
        }

        /// <summary>
        /// Clears the old rows first and then sets the page numbers, so the dialog never mixes two
        /// pages. Each guild is then added in reply order.
        /// </summary>
        private void __HandleGuildListReply(TELNERIO.Proto.OS2C_MG.ReplyMGList rsp)
        {
            World.Guild.OtherGuildDataManager.Instance().RemoveAllOtherGuildInfo();
            World.Guild.OtherGuildDataManager.Instance().SetTotalPage(rsp.page_max);
            World.Guild.OtherGuildDataManager.Instance().SetCurPage(rsp.page_index);
            TELNERIO.Common.MediumGuildDef.OtherMGInfo[] guild_list = rsp.mg_list.ToArray();
            for (int i = 0; i < guild_list.Length; i++)
            {
                TELNERIO.Common.MediumGuildDef.OtherMGInfo data = guild_list[i];
                World.Guild.OtherGuildDataManager.Instance().AddOtherGuild(data);
            }
        }

        /// <summary>
        /// The reply says whether the request was a cancel. The notice with the guild name only
        /// appears when that guild is on the loaded page.
        /// </summary>
        private void __HandleRequestGuildJoinReply(TELNERIO.Proto.OS2C_MG.ReplytMGJoin rsp)
        {
            if (rsp.is_cancel)
            {
                World.Guild.OtherGuildDataManager.Instance().RemoveApplyJoinGuild(rsp.mg_id);
            }
            else
            {
                World.Guild.OtherGuildDataManager.Instance().AddApplyJoinGuild(rsp.mg_id);
                World.Guild.OtherGuildInfo guildInfo = World.Guild.OtherGuildDataManager.Instance().GetOtherGuildInfo(rsp.mg_id);
                if (guildInfo != null)
                {
                    World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                    args.SetValue(0, guildInfo.guildName);
                    SystemInfoManager.Instance().ShowSystemInfo(8224, args, null, null);
                }
            }
        }

        /// <summary>
        /// Sends the war declaration; the reply is not handled in this class.
        /// </summary>
        private void __RequestGuildWarManorApply(ulong manorID)
        {
            TELNERIO.Proto.C2OS_MG.RequestDeclareWarManor msg = new TELNERIO.Proto.C2OS_MG.RequestDeclareWarManor();
            msg.tar_mg_id = manorID;
            World.CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// Any other type value does nothing.
        /// </summary>
        public void OnTriggerJoinButton(ulong guildID)
        {
            switch (this._type)
            {
                case TYPE_APPLY_GUILD:
                    this.__OnTriggerRequestJoinGuild(guildID);
                    break;
                case TYPE_WAR_GUILD:
                    this.__OnTriggerRequestGuildWarManor(guildID);
                    break;
            }
        }

        /// <summary>
        /// The cooldown check runs even when client pre-checks are off. If the guild is already
        /// applied to, the same button sends a cancel instead.
        /// </summary>
        private void __OnTriggerRequestJoinGuild(ulong guildID)
        {
            if (this.__GetDeltaGuildJoinCD(GUILD_JOIN_CD_TYPE) > 0u)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8286, null, null, null);
                return;
            }
            bool isCancel = World.Guild.OtherGuildDataManager.Instance().IsApplyJoinGuild(guildID);
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                World.Guild.OtherGuildInfo otherGuild = World.Guild.OtherGuildDataManager.Instance().GetOtherGuildInfo(guildID);
                if (otherGuild == null)
                {
                    return;
                }
                // The product is negative only when the two factions have opposite signs. For
                // example, 1 and -2 give -2 and are blocked, while a zero on either side passes.
                if (otherGuild.guildFaction * World.AoI.MainPlayer.Instance().GetFactionLevel() < 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8222, null, null, null);
                    return;
                }
                // A full guild blocks only new applications; cancelling an application still goes
                // through.
                if (!isCancel && otherGuild.memberCount >= otherGuild.memberCountMax)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8212, null, null, null);
                    return;
                }
            }
            TELNERIO.Proto.C2OS_MG.RequestMGJoin msg = new TELNERIO.Proto.C2OS_MG.RequestMGJoin();
            msg.mg_id = guildID;
            msg.is_cancel = isCancel;
            World.CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// With pre-checks on, the gates run in order and the first one that fails shows its
        /// message and stops. With pre-checks off, the request is sent directly.
        /// </summary>
        private void __OnTriggerRequestGuildWarManor(ulong guildID)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                World.Guild.OtherGuildInfo otherGuild = World.Guild.OtherGuildDataManager.Instance().GetOtherGuildInfo(guildID);
                if (otherGuild == null)
                {
                    return;
                }
                if (World.Guild.GuildDataManager.Instance().CanDeclaredManorWar() == false)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8208, null, null, null);
                    return;
                }
                if (World.Guild.GuildDataManager.Instance().ginfo.mg_id == guildID)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8264, null, null, null);
                    return;
                }
                if (otherGuild.IsDeclaredWar())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8266, null, null, null);
                    return;
                }
                if (otherGuild.IsProtectStatus())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8267, null, null, null);
                    return;
                }
                if (!otherGuild.IsCanDeclaredWar())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8263, null, null, null);
                    return;
                }
                if (this.__IsDeclaredFundEnough() == false)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8207, null, null, null);
                    return;
                }
                // If a protect time is still running, the request waits for a confirmation prompt.
                // The target guild is stored for __OnTriggerRequestGuildWarManorConfirm.
                if (World.Guild.GuildDataManager.Instance().GetDeclaredProtectTime() > 0)
                {
                    this._warGuildID = guildID;
                    SystemInfoManager.Instance().ShowSystemInfo(8268, new Callback(this.__OnTriggerRequestGuildWarManorConfirm));
                    return;
                }
            }
            // Zeroing the countdown makes the next Update fetch the page again, so the row
            // reflects the new war state.
            this._requestGuildListCountDown = 0f;
            this.__RequestGuildWarManorApply(guildID);
        }

        private void __OnTriggerRequestGuildWarManorConfirm()
        {
            this._requestGuildListCountDown = 0f;
            this.__RequestGuildWarManorApply(this._warGuildID);
        }

        /// <summary>
        /// A fund exactly equal to the required amount counts as enough.
        /// </summary>
        private bool __IsDeclaredFundEnough()
        {
            return World.Guild.GuildDataManager.Instance().ginfo.fund >= Data.GlobalValueData.GUILD_MANOR_WAR_CONSUME_FUND;
        }

        /// <summary>
        /// Type and UI flag are stored before the panel loads, because the load callback reads them
        /// later.
        /// </summary>
        public void OpenGuildListDialog(int type = TYPE_APPLY_GUILD, bool hideCommonUI = false)
        {
            this._type = type;
            this._hideCommonUI = hideCommonUI;
            this.__RequestApplyJoinGuildList();
            if (this._guildListDialog == null)
            {
                global::Game.UI.UIAssets.LoadUIPanel("GuildPanel.dat", new VFS.AssetBundleManager.LoadProgress(this.__LoadGuildPanelProgress));
            }
            else
            {
                this.__OpenGuildListDialog();
            }
        }

        /// <summary>
        /// The flag is set before the request is sent, so opening the dialog again does not send
        /// another request while the flag stays set.
        /// </summary>
        private void __RequestApplyJoinGuildList()
        {
            if (World.Guild.OtherGuildDataManager.Instance().HasRequestApplyJoin() == false)
            {
                World.Guild.OtherGuildDataManager.Instance().SetHasRequestApplyJoin(true);
                TELNERIO.Proto.C2OS_MG.RequestMGJoinApplicationList msg = new TELNERIO.Proto.C2OS_MG.RequestMGJoinApplicationList();
                World.CommManager.Instance().Send(msg);
            }
        }

        /// <summary>
        /// Does nothing if the dialog was never created or has been disposed.
        /// </summary>
        public void CloseGuildListDialog()
        {
            if (this._guildListDialog != null)
            {
                this._guildListDialog.Close();
            }
        }

        /// <summary>
        /// Progress can arrive in steps; the dialog opens only when loading is complete.
        /// </summary>
        private void __LoadGuildPanelProgress(float progress)
        {
            if (progress >= 1f)
            {
                this.__OpenGuildListDialog();
            }
        }

        /// <summary>
        /// Creates the dialog object once and reuses it on later opens. Close and dispose handlers
        /// are attached only when it is created, so they are never added twice.
        /// </summary>
        private void __OpenGuildListDialog()
        {
            if (this._guildListDialog == null)
            {
                this._guildListDialog = global::Game.UI.UIAssets.CreateDialog<global::Game.UI.GuildListDialog>("GuildPanel.dat", "GuildListDialog");
                this.AddDialog(this._guildListDialog);
                this._guildListDialog.closeDialogHandle += new global::Game.UI.Dialog.DialogCloseDeleate(this.__OnCloseGuildListDialog);
                this._guildListDialog.disposeHandle += new Callback(this.__OnDisposeGuildListDialog);
            }
            this._guildListDialog.Show();
            global::Game.UI.GUIDialogManager.Instance().AddDialog(this._guildListDialog, this._hideCommonUI);
            this.__UpdatePageNumer();
            // This must come after Show, because SetJoinGuildCD returns early unless the dialog is
            // showing.
            this.SetJoinGuildCD(GUILD_JOIN_CD_TYPE);
            this.__SetTotalPageNumber();
            this.__UpdateGuildType();
            this.__UpdateAllGuild();
            this.__UpdateGuildType();
            // Resets the timer and requests the page at once, so fresh data arrives without
            // waiting two seconds.
            this._requestGuildListCountDown = REQUEST_GUILD_LIST_CD;
            this.__RequestGuildList();
        }

        /// <summary>
        /// Empties the rows and the cached guilds but keeps the dialog object, so reopening only
        /// redraws it.
        /// </summary>
        private void __OnCloseGuildListDialog()
        {
            if (this._guildListDialog != null)
            {
                this._guildListDialog.Clear();
            }
            World.Guild.OtherGuildDataManager.Instance().RemoveAllOtherGuildInfo();
        }

        /// <summary>
        /// After disposal the next OpenGuildListDialog loads the panel and creates the dialog
        /// again.
        /// </summary>
        private void __OnDisposeGuildListDialog()
        {
            this._guildListDialog = null;
        }

        /// <summary>
        /// A current page of 0 means no page is known yet, so page 1 is requested. The page goes
        /// into a ushort field.
        /// </summary>
        private void __RequestGuildList()
        {
            TELNERIO.Proto.C2OS_MG.RequestMGList msg = new TELNERIO.Proto.C2OS_MG.RequestMGList();
            int curPage = World.Guild.OtherGuildDataManager.Instance().GetCurPage();
            if (curPage == 0)
            {
                curPage = 1;
            }
            msg.page_index = (ushort)curPage;
            World.CommManager.Instance().Send(msg);
        }

        private bool __IsGuildDialogShowing()
        {
            return this._guildListDialog != null && this._guildListDialog.IsShow();
        }

        /// <summary>
        /// The create button appears only in the apply type.
        /// </summary>
        private void __UpdateGuildType()
        {
            if (this._guildListDialog == null)
            {
                return;
            }
            this._guildListDialog.SetType(this.__GetTypeText());
            this._guildListDialog.SetCreateButtonVisible(this._type == TYPE_APPLY_GUILD);
        }

        /// <summary>
        /// The cooldown value is divided by 1000 with truncation. 4500 gives 4 and shows the text;
        /// 999 gives 0 and hides it.
        /// </summary>
        public void SetJoinGuildCD(ushort cdType)
        {
            if (!this.__IsGuildDialogShowing())
            {
                return;
            }
            int cd = (int)this.__GetDeltaGuildJoinCD(cdType) / 1000;
            bool showCD = cd > 0;
            if (this._guildListDialog != null)
            {
                this._guildListDialog.SetCDTime(cd);
                this._guildListDialog.SetCDTextVisible(showCD);
            }
        }

        /// <summary>
        /// Reads the cooldown left for this type with unit ID 0.
        /// </summary>
        private uint __GetDeltaGuildJoinCD(ushort cdType)
        {
            return World.WorldSingleton<World.CDManager>.Instance().GetUnitCD(cdType, 0ul);
        }

        /// <summary>
        /// Any type other than the two constants gives an empty header.
        /// </summary>
        private string __GetTypeText()
        {
            switch (this._type)
            {
                case TYPE_APPLY_GUILD:
                    return Data.GlobalStringData.GUILD_APPLY_TEXT;
                case TYPE_WAR_GUILD:
                    return Data.GlobalStringData.GUILD_OPERATE_TEXT;
            }
            return string.Empty;
        }

        /// <summary>
        /// Rebuilds every row from the cached list. It is used when the applied state of many
        /// guilds may have changed at once.
        /// </summary>
        private void __UpdateAllGuild()
        {
            if (this._guildListDialog == null)
            {
                return;
            }
            this._guildListDialog.RemoveAllGuild();
            System.Collections.Generic.List<World.Guild.OtherGuildInfo> allOtherGuildInfo = World.Guild.OtherGuildDataManager.Instance().OtherGuildInfos;
            foreach (World.Guild.OtherGuildInfo info in allOtherGuildInfo)
            {
                this.__AddGuild(info, false);
            }
        }

        /// <summary>
        /// Rows are built only while the dialog shows. A hidden dialog catches up through
        /// __UpdateAllGuild when it is next opened.
        /// </summary>
        private void __AddGuild(World.Guild.OtherGuildInfo guildInfo, bool modify)
        {
            if (this._guildListDialog == null || !this._guildListDialog.IsShow())
            {
                return;
            }
            global::Game.UI.GuildInfoListItemData newGuildInfo = Engine.Pool.SimplePool<global::Game.UI.GuildInfoListItemData>.FromPool();
            newGuildInfo.guildID = guildInfo.guildID;
            newGuildInfo.guildName = guildInfo.guildName;
            newGuildInfo.guildFaction = string.Empty;
            newGuildInfo.guildLeader = guildInfo.leaderName;
            // Faction text follows the sign: a positive value gets the justice label, a negative
            // value gets the evil label, and zero stays empty.
            if (guildInfo.guildFaction > 0)
            {
                newGuildInfo.guildFaction = Data.GlobalStringData.HUD_FACTION_JUSTICE;
            }
            else if (guildInfo.guildFaction < 0)
            {
                newGuildInfo.guildFaction = Data.GlobalStringData.HUD_FACTION_EVIL;
            }

            Data.GuildScaleTemplate guildScaleTemp = Data.GuildScaleData.Instance().GetScaleTemplate(guildInfo.guildScale,
                true);
            if (guildScaleTemp != null)
            {
                newGuildInfo.guildScale = guildScaleTemp.ScaleName;
            }

            // Fills the format with the current member count and the maximum.
            newGuildInfo.memberCount = string.Format(
                                           Data.GlobalStringData.TWO_VALUE_FORMAT,
                                           guildInfo.memberCount,
                                           guildInfo.memberCountMax);
            this.__SetupGuildInfoListItemData(newGuildInfo, guildInfo);
            // Modify updates an existing row in place instead of adding a duplicate.
            if (modify)
            {
                this._guildListDialog.UpdateGuild(newGuildInfo);
            }
            else
            {
                this._guildListDialog.AddGuild(newGuildInfo);
            }
        }

        /// <summary>
        /// The row button label depends on the dialog type; an unknown type leaves it unset.
        /// </summary>
        private void __SetupGuildInfoListItemData(global::Game.UI.GuildInfoListItemData guildInfoListItemData,
                                                  World.Guild.OtherGuildInfo otherGuildInfo)
        {
            switch (this._type)
            {
                case TYPE_APPLY_GUILD:
                    this.__UpdateJoinButton(guildInfoListItemData, otherGuildInfo);
                    break;
                case TYPE_WAR_GUILD:
                    this.__UpdateWarButton(guildInfoListItemData, otherGuildInfo);
                    break;
            }
        }

        private void __UpdateJoinButton(global::Game.UI.GuildInfoListItemData guildInfoListItemData,
                                        World.Guild.OtherGuildInfo otherGuildInfo)
        {
            if (guildInfoListItemData == null || otherGuildInfo == null)
            {
                return;
            }
            // The label is read from the shared applied state, so the same row shows "applied" or
            // "apply" according to it.
            bool isApply = World.Guild.OtherGuildDataManager.Instance().IsApplyJoinGuild(otherGuildInfo.guildID);
            guildInfoListItemData.joinButtonText = isApply
                ? Data.GlobalStringData.GUILD_HAS_APPLY
                : Data.GlobalStringData.GUILD_APPLY_JOIN;
        }

        private void __UpdateWarButton(global::Game.UI.GuildInfoListItemData guildInfoListItemData,
                                       World.Guild.OtherGuildInfo otherGuildInfo)
        {
            if (guildInfoListItemData == null || otherGuildInfo == null)
            {
                return;
            }
            guildInfoListItemData.joinButtonText = this.__GetGuildWarButtonText(otherGuildInfo);
        }

        /// <summary>
        /// Declared war takes precedence over protection; a guild in neither state gets the declare
        /// label.
        /// </summary>
        private string __GetGuildWarButtonText(World.Guild.OtherGuildInfo otherGuildInfo)
        {
            if (otherGuildInfo == null)
            {
                return string.Empty;
            }
            if (otherGuildInfo.IsDeclaredWar())
            {
                return Data.GlobalStringData.GUILD_DECLARED_WAR_TEXT;
            }
            else if (otherGuildInfo.IsProtectStatus())
            {
                return Data.GlobalStringData.GUILD_PROTECTED_TEXT;
            }
            else
            {
                return Data.GlobalStringData.GUILD_CAN_DECLARED_TEXT;
            }
        }

        /// <summary>
        /// Members of a guild open their guild dialog. Others open the apply list with common UI
        /// hidden when IsGovReview is true, and the guild preview otherwise.
        /// </summary>
        public void OnTriggerGuildButton()
        {
            if (World.Guild.GuildDataManager.Instance().HasGulid())
            {
                GuildLogic.Instance().OpenGuildDialog();
            }
            else
            {
                if (DebugLogic.Instance().IsGovReview())
                {
                    GuildJoinLogic.Instance().OpenGuildListDialog(TYPE_APPLY_GUILD, true);
                }
                else
                {
                    GuildCreateLogic.Instance().OpenGuildPreviewDialog();
                }
            }
        }

        /// <summary>
        /// Closes the list first, then opens the create dialog.
        /// </summary>
        public void OnTriggerCreateButton()
        {
            CloseGuildListDialog();
            GuildCreateLogic.Instance().OpenGuildCreateDialog();
        }

        /// <summary>
        /// Page 1 stays at 1 but is still requested again. Page 3 becomes 2.
        /// </summary>
        public void OnTriggerPrePage()
        {
            int curPage = World.Guild.OtherGuildDataManager.Instance().GetCurPage();
            if (curPage > 1)
            {
                curPage -= 1;
            }
            World.Guild.OtherGuildDataManager.Instance().SetCurPage(curPage);
            this.__RequestGuildList();
        }

        /// <summary>
        /// On the last page nothing is sent. For example, page 3 of 3 returns at once.
        /// </summary>
        public void OnTriggerNextPage()
        {
            int curPage = World.Guild.OtherGuildDataManager.Instance().GetCurPage();
            int totalPage = World.Guild.OtherGuildDataManager.Instance().GetTotalPage();
            if (curPage >= totalPage)
            {
                return;
            }
            curPage += 1;
            World.Guild.OtherGuildDataManager.Instance().SetCurPage(curPage);
            this.__RequestGuildList();
        }

        private void __UpdatePageNumer()
        {
            if (this._guildListDialog != null && this._guildListDialog.IsShow())
            {
                this._guildListDialog.SetCurPage(World.Guild.OtherGuildDataManager.Instance().GetCurPage());
            }
        }

        private void __SetTotalPageNumber()
        {
            if (this._guildListDialog != null && this._guildListDialog.IsShow())
            {
                this._guildListDialog.SetTotalPage(World.Guild.OtherGuildDataManager.Instance().GetTotalPage());
            }
        }

        /// <summary>
        /// Redraws the guild's row in place so its button shows the new applied state. Guilds not
        /// on the loaded page are skipped.
        /// </summary>
        public void OnApplyJoinGuildAdd(ulong guildID)
        {
            World.Guild.OtherGuildInfo guildInfo = World.Guild.OtherGuildDataManager.Instance().GetOtherGuildInfo(guildID);
            if (guildInfo == null)
            {
                return;
            }
            this.__AddGuild(guildInfo, true);
        }

        /// <summary>
        /// Same as adding an application: the row is redrawn, and __UpdateJoinButton reads the new
        /// state.
        /// </summary>
        public void OnApplyJoinGuildRemove(ulong guildID)
        {
            World.Guild.OtherGuildInfo guildInfo = World.Guild.OtherGuildDataManager.Instance().GetOtherGuildInfo(guildID);
            if (guildInfo == null)
            {
                return;
            }
            this.__AddGuild(guildInfo, true);
        }

        /// <summary>
        /// Clearing every application can change all rows, so the whole list is rebuilt.
        /// </summary>
        public void OnApplyJoinGuildRemoveAll()
        {
            this.__UpdateAllGuild();
        }

        /// <summary>
        /// Removes only the rows; the dialog itself stays open.
        /// </summary>
        public void OnRemoveAllOtherGuildInfo()
        {
            if (this._guildListDialog != null)
            {
                this._guildListDialog.RemoveAllGuild();
            }
        }

        /// <summary>
        /// Guilds arriving from a list reply are appended as new rows.
        /// </summary>
        public void OnOtherGuildAdd(World.Guild.OtherGuildInfo otherGuild)
        {
            this.__AddGuild(otherGuild, false);
        }

        public void OnOtherGuildCurPageChange(int newPage)
        {
            this.__UpdatePageNumer();
        }

        public void OnOtherGuildTotalPageChange(int newTotalPage)
        {
            this.__SetTotalPageNumber();
        }
    }
}
