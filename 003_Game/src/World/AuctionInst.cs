/*
 * Holds the client view of one auction listing: its profile, and optionally its item detail
 * together with a pooled ItemInst. Instances are recycled through a static list pool. FromPool
 * hands out a reset instance, and ToPool resets the instance and returns it. The setters copy
 * values field by field into sub-objects the instance owns, instead of keeping the caller's
 * objects. Clear zeroes those sub-objects but keeps them allocated for reuse.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.PDefine;
using UnityEngine;
namespace World
{
	
	/// <summary>
	/// 拍卖实例
	/// </summary>
	public class AuctionInst
	{

        /// <summary>
        /// Set to true only by SetDetailInfo and cleared by Reset.
        /// </summary>
        public bool hasDetail = false;
        public TELNERIO.Common.AuctionDef.AuctionProfile profile = new TELNERIO.Common.AuctionDef.AuctionProfile();
        public TELNERIO.Common.AuctionDef.AuctionItemDetail itemDetail = new TELNERIO.Common.AuctionDef.AuctionItemDetail();
        public Item.ItemInst itemInst;
        // 单价
        public int unitPrice = 0;

        /// <summary>
        /// Static free list shared by every AuctionInst. It is used last-in, first-out.
        /// </summary>
        private static List<AuctionInst> s_Pool = new List<AuctionInst>();
        public void SetProfileInfo(TELNERIO.Common.AuctionDef.AuctionProfile inProfile)
        {
            profile.pay_type = inProfile.pay_type;
            // auction_id is created on first use and kept through Clear, which only zeroes its
            // fields.
            if (profile.auction_id == null)
                profile.auction_id = new TELNERIO.Common.AuctionDef.AuctionID();
            profile.auction_id.auction_type = inProfile.auction_id.auction_type;
            profile.auction_id.inst_id = inProfile.auction_id.inst_id;
            profile.template_id = inProfile.template_id;
            profile.remain_auction_time = inProfile.remain_auction_time;
            profile.stack = inProfile.stack;
            profile.fixed_price = inProfile.fixed_price;
            profile.bidder_price = inProfile.bidder_price;
            // Per-unit price, rounded up. Example: fixed_price 100 with stack 3 gives 33.33, which
            // becomes 34.
            unitPrice = Mathf.CeilToInt((float)inProfile.fixed_price / (float)profile.stack);
        }
        public void SetDetailInfo(TELNERIO.Common.AuctionDef.AuctionItemDetail inDetail)
        {
            hasDetail = true;
            if (itemDetail.item_inst == null)
                itemDetail.item_inst = new TELNERIO.Common.ItemDataDef.ItemInstData();
            itemDetail.item_inst.inst_id = inDetail.item_inst.inst_id;
            itemDetail.item_inst.template_id = inDetail.item_inst.template_id;
            // global_index is always stored as 0, whatever the input holds.
            itemDetail.item_inst.global_index = 0;
            itemDetail.item_inst.stack_count = inDetail.item_inst.stack_count;
            itemDetail.item_inst.use_count = inDetail.item_inst.use_count;
            itemDetail.item_inst.destroy_time = inDetail.item_inst.destroy_time;
            itemDetail.item_inst.status_flag = inDetail.item_inst.status_flag;
            itemDetail.item_inst.advance_pro = inDetail.item_inst.advance_pro;
            // The ItemInst is taken from its pool once, then refilled in place on later detail
            // updates.
            if(itemInst == null)
            {
                itemInst = Item.ItemInst.FromPool();
            }
            itemInst.Assign(itemDetail.item_inst);
        }
        /// <summary>
        /// Zeroes the profile and item values but keeps the allocated objects. Reset also clears
        /// hasDetail.
        /// </summary>
        public void Clear()
        {
            profile.pay_type = 0;
            if (profile.auction_id != null)
            {
                profile.auction_id.auction_type = 0;
                profile.auction_id.inst_id = 0;
            }
            profile.template_id = 0;
            profile.remain_auction_time = 0;
            profile.stack = 0;
            profile.fixed_price = 0;
            profile.bidder_price = 0;

            // itemInst is reset but stays attached to this instance instead of going back to its
            // own pool.
            if(itemInst != null)
            {
                 itemInst.Reset();
            }
            if(itemDetail.item_inst != null)
            {
                itemDetail.item_inst.inst_id = 0;
                itemDetail.item_inst.global_index = 0;
                itemDetail.item_inst.stack_count = 0;
                itemDetail.item_inst.use_count = 0;
                itemDetail.item_inst.destroy_time = 0;
                itemDetail.item_inst.status_flag = 0;
                itemDetail.item_inst.advance_pro = 0;
            }
             
        }

        /// <summary>
        /// Takes the most recently pooled instance. New instances are reset too, so callers always
        /// get a cleared one.
        /// </summary>
        public static AuctionInst FromPool()
        {
            AuctionInst inst;
            if (s_Pool.Count > 0)
            {
                inst = s_Pool[s_Pool.Count - 1];
                s_Pool.RemoveAt(s_Pool.Count - 1);
            }
            else
            {
                inst = new AuctionInst();
                inst.Reset();
            }
            return inst;
        }

        public static void ToPool(AuctionInst inst)
        {
            if (inst == null)
                return;

            // The instance is reset before the duplicate check, and the IndexOf scan keeps one
            // object from being added to the pool twice.
            inst.Reset();

            if (s_Pool.IndexOf(inst) != -1)
                return;

            s_Pool.Add(inst);
        }

      
        /// <summary>
        /// Returns this so that it can be chained after construction.
        /// </summary>
        public AuctionInst Reset()
        {
            hasDetail = false;
            Clear();
            return this;
        }
	}

}
