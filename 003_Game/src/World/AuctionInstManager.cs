/*
 * Keeps the auction listings the client currently knows about, keyed by a "type#id" string.
 * Incoming profiles or item details are added as new entries or merged into existing ones. Every
 * add, update, single removal and full removal is reported to an optional IAuctionListener.
 * Entries come from the AuctionInst pool and are returned to it on removal. Static helpers build
 * keys and parse them back. Subclasses provide singletons that each keep their own dictionary.
 */
using System;
using System.Collections.Generic;
using Data;
using Engine;
using GameClient;
using TELNERIO.Common.PDefine;
using TELNERIO.Common.AuctionDef;
using UnityEngine;
namespace World
{

    /// <summary>
    /// 拍卖实例管理器
    /// </summary>
    public class AuctionInstManager : WorldBaseManager
    {
        private IAuctionListener m_Listener;
        /// <summary>
        /// Key format is "auctionType#instID", for example "1#42".
        /// </summary>
        private Dictionary<string, AuctionInst> m_AuctionInstDict = new Dictionary<string, AuctionInst>();
        public Dictionary<string, AuctionInst> AuctionInstDict
        {
            get{ return m_AuctionInstDict; }
        }

        /// <summary>
        /// 清除所有拍卖实例
        /// </summary>
        public void RemoveAllAuction()
        {
            // Every entry goes back to the pool before the dictionary is cleared. The listener is
            // then told once, not once for each entry.
            foreach(var one in m_AuctionInstDict)
            {
                AuctionInst inst = one.Value;
                AuctionInst.ToPool(inst);
            }
            m_AuctionInstDict.Clear();
            if(m_Listener != null)
            {
                m_Listener.OnAuctionRemoveAll();
            }
        }

        /// <summary>
        /// 添加拍卖实例,有则表示更新信息
        /// </summary>
        public void AddAuctionInst(AuctionProfile profile)
        {
            // Works as an upsert: a new key creates a pooled instance and raises OnAuctionAdd,
            // while an existing key refreshes the profile and raises OnAuctionUpdate.
            AuctionInst auctionInst = GetAuctionInst(profile.auction_id);
            if(auctionInst == null)
            {
                auctionInst = AuctionInst.FromPool();
                auctionInst.SetProfileInfo(profile);
                string key = GetAuctionIDKey(profile.auction_id);
                m_AuctionInstDict.Add(key, auctionInst);
                if (m_Listener != null)
                {
                    m_Listener.OnAuctionAdd(auctionInst);
                }
            }
            else
            {
                auctionInst.SetProfileInfo(profile);
                if (m_Listener != null)
                {
                    m_Listener.OnAuctionUpdate(auctionInst);
                }
            }
        }
        /// <summary>
        /// 添加拍卖实例,有则表示更新信息
        /// </summary>
        public void AddAuctionInst(AuctionItemDetail detail)
        {
            // Detail records are keyed with auction type fixed at 1 and the item instance id, so
            // they merge with the profile entry only when that entry has type 1 and the same id.
            AuctionInst auctionInst = GetAuctionInst((ushort)1, detail.item_inst.inst_id);
            if (auctionInst == null)
            {
                auctionInst = AuctionInst.FromPool();
                auctionInst.SetDetailInfo(detail);
                string key = GetAuctionIDKey((ushort)1, detail.item_inst.inst_id);
                m_AuctionInstDict.Add(key, auctionInst);
                if (m_Listener != null)
                {
                    m_Listener.OnAuctionAdd(auctionInst);
                }
            }
            else
            {
                auctionInst.SetDetailInfo(detail);
                if (m_Listener != null)
                {
                    m_Listener.OnAuctionUpdate(auctionInst);
                }
            }
        }
        /// <summary>
        /// 移除拍卖实例
        /// </summary>
        public void RemoveAuctionInst(AuctionID id)
        {
            // An unknown key returns without notifying anyone. Otherwise the instance is pooled,
            // the key is removed, and the listener then gets the type and id.
            string key = GetAuctionIDKey(id);
            AuctionInst inst = null;
            m_AuctionInstDict.TryGetValue(key, out inst);
            if (inst == null)
            {
                return;
            }
            ushort auctionType = id.auction_type;
            ulong instID = id.inst_id;
            AuctionInst.ToPool(inst);
            m_AuctionInstDict.Remove(key);
            if(m_Listener  != null)
            {
                m_Listener.OnAuctionRemove(auctionType,instID);
            }
        }
        /// <summary>
        /// 获取拍卖实例
        /// </summary>
        public AuctionInst GetAuctionInst(AuctionID id)
        {
            string key = GetAuctionIDKey(id);
            AuctionInst inst = null;
            m_AuctionInstDict.TryGetValue(key, out inst);
            return inst;
        }
        /// <summary>
        /// 获取拍卖实例
        /// </summary>
        public AuctionInst GetAuctionInst(ushort auctionType,ulong auctionInstID)
        {
            string key = GetAuctionIDKey(auctionType,auctionInstID);
            AuctionInst inst = null;
            m_AuctionInstDict.TryGetValue(key, out inst);
            return inst;
        }
        public void SetListener(IAuctionListener listener)
        {
            m_Listener = listener;
        }
        /// <summary>
        /// Example: auction_type 1 and inst_id 42 give "1#42". Both overloads must produce the same
        /// format so that lookups match.
        /// </summary>
        public static string GetAuctionIDKey(AuctionID id)
        {
            return string.Format("{0}#{1}",id.auction_type,id.inst_id);
        }
        public static string GetAuctionIDKey(ushort auctionType,ulong auctionInstID)
        {
            return string.Format("{0}#{1}", auctionType, auctionInstID);
        }
        /// <summary>
        /// Reverses GetAuctionIDKey: "1#42" yields 1 and 42. Anything that does not split into
        /// exactly two parts, or that fails to parse, is logged, gives false and leaves both
        /// outputs at 0.
        /// </summary>
        public static bool GetAuctionID(string key,out ushort auctionType,out ulong auctionInstID)
        {
            auctionType = 0;
            auctionInstID = 0;
            string[] vec = key.Split('#');
            if(vec == null || vec.Length != 2)
            {
                Module.Log.Error("AuctionInstManager.GetAuctionID error:" + key);
                return false;
            }
            try
            {
                auctionType = ushort.Parse(vec[0]);
                auctionInstID = ulong.Parse(vec[1]);
            }
            catch(Exception ex)
            {
                Module.Log.Error("AuctionInstManager.GetAuctionID exception:" + ex.Message);
                return false;
            }
            return true;
        }
        //
        // @brief 清除的时候调用
        //
        public virtual void Clear()
        {
            RemoveAllAuction();
        }



    }
}
