/*
 * Tracks chat voice clips as pooled ChatVoiceInst objects, each holding a download URL, a local
 * path, a played flag and the ID of its chat message. Every clip is indexed by URL, and also by
 * chat message ID once that ID is known, so it can be found from either side. The Update methods
 * create a clip the first time a URL is mentioned and edit it in place after that, keeping the ID
 * index pointed at the clip's current ID. RemoveChatVoiceInst drops a clip from both indexes by
 * message ID, and Clear empties both.
 */
using System.Collections.Generic;
using Engine.Pool;
using Engine.Utility;

namespace World
{
    /// <summary>
    /// 聊天声音管理器
    /// </summary>
    public class ChatVoiceManager:WorldSingleton<ChatVoiceManager>
    {
        /// <summary>
        /// 监听
        /// </summary>
        private IChatVoiceListener m_chatVoiceListener;
        /// <summary>
        /// 容器<url,SoundVoiceInst>
        /// </summary>
        private Dictionary<string, ChatVoiceInst> m_urlChatVoiceContainer = new Dictionary<string, ChatVoiceInst>();
        /// <summary>
        /// 容器<chatInstID,SoundVoiceInst>
        /// </summary>
        private Dictionary<uint, ChatVoiceInst> m_chatInstIDVoiceContainer = new Dictionary<uint, ChatVoiceInst>();

        public ChatVoiceManager()
        {
        }    	
     	
        /// <summary>
        /// 设置聊天声音监听
        /// </summary>       
        public void SetChatVoiceListener(IChatVoiceListener l)
        {
            m_chatVoiceListener = l;           
        }
        
        /// <summary>
		/// 更新聊天声音实例
		/// </summary>
		public void UpdateChatVoiceInst(string url,string path,bool hasPlay,uint chatInstID)
		{
            // When the URL is known, the clip is updated in place. An empty path keeps the stored
            // path, and a zero chat ID keeps the existing ID link.
            if(m_urlChatVoiceContainer.ContainsKey(url))
            {
                ChatVoiceInst inst = m_urlChatVoiceContainer[url];                
                if(!string.IsNullOrEmpty(path))
                {
                    inst.path = path;
                }
                inst.hasPlay = hasPlay;
                if(chatInstID != 0)
                {
                    UnlinkOldChatID(inst, chatInstID);
                    inst.chatInstID = chatInstID;
                    // The old chat id mapping is removed when the id changes, so only the new key
                    // points at this instance.
                    m_chatInstIDVoiceContainer[chatInstID] = inst;
                }
            }
            else
            {
                // A new clip enters the ID index only when a non-zero chat ID is given. Until then
                // it can be found only by URL.
                ChatVoiceInst inst = SimplePool<ChatVoiceInst>.FromPool();
                inst.url = url;
                if (!string.IsNullOrEmpty(path))
                {
                    inst.path = path;
                }
                inst.hasPlay = hasPlay;
                if (chatInstID != 0)
                {
                    inst.chatInstID = chatInstID;
                    m_chatInstIDVoiceContainer[chatInstID] = inst;
                }
                m_urlChatVoiceContainer[url] = inst;
            }
		}
        
        /// <summary>
        /// 更新聊天语音下载路径
        /// </summary>
        public void UpdateChatVoicePath(string url, string path)
        {      
            // Unlike UpdateChatVoiceInst, this method writes the path even when it is null or
            // empty.
            ChatVoiceInst inst;
            m_urlChatVoiceContainer.TryGetValue(url, out inst);
            if (inst == null)
            {
                ChatVoiceInst newInst = SimplePool<ChatVoiceInst>.FromPool();
                newInst.url = url;
                newInst.path = path;
                m_urlChatVoiceContainer[url] = newInst;
            }
            else
            {
                inst.path = path;
            }
        }

        /// <summary>
        /// 更新聊天语音播放状态
        /// </summary>
        public void UpdateChatVoiceHasPlay(string url, bool hasPlay)
        {
            ChatVoiceInst inst;
            m_urlChatVoiceContainer.TryGetValue(url, out inst);
            // Creating a clip here sends no play notification. The listener is told only when an
            // existing clip's flag actually changes, so repeated calls with the same value stay
            // silent.
            if (inst == null)
            {
                ChatVoiceInst newInst = SimplePool<ChatVoiceInst>.FromPool();
                newInst.url = url;                
                newInst.hasPlay = hasPlay;
                m_urlChatVoiceContainer[url] = newInst;
            }
            else if (inst.hasPlay != hasPlay)
            {
                inst.hasPlay = hasPlay;
                if(m_chatVoiceListener != null)
                {
                    m_chatVoiceListener.OnChatVoicePlay(inst);
                }
            }
        }
        
        /// <summary>
        /// 设置聊天语音对应聊天内容id
        /// </summary>        
        public void UpdateChatVoiceChatID(string url,uint chatInstID)
        {
            ChatVoiceInst inst;
            m_urlChatVoiceContainer.TryGetValue(url, out inst);
            // Here the ID is linked even when it is 0, so a 0 key can appear in the ID index.
            if (inst == null)
            {
                ChatVoiceInst newInst = SimplePool<ChatVoiceInst>.FromPool();
                newInst.url = url;
                newInst.chatInstID = chatInstID;
                m_urlChatVoiceContainer[url] = newInst;
                m_chatInstIDVoiceContainer[chatInstID] = newInst;
            }
            else
            {
                // Unlinking first keeps at most one ID key per clip.
                UnlinkOldChatID(inst, chatInstID);
                inst.chatInstID = chatInstID;
                m_chatInstIDVoiceContainer[chatInstID] = inst;
            }
        }

        private void UnlinkOldChatID(ChatVoiceInst inst, uint chatInstID)
        {
            ChatVoiceInst old;
            // The old key is removed only when the ID really changes and that key still maps to
            // this same clip. Example: a clip under 5 moved to 9 loses key 5, but if key 5 now
            // belongs to another clip, it is kept.
            if (inst.chatInstID != chatInstID && m_chatInstIDVoiceContainer.TryGetValue(inst.chatInstID, out old) && old == inst)
            {
                m_chatInstIDVoiceContainer.Remove(inst.chatInstID);
            }
        }

        /// <summary>
		/// 获取声音inst
		/// </summary>
		public ChatVoiceInst GetChatVoiceInst(string url)
		{
            ChatVoiceInst inst;
            m_urlChatVoiceContainer.TryGetValue(url, out inst);
            // An unknown URL returns null, and no entry is created.
            return inst;
		}
        
        /// <summary>
        /// 移除聊天语音
        /// </summary>        
        public void RemoveChatVoiceInst(uint chatInstID)
        {
            ChatVoiceInst inst;
            // A clip with no linked chat ID cannot be found here, so it stays until Clear.
            m_chatInstIDVoiceContainer.TryGetValue(chatInstID, out inst);
            if(inst == null)
            {
                return;
            }
            // The URL entry is removed before the clip goes back to the pool. The ID key is then
            // removed using the argument, not a field of the pooled object.
            m_urlChatVoiceContainer.Remove(inst.url);
            //回收
            SimplePool<ChatVoiceInst>.ToPool(inst);
            m_chatInstIDVoiceContainer.Remove(chatInstID);
        }
        
        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // Every clip is in the URL index, so pooling from it alone covers all clips. Both
            // indexes are emptied afterwards.
            foreach (KeyValuePair<string, ChatVoiceInst> pair in m_urlChatVoiceContainer)
            {
                ChatVoiceInst inst = pair.Value;
                //回收
                SimplePool<ChatVoiceInst>.ToPool(inst);
            }
            m_urlChatVoiceContainer.Clear();
            m_chatInstIDVoiceContainer.Clear();
        }
    }

    /// <summary>
    /// 聊天声音实例
    /// </summary>
    public class ChatVoiceInst : SimplePool<ChatVoiceInst>, IPool<ChatVoiceInst>
    {
        /// <summary>
        /// 下载路径
        /// </summary>
        public string url;
        /// <summary>
        /// 语音放置路径
        /// </summary>
        public string path;
        /// <summary>
        /// 是否播放
        /// </summary>
        public bool hasPlay;
        /// <summary>
        /// 聊天内容的唯一id
        /// </summary>
        public uint chatInstID;

        public ChatVoiceInst()
        {
        }

        /// <summary>
        /// 重置
        /// </summary>
        public ChatVoiceInst Reset()
        {
            // Returns every field to its empty value before the object is reused from the pool.
            url = string.Empty;
            path = string.Empty;
            hasPlay = false;
            chatInstID = 0;
            return this;
        }
    }
}
