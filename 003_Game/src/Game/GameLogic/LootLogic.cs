/*
 * Turns server loot messages into visible, pickable drops and sends pick-up requests for drops the
 * main player owns. Server notifications add or remove entries in LootManager. LootManager reports
 * those changes back through the ILootListener methods here, which create or remove the matching
 * LootObject at a random walkable spot near the source. Update runs two countdowns: one sends
 * pick-up requests for owned drops within MAX_PICK_DIST, the other runs AutoPickLoot. Handlers are
 * registered in the constructor, so nothing is received until Instance is first called.
 */
using UnityEngine;
using World;
using World.AoI;
using World.Loot;
using World.Transportation;
using World.Item;
using Data;
using System;
using Object = UnityEngine.Object;
using TELNERIO.Common;
using TELNERIO.Common.LootDef;
using PKit;
using Game.UI;
using TELNERIO.Proto;
using Module;

namespace Game.GameLogic
{
    public class LootLogic : LogicBase, ILootListener
    {
        /// <summary>
        /// Created lazily by Instance; the constructor below does the listener and message
        /// registration.
        /// </summary>
        static LootLogic mInst;
        private const float UPDATE_INTERVAL = 0.2f;
        /// <summary>
        /// Both countdowns start at zero, so the first Update with a positive dt fires both jobs at
        /// once.
        /// </summary>
        private float mAutoPickTimer;
        private float m_update_time;

        private Vector3 m_recharge_scale = Vector3.one;
        private Vector3 m_buff_scale = Vector3.one;

        public LootLogic()
        {
            LootManager.Instance().SetListener(this);

            // Each handler only turns message data into LootManager calls or UI calls; drop
            // objects are made in the listener callbacks.
            MessageCenter.Instance().Register<SS2C_Loot.NotifyAllLootItems>(on_notify_all_loot_items);
            MessageCenter.Instance().Register<SS2C_Loot.NotifyItemPickedUp>(on_notify_item_pickup);
            MessageCenter.Instance().Register<SS2C_Loot.NofityLoseMoneyForCrime>(on_lose_money);
        }

        static public LootLogic Instance()
        {
            if (mInst == null)
            {
                mInst = new LootLogic();
            }
            return mInst;
        }

        private void on_lose_money (SS2C_Loot.NofityLoseMoneyForCrime body)
        {
            // A zero or negative amount shows nothing.
            if (body.lose_money > 0)
            {
                var args = new SystemInfoArgs(1);
                args.SetValue(0, body.lose_money);
                SystemInfoManager.Instance().ShowSystemInfo((int)ECommonSystemInfo.LOST_MONEY_FROM_KILL_RED_NAME, args);
            }
        }

        private void on_notify_all_loot_items (SS2C_Loot.NotifyAllLootItems body)
        {
            foreach (var loot in body.loot_items)
            {
               
                // Each entry is added under the message's npc_id, and the first argument is the
                // negation of is_boom; count is narrowed to int.
                LootManager.Instance().AddLootInst(!body.is_boom, body.npc_id, loot.loot_item.serial_number, loot.loot_item.loot_type, loot.loot_item.item_template_id, (int)loot.loot_item.count, loot.loot_item.item_bind_type, loot.role_id);
            }
        }

        private void on_notify_item_pickup (SS2C_Loot.NotifyItemPickedUp body)
        {
            // Looked up ahead of RemoveLootInst so the coin effect can still read the object's
            // position and owner.
            var loot_object = LootObjectManager.Instance().GetLootObject(body.npc_id, body.serial_number);
            // 战利品飘金币
            if (loot_object != null)
            {
                create_fly_rw(loot_object);
            }

            LootManager.Instance().RemoveLootInst(body.npc_id, body.serial_number);

        }



        public override void Update(float dt)
        {
            base.Update(dt);

            // On expiry the timers are reset to the full interval rather than carrying over the
            // overshoot, so the real period drifts up by up to one frame.
            m_update_time -= dt;
            if (m_update_time < 0)
            {
                m_update_time = UPDATE_INTERVAL;
                update_world_hero_buff();
            }

            mAutoPickTimer -= dt;
            if (mAutoPickTimer < 0f)
            {
                mAutoPickTimer = GlobalValueData.PICK_INTERVAL;
                AutoPickLoot();
            }
        }

        /// <summary>
        /// Every 0.2 s, sends a pick-up request for each owned drop closer than MAX_PICK_DIST, with
        /// no CanPick check. Item drops are skipped while the bag has no empty slot, and money
        /// drops are never blocked by the bag. Unlike AutoPickLoot, no bag-full message is shown.
        /// </summary>
        void update_world_hero_buff ()
        {
            var loot_object_set = LootObjectManager.Instance().LootObjects;
            foreach (var kv in loot_object_set)
            {
                var loot = kv.Value;
                if (loot.GetBelongRoleID() != MainPlayer.Instance().GetRoleID())
                {
                    continue;
                }
                ulong loot_aoiid = loot.GetLootAoIID();
                // 太远
                if (AoIObjectManager.Instance().CalDistance(MainPlayer.Instance().GetAoIID(), loot_aoiid) < GlobalValueData.MAX_PICK_DIST)
                {
                    var loot_inst = LootManager.Instance().GetLootInst(loot.GetLootAoIID(), loot.GetLootSerialID());
                    if (loot_inst == null)
                    {
                        continue;
                    }
                    // 背包满了
                    if (loot_inst.lootType == (int)ELootType.Item && BagManager.Instance().GetEmptySlotCount() < 1)
                    {
                        continue;
                    }
                    var req = new C2SS_Loot.RequestPickUp();
                    req.npc_id = loot.GetLootAoIID();
                    req.serial_number = loot.GetLootSerialID();
                    CommManager.Instance().Send(req);
                }
            }

        }

        /// <summary>
        /// Sends a pick-up request for every owned drop that reports CanPick, or for every owned
        /// drop when force is true. A full bag skips only item drops. After the loop it shows one
        /// LOOT_BAG_FULL notice, however many items were skipped. The empty-slot count is read
        /// again for each drop, so several item requests can go out while one slot is free.
        /// </summary>
        public void AutoPickLoot(bool force = false)
        {
            var loot_object_set = LootObjectManager.Instance().LootObjects;

            bool bagfull = false;
            
            foreach (var kv in loot_object_set)
            {
                var loot_obj = kv.Value;
                if (loot_obj.GetBelongRoleID() != MainPlayer.Instance().GetRoleID())
                {
                    continue;
                }
                if (loot_obj.CanPick() || force)
                {
                    var loot_inst = LootManager.Instance().GetLootInst(loot_obj.GetLootAoIID(), loot_obj.GetLootSerialID());
                    if (loot_inst == null)
                    {
                        continue;
                    }
                    if (loot_inst.lootType == (int)ELootType.Item && BagManager.Instance().GetEmptySlotCount() < 1)
                    {
                        bagfull = true;
                        continue;
                    }
                    var req = new C2SS_Loot.RequestPickUp();
                    req.npc_id = loot_obj.GetLootAoIID();
                    req.serial_number = loot_obj.GetLootSerialID();
                    CommManager.Instance().Send(req);
                }
            }
            if (bagfull)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)ECommonSystemInfo.LOOT_BAG_FULL);
            }
        }



        /// <summary>
        /// Does nothing if the owner is not currently a known player in view. Otherwise it starts a
        /// flying effect from the drop's x/z toward that player's AoI id.
        /// </summary>
        private void create_fly_rw(LootObject loot)
        {
            if (loot == null)
            {
                return;
            }
            var player = AoIObjectManager.Instance().GetPlayerByRoleID(loot.GetBelongRoleID());
            if (player == null)
            {
                return;
            }
            var pos = loot.GetLocation();
            LootFlyObjectManager.Instance().AddLootFlyObject(pos.pos.x, pos.pos.z, player.GetAoIID(), null);
        }

        #region implementation of ILootListener
        // 添加战利品
        public void OnLootInstAdd(LootInst inst)
        {
            process_inst(inst);
        }
        // 战利品消失
        public void OnLootInstRemove(ulong npc_id, ushort serial_id)
        {
            LootObjectManager.Instance().RemoveLootObject(npc_id, serial_id);
        }
        // 战利品重新进入视野
        public void OnLootInstReEnter(LootInst inst)
        {
            process_inst(inst, true);
        }
        // 处理战利品展示逻辑
        private void process_inst(LootInst inst,bool reenter = false)
        {
            // Drops whose source AoI object is not known locally are never shown.
            if (inst == null)
            {
                return;
            }
            var aoi_object = AoIObjectManager.Instance().GetAoIObject(inst.aoiID);
            if (aoi_object == null)
            {
                return;
            }
            LocationEx location = aoi_object.GetLocationEx();
            // 掉落坐标
            float targetX;
            float targetZ;
            // Scale for the scatter radius: 1 by default, or the NPC template's ModelDist when the
            // source is an NPC with a template.
            float model_dist = 1;
            if (aoi_object.IsNPC())
            {
                var npc = aoi_object as NPC;
                if (npc != null)
                {
                    var temp = npc.GetNPCTemplate();
                    if (temp != null)
                    {
                        model_dist = temp.ModelDist;
                    }
                }
            }
            random_position(ref location, out targetX, out targetZ, model_dist);

            string mesh = string.Empty;
            string item_name = string.Empty;
            string fx_loot = string.Empty;
            switch (inst.lootType)
            {
                case (int)ELootType.Item:{ // 道具
                    // An unknown template returns early, so the drop gets no LootObject.
                    var template = ItemTemplateData.Instance().GetItemTemplate(inst.templateID, true);
                    if (template == null)
                    {
                        return;
                    }
                    mesh = template.ModelLoot;

                    item_name = template.Name;
                    // Quality casts to an int index, so it must fit ITEM_QUALITY_COLOR; it also
                    // indexes LOOT_FX_QUALITY below.
                    item_name = GlobalStringData.FormatColorText(item_name, GlobalStringData.ITEM_QUALITY_COLOR[(int)template.Quality]);

                    // 掉落的特效需要根据品质来区分
                    fx_loot = GlobalStringData.LOOT_FX_QUALITY[(int)template.Quality];
                    break;
                    }
                case (int)ELootType.Money:{ // 金钱
                    mesh = GlobalStringData.LOOT_MODEL_MONEY;
                    // The money label is LOOT_MONEY formatted with the amount; money drops get no
                    // quality effect, so fx_loot stays empty.
                    item_name = string.Format(GlobalStringData.LOOT_MONEY, inst.lootCount);
                    break;
                    }
                default:
                    {
                        Log.Error("LootLogic.ShowLootObject unhandle type:" + inst.lootType);
                        return;
                    }
            }
            // reenter is passed on so the object manager can treat a drop that comes back into
            // view differently from a new one.
            LootObjectManager.Instance().AddLootObject(inst.aoiID, inst.serialID, mesh, reenter, GlobalValueData.LOOT_INIT_SPEED, targetX, targetZ, item_name, fx_loot, inst.belongRoleID);
        }

        /// <summary>
        /// Tries up to 10 random offsets inside a square of half-width model_dist × LOOT_DIST
        /// around the source and keeps the first walkable one. For example, model_dist 2 and
        /// LOOT_DIST 1.5 give offsets in [-3, 3] on each axis. If all 10 are unwalkable, the drop
        /// lands exactly on the source position. location is only read.
        /// </summary>
        void random_position(ref LocationEx location, out float target_x, out float target_z,float model_dist = 1f)
		{
			// 最大掉落随机距离
			float max_dist = model_dist * GlobalValueData.LOOT_DIST;
			int try_times = 10;	// 尝试10轮，找不到只能放弃
			target_x = location.pos.x;
			target_z = location.pos.z;
			float rand_x;
			float rand_z;
			while (try_times > 0)
			{
				rand_x = UnityEngine.Random.Range(-max_dist, max_dist);
				rand_z = UnityEngine.Random.Range(-max_dist, max_dist);

				// Offsets are always taken from the original position, because target_x/target_z
				// change only on success.
				float to_x = target_x + rand_x;
				float to_z = target_z + rand_z;
				if (!WorldSingleton<MapManager>.Instance().IsWalkable(to_x, to_z))
				{
					try_times--;
					continue;
                }
				target_x = to_x;
				target_z = to_z;
				break;
			}
		}
        #endregion


    }
}
