/*
 * Runs the client side of chat: network handlers turn server speech and notices into chat
 * instances stored in ChatInstManager, which has this singleton as its listener and reports
 * additions and removals back to it. Each instance is rendered once into a colored rich-text line,
 * with brace tokens in its content expanded into item, fate, location, team, voice and emoticon
 * links, and the result is cached on the instance. Outgoing text goes through client checks,
 * forbidden-word replacement and local cooldown bookkeeping before it is sent. Several dialogs,
 * each loaded on first use, share the filter masks and send channel kept here. CheckClick closes
 * the pop-ups unless a one-shot prevent flag was set by the same click, and Init must run before
 * Update because Update walks the cooldown helpers that Init creates.
 */
using System;
using System.Collections.Generic;
using System.Text;

using PKit;
using Engine.Pool;
using VFS;
using Utils;
using UnityEngine;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.UnitCDDef;
using TELNERIO.Common.FateDef;
using FateTemplate = Data.FateTemplate;
using Game.UI;
using Data;
using World;
using World.Item;
using World.Guild;
using World.AoI;

namespace Game.GameLogic
{
    public class ChatLogic : LogicBase, World.IChatListener
    {
        /// <summary>
        /// PlayerPrefs keys. They are read once by SafeLoadFromPlayerConfig and written back only
        /// when the channel setting dialog closes.
        /// </summary>
        private const string CHAT_CHANNEL_FLAG_KEY = "ChatShowFlag";
        private const string CHAT_AUTOPLAY_KEY = "ChatPlayVoice";
        private const string CHAT_AUTOPLAY_WIFI_KEY = "ChatAutoPlayWifi";
        private const string CHAT_AUTOPLAY_4G_KEY = "ChatAutoPlay4G";

        /// <summary>
        /// Tab indexes of the history dialog. They index m_allChannelFilter and are mapped to
        /// protocol channels by GetChannelByUIChannel.
        /// </summary>
        private const int UI_CHANNEL_ALL = 0;
        private const int UI_CHANNEL_WORLD = 1;
        private const int UI_CHANNEL_FACTION = 2;
        private const int UI_CHANNEL_GUILD = 3;
        private const int UI_CHANNEL_TEAM = 4;
        private const int UI_CHANNEL_PRIVATE = 5;
        private const int UI_CHANNEL_SYSTEM = 6;
        private const int UI_CHANNEL_AOI = 7;
        private const int UI_CHANNEL_INFO = 8;

        /// <summary>
        /// Row positions in the send-channel dialog. OpenSendChannelSetting fills rows 0–4 in this
        /// same order, and RefreshSendChannelDialog loops up to SEND_CHANNEL_COUNT.
        /// </summary>
        public const int SEND_CHANNEL_WORLD = 0;
        public const int SEND_CHANNEL_FACTION = 1;
        public const int SEND_CHANNEL_MEDIUM_GUILD = 2;
        public const int SEND_CHANNEL_TEAM = 3;
        public const int SEND_CHANNEL_AOI = 4;
        public const int SEND_CHANNEL_COUNT = 5;

        /// <summary>
        /// Default voice auto-play mask, used when PlayerPrefs has no stored value. It is tested
        /// bitwise against channel filter flags in CanPlayVoice.
        /// </summary>
        public static int DEFAULT_AUTOPLAY_FLAG = 64;
        static ChatLogic s_instance;
        /// <summary>
        /// Shared scratch buffers for ParseContent and AnlyzeID. AnlyzeID writes its expansion
        /// straight into s_textBuilder, so the two methods only work as a pair, one parse at a
        /// time.
        /// </summary>
        static System.Text.StringBuilder s_textBuilder = new System.Text.StringBuilder();
        static System.Text.StringBuilder s_idBuilder = new System.Text.StringBuilder();
        /// <summary>
        /// Upper bound on how many of the newest instances ReloadChat examines. Entries skipped by
        /// the filter still use up this budget.
        /// </summary>
        public static int MAX_HISTORY_COUNT = 50;
        private bool m_initAutoPlayFlag = false; //这个方式是因为LogicModule没有Clear的时候确保登录前有调用
        /// <summary>
        /// One filter mask per tab. Only slot 0 (All) is edited by the user and saved; the other
        /// slots are fixed single-channel flags set in the constructor.
        /// </summary>
        private uint[] m_allChannelFilter = new uint[8];
        private int m_channelFilterIndex = 0; //接收那个频道
        /// <summary>
        /// Per-protocol-channel send cooldown in milliseconds, filled in Init from the seconds
        /// table times 1000. It is handed to CDManager as remain_cd when a message is sent.
        /// </summary>
        private uint[] m_channelSendCDTime = new uint[13];
        /// <summary>
        /// Client-side rate limiters, indexed by the protocol channel type. They are created in
        /// Init and ticked in Update.
        /// </summary>
        private ChatCDHelper[] m_channelCDHelper = new ChatCDHelper[13];
        private TextParser m_parser = new TextParser();
        private ChatDialog m_chatDialog; //查看聊天记录
        private string m_privateTarget; //定向通道中的对象名称，回车发送到此私聊
        private int m_sendChannel = (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD;
        private bool m_chatFlagUpdated = false;
        /// <summary>
        /// Id of the instance most recently passed to ConvertChatInstToShowString. AnlyzeID reads
        /// it for voice tokens, so the conversion must set it before ParseContent runs.
        /// </summary>
        private uint m_lastChatInstID;
        /// <summary>
        /// Reused by ReloadChat to reverse newest-first picks into display order. It is emptied at
        /// the end of each reload.
        /// </summary>
        private List<World.ChatInst> m_tempList = new List<World.ChatInst>(100);
        //chat setting 
        private ChannelSettingDialog m_chatSetting;
        private SendChannelSettingDialog m_sendSettingDialog;
        /// <summary>
        /// One-shot guard consumed by CheckChatSetting. While it is set, the next CheckClick leaves
        /// the channel filter dialog open.
        /// </summary>
        private bool m_preventChannelSetClose = false;
        private bool m_autoPlayOnWifi = false; //wifi条件下自动播放开关
        private bool m_autoPlayOn4G = false; //4G/3G条件下自动播放开关，包含WIFI
        /// <summary>
        /// Auto-play mask of channel filter bits that CanPlayVoice tests against the incoming
        /// instance's channel flag.
        /// </summary>
        private uint m_voiceFlagBits = 0;
        //个人聊天
        private ChatProfileDialog m_profileDlg;
        //chat expression select
        private ChatExpressionDialog m_expressionDlg;
        /// <summary>
        /// One-shot guard consumed by CheckExpressionChoose so the click that opened or used the
        /// expression picker does not close it.
        /// </summary>
        private bool m_preventExpressionClickClose = false;
        /// <summary>
        /// Fills each single-channel tab's fixed mask and registers the three network handlers once
        /// for the life of the singleton. Setting itself as ChatInstManager's listener routes
        /// instance adds and removes to OnChatInstAdd and OnChatInstRemove.
        /// </summary>
        public ChatLogic()
        {
            m_allChannelFilter[UI_CHANNEL_ALL] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_ALL;
            m_allChannelFilter[UI_CHANNEL_WORLD] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_WORLD;
            m_allChannelFilter[UI_CHANNEL_FACTION] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_FACTION;
            m_allChannelFilter[UI_CHANNEL_GUILD] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_MEDIUM_GUILD;
            m_allChannelFilter[UI_CHANNEL_TEAM] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_TEAM;
            m_allChannelFilter[UI_CHANNEL_PRIVATE] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_PRIVATE;
            m_allChannelFilter[UI_CHANNEL_SYSTEM] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_SYSTEM;
            m_allChannelFilter[UI_CHANNEL_AOI] = (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_AOI;

            MessageCenter.Instance().Register<TELNERIO.Proto.CS2C_Channel.NotifySystemNotice>(OnNetNotifySystemNotice);
            MessageCenter.Instance().Register<TELNERIO.Proto.CS2C_Channel.NotifyPlayerSpeak>(OnNetNotifyPlayerSpeak);
            MessageCenter.Instance().Register<TELNERIO.Proto.CS2C_Channel.NotifyPlayerSpeakResult>(OnNetNotifyPlayerSpeakResult);
            WorldSingleton<ChatInstManager>.Instance().SetListener(this);
        }

        /// <summary>
        /// Creates the instance on first call, which also performs the handler registration in the
        /// constructor.
        /// </summary>
        public static ChatLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new ChatLogic();
            }
            return s_instance;
        }

        #region logic

        /// <summary>
        /// Runs only once per instance because the flag is never reset, Clear included. The
        /// defaults are the CHANNEL_FILTER_DEFAULT mask, DEFAULT_AUTOPLAY_FLAG, auto-play on Wi-Fi
        /// enabled and on mobile data disabled.
        /// </summary>
        private void SafeLoadFromPlayerConfig()
        {
            if (m_initAutoPlayFlag)
            {
                return;
            }
            m_initAutoPlayFlag = true;
            m_allChannelFilter[0] = (uint)PlayerPrefs.GetInt(CHAT_CHANNEL_FLAG_KEY, (int)CHANNEL_FILTER_INFO.CHANNEL_FILTER_DEFAULT);
            m_voiceFlagBits = (uint)(PlayerPrefs.GetInt(CHAT_AUTOPLAY_KEY, DEFAULT_AUTOPLAY_FLAG));
            m_autoPlayOnWifi = PlayerPrefs.GetInt(CHAT_AUTOPLAY_WIFI_KEY, 1) == 1 && true;
            m_autoPlayOn4G = PlayerPrefs.GetInt(CHAT_AUTOPLAY_4G_KEY, 0) == 1 && true;
        }

        /// <summary>
        /// Writes the All-tab mask, the voice mask and both network toggles, then flushes
        /// PlayerPrefs. It is called from CloseChatSetting, so changes made in the dialog are
        /// persisted only on close.
        /// </summary>
        private void SafeSaveToPlayerConfig()
        {
            PlayerPrefs.SetInt(CHAT_CHANNEL_FLAG_KEY, (int)m_allChannelFilter[0]);
            PlayerPrefs.SetInt(CHAT_AUTOPLAY_KEY, (int)m_voiceFlagBits);
            PlayerPrefs.SetInt(CHAT_AUTOPLAY_WIFI_KEY, m_autoPlayOnWifi ? 1 : 0);
            PlayerPrefs.SetInt(CHAT_AUTOPLAY_4G_KEY, m_autoPlayOn4G ? 1 : 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Drops all chat instances and the item and fate detail caches used by chat links, and
        /// resets cooldown state, the send channel (to World) and the private target. Filter masks
        /// and voice settings are kept.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            WorldSingleton<ChatInstManager>.Instance().Clear();
            foreach (ChatCDHelper helper in m_channelCDHelper)
            {
                if (helper == null)
                {
                    continue;
                }
                helper.Clear();
            }
            m_sendChannel = (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD;
            m_privateTarget = string.Empty;
            WorldSingleton<ChatItemManager>.Instance().Clear();
            WorldSingleton<ChatFateManager>.Instance().Clear();
        }

        public override void Init()
        {
            base.Init();
            // Slot 0 acts as the marker for whether the helpers were built, so later Init calls
            // after Clear reuse the existing helpers and their configured channel types.
            if (m_channelCDHelper[0] == null)
            {
                for (int i = 0; i < (int)CHANNEL_TYPE.CHANNEL_MAX; i++)
                {
                    m_channelCDHelper[i] = new ChatCDHelper();
                    m_channelCDHelper[i].channelType = i;
                    // Cooldown seconds from config become milliseconds here, matching the division
                    // by 1000f applied to CDManager values in CanSendTo.
                    m_channelSendCDTime[i] = (uint)(GlobalValueData.CHAT_CHANNEL_CD[i] * 1000);
                }
            }
            // The preference load must come before any chat arrives, because CanPlayVoice and the
            // All-tab filter read the loaded values.
            SafeLoadFromPlayerConfig();
            OpenProfileDialog();
        }

        /// <summary>
        /// Advances every cooldown helper by the frame delta. The helpers are created in Init.
        /// </summary>
        public override void Update(float delta)
        {
            base.Update(delta);
            foreach (ChatCDHelper helper in m_channelCDHelper)
            {
                helper.Update(delta);
            }
        }

        /// <summary>
        /// Pushes raw text straight to the profile ticker with no parsing or instance creation.
        /// </summary>
        public void Test(string content)
        {
            ChatListItemData data = new ChatListItemData();
            data.chatInstID = 1; //底层分配得重头来
            data.chatContent = content;
            if (m_profileDlg != null)
            {
                m_profileDlg.SetChatContent(content);
            }
        }

        #endregion

        #region net

        /// <summary>
        /// A notice takes one of three routes. Table notices carry "id#arg1#arg2..." in content:
        /// for example "1203#Bob#5" gives id 1203 and two arguments, "Bob" and "5". A positive
        /// content_id with a matching NPC dialog template shows that template's text under "SYSTEM"
        /// or an NPC name. Content id 0 shows content as is.
        /// </summary>
        private void OnNetNotifySystemNotice(TELNERIO.Proto.CS2C_Channel.NotifySystemNotice response)
        {
            //区别系统公告和表格公告
            if (response.content_id == (ushort)SYSTEM_NOTICE_ID.CONTENT_ID_TABLE)
            {
                string[] id_param = response.content.Split('#');
                if (id_param == null || id_param.Length == 0)
                {
                    Module.Log.Error("ChatLogic.OnNetNotifySystemNotice parse error:" + response.content);
                    return;
                }
                // A non-numeric id or argument failure is caught and logged, and the method then
                // falls through to the content_id checks below instead of returning.
                try
                {
                    int id = int.Parse(id_param[0]);
                    // The argument count is the part count minus the leading id, so "1203" alone
                    // builds an empty argument set.
                    SystemInfoArgs args = new SystemInfoArgs((ushort)(id_param.Length - 1));
                    for (int i = 0; i < id_param.Length - 1; i++)
                    {
                        args.SetValue(i, id_param[i + 1]);
                    }
                    SystemInfoManager.Instance().ShowSystemInfo(id, args);
                    return;
                }
                catch (System.Exception e)
                {
                    Module.Log.Error("ChatLogic.OnNetNotifySystemNotice exception:" + e.Message);
                }
            }
            //dialog.tlv中的对话ID有效，则优先级最高
            if (response.content_id > 0)
            {
                // Dialog text is parsed with an empty argument set, so any placeholders in it
                // receive no values.
                NPCDialogTemplate dialog = NPCDialogData.Instance().GetDialogTemplate((int)response.content_id);
                if (dialog != null)
                {
                    SystemInfoArgs infoArg = new SystemInfoArgs(0);//暂时没有上服务器的打算
                    string content = m_parser.ParseText(dialog.Info, infoArg);
                    if (response.name == "SYSTEM")
                    {
                        //系统公告
                        AddMessage(response.name, content, response.text_pos_value);
                    }
                    else
                    {
                        // A non-"SYSTEM" name is expected to be a numeric NPC template id. Text
                        // that cannot be parsed as ushort is logged and the notice is dropped, and
                        // an unknown NPC id is dropped silently.
                        ushort npcID = 0;
                        try
                        {
                            npcID = ushort.Parse(response.name);
                            NPCTemplate npc = NPCTemplateData.Instance().GetNPCTemplate(npcID);
                            if (npc != null)
                            {
                                AddMessage(npc.Name, content, response.text_pos_value);
                            }
                        }
                        catch (System.Exception e)
                        {
                            Module.Log.Error("ChatLogic.OnNetNotifySystemNotice npcID:" + e.Message);
                        }
                    }
                }
            }
            //内容有效
            if (response.content_id == 0 && !string.IsNullOrEmpty(response.content))
            {
                AddMessage(response.name, response.content, response.text_pos_value);
            }
        }

        /// <summary>
        /// Routes one notice by the bit flags in ext: the marquee bit shows it as a scrolling
        /// banner and the info bit adds it to the info channel. Both, one or neither may fire.
        /// </summary>
        private void AddMessage(string senderName, string content, ushort ext)
        {
            // Newlines are flattened only for the single-line marquee. The info channel still gets
            // the original content.
            string uiText = content.Replace('\n', ' ');
            if (BitHelper.CheckBit(ext, (ushort)TELNERIO.Common.ChannelDef.ChannelFlag.CF_MARQUEE) != 0)
            {
                MainUILogic.Instance().AddGallop(uiText, 1, 1);
            }
            if (BitHelper.CheckBit(ext, (ushort)TELNERIO.Common.ChannelDef.ChannelFlag.CF_INFO) != 0)
            {
                AddChatText((int)CHANNEL_TYPE.CHANNEL_TYPE_INFO, content);
            }
        }

        #endregion

        #region dialog

        /// <summary>
        /// The first open loads ChatPanel.dat asynchronously and finishes in the progress callback;
        /// later opens reuse the existing dialog.
        /// </summary>
        public void OpenChatDialog()
        {
            if (m_chatDialog == null)
            {
                UIAssets.LoadUIPanel("ChatPanel.dat", OnLoadChatPanelProgress);
            }
            else
            {
                InternalOpenChatDialog();
            }
        }

        /// <summary>
        /// Only a progress of 1 or more completes the open, so partial progress reports do nothing.
        /// </summary>
        private void OnLoadChatPanelProgress(float progress)
        {
            if (progress >= 1f)
            {
                InternalOpenChatDialog();
            }
        }

        /// <summary>
        /// Show is called before the channel label is set because SafeSetSendChannelWords does
        /// nothing while the dialog is hidden. The label is refreshed on first creation or when the
        /// dialog was previously closed.
        /// </summary>
        private void InternalOpenChatDialog()
        {
            bool needInit = false;
            bool needRefresh = false;
            if (m_chatDialog == null)
            {
                m_chatDialog = UIAssets.CreateDialog<ChatDialog>("ChatPanel.dat", "ChatDialog");
                AddDialog(m_chatDialog);
                needInit = true;
            }
            else
            {
                needRefresh = m_chatDialog.HasClose;
            }
            m_chatDialog.Show();
            GUIDialogManager.Instance().AddDialog(m_chatDialog, true);
            if (needInit)
            {
                m_chatDialog.SetSelectTab(0); //选中第一个
            }
            if (needInit || needRefresh)
            {
                SafeSetSendChannelWords(m_sendChannel);
            }
            // Reapplies the input hint and enabled state for the current send channel. For the
            // private channel it returns before touching the button, leaving the label to
            // SafeSetPrivateInfo below.
            OnTriggerSendChannel(m_sendChannel);
            //填充最新数据
            ReloadChat();
            if (m_sendChannel == (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE)
            {
                SafeSetPrivateInfo();
            }
            else
            {
                m_chatDialog.SetPrivateName(string.Empty);
            }
        }

        /// <summary>
        /// Shows the channel's localized name in its configured color on the send button. The
        /// channel value indexes the name and color tables directly.
        /// </summary>
        private void SafeSetSendChannelWords(int channel)
        {
            if (m_chatDialog == null || !m_chatDialog.IsShow())
            {
                return;
            }
            string str = GlobalStringData.CHAT_CHANNEL_NAME[channel];
            str = GlobalStringData.FormatColorText(str, GlobalStringData.CHAT_CHANNEL_COLOR[channel]);
            m_chatDialog.SetChannelButton(str);
        }

        #endregion

        #region private chat

        /// <summary>
        /// Switches sending to private chat with roleName. When the dialog is not visible it is
        /// opened, and the open path applies the private label because m_sendChannel is already
        /// private by then.
        /// </summary>
        public void PrivateChatTo(string roleName)
        {
            m_privateTarget = roleName;
            m_sendChannel = (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE;
            if (m_chatDialog && m_chatDialog.IsShow())
            {
                SafeSetPrivateInfo();
            }
            else
            {
                OpenChatDialog();
            }
        }

        /// <summary>
        /// Resolves the id through the player info cache filled by incoming speech. Unknown ids
        /// show a "no player" notice instead of opening chat.
        /// </summary>
        public void PrivateChatTo(ulong roleID)
        {
            PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(roleID);
            if (playerInfo == null)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_PLAYER);
            }
            else
            {
                PrivateChatTo(playerInfo.roleName);
            }
        }

        public void CopyName(ulong roleID)
        {
            PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(roleID);
            if (playerInfo == null)
            {
                Module.Log.Error("ChatLogic.PrivateChatTo no playerInfo:" + roleID);
            }
        }

        /// <summary>
        /// Puts "to target" text on the send button, fills the private name field and selects the
        /// private tab.
        /// </summary>
        private void SafeSetPrivateInfo()
        {
            string str = string.Format(GlobalStringData.CHAT_PRIVATE_TARGET, m_privateTarget);
            if (m_chatDialog == null)
            {
                return;
            }
            m_chatDialog.SetChannelButton(str);
            m_chatDialog.SetPrivateName(m_privateTarget);
            m_chatDialog.SetSelectTab(UI_CHANNEL_PRIVATE);
        }

        #endregion

        #region convert to message

        /// <summary>
        /// Maps a tab index to the protocol channel used for sending and for the per-channel
        /// history container. All and World both map to World, System maps to Info, and any other
        /// index is logged and treated as World.
        /// </summary>
        private int GetChannelByUIChannel(int uiChannel)
        {
            switch (uiChannel)
            {
                case UI_CHANNEL_ALL:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD;
                case UI_CHANNEL_WORLD:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD;
                case UI_CHANNEL_FACTION:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_FACTION;
                case UI_CHANNEL_TEAM:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_TEAM;
                case UI_CHANNEL_PRIVATE:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE;
                case UI_CHANNEL_AOI:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_AOI;
                case UI_CHANNEL_GUILD:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_MEDIUM_GUILD;
                case UI_CHANNEL_SYSTEM:
                    return (int)CHANNEL_TYPE.CHANNEL_TYPE_INFO;
                default:
                    Module.Log.Error("ChatLogic.GetChannelByUIChannel unhandle type:" + uiChannel);
                    break;
            }
            return (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD;
        }

        /// <summary>
        /// Converts a protocol channel type into its filter bit. Unknown types are logged and give
        /// 0, which no mask test will match.
        /// </summary>
        private uint GetChannelFlag(int channel)
        {
            switch (channel)
            {
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_WORLD;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_FACTION:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_FACTION;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_MEDIUM_GUILD:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_MEDIUM_GUILD;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_TEAM:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_TEAM;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_PRIVATE;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_INFO:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_INFO;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_AOI:
                    return (uint)CHANNEL_FILTER_INFO.CHANNEL_FILTER_AOI;
                default:
                    Module.Log.Error("ChatLogic.GetChannelFlag unhandle type:" + channel);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds the visible list from history. It walks newest to oldest across at most
        /// MAX_HISTORY_COUNT entries, counting skipped ones, then adds the picks back oldest first
        /// so the list reads top-down in time. With 80 stored entries, indexes 79 down to 30 are
        /// examined.
        /// </summary>
        private void ReloadChat()
        {
            List<World.ChatInst> dataList = GetChannelInstList();
            if (dataList == null)
            {
                return;
            }
            m_chatDialog.RemoveAllItem();
            int maxCount = MAX_HISTORY_COUNT;
            int count = dataList.Count;
            ChatInst chatInst = null;
            for (int i = count - 1; i >= 0 && maxCount > 0; --i, --maxCount)
            {
                chatInst = dataList[i];
                if (chatInst == null)
                {
                    continue;
                }
                // Only the All tab filters here: its per-channel containers are not separated, so
                // the user's All mask decides which channels appear. Other tabs already receive a
                // single-channel list from GetChannelInstList.
                if (m_channelFilterIndex == UI_CHANNEL_ALL)
                {
                    if (BitHelper.CheckBit((uint)m_allChannelFilter[m_channelFilterIndex],
                        GetChannelFlag(chatInst.channelType)) == 0)
                    {
                        continue;
                    }
                }
                m_tempList.Add(chatInst);
            }
            for (int i = m_tempList.Count - 1; i >= 0; --i)
            {
                chatInst = m_tempList[i];
                InternalAddChat(chatInst);
            }
            m_tempList.Clear();
        }

        /// <summary>
        /// Tests a channel against the current tab's mask. On single-channel tabs this matches only
        /// that tab's channel; on All it follows the user mask.
        /// </summary>
        private bool IsMatchCurrentChannelIndex(ushort channelType)
        {
            uint flag = GetChannelFlag(channelType);
            return BitHelper.CheckBit((uint)m_allChannelFilter[m_channelFilterIndex], flag) != 0;
        }

        /// <summary>
        /// Converts an instance to display text once and caches it on the instance, so later
        /// reloads reuse the string instead of parsing again. The list item comes from SimplePool.
        /// </summary>
        private void InternalAddChat(ChatInst chatInst)
        {
            if (m_chatDialog == null || chatInst == null)
            {
                return;
            }
            ChatListItemData itemData = SimplePool<ChatListItemData>.FromPool();
            itemData.chatInstID = chatInst.chatInstID;
            if (string.IsNullOrEmpty(chatInst.showContent))
            {
                chatInst.showContent = ConvertChatInstToShowString(chatInst);
            }
            itemData.chatContent = chatInst.showContent;
            m_chatDialog.AddItem(itemData);
        }

        /// <summary>
        /// Adds a local-only text on the given channel with no speaker or target, so it arrives
        /// through the same listener path as server speech.
        /// </summary>
        public void AddChatText(int channelType, string content)
        {
            WorldSingleton<ChatInstManager>.Instance().AddChatInst((ushort)channelType, 0, string.Empty, 0,
                 content, 0, string.Empty, 0);
        }

        /// <summary>
        /// Builds one history line: an optional VIP icon, a clickable name link "R&lt;roleId&gt;",
        /// the parsed content, and the whole line wrapped in the channel's color. Private lines
        /// name the other party, using the target when the local player spoke and the speaker
        /// otherwise.
        /// </summary>
        private string ConvertChatInstToShowString(ChatInst chatInst)
        {
            string str;
            string vipImg = string.Empty;
            // Private lines skip the VIP icon.
            if (!chatInst.IsPrivate())
            {
                vipImg = GetLevelHtmlInfo(chatInst.speakerData);
            }
            string channelName = GlobalStringData.CHAT_CHANNEL_NAME[chatInst.channelType];
            string channelColor = GlobalStringData.CHAT_CHANNEL_COLOR[chatInst.channelType];
            // Must be set before ParseContent below, because voice tokens in this content link
            // their local id to this instance id.
            m_lastChatInstID = chatInst.chatInstID;
            string subStr;
            string linkStr;
            string chatText = ParseContent(chatInst.content);
            // When the config switch is 1, the local player's own message text gets its own color
            // inside the channel-colored line.
            if (IsChatSelfSpeakWholeTextColor() && chatInst.speakerID == MainPlayer.Instance().GetRoleID())
            {
                chatText = GlobalStringData.FormatColorText(chatText, GlobalStringData.CHAT_SELF_SPEAK_COLOR);
            }
            bool isOthers = chatInst.speakerID != MainPlayer.Instance().GetRoleID();
            if (chatInst.channelType == (ushort)CHANNEL_TYPE.CHANNEL_TYPE_INFO)
            {
                str = string.Format(GlobalStringData.CHAT_INFO_FORMAT, channelName, chatText);
                // Info lines take the color entry at index 5 instead of their own channel's entry.
                channelColor = GlobalStringData.CHAT_CHANNEL_COLOR[5];
            }
            else if (chatInst.channelType == (ushort)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE)
            {
                if (chatInst.speakerID == MainPlayer.Instance().GetRoleID())
                {
                    // The link payload "R<id>" is what OnTriggerLink parses to open the role menu
                    // for that player.
                    linkStr = string.Format("R{0}", chatInst.targetID);
                    subStr = GlobalStringData.FormatLinkText(chatInst.targetName, linkStr, isOthers);
                    subStr = string.Format("{0}{1}", vipImg, subStr);
                    str = string.Format(GlobalStringData.CHAT_PRIVATE_TO, channelName, subStr, chatText);
                }
                else
                {
                    linkStr = string.Format("R{0}", chatInst.speakerID);
                    subStr = GlobalStringData.FormatLinkText(chatInst.speakerName, linkStr, isOthers);
                    subStr = string.Format("{0}{1}", vipImg, subStr);
                    str = string.Format(GlobalStringData.CHAT_PRIVATE_FROM, channelName, subStr, chatText);
                }
            }
            else
            {
                linkStr = string.Format("R{0}", chatInst.speakerID);
                subStr = GlobalStringData.FormatLinkText(chatInst.speakerName, linkStr, isOthers);
                subStr = string.Format("{0}{1}", vipImg, subStr);
                str = string.Format(GlobalStringData.CHAT_PLAYER_CHAT, channelName, subStr, chatText);
            }
            str = GlobalStringData.FormatColorText(str, channelColor);
            return str;
        }

        private bool IsChatSelfSpeakWholeTextColor()
        {
            return GlobalValueData.CHAT_SELF_SPEAK_COLOR_SWITCH == 1;
        }

        public void TestAnalyzeVipLevel(uint level)
        {
            ushort vipLevel = AnalyzeVIPLevel(level);
            Module.Log.Info("vip等级的解析测试结果为vipLevel:" + vipLevel);
        }

        /// <summary>
        /// Takes the top byte of the packed speaker data. For example, 0x05000010 shifted right by
        /// 24 gives 5.
        /// </summary>
        private ushort AnalyzeVIPLevel(uint data)
        {
            data >>= 24;
            data &= 0xFF;
            return (ushort)data;
        }

        /// <summary>
        /// Returns the VIP icon followed by a space, or nothing when review mode is on or the level
        /// is 0 or has no entry in the image table.
        /// </summary>
        private string GetLevelHtmlInfo(uint level)
        {
            //复盘模式下是假数据，这里判断
            if (GameConfig.REVIEW)
            {
                return string.Empty;
            }
            ushort vipLevel = AnalyzeVIPLevel(level);
            string[] imgNames = GlobalStringData.VIP_LEVEL_IMG;
            if (vipLevel < 1 || vipLevel >= imgNames.Length)
            {
                return string.Empty;
            }
            return string.Format("{0} ", imgNames[vipLevel]);
        }

        ///<summary>
        ///12|{F1,1}122|{I2980293,55602,2133,0,0,5}1231| 解析完成是3整个行
        ///</summary>
        private string ParseContent(string originContetns)
        {
            // Copies plain text and hands each "{...}" token to AnlyzeID. Any character after '{'
            // starts a token, and the closing '}' expands it in place. For example, "hi{F1,1}!"
            // yields "hi", then the fate link for template 1 level 1, then "!".
            if (string.IsNullOrEmpty(originContetns))
            {
                return originContetns;
            }
            // Both shared builders are emptied first, since they keep leftovers from the previous
            // parse.
            s_textBuilder.Remove(0, s_textBuilder.Length);
            s_idBuilder.Remove(0, s_idBuilder.Length);
            char[] tArray = originContetns.ToCharArray();
            int textLen = tArray.Length;
            char c, t;
            bool isID = false;
            for (int i = 0; i < textLen; ++i)
            {
                c = tArray[i];
                switch (c)
                {
                    case '{':
                        // A '{' as the last character has no token letter after it, so it is kept
                        // as plain text.
                        if (i + 1 < textLen)
                        {
                            t = tArray[i + 1];
                            switch (t)
                            {
                                case 'F':
                                case 'I':
                                case 'S':
                                case 'T':
                                case 'L':
                                    isID = true;
                                    // The token letter is consumed here so the loop continues with
                                    // the token's body.
                                    i++;
                                    s_idBuilder.Append(t);
                                    break;
                                default:
                                    isID = true;
                                    i++;
                                    s_idBuilder.Append(t);
                                    break;
                            }
                        }
                        else
                        {
                            s_textBuilder.Append(c);
                        }
                        break;
                    // A '}' outside a token is literal. Inside a token it triggers expansion, then
                    // the id buffer is emptied for the next token.
                    case '}':
                        if (isID)
                        {
                            isID = false;
                            AnlyzeID();
                            s_idBuilder.Remove(0, s_idBuilder.Length);
                        }
                        else
                        {
                            s_textBuilder.Append(c);
                        }
                        break;
                    default:
                        if (isID)
                        {
                            s_idBuilder.Append(c);
                        }
                        else
                        {
                            s_textBuilder.Append(c);
                        }
                        break;
                }
            }
            // A token left unclosed at the end of the text is discarded, because its characters
            // only went to the id buffer.
            return s_textBuilder.ToString();
        }

        /// <summary>
        /// Expands one token from s_idBuilder into s_textBuilder. The first letter picks the kind
        /// and the rest is a comma list. A token whose fields cannot be parsed adds nothing, while
        /// an unknown letter is looked up as an expression name.
        /// </summary>
        private void AnlyzeID()
        {
            string idText = s_idBuilder.ToString();
            if (string.IsNullOrEmpty(idText))
            {
                return;
            }
            if (idText.Length < 1)
            {
                s_textBuilder.Append(idText);
                return;
            }
            switch (idText[0])
            {
                // Location "L<map>,<seq>,<x>,<z>". A nonzero sequence id selects the long format.
                // The link payload is the full token, so clicking re-parses it in OnTriggerLink.
                // An unknown map still yields a link with empty text.
                case 'L':
                    string locationText = idText.Substring(1);
                    ushort mapID = 0;
                    int x, z;
                    int seqID = 0;
                    if (GetLocationInfo(locationText, out mapID, out seqID, out x, out z))
                    {
                        MapDisplay display = MapDisplayData.Instance().GetMapDisplay(mapID);
                        string showText = string.Empty;
                        if (display != null)
                        {
                            if (seqID != 0)
                            {
                                showText = string.Format(GlobalStringData.CHAT_LOCAIONT_FORMAT_LONG, display.LogicMapName, x, z, seqID);
                            }
                            else
                            {
                                showText = string.Format(GlobalStringData.CHAT_LOCATION_FORMAT, display.LogicMapName, x, z);
                            }
                        }
                        string location = GlobalStringData.FormatLinkText(showText, idText, false);
                        s_textBuilder.Append(location);
                    }
                    break;
                case 'I'://Item's id
                    string itemText = idText.Substring(1);
                    ulong itemID, roleID;
                    uint itemTemplateID;
                    uint destroyTime;
                    uint itemStatusFlag;
                    int strengthen_level;
                    // The item fields are copied into ChatItemManager so a click can show full
                    // details by item id. The visible text is the template name in brackets,
                    // colored by quality, and is added only if the template exists.
                    if (GetItemInstInfo(itemText, out itemID, out itemTemplateID, out destroyTime, out itemStatusFlag, out roleID, out strengthen_level))
                    {
                        //填充逻辑上游戏会触发的动态物件数据
                        ItemInstData itemData = new ItemInstData();
                        itemData.inst_id = itemID;
                        itemData.template_id = (ushort)itemTemplateID;
                        itemData.destroy_time = destroyTime;
                        itemData.status_flag = (ushort)itemStatusFlag;
                        // advance_pro receives the role id from the token's fifth field.
                        itemData.advance_pro = roleID;
                        itemData.strengthen_level = (ushort)strengthen_level;
                        WorldSingleton<ChatItemManager>.Instance().AddItemInst(itemData);
                        ItemTemplate template =
                            ItemTemplateData.Instance().GetItemTemplate(itemTemplateID, true);
                        if (template != null)
                        {
                            string link = string.Format(GlobalStringData.SQUARE_FORMAT, template.Name);
                            link = GlobalStringData.FormatColorText(link, GlobalStringData.ITEM_QUALITY_COLOR[(int)template.Quality]);
                            string detail = GlobalStringData.FormatLinkText(link, idText, false);
                            s_textBuilder.Append(detail);
                        }
                    }
                    break;
                case 'F': // fate id
                    string fateText = idText.Substring(1);
                    ushort fateTemplateID;
                    ushort fateLevel;
                    if (GetFateInfo(fateText, out fateTemplateID, out fateLevel))
                    {
                        //填充逻辑上游戏会触发的动态物件数据
                        FateData fateData = new FateData();
                        fateData.fate_id = fateTemplateID;
                        fateData.level = fateLevel;
                        // ChatFateManager assigns an instance id. The link is "F<instId>" rather
                        // than the template fields, so OnTriggerLink looks the fate up by that id.
                        // An id of 0 adds nothing.
                        uint fateInstID = WorldSingleton<ChatFateManager>.Instance().AddFateInst(fateData);
                        if (fateInstID > 0)
                        {
                            FateTemplate template =
                                FateTemplateData.Instance().GetFateTemplate(fateTemplateID);
                            if (template != null)
                            {
                                string fate = string.Format(GlobalStringData.SQUARE_FORMAT, template.Name);
                                fate = GlobalStringData.FormatColorText(fate, GlobalStringData.ITEM_QUALITY_COLOR[(int)template.Quality]);
                                string fateLink = string.Format("F{0}", fateInstID);
                                string fateDetail = GlobalStringData.FormatLinkText(fate, fateLink, false);
                                s_textBuilder.Append(fateDetail);
                            }
                        }
                    }
                    break;
                // Team ad "T<map>,<checkpoint>", built by AddChatInstOfTeamWorldAD. The first
                // field is used as the map id for the display name, and the whole token is passed
                // as the second argument of the ad format.
                case 'T':
                    string teamText = idText.Substring(1);
                    ushort teamLevel;
                    ushort teamGameLevelID;
                    if (GetTeamInfo(teamText, out teamLevel, out teamGameLevelID))
                    {
                        MapDisplay display = MapDisplayData.Instance().GetMapDisplay(teamLevel);
                        if (display != null)
                        {
                            string teamAD = string.Format(GlobalStringData.TEAM_WORLD_AD, display.LogicMapName, idText);
                            s_textBuilder.Append(teamAD);
                        }
                    }
                    break;
                // A voice token is written back into the text unchanged as "{S<local>,<server>}",
                // and its local id is tied to m_lastChatInstID in ChatVoiceManager.
                case 'S':
                    string speakText = idText.Substring(1);
                    string localID;
                    string serverID;
                    if (GetSpeakInfo(speakText, out localID, out serverID))
                    {
                        WorldSingleton<ChatVoiceManager>.Instance().UpdateChatVoiceChatID(localID, m_lastChatInstID);
                        s_textBuilder.AppendFormat("{{S{0},{1}}}", localID, serverID);
                    }
                    break;
                default:
                    // Any other token is taken as an expression name. A known name becomes its
                    // emoticon, and an unknown one is drawn back with its braces.
                    ChatExpressionTemplate expression = ChatExpressionData.Instance().GetTemplate(idText);
                    if (expression == null)
                    {
                        s_textBuilder.Append(string.Format("{{{0}}}", idText)); //不认识的模板，还是画回去
                    }
                    else
                    {
                        s_textBuilder.Append(expression.Emoticon);
                    }
                    break;
            }
        }

        /// <summary>
        /// All reads the shared full history; other tabs read the container for their mapped
        /// protocol channel.
        /// </summary>
        private List<World.ChatInst> GetChannelInstList()
        {
            if (m_channelFilterIndex == UI_CHANNEL_ALL)
            {
                return WorldSingleton<ChatInstManager>.Instance().chatInsts;
            }
            return WorldSingleton<ChatInstManager>.Instance().GetChatInstContainer(GetChannelByUIChannel(m_channelFilterIndex));
        }
        #endregion

        #region chat send text

        /// <summary>
        /// Switches the history tab, reloads its lines and moves sending to the tab's channel. The
        /// private name is set first and is blank unless the tab maps to private.
        /// </summary>
        public void OnTriggerReceiveChannel(int channel)
        {
            m_channelFilterIndex = channel;
            int sendChannel = GetChannelByUIChannel(m_channelFilterIndex);
            string privateName = string.Empty;
            if (sendChannel == (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE)
            {
                privateName = m_privateTarget;
            }
            if (m_chatDialog != null)
            {
                m_chatDialog.SetPrivateName(privateName); //先设置这个才能重新加载文字
            }
            ReloadChat();
            OnTriggerSendChannel(sendChannel);
        }

        /// <summary>
        /// Info and private have no entry on the send-channel button, so OnTriggerSendChannel
        /// leaves the label alone for them.
        /// </summary>
        public bool IsIgnoreSendChannel(int sendChannel)
        {
            //系统 个人 这些频道不显示
            if (sendChannel == (int)CHANNEL_TYPE.CHANNEL_TYPE_INFO)
            {
                return true;
            }
            if (sendChannel == (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Speech from shielded roles is dropped before anything is cached. Both names go into
        /// PlayerInfoManager so that PrivateChatTo by id can resolve them later.
        /// </summary>
        private void OnNetNotifyPlayerSpeak(TELNERIO.Proto.CS2C_Channel.NotifyPlayerSpeak response)
        {
            //在这里要屏蔽一下
            if (WorldSingleton<FriendDataManager>.Instance().IsShieldByRoleID(response.speaker_id))
            {
                return;
            }
            PlayerInfoManager.Instance().AddPlayerInfo(response.speaker_id, response.speaker_name);
            PlayerInfoManager.Instance().AddPlayerInfo(response.target_id, response.target_name);
            WorldSingleton<ChatInstManager>.Instance().AddChatInst((ushort)response.channel_type, response.speaker_id, response.speaker_name, response.speaker_data,
                response.content, response.target_id, response.target_name, response.target_data);
        }

        /// <summary>
        /// Only the cooldown and GM-ban codes reach the player; any other code is only logged.
        /// </summary>
        private void OnNetNotifyPlayerSpeakResult(TELNERIO.Proto.CS2C_Channel.NotifyPlayerSpeakResult response)
        {
            switch (response.result_code)
            {
                case TELNERIO.Proto.CS2C_Channel.PlayerSpeakResultType.PSRT_FAIL_IN_CD:
                    SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_CHANNEL_RUNNING_CD_PREFORMAT);
                    break;
                case TELNERIO.Proto.CS2C_Channel.PlayerSpeakResultType.PSRT_FAIL_GM_BAN:
                    SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_ACCOUNT_BANNED);
                    break;
                default:
                    Module.Log.Error("ChatLogic.OnNetNotifyPlayerSpeakResult result code" + response.result_code);
                    break;
            }
        }

        /// <summary>
        /// Creates a local World-channel team ad that is never sent to the server. adContent takes
        /// the speaker name slot, and the remaining time goes into the top byte of the speaker data
        /// slot, so values above 255 lose their high bits: 300 (0x12C) keeps only 0x2C.
        /// </summary>
        public void AddChatInstOfTeamWorldAD(ushort mapTemplateID, ushort checkpointTemplateID, uint searchingTime, string adContent)
        {
            string teamMap = string.Format("{{T{0},{1}}}", mapTemplateID, checkpointTemplateID);
            uint flag = searchingTime << 24; //剩余时间
            WorldSingleton<ChatInstManager>.Instance().AddChatInst((ushort)CHANNEL_TYPE.CHANNEL_TYPE_WORLD, 0, adContent, flag,
                 teamMap, 0, string.Empty, 0);
        }

        //发送聊天到服务器
        public bool OnTriggerSendChat(string str, bool checkTooShort = true)
        {
            // The client checks in CanSendTo run only when DebugLogic enables them. Otherwise the
            // server alone decides, through the speak-result notice.
            if (DebugLogic.Instance().GetClientPreCheck() && !CanSendTo(ref str))
            {
                return false;
            }
            str = NGUIText.StripSymbols(str); //移除特殊符号
            // Link senders pass checkTooShort false, so generated tokens skip the configured byte
            // limit, though not the 300-byte check in CanSendTo.
            if (checkTooShort && !StringValidateManager.Instance().CheckLength(
                str, 1, GlobalValueData.CHAT_MAX_BYTES, GameConfig.LANG))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_SPEAK_TOO_SHORT);
                return false;
            }
            //全服检查
            str = StringValidateManager.Instance().ReplaceForbiddenWord(str);
            //整个逻辑的发生由客户端先观察，所以消息的发起权在客户端，但具体能否成功要看服务器的返回了
            m_channelCDHelper[m_sendChannel].AddRemainTime(
                GlobalValueData.CHAT_CHANNEL_CALTIME[m_sendChannel],
                GlobalValueData.CHAT_CHANNEL_COUNT[m_sendChannel],
                GlobalValueData.CHAT_CHANNEL_BANTIME[m_sendChannel]);
            ProtoUnitCD cdInfo = new ProtoUnitCD();
            cdInfo.type = (byte)CDType.CHANNEL;
            cdInfo.id = (ushort)m_sendChannel;
            cdInfo.remain_cd = m_channelSendCDTime[m_sendChannel];
            WorldSingleton<CDManager>.Instance().AddCD(cdInfo);
            var static_speak = new TELNERIO.Proto.C2CS_Channel.NotifyPlayerSpeak();
            static_speak.channel_type = (ushort)m_sendChannel;
            static_speak.content = str;
            static_speak.target_name = string.Empty;
            static_speak.vip_level = WorldSingleton<VIPDataManager>.Instance().GetVIPLevel();
            static_speak.pets = new List<TELNERIO.Common.PetInstDef.PetInst>();
            // target_name is filled only for private chat; every other channel sends it empty.
            if (static_speak.channel_type == (ushort)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE)
            {
                static_speak.target_name = m_privateTarget;
            }
            CommManager.Instance().Send(static_speak);
            if (m_chatDialog != null)
            {
                m_chatDialog.ClearSendContent();
            }
            return true;
        }

        /// <summary>
        /// Checks length (1 to 300), then the channel's requirement: level for World, a team, a
        /// guild, a nonzero faction level, or a private target. Finally it checks cooldown. Each
        /// failure shows its own notice and returns false.
        /// </summary>
        private bool CanSendTo(ref string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            if (!StringValidateManager.Instance().CheckLength(
                content, 1, 300, GameConfig.LANG))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_SPEAK_TOO_SHORT);
                return false;
            }
            switch (m_sendChannel)
            {
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD:
                    if (MainPlayer.Instance().GetLevel() < GlobalValueData.CHAT_WORLD_CHANNEL_LEVEL)
                    {
                        SystemInfoArgs args = new SystemInfoArgs(1);
                        args.SetValue(0, GlobalValueData.CHAT_WORLD_CHANNEL_LEVEL);
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_WORLD_LIMITLEVEL, args);
                        return false;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_TEAM:
                    if (!(WorldSingleton<TeamDataManager>.Instance().HasTeam()))
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_TEAM);
                        return false;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_MEDIUM_GUILD:
                    if (!(GuildDataManager.Instance().HasGulid()))
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_GUILD);
                        return false;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_FACTION:
                    if (MainPlayer.Instance().GetFactionLevel() == 0)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_FACTION);
                        return false;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_PRIVATE:
                    if (string.IsNullOrEmpty(m_privateTarget))
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_PLAYER);
                        return false;
                    }
                    break;
            }
            // Either the local helper or CDManager can block. The larger remaining time is shown
            // rounded up: 2500 ms from CDManager gives 2.5, against 1.2 from the helper, so the
            // notice shows 3.
            if (m_channelCDHelper[m_sendChannel].IsCD() ||
              WorldSingleton<CDManager>.Instance().IsChannelInCD((uint)m_sendChannel)) //这个时候不合法
            {
                //取最大的时间
                float remainCD0 = (float)WorldSingleton<CDManager>.Instance().GetUnitCD((ushort)CDType.CHANNEL, (uint)m_sendChannel) / 1000f;
                float remainCD1 = m_channelCDHelper[m_sendChannel].GetCDTime();
                int remainCD = Mathf.CeilToInt(Mathf.Max(remainCD0, remainCD1));
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, remainCD);
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_CHANNEL_RUNNING_CD_PREFORMAT, args);
                return false;
            }
            return true;
        }
        #endregion

        #region set talking way
        //切换发言频道
        public void OnTriggerSendChannel(int channel)
        {
            // Sets the input hint and whether typing is allowed. Team, faction and guild are
            // blocked with a notice when the player lacks membership, and info is never writable.
            bool enableInput = true;
            string hint = GlobalStringData.CHAT_INPUT;
            switch (channel)
            {
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_TEAM:
                    if (!(WorldSingleton<TeamDataManager>.Instance().HasTeam()))
                    {
                        enableInput = false;
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_TEAM);
                        hint = GlobalStringData.CHAT_NO_TEAM;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_FACTION:
                    if (MainPlayer.Instance().GetFactionLevel() == 0)
                    {
                        enableInput = false;
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_FACTION);
                        hint = GlobalStringData.CHAT_NO_FACTION;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_MEDIUM_GUILD:
                    if (!(GuildDataManager.Instance().HasGulid()))
                    {
                        enableInput = false;
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_NOTICE_ID.CHAT_NO_GUILD);
                        hint = GlobalStringData.CHAT_NO_MEDIUM_GUILD;
                    }
                    break;
                case (int)CHANNEL_TYPE.CHANNEL_TYPE_INFO:
                    hint = GlobalStringData.CHAT_NO_INPUT;
                    enableInput = false;
                    break;
                default:
                    hint = GlobalStringData.CHAT_INPUT;
                    enableInput = true;
                    break;
            }
            if (m_chatDialog != null)
            {
                m_chatDialog.SetChatText(hint);
                m_chatDialog.SetChatInputEnabled(enableInput);
            }
            // The channel is stored even when input is disabled, so a later send or dialog reopen
            // still uses it.
            m_sendChannel = channel;
            if (!enableInput)
            {
                return;
            }
            // Private and info return here so the button keeps the private-target label set
            // elsewhere.
            if (IsIgnoreSendChannel(m_sendChannel))
            {
                return;
            }
            SafeSetSendChannelWords(m_sendChannel);
            CloseSendChannelSettingDialog();
        }
        #endregion

        #region chat added 
        //添加了一个新聊天
        public void OnChatInstAdd(ChatInst inst)
        {
            // The flag is true only while this add is being handled, and only when the channel
            // qualifies for voice auto-play. It is cleared again before returning.
            m_chatFlagUpdated = false;
            uint flag = GetChannelFlag(inst.channelType);
            if (CanPlayVoice(flag))
            {
                m_chatFlagUpdated = true;
            }
            // The profile ticker goes first; it fills showContent and m_lastChatInstID for this
            // instance, which InternalAddChat then reuses.
            AddProfileChat(inst);
            // Lines are appended live only while the history dialog is visible and the current tab
            // accepts this channel. Otherwise the next ReloadChat picks them up.
            if (CanAddChatInfo() && IsMatchCurrentChannelIndex(inst.channelType))
            {
                InternalAddChat(inst);
            }
            if (CheckAndAddPrivateChat(inst))
            {
                UpdatePrivateText(inst);
            }
            m_chatFlagUpdated = false;
        }

        //是否可以增加聊天内容：面板可见
        private bool CanAddChatInfo()
        {
            return m_chatDialog != null && m_chatDialog.IsShow();
        }

        /// <summary>
        /// Shows the parsed message, without channel prefix or name, above the speaking player if
        /// that player is present in the area of interest. Texts with speaker id 0, such as local
        /// notices, are skipped.
        /// </summary>
        private void UpdatePrivateText(ChatInst inst)
        {
            if (inst.speakerID == 0)
            {
                return;
            }
            World.AoI.Player player = WorldSingleton<AoIObjectManager>.Instance().GetPlayerByRoleID(inst.speakerID);
            if (player == null)
            {
                return;
            }
            string content = ParseContent(inst.content);
            player.SetChatContent(content);
        }

        private bool CheckAndAddPrivateChat(ChatInst chatInst)
        {
            if (chatInst == null)
            {
                return false;
            }
            return false;
        }
        #endregion

        #region chat removed 
        //移除了一条聊天
        public void OnChatInstRemove(uint chatInstID, ushort channelType)
        {
            if (!CanAddChatInfo())
            {
                return;
            }
            if (!IsMatchCurrentChannelIndex(channelType))
            {
                return;
            }
            m_chatDialog.RemoveItem(chatInstID);
        }
        #endregion

        #region trigger chat flag
        //触发某个频道的开启或则关闭
        public void OnTriggerChannelFlag(uint flagBit, bool isAdd)
        {
            uint originBits = m_allChannelFilter[0];
            if (isAdd)
            {
                BitHelper.SetBit(ref originBits, flagBit);
            }
            else
            {
                BitHelper.ClearBit(ref originBits, flagBit);
            }
            if (originBits == m_allChannelFilter[0])
            {
                return;
            }
            m_allChannelFilter[0] = originBits;
            if (m_channelFilterIndex == UI_CHANNEL_ALL)
            {
                ReloadChat(); //当前的是全部频道
            }
            m_preventChannelSetClose = true;
        }

        public void PreventChannelClickClose()
        {
            m_preventChannelSetClose = true;
        }

        /// <summary>
        /// Only the in-memory toggle changes; it is saved with the rest on dialog close.
        /// </summary>
        public void SetAutoPlayOnWifi(bool isOpen)
        {
            if (m_autoPlayOnWifi == isOpen)
            {
                return;
            }
            m_autoPlayOnWifi = isOpen;
        }

        public void SetAutoPlayOn4G(bool isOpen)
        {
            if (m_autoPlayOn4G == isOpen)
            {
                return;
            }
            m_autoPlayOn4G = isOpen;
        }

        /// <summary>
        /// Both toggles off means never. Otherwise the channel bit must be in the voice mask. The
        /// Wi-Fi toggle needs Wi-Fi, while the mobile toggle accepts 4G or Wi-Fi.
        /// </summary>
        private bool CanPlayVoice(uint channelFlag)
        {
            if (!m_autoPlayOn4G && !m_autoPlayOnWifi)
            {
                return false;
            }
            if (BitHelper.CheckBit(m_voiceFlagBits, channelFlag) != 0)
            {
                if (m_autoPlayOnWifi && DebugLogic.IsWifi())
                {
                    return true;
                }
                if (m_autoPlayOn4G)
                {
                    if (DebugLogic.Is4G() || DebugLogic.IsWifi())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Toggles one channel bit in the voice mask. On a real change it keeps the settings dialog
        /// open and drops voice clips already queued under the old mask.
        /// </summary>
        public void OnTriggerVoiceFlag(uint channel, bool isAdd)
        {
            uint originBits = m_voiceFlagBits;
            if (isAdd)
            {
                BitHelper.SetBit(ref originBits, channel);
            }
            else
            {
                BitHelper.ClearBit(ref originBits, channel);
            }
            if (originBits == m_voiceFlagBits)
            {
                return;
            }
            m_voiceFlagBits = originBits;
            m_preventChannelSetClose = true;
            ChatVoiceLogic.Instance().ClearAllPendingVoice();
        }
        #endregion

        #region add message

        //发送当前坐标
        public void SendCurrentPosition()
        {
          // The format order makes "L<map>,<seq>,<x>,<z>", matching GetLocationInfo. Map 12,
          // sequence 3 and position (100.7, 55.2) give "{L12,3,100,55}", because the coordinates
          // are truncated to int.
          LocationEx pos = MainPlayer.Instance().GetLocationEx();
          string str = string.Format("{{L{0},{3},{1},{2}}}", 
            WorldSingleton<MapManager>.Instance().GetCurrentMap(),
            (int)pos.pos.x, (int)pos.pos.z,
            WorldSingleton<MapManager>.Instance().GetSceneSeqID());
          OnTriggerSendChat(str,false);
        }

        //发送物品信息
        public void SendItemInst(ulong itemID, int itemTemplateID, uint destroyTime, ushort statusFlag, ulong roleID, ushort strengthen_level)
        {
            // Six fields in the order GetItemInstInfo reads them, for example
            // "{I9001,55,0,0,42,5}". The length check is skipped for this generated text.
            string str = string.Format("{{I{0},{1},{2},{3},{4},{5}}}",
              itemID, itemTemplateID, destroyTime,statusFlag,roleID, strengthen_level);
            OnTriggerSendChat(str,false);
        }

        public void SendItemInst(ItemInst data)
        {
            if (data == null)
            {
                return;
            }
            SendItemInst(data.inst_id, data.template_id, data.destroy_time, data.status_flag, data.advance_pro, data.strengthen_level);
        }

        public void SendFateInst(FateInst data)
        {
            if (data == null)
            {
                return;
            }
            // Sends "{F<template>,<level>}". Each client that displays it registers its own fate
            // instance in AnlyzeID.
            string str = string.Format("{{F{0},{1}}}",
              data.fateTemplateID, data.fateLevel);
            OnTriggerSendChat(str,false);
        }
        #endregion

        #region chat setting

        public void OnClickedChannelSettingDialog()
        {
            m_preventChannelSetClose = true;
        }

        /// <summary>
        /// Sets the guard first so the click that opens the dialog is not handled by CheckClick as
        /// an outside click that would close it.
        /// </summary>
        public void OpenChannelSettingDialog()
        {
            m_preventChannelSetClose = true;
            if (m_chatSetting == null)
            {
                UIAssets.LoadUIPanel("ChatTopPanel.dat", OnProgressLoadChannelSettingDialog);
            }
            else
            {
                InternalOpenChannelSettingDialog();
            }
        }

        private void OnProgressLoadChannelSettingDialog(float progress)
        {
            if (progress >= 1f)
            {
                InternalOpenChannelSettingDialog();
            }
        }

        /// <summary>
        /// The open and close handlers are hooked only on creation. Opening loads the current masks
        /// and toggles into the dialog, and closing saves them.
        /// </summary>
        private void InternalOpenChannelSettingDialog()
        {
            if (m_chatSetting == null)
            {
                m_chatSetting = UIAssets.CreateDialog<ChannelSettingDialog>("ChatTopPanel.dat", "ChannelSettingDialog");
                AddDialog(m_chatSetting);
                m_chatSetting.openDialogHandle += OpenChatSetting;
                m_chatSetting.closeDialogHandle += CloseChatSetting;
            }
            m_chatSetting.Show();
        }

        private void OpenChatSetting()
        {
            m_chatSetting.SetCurChannelFlag(m_allChannelFilter[0]);
            m_chatSetting.SetAutoPlayFlag(m_voiceFlagBits);
            m_chatSetting.SetAutoPlayOnWifi(m_autoPlayOnWifi);
            m_chatSetting.SetAutoPlayOn4G(m_autoPlayOn4G);
        }

        private void CloseChatSetting()
        {
            SafeSaveToPlayerConfig();
        }
        #endregion

        #region send channel settin
        public void OnClickedSendChannelButton()
        {
            OpenSendChannelSettingDialog();
        }

        public void OpenSendChannelSettingDialog()
        {
            // The guard is consumed by CheckChannelSetting, which handles this send-channel
            // dialog.
            m_preventSendClickClose = true;
            if (m_sendSettingDialog == null)
            {
                UIAssets.LoadUIPanel("ChatTopPanel.dat", OnLoadSendChannelSettingDialog);
            }
            else
            {
                InternalOpenSendChannelSettingDialog();
            }

        }
        private void OnLoadSendChannelSettingDialog(float progress)
        {
            if (progress >= 1f)
            {
                InternalOpenSendChannelSettingDialog();
            }
        }

        private bool SafeSendSendSettingDialogIsShow()
        {
            if (m_sendSettingDialog == null || !m_sendSettingDialog.IsShow())
            {
                return false;
            }
            return true;
        }

        private void CloseSendChannelSettingDialog()
        {
            if (SafeSendSendSettingDialogIsShow())
            {
                m_sendSettingDialog.Close();
            }
        }

        /// <summary>
        /// Row labels are written once, when the dialog is first created. Every open then refreshes
        /// the selected channel and each row's enabled state.
        /// </summary>
        private void InternalOpenSendChannelSettingDialog()
        {
            bool needLoadWords = false;
            if (m_sendSettingDialog == null)
            {
                m_sendSettingDialog =
                    UIAssets.CreateDialog<SendChannelSettingDialog>("ChatTopPanel.dat", "SendChannelSettingDialog");
                if (m_sendSettingDialog == null)
                {
                    return;
                }
                AddDialog(m_sendSettingDialog);
                needLoadWords = true;
            }
            m_sendSettingDialog.Show();
            if (needLoadWords)
            {
                OpenSendChannelSetting();
            }
            RefreshSendChannelDialog();
        }

        private void OpenSendChannelSetting()
        {
            OpenOneSendSetting(0, (int)CHANNEL_TYPE.CHANNEL_TYPE_WORLD);
            OpenOneSendSetting(1, (int)CHANNEL_TYPE.CHANNEL_TYPE_FACTION);
            OpenOneSendSetting(2, (int)CHANNEL_TYPE.CHANNEL_TYPE_MEDIUM_GUILD);
            OpenOneSendSetting(3, (int)CHANNEL_TYPE.CHANNEL_TYPE_TEAM);
            OpenOneSendSetting(4, (int)CHANNEL_TYPE.CHANNEL_TYPE_AOI);
        }

        /// <summary>
        /// pos is the dialog row and channel is the protocol channel it selects. The row label uses
        /// the same name and color tables as the send button.
        /// </summary>
        private void OpenOneSendSetting(int pos, int channel)
        {
            string words = GlobalStringData.CHAT_CHANNEL_NAME[channel];
            words = GlobalStringData.FormatColorText(words, GlobalStringData.CHAT_CHANNEL_COLOR[channel]);
            m_sendSettingDialog.SetSendChannelInfo(pos, channel, words);
        }

        private void RefreshSendChannelDialog()
        {
            if (!SafeSendSendSettingDialogIsShow())
            {
                return;
            }
            // Rows are addressed by position 0 to SEND_CHANNEL_COUNT-1.
            m_sendSettingDialog.SetSelectSendChannel(m_sendChannel);
            for (int i = 0; i < SEND_CHANNEL_COUNT; ++i)
            {
                m_sendSettingDialog.SetDisableSendChannel(i, IsSendChannelValid(i));
            }
        }

        public void UpdateOneSendChannelState(int index)
        {
            if (!SafeSendSendSettingDialogIsShow())
            {
                return;
            }
            m_sendSettingDialog.SetSelectSendChannel(m_sendChannel);
            m_sendSettingDialog.SetDisableSendChannel(index, IsSendChannelValid(index));
        }

        private bool IsSendChannelValid(int channel)
        {
            return false;
        }

        #endregion
        /// <summary>
        /// One-shot guard for the send-channel dialog, consumed by CheckChannelSetting.
        /// </summary>
        private bool m_preventSendClickClose = false;
        /// <summary>
        /// Called on a click. Each pop-up either consumes its one-shot guard, when the click came
        /// from opening or using it, or closes if visible.
        /// </summary>
        public void CheckClick()
        {
            CheckChatSetting();
            CheckChannelSetting();
            CheckExpressionChoose();
        }

        private void CheckChannelSetting()
        {
            if (m_preventSendClickClose)
            {
                m_preventSendClickClose = false;
                return;
            }
            if (!SafeSendSendSettingDialogIsShow())
            {
                return;
            }
            CloseSendChannelSettingDialog();
        }
        #region chat setting 

        private void CheckChatSetting()
        {
            if (m_preventChannelSetClose)
            {
                m_preventChannelSetClose = false;
                return;
            }
            if (m_chatSetting == null || !m_chatSetting.IsShow())
            {
                return;
            }
            m_chatSetting.Close();
        }
        #endregion

        #region expression choose

        private void CheckExpressionChoose()
        {
            if (m_preventExpressionClickClose)
            {
                m_preventExpressionClickClose = false;
                return;
            }
            if (m_expressionDlg == null || !m_expressionDlg.IsShow())
            {
                return;
            }
            m_expressionDlg.Close();
        }

        public void SetPreventExpressionClickClose(bool enable)
        {
            m_preventExpressionClickClose = enable;
        }
        #endregion

        #region profile chat
        //ChectProfile只显示一条 聊天被打开会造成问题
        private void OpenProfileDialog()
        {
            if (m_profileDlg == null)
            {
                UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadProfileDialog);
            }
            else
            {
                InternalOpenProfileDialog();
            }
        }

        private void OnLoadProfileDialog(float progress)
        {
            if (progress >= 1f)
            {
                InternalOpenProfileDialog();
            }
        }

        private void InternalOpenProfileDialog()
        {
            if (m_profileDlg == null)
            {
                m_profileDlg =
                    UIAssets.CreateDialog<ChatProfileDialog>("MainUIPanel.dat", "ChatProfileDialog");
                AddDialog(m_profileDlg);
            }
            m_profileDlg.Show();
        }

        /// <summary>
        /// Fills the cached display string when it is empty and shows it in the ticker. The ticker
        /// gets the same fully formatted line as the history list.
        /// </summary>
        private void AddProfileChat(ChatInst inst)
        {
            if (string.IsNullOrEmpty(inst.showContent))
            {
                inst.showContent = ConvertChatInstToShowString(inst);
            }
            if (m_profileDlg != null)
            {
                m_profileDlg.SetChatContent(inst.showContent);
            }
        }

        public void AddProfileChat(string str)
        {
            if (m_profileDlg != null)
            {
                m_profileDlg.SetChatContent(str);
            }
        }
        #endregion

        #region on trigger link
        public void OnTriggerLink(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            if (str.Length <= 1)
            {
                return;
            }
            char[] chArray = str.ToCharArray(); //拆开来看
            Module.Log.Info(str);
            switch (chArray[0])
            {
                case 'R':
                    string roleText = str.Substring(1);
                    try
                    {
                        ulong roleID = ulong.Parse(roleText);
                        if (roleID != MainPlayer.Instance().GetRoleID() && roleID != 0)
                        {
                            RightMenuLogic.Instance().OpenRightMenu(RightMenuLogic.MENU_TYPE_CHAT, roleID);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Module.Log.Error("ChatLogic.OnTriggerLink :" + e.Message);
                    }
                    break;
                case 'L':
                    string mapLocationText = str.Substring(1);
                    ushort mapID;
                    int x, z;
                    int seqID = 0;
                    if (GetLocationInfo(mapLocationText, out mapID, out seqID, out x, out z))
                    {
                        PathController.Instance().StartPath(mapID, x, z, false, null);
                    }
                    break;
                case 'M':
                    string locationText = str.Substring(1);
                    ushort sceneID;
                    int tx, tz;
                    if (GetLocationInfo(locationText, out sceneID, out seqID, out tx, out tz))
                    {
                        PathController.Instance().StartPath(sceneID, tx, tz, false, null);
                    }
                    break;
                case 'I':
                    string itemText = str.Substring(1);
                    ulong itemID, ownerRoleID;
                    uint itemTemplateID, destroyTime, statusFlag;
                    int strengthen_level;
                    if (GetItemInstInfo(itemText, out itemID, out itemTemplateID,out destroyTime,out statusFlag,out ownerRoleID,out strengthen_level))
                    {
                        // Only the item id from the payload is used. Details come from the copy
                        // cached when the line was parsed, so nothing is shown after Clear empties
                        // ChatItemManager.
                        ItemInst inst = WorldSingleton<ChatItemManager>.Instance().GetItemInst(itemID);
                        if (inst != null)
                        {
                            ItemDetailLogic.Instance().ShowItemDetail(inst, ItemDetailLogic.ITEM_DETAIL_CHAT);
                        }
                    }
                    break;
                case 'F':
                    string fateText = str.Substring(1);

                    try
                    {
                        uint fateInstID = uint.Parse(fateText);
                        FateInst fateInst = WorldSingleton<ChatFateManager>.Instance().GetFateInst(fateInstID);
                        if (fateInst != null)
                        {
                            FateDetailLogic.Instance().ShowFateDetail(fateInst, 1);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Module.Log.Error("ChatLogic.OnTriggerLink f error:" + e.Message);
                    }
                    break;
                case 'T':
                    string teamText = str.Substring(1);
                    ushort teamSceneID, teamGameLevelID;
                    if (GetTeamInfo(teamText, out teamSceneID, out teamGameLevelID))
                    {
                        TeamGameLevelLogic.Instance().OnClickTeamWorldADLink(teamSceneID, teamGameLevelID);
                    }
                    break;
                default:
                    Module.Log.Error("ChatLogic.OnTriggerLink unhanlde linkType:" + chArray[0]);
                    break;
            }
        }

        /// <summary>
        /// Requires exactly six comma-separated fields. A wrong count returns false, and a parse
        /// failure is logged and returns false; in that case outs for earlier fields may already
        /// hold parsed values.
        /// </summary>
        private bool GetItemInstInfo(string idText, out ulong itemID, out uint itemTemplateID, out uint destroyTime,out uint itemStatusFlag,out ulong roleID,out int strengthen_level)
        {
            itemID = 0;
            itemTemplateID = 0;
            destroyTime = 0;
            itemStatusFlag = 0;
            roleID = 0;
            strengthen_level = 0;
            try
            {
                //itemID,itemTemplateID,destroyTime,itemStatusFlag,roleID,strengthen_level
                string[] split = idText.Split(',');
                if (split != null && split.Length == 6)
                {
                    itemID = ulong.Parse(split[0]);
                    itemTemplateID = uint.Parse(split[1]);
                    destroyTime = uint.Parse(split[2]);
                    itemStatusFlag = uint.Parse(split[3]);
                    roleID = ulong.Parse(split[4]);
                    strengthen_level = int.Parse(split[5]);
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                Module.Log.Error("ChatLogic.GetItemInstInfo error:" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exactly two ushort fields, template id then level. Values over 65535 fail the parse and
        /// return false.
        /// </summary>
        private bool GetFateInfo(string idText, out ushort fateTemplateID, out ushort fateLevel)
        {
            fateTemplateID = 0;
            fateLevel = 0;
            try
            {
                string[] split = idText.Split(',');
                if (split != null && split.Length == 2)
                {
                    fateTemplateID = ushort.Parse(split[0]);
                    fateLevel = ushort.Parse(split[1]);
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                Module.Log.Error("ChatLogic.GetFateInfo error:" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exactly two ushort fields. The first is the map template id written by
        /// AddChatInstOfTeamWorldAD, and the second is the checkpoint id.
        /// </summary>
        private bool GetTeamInfo(string idText, out ushort teamLevel, out ushort teamGameLevelID)
        {
            teamLevel = 0;
            teamGameLevelID = 0;
            try
            {
                string[] split = idText.Split(',');
                if (split != null && split.Length == 2)
                {
                    teamLevel = ushort.Parse(split[0]);
                    teamGameLevelID = ushort.Parse(split[1]);
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                Module.Log.Error("ChatLogic.GetTeamInfo error:" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exactly four fields in the order map, sequence, x, z. The map must fit a ushort, and the
        /// rest are int.
        /// </summary>
        private bool GetLocationInfo(string idText, out ushort mapID, out int seqID,out int x,out int z)
        {
            mapID = 0;
            z = 0;
            x = 0;
            seqID = 0;
            try
            {
                string[] split = idText.Split(',');
                if (split != null && split.Length == 4)
                {
                    mapID = ushort.Parse(split[0]);
                    seqID = int.Parse(split[1]);
                    x = int.Parse(split[2]);
                    z = int.Parse(split[3]);
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                Module.Log.Error("ChatLogic.GetLocationInfo error:" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exactly two text fields, local id then server id. They are kept as strings without
        /// numeric parsing.
        /// </summary>
        private bool GetSpeakInfo(string idText, out string localID, out string serverID)
        {
            localID = string.Empty;
            serverID = string.Empty;
            try
            {
                string[] split = idText.Split(',');
                if (split != null && split.Length == 2)
                {
                    localID = split[0];
                    serverID = split[1];
                }
                else
                {
                    Module.Log.Error("ChatLogic.GetSpeakInfo parse error");
                    return false;
                }
            }
            catch (System.Exception e)
            {
                Module.Log.Error("ChatLogic.GetSpeakInfo error:" + e.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region choose expression

        public void OpenChatExpressionDialog()
        {
            m_preventExpressionClickClose = true;
            if (m_expressionDlg == null)
            {
                UIAssets.LoadUIPanel("ChatTopPanel.dat", OnProgressLoadChatExpressionDialog);
            }
            else
            {
                InternalOpenChatExpressionDialog();
            }
        }

        private void OnProgressLoadChatExpressionDialog(float progress)
        {
            if (progress >= 1f)
            {
                InternalOpenChatExpressionDialog();
            }
        }

        /// <summary>
        /// The expression grid is filled only when the dialog is first created; later opens reuse
        /// the items.
        /// </summary>
        private void InternalOpenChatExpressionDialog()
        {
            bool needLoadChat = false;
            if (m_expressionDlg == null)
            {
                m_expressionDlg =
                    UIAssets.CreateDialog<ChatExpressionDialog>("ChatTopPanel.dat", "ChatExpressionDialog");
                if (m_expressionDlg == null)
                {
                    return;
                }
                AddDialog(m_expressionDlg);
                needLoadChat = true;
            }
            m_expressionDlg.Show();
            if (needLoadChat)
            {
                InternalLoadExpression();
            }
        }

        /// <summary>
        /// One pooled item per non-null template, in the dictionary's enumeration order.
        /// </summary>
        private void InternalLoadExpression()
        {
            m_expressionDlg.RemoveAllItem();
            Dictionary<ushort, ChatExpressionTemplate> datas = ChatExpressionData.Instance().GetData();
            if (datas == null)
            {
                return;
            }
            foreach (KeyValuePair<ushort, ChatExpressionTemplate> item in datas)
            {
                ChatExpressionTemplate template = item.Value;
                if (template == null)
                {
                    continue;
                }
                ChatExpressionItemData itemData = SimplePool<ChatExpressionItemData>.FromPool();
                itemData.id = template.ID;
                itemData.url = template.Filename;
                m_expressionDlg.AddItem(itemData);
            }
        }

        /// <summary>
        /// Appends the template's Remark in braces to the input, the same token form that
        /// ParseContent scans. Unknown ids do nothing.
        /// </summary>
        public void OnClickedEmotion(ushort id)
        {
            ChatExpressionTemplate template = ChatExpressionData.Instance().GetTemplate(id, true);
            if (template == null)
            {
                return;
            }
            if (m_chatDialog != null)
            {
                m_chatDialog.AddChatContent(string.Format("{{{0}}}", template.Remark));
            }
        }
        #endregion
        //设置某条聊天被阅读
        public void SetChatInstRead(uint instID, bool read)
        {
            if (m_chatDialog == null)
            {
                return;
            }
            m_chatDialog.UpdateItemHasPlay(instID, read);
        }

        //设置说话动画,不是只有自动播放才会触发
        public void SetPlayVoiceAnimation(uint instID, bool isShow)
        {
            if (m_chatDialog == null)
            {
                return;
            }
            Module.Log.Info(string.Format("{0} {1}", instID, isShow));
            m_chatDialog.UpdateVoiceAnimation(instID, isShow);
        }
    }

}
