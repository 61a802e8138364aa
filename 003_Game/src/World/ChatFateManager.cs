/*
 * Keeps fate instances shown in chat, each stored under an ID generated here. AddFateInst checks
 * the data, resolves its template, fills a pooled FateInst and returns the new ID, which callers
 * later pass to GetFateInst. Clear returns every instance to the pool but does not reset the
 * counter, so IDs issued later keep rising.
 */
using System.Collections.Generic;
using Engine.Utility;
using Data;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// 天道管理器
    /// </summary>
    public class ChatFateManager:WorldSingleton<ChatFateManager>
    {
        /// <summary>
        /// 天道实例计数
        /// </summary>
        private uint m_fateIDCount;
        /// <summary>
        /// inst容器
        /// </summary>
        private Dictionary<uint, FateInst> m_fateContainer = new Dictionary<uint, FateInst>();
                
        public ChatFateManager()
        {
        }

        /// <summary>
        /// 增加天道实例
        /// </summary>       
        public uint AddFateInst(FateDef.FateData fateData)
        {
            // Zero is returned both for missing data and for an unknown template, so callers can
            // treat 0 as "nothing added".
            if (fateData == null || fateData.fate_id == 0)
            {
                return 0;
            }
            FateTemplate fateTemplate = FateTemplateData.Instance().GetFateTemplate(fateData.fate_id);
            if (fateTemplate == null)
            {
                return 0;
            }
            // The counter is bumped before use, so the first ID is 1 and 0 stays free as the
            // failure value.
            m_fateIDCount ++;
            FateInst fateInst = null;            
            m_fateContainer.TryGetValue(m_fateIDCount, out fateInst);
            if (fateInst == null)
            {
                fateInst = FateInst.FromPool();
                m_fateContainer.Add(m_fateIDCount, fateInst);
            }         
            fateInst.fateTemplate = fateTemplate;
            fateInst.Assign(fateData);
            return m_fateIDCount;
        }

        /// <summary>
        /// 获取天道实例
        /// </summary>       
        public FateInst GetFateInst(uint fateID)
        {
            FateInst inst = null;
            // An unknown ID, including 0, is logged as an error and null is returned.
            m_fateContainer.TryGetValue(fateID, out inst);
            if (inst == null)
            {
                Module.Log.Error("ChatFateManager.GetFateInst can't find the fate:" + fateID);
            }          
            return inst;
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<uint, FateInst> pair in m_fateContainer)
            {
                FateInst inst = pair.Value;
                FateInst.ToPool(inst);
            }
            m_fateContainer.Clear();
        }
    }
}
