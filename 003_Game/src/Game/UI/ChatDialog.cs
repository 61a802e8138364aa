/*
 * Runs the chat window: a scrolling list of chat lines, channel tabs, a text input with send,
 * emotion, location and red-packet buttons, and a hold-to-talk voice button. Input events go to
 * ChatLogic, ChatVoiceLogic or RedPacketLogic, and those push results back through public methods
 * here such as AddItem, SetSelectTab and UpdateVoiceAnimation. Chat lines are ChatListItem views
 * built from pooled ChatListItemData and keyed in the list by chatInstID, so removals and voice
 * updates find a line by that id. The voice button combines its state, drag-out and press
 * callbacks through m_isPreSlide to tell a finished recording from a cancelled one.
 */
using Engine.UI;
using Game.GameLogic;
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI
{
    public class ChatDialog : Dialog
    {
        List<UIToggle> m_tabList;
        UIButton m_setting;
        UIButton m_channelButton;
        UILabel m_labelChannelButton;
        ListCtrlListener<ChatListItem, ChatListItemData> chatListener;
        UIListCtrl m_list;
        UILabel m_privateName;
        UIButton m_sendButton;
        UIButton m_locationButton;
        UIButton m_emotionButton;
        UIButton m_voiceButton;
        UIButton m_redPacketButton;
        UIInput m_chatInput;
        UILabel m_chatInputLabel;
        BoxCollider m_chatInputBoxCollider;
        /// <summary>
        /// Set when the finger drags off the voice button during a recording, and cleared when that
        /// press is released.
        /// </summary>
        bool m_isPreSlide;

        protected override void Awake()
        {
            base.Awake();

            m_list = AddComponentToChild<UIListCtrl>("ChatListPanel/ItemList", true);
            GameObject listItemPre = GetChildObject("ChatListPanel/ItemList/ListItem", true);
            chatListener = new ListCtrlListener<ChatListItem, ChatListItemData>(listItemPre, m_list.gameObject);
            m_list.SetListener(chatListener);
            // New lines keep the list scrolled along as they arrive.
            m_list.SetAutoScroll(true);

           m_setting = GetChild<UIButton>("SettingButton", true);

            m_tabList = new List<UIToggle>();
            // Tabs are looked up as Tab1, Tab2 and so on, up to ten. The search stops at the first
            // gap, so a tab's index in m_tabList is the channel index passed to ChatLogic.
            for (int i = 0; i < 10; i++)
            {
                UIToggle item = GetChild<UIToggle>("ButtonBarPanel/Grid/Tab" + (i + 1), false);
                if (item == null)
                {
                    break;
                }
                EventDelegate.Add(item.onChange, OnTabChange);
                m_tabList.Add(item);
            }

            m_channelButton = GetChild<UIButton>("ChannelButton", true);
            m_labelChannelButton = GetChild<UILabel>("ChannelButton/Label", true);

            m_privateName = GetChild<UILabel>("PrivateName", true);

            m_sendButton = GetChild<UIButton>("SendButton", true);
            m_chatInput = GetChild<UIInput>("ChatInput", true);
            m_chatInputLabel = GetChild<UILabel>("ChatInput", true);

            m_locationButton = GetChild<UIButton>("LocationButton", true);
            m_emotionButton = GetChild<UIButton>("EmotionButton", true);
            m_voiceButton = GetChild<UIButton>("VoiceButton", true);
            m_chatInputBoxCollider = GetChild<BoxCollider>("ChatInput", true);
            m_redPacketButton = GetChild<UIButton>("RedPacketButton", true);

            if (m_chatInput != null)
            {
                EventDelegate.Add(m_chatInput.onSubmit, OnSubmitClicked);
            }
            if (m_sendButton != null)
            {
                EventDelegate.Add(m_sendButton.onClick, OnSendClicked);
            }
            if (m_setting != null)
            {
                EventDelegate.Add(m_setting.onClick, OnSettingClicked);
            }
            if (m_channelButton != null)
            {
                EventDelegate.Add(m_channelButton.onClick, OnChannelButtonClicked);
            }
            if (m_locationButton != null)
            {
                EventDelegate.Add(m_locationButton.onClick, OnLocationClicked);
            }
            if (m_emotionButton != null)
            {
                EventDelegate.Add(m_emotionButton.onClick, OnEmotionButtonClicked);
            }
            if (m_redPacketButton != null)
            {
                EventDelegate.Add(m_redPacketButton.onClick, OnRedPacketButtonClicked);
            }
            if (m_voiceButton != null)
            {
                EventDelegate.Add(m_voiceButton.onClick, OnVoiceButtonClicked);
                // These three callbacks are assigned, not added, so they replace any handler
                // already on the button.
                m_voiceButton.stateChangeHandle = OnVoiceButtonStateChange;
                m_voiceButton.onDragOut = OnVoiceButtonDragOut;
                m_voiceButton.pressHandle = OnVoiceButtonPress;
            }
        }

        void OnRedPacketButtonClicked()
        {
            RedPacketLogic.Instance().OpenRedPacketSendDialog();
        }

        void OnVoiceButtonStateChange(UIButtonColor.State oldState, UIButtonColor.State newState)
        {
            // Only the edge into Pressed starts a recording and opens the voice input dialog, so
            // repeated Pressed states do not restart it.
            if (oldState != UIButtonColor.State.Pressed && newState == UIButtonColor.State.Pressed)
            {
                // 开始录音了哦...！
                ChatVoiceLogic.Instance().StartVoiceRecord();
                ChatVoiceLogic.Instance().OpenVoiceInputDialog();
            }
            else if (oldState == UIButtonColor.State.Pressed && newState != UIButtonColor.State.Pressed)
            {
                // 录音结束了
            }
        }

        void OnVoiceButtonDragOut(UIButtonColor sender)
        {
            // 拖出去区域, 就取消吧.
            ChatVoiceLogic.Instance().CancelVoiceRecord();
            // The cancel happens right away, but closing the voice input dialog waits for
            // OnVoiceButtonPress to see the release.
            m_isPreSlide = true;
        }

        void OnVoiceButtonPress(UIButtonColor button, bool pressed)
        {
            // Acts only on the release that follows a drag-out. For example, press, drag out and
            // then let go cancels the recording and then closes the dialog.
            if (m_isPreSlide && !pressed)
            {
                m_isPreSlide = false;
                ChatVoiceLogic.Instance().CloseVoiceInputDialog();
            }
        }

        /// <summary>
        /// A press released on the button ends as a click, which stops the recording that
        /// OnVoiceButtonStateChange started.
        /// </summary>
        void OnVoiceButtonClicked()
        {
            // 戳地语音！短语音!
            ChatVoiceLogic.Instance().StopVoiceRecord();
        }

        void OnEmotionButtonClicked()
        {
            ChatLogic.Instance().OpenChatExpressionDialog();
        }

        void OnLocationClicked()
        {
            ChatLogic.Instance().SendCurrentPosition();
        }

        public override void Clear()
        {
            base.Clear();

            // Empties the chat list and the input box after the base Dialog clear.
            RemoveAllItem();
            ClearSendContent();
        }

        public void ClearSendContent()
        {
            if (m_chatInput != null)
            {
                m_chatInput.value = string.Empty;
            }
        }

        public void SetChatInputEnabled(bool b)
        {
            if (m_chatInputBoxCollider != null)
            {
                // Turning off the collider stops the input from getting touches, and the emotion
                // button is disabled along with it.
                m_chatInputBoxCollider.enabled = b;
            }
            if (m_emotionButton != null)
            {
                m_emotionButton.enabled = b;
            }
        }

        public void SetChatText(string text)
        {
            if (m_chatInputLabel != null)
            {
                m_chatInputLabel.text = text;
            }
        }

        public void SetPrivateName(string text)
        {
            if (m_privateName != null)
            {
                m_privateName.text = text;
            }
        }

        public void SetChannelButton(string text)
        {
            if (m_labelChannelButton != null)
            {
                m_labelChannelButton.text = text;
            }
        }

        public void SetSelectTab(int index)
        {
            // Indices at or past the tab count are ignored. Setting a tab to true fires its
            // onChange, so OnTabChange reports the channel as if it had been tapped.
            if (index >= m_tabList.Count)
            {
                return;
            }
            UIToggle item = m_tabList[index];
            if (item != null)
            {
                item.value = true;
            }
        }

        void OnChannelButtonClicked()
        {
            ChatLogic.Instance().OnClickedSendChannelButton();
        }

        void OnSettingClicked()
        {
            ChatLogic.Instance().OpenChannelSettingDialog();
        }

        void OnSubmitClicked()
        {

        }

        void OnSendClicked()
        {
            // The text is sent as typed and the input is not emptied here; ClearSendContent does
            // that.
            string content = m_chatInput.value;
            ChatLogic.Instance().OnTriggerSendChat(content, true);
        }

        private void OnTabChange()
        {
            UIToggle t = UIToggle.current;
            // onChange also fires for the tab being turned off, so returning on false means only
            // the newly selected tab is reported.
            if (t == null || !t.value)
            {
                return;
            }

            int tabIndex = m_tabList.IndexOf(t);
            if (tabIndex < 0)
            {
                return;
            }

            ChatLogic.Instance().OnTriggerReceiveChannel(tabIndex);
        }

        public void AddItem(ChatListItemData data)
        {
            if (m_list != null)
            {
                // chatInstID becomes the line's key for RemoveItem, UpdateItemHasPlay and
                // UpdateVoiceAnimation.
                m_list.AddItem(data, data.chatInstID);
            }
        }

        public void RemoveItem(uint index)
        {
            if (m_list != null)
            {
                // The argument is matched as user data, so it is a chat instance id and not a
                // position in the list.
                m_list.RemoveItemByUserData(index);
            }
        }

        public void UpdateItemHasPlay(uint chat_inst_id, bool b)
        {
            if (m_list != null)
            {
                // The lookup gives null when no line has that id, and the update is then skipped.
                ChatListItem item = m_list.GetItemByUserData(chat_inst_id) as ChatListItem;
                if (item != null)
                {
                    item.SetHasPlayVoice(b);
                }
            }
        }

        public void UpdateVoiceAnimation(uint chat_inst_id, bool b)
        {
            if (m_list != null)
            {
                ChatListItem item = m_list.GetItemByUserData(chat_inst_id) as ChatListItem;
                if (item != null)
                {
                    item.PlayVoiceAnimation(b);
                }
            }
        }

        public void RemoveAllItem()
        {
            if (m_list != null)
            {
                m_list.RemoveAllItem();
                // Scrolls back to the top once the list is empty.
                m_list.ScrollToTop();
            }
        }

        public void AddChatContent(string content)
        {
            if (m_chatInput != null)
            {
                // Appends to whatever is already typed. For example, "hi" followed by
                // AddChatContent("!") leaves "hi!".
                m_chatInput.value += content;
            }
        }
    }

    /// <summary>
    /// One chat line, drawn by a UIChatLabel that handles links and voice playback.
    /// </summary>
    class ChatListItem : UIListItem, IListItemListener<ChatListItemData>
    {
        Engine.UI.UIChatLabel m_chatContent;

        protected override void Awake()
        {
            base.Awake();
            m_chatContent = AddComponentToChild<Engine.UI.UIChatLabel>("ChatContent", true);
            m_chatContent.onClick = OnClickLink;
        }

        public void PlayVoiceAnimation(bool b)
        {
            if (m_chatContent != null)
            {
                m_chatContent.PlayVoiceAnimation(b);
            }
        }

        void OnClickLink(string link)
        {
            ChatLogic.Instance().OnTriggerLink(link);
        }

        public void Assign(ChatListItemData data)
        {
            if (m_chatContent != null)
            {
                // The voice callbacks are set again on every Assign, so a pooled view that is
                // reused always points at ChatVoiceLogic.
                m_chatContent.hasPlayVoiceCallback = ChatVoiceLogic.Instance().HasPlayVoice;
                m_chatContent.SetPlayVoiceCallback(ChatVoiceLogic.Instance().PlayVoice);
                m_chatContent.content = data.chatContent;
            }
        }

        public void SetHasPlayVoice(bool b)
        {
            if (m_chatContent != null)
            {
                m_chatContent.SetHasPlayVoice(b);
            }
        }

        public override Engine.Pool.IPool Reset()
        {
            if (m_chatContent != null)
            {
                // The label is emptied before the base reset so a reused line starts blank.
                m_chatContent.content = string.Empty;
            }
            return base.Reset();
        }
    }

    /// <summary>
    /// Pooled data for one chat line. chatInstID is its key in the list, and chatContent is the
    /// text handed to the label.
    /// </summary>
    public class ChatListItemData : Engine.Pool.SimplePool<ChatListItemData>, Engine.UI.IListItemDataListener
    {
        public uint chatInstID;
        public string chatContent;

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed uint, because unboxing any other boxed type to uint throws
            // InvalidCastException.
            return chatInstID == (uint)userData;
        }

        public ChatListItemData Reset()
        {
            chatInstID = 0;
            chatContent = string.Empty;

            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<ChatListItemData>.ToPool(this);
        }
    }
}
