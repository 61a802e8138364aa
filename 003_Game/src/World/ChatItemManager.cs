/*
 * Caches item instances seen in chat, keyed by their instance ID. AddItemInst creates a pooled
 * ItemInst the first time an ID appears, or refreshes the existing one. GetItemInst looks one up
 * by the same ID, and Clear returns them all to the pool.
 */
using System.Collections.Generic;
using Engine.Utility;
using Data;
using World.Item;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// 装备管理器
    /// </summary>
    public class ChatItemManager:WorldSingleton<ChatItemManager>
    {
        /// <summary>
        /// 装备容器
        /// </summary>
        private Dictionary<ulong, ItemInst> m_itemContainer = new Dictionary<ulong, ItemInst>();
                
        public ChatItemManager()
        {
        }

        /// <summary>
        /// 增加装备实例
        /// </summary>       
        public void AddItemInst(ItemDataDef.ItemInstData instData)
        {
            // An inst_id of 0 is rejected, so 0 is never used as a key.
            if (instData == null || instData.inst_id == 0)
            {
                return;
            }           
            ItemInst itemInst = null;            
            m_itemContainer.TryGetValue(instData.inst_id, out itemInst);
            if (itemInst == null)
            {
                itemInst = ItemInst.FromPool();
                itemInst.inst_id = instData.inst_id;
                m_itemContainer.Add(instData.inst_id, itemInst);
            }
            // The template is looked up again on every add, so a changed template_id replaces the
            // earlier one. Whatever the lookup returns is stored as is.
            itemInst.itemTemplate = ItemTemplateData.Instance().GetItemTemplate(instData.template_id);            
            itemInst.Assign(instData);
        }

        /// <summary>
        /// 获取装备实例
        /// </summary>       
        public ItemInst GetItemInst(ulong instID)
        {
            ItemInst inst = null;
            m_itemContainer.TryGetValue(instID, out inst);
            if (inst == null)
            {
                // A missing ID is logged, and the caller gets null.
                Module.Log.Error("ChatItemManager.GetItemInst can't find the itemInst:" + instID);
            }         
            return inst;
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<ulong, ItemInst> pair in m_itemContainer)
            {
                ItemInst inst = pair.Value;
                ItemInst.ToPool(inst);
            }
            m_itemContainer.Clear();
        }
    }
}
