/*
 * Stores chat messages as pooled ChatInst objects, each held in two places: the list for its
 * channel (13 channels, indices 0 to 12) and one combined list in arrival order. AddChatInst
 * numbers each message from a running counter and notifies the listener. Once a channel grows past
 * MAX_CHAT_COUNT, AddChatInst trims its oldest messages and reports each removal. Clear returns
 * every message to the pool, empties both views and restarts numbering.
 */
using System.Collections.Generic;
using Module;
using Engine.Pool;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// 聊天实例管理器
    /// </summary>
    public class ChatInstManager:WorldSingleton<ChatInstManager>
    {
        /// <summary>
        /// 系统消息频道
        /// </summary>
        public const int CHANNEL_SYSTEMINFO = 12;
        /// <summary>
        /// 频道个数
        /// </summary>
        public const int CHANNEL_COUNT = 13;
        /// <summary>
        /// ChatInst增减监听
        /// </summary>
        private IChatListener m_chatListener;
        /// <summary>
        /// chatInst计数
        /// </summary>
        private uint m_chatInstIDCount;
        /// <summary>
        /// 所有聊天内容
        /// </summary>
        private List<ChatInst>[] m_chatContainer = new List<ChatInst>[CHANNEL_COUNT];
        /// <summary>
        /// 所有聊天内容
        /// </summary>       
        private List<ChatInst> m_chatInsts = new List<ChatInst>();
        
        public ChatInstManager()
        {
            // Every channel list is created up front, so any channel from 0 to CHANNEL_COUNT - 1
            // can be indexed without further allocation.
            for (int i = 0;i < CHANNEL_COUNT;i ++)
            {
                m_chatContainer[i] = new List<ChatInst>();
            }
        }

        /// <summary>
        /// 聊天记录限制
        /// </summary>
        public static int MAX_CHAT_COUNT = 100;
        /// <summary>
        /// When a channel exceeds MAX_CHAT_COUNT entries, its DEL_CHAT_COUNT oldest entries are
        /// dropped at once. Both values are static and writable, so a change applies to every
        /// channel.
        /// </summary>
        public static int DEL_CHAT_COUNT = 20;
            
        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {            
            // Messages go back to the pool from the channel lists. The combined list holds the
            // same objects, so it is only cleared.
            for (int i = 0; i < CHANNEL_COUNT; i++)
            {
                if(m_chatContainer[i] == null)
                {
                    continue;
                }
                //放回对象池
                foreach (ChatInst chatInst in m_chatContainer[i])
                {
                    SimplePool<ChatInst>.ToPool(chatInst);
                }
                m_chatContainer[i].Clear();
            }
            m_chatInsts.Clear();
            // After a clear, numbering starts again at 1.
            m_chatInstIDCount = 0;
        }

        /// <summary>
        /// 设置Listener
        /// </summary>        
        public void SetListener(IChatListener listener)
        {
            m_chatListener = listener;
        }
        
        /// <summary>
        /// 获取所有聊天内容
        /// </summary>
        public List<ChatInst> chatInsts
        {
            get
            {
                // This is the live combined list, which changes as messages are added or trimmed.
                return m_chatInsts;
            }
        }

        /// <summary>
        /// 添加聊天实例
        /// </summary>       
        public void AddChatInst(ushort channelType, ulong speakerID, string speakerName, uint speakerData, string content, ulong targetID, string targetName, ushort targetData)
        {
            // The instance is taken from the pool and numbered before the channel is checked, so a
            // message for an out-of-range channel still uses up an ID.
            ChatInst inst = SimplePool<ChatInst>.FromPool();
            inst.chatInstID = ++m_chatInstIDCount;
            inst.channelType = channelType;
            inst.speakerID = speakerID;
            inst.speakerName = speakerName;
            inst.speakerData = speakerData;
            inst.content = content;
            inst.targetID = targetID;
            inst.targetName = targetName;
            inst.targetData = targetData;
            List<ChatInst> container = GetChatInstContainer(channelType);                     
            if (container == null)
            {
                return;
            }
            if (container != null)
            {                 
                container.Add(inst);
            }
            m_chatInsts.Add(inst);
            if (m_chatListener != null)
            {
                m_chatListener.OnChatInstAdd(inst);
            }                       
            //频道记录大于最大限制需要移除
            if (container.Count > MAX_CHAT_COUNT)
            {
                // Example: with the defaults, the 101st message in a channel removes indices 0 to
                // 19 and leaves 81. The listener hears about each removal before that instance
                // goes back to the pool.
                for (int i = 0; i < DEL_CHAT_COUNT; i++)
                {
                    inst = container[i];
                    if (inst == null)
                    {
                        continue;
                    }                   
                    if (m_chatListener != null)
                    {
                        m_chatListener.OnChatInstRemove(inst.chatInstID,inst.channelType);
                    }
                    // Removing from the combined list is a linear search by reference.
                    m_chatInsts.Remove(inst);
                    //回收
                    SimplePool<ChatInst>.ToPool(inst);
                }
                // The range is removed after the loop, so the indices the loop reads stay valid
                // while it runs.
                container.RemoveRange(0, DEL_CHAT_COUNT);
            }
        }
              
        /// <summary>
        /// 获取聊天内容容器
        /// </summary>       
        public List<ChatInst> GetChatInstContainer(int channelType)
        {
            // A channel at or past CHANNEL_COUNT is logged and answered with null.
            if (channelType >= m_chatContainer.Length)
            {
                Log.Error("ChatInstManager.GetChatInstContainer index out of range:" + channelType);
                return null;
            }
            return m_chatContainer[channelType];                        
        }      
    }

    /// <summary>
    /// 聊天实例
    /// </summary>
    public class ChatInst:SimplePool<ChatInst>,IPool<ChatInst>
    {
        /// <summary>
        /// 聊天内容唯一id 
        /// </summary>
        public uint chatInstID;
        /// <summary>
        /// 聊天频道
        /// </summary>
        public ushort channelType;
        /// <summary>
        /// 发送人ID
        /// </summary>
        public ulong speakerID;
        /// <summary>
        /// 发送人名称
        /// </summary>
        public string speakerName;
        /// <summary>
        /// 发送人信息
        /// </summary>
        public uint speakerData;
        /// <summary>
        /// 聊天文本
        /// </summary>
        public string content;
        /// <summary>
        /// 接受人ID
        /// </summary>
        public ulong targetID;
        /// <summary>
        /// 接受人名称
        /// </summary>
        public string targetName;
        /// <summary>
        /// 接受人信息
        /// </summary>
        public ushort targetData;
        /// <summary>
        /// 显示信息
        /// </summary>
        public string showContent;
              
        public ChatInst()
        {
        }

        /// <summary>
        /// 是否为私聊
        /// </summary>
        public bool IsPrivate()
        {
            // A message counts as private only when its channel number equals the shared
            // private-channel value.
            return this.channelType == (ushort)TELNERIO.Common.ChannelDef.ChannelType.CHANNEL_PRIVATE;
        }
        
        /// <summary>
        /// 重置
        /// </summary>
        public ChatInst Reset()
        {
            // The fields reset here return to zero, and the reset strings become empty, not null.
            this.chatInstID = 0;
            this.channelType = 0;
            this.speakerID = 0;
            this.speakerData = 0;
            this.content = string.Empty;
            this.showContent = string.Empty;
            this.targetID = 0;
            this.targetName = string.Empty;
            this.targetData = 0;
            return this;
        }
    }
}
