/*
 * Keeps the client's item containers in step with the server and sends the player's item requests.
 * The constructor registers handlers for item packets. Those handlers find each item's bag,
 * equipment or warehouse manager from the container type encoded in its global index, add or
 * remove entries there, and notify the remake, auto-use and activity logic. Public request methods
 * check an item locally and then send a packet through CommManager, leaving the state change to
 * later notify packets. Static helpers build tooltip text for strengthen and attach-star
 * properties, and another helper sums extension costs from the extend tables.
 */
using UnityEngine;
using PKit;
using System.Collections.Generic;
using System.Text;
using Data;
using TELNERIO.Common.GdDef;
using TELNERIO.Proto.Packet;
using World;
using World.AoI;
using World.Item;

namespace Game.GameLogic
{
	public class ItemLogic : LogicBase
	{
		public const ushort USE_PET_EXP = 1;

		private static ItemLogic	mInstance = null;

		/// <summary>
		/// Set while a wing-change update is being applied and cleared at the end of that same
		/// handler; other code reads it through IsIgnoreItemAddNotice during that window.
		/// </summary>
		private bool _bIgnoreItemAddNotice = false;

        /// <summary>
        /// Global index of the equipment that UseItem hands to _ReplaceEquip.
        /// </summary>
        private ushort mReplaceEquipGlobalIndex = 0;
        /// <summary>
        /// Passed by reference as the position argument of DoSkillAct when an item cast or act
        /// triggers its chant skill; it holds Vector3.one.
        /// </summary>
        private Vector3 mVector3Zero = Vector3.one;
		/// <summary>
		/// Scratch collections for OnNetNotifyUpdateItemGlobalIndex, cleared at its start and end:
		/// one maps each new index to the moved item, the other holds the indices the moved items
		/// left.
		/// </summary>
		private Dictionary<ushort, ItemInst> mGlobalIndexDict = new Dictionary<ushort, ItemInst>();
		private List<ushort> mOldGlobalIndex = new List<ushort>();

		public ItemLogic()
		{
			// Registration happens in the constructor, so these packets are handled only once an
			// instance exists.
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyInitContainerInfo>(OnNetNotifyInitContainerInfo);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.ReplyItemOpResult>(OnNetReplyItemOpResult);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyUpdateItemInfo>(OnNetNotifyUpdateItemInfo);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyUpdateAvatar>(OnNetNotifyUpdateAvatar);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.ReplyCostarEquip>(OnNetReplyCostarEquip);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyUpdateItemGlobalIndex>(OnNetNotifyUpdateItemGlobalIndex);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyItemCast>(OnNetNotifyItemCast);
			MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyItemAct>(OnNetNotifyItemAct);
		}

		public static ItemLogic Instance()
		{
			if (mInstance == null)
			{
				mInstance = new ItemLogic();
			}
			return mInstance;
		}

		/// <summary>
		/// Fills a container from the initial snapshot: slot counts are set before items are added,
		/// and an unknown container type stops the whole message after logging.
		/// </summary>
		private void OnNetNotifyInitContainerInfo(TELNERIO.Proto.SS2C_Item.NotifyInitContainerInfo msg)
		{
			ItemInstManager manager = GetItemInstManager(msg.container_type);
			if (manager == null)
			{
				Module.Log.Error("ItemLogic.OnNetNotifyInitContainerInfo unknown containerType:" + msg.container_type);
				return;
			}

			manager.SetOpenSlotCount(msg.slot_count);
			manager.SetExtendSlotCount(msg.extend_count);
			for (int i = 0; i < msg.item_list.Count; ++i)
			{
				manager.AddItemInst(msg.item_list[i]);
			}

			ushort container_type = msg.container_type;
			// The default avatar is rebuilt only after all equipment has been added.
			if (container_type == Data.ItemDefine.CONTAINER_TYPE_EQUIP)
			{
				EquipManager.Instance().UpdateDefaultAvatar();
			}
		}

		private void OnNetReplyItemOpResult(TELNERIO.Proto.SS2C_Item.ReplyItemOpResult msg)
		{
			if(msg.reason_type == Data.ItemDefine.ITEM_OP_RESULT_INVENTORY_FULL)
            {
				ItemInst item_inst = World.Item.BagManager.Instance().GetItemInstByGlobalIndex(msg.global_index);
				if(item_inst != null && item_inst.itemTemplate != null)
                {
					SystemInfoArgs data = new SystemInfoArgs(1);
					data.SetValue(0, item_inst.itemTemplate.CommonField2);
                }
            }

			// Only the two extend operations have a success path here; every other op type goes
			// straight to the error mapping with its reason.
			switch (msg.op_type)
			{
				case Data.ItemDefine.ITEM_OP_TYPE_EXTEND_CONTAINER:
					{
						// Reason 32 alone leads to OnExtendBagSuccess with the reply's global
						// index; any other reason goes to the error mapping.
						if (msg.reason_type == 32)
						{
							BagLogic.Instance().OnExtendBagSuccess(msg.global_index);
						}
						else
						{
							ShowItemOpResultError(msg.reason_type);
						}
					}
					break;
				// Warehouse extension reaches the repository success handler only on the success
				// reason code.
				case Data.ItemDefine.ITEM_OP_TYPE_EXTEND_WAREHOUSE:
					{
						if (msg.reason_type == 32)
						{
							RepositoryLogic.Instance().OnExtendRepositorySuccess(msg.global_index);
						}
						else
						{
							ShowItemOpResultError(msg.reason_type);
						}
					}
					break;
				default:
					ShowItemOpResultError(msg.reason_type);
					break;
			}
		}

		/// <summary>
		/// Logs every reason it receives, then shows a system message for the five reasons it
		/// recognises; other reasons produce only the log entry.
		/// </summary>
		private void ShowItemOpResultError(int reasonType)
		{
			Module.Log.Error("ItemLogic.ShowItemOpResultError unhandle reasonType:" + reasonType);
			switch (reasonType)
			{
				case Data.ItemDefine.ITEM_OP_RESULT_REGION_NOT_OPEN:
					{
						SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.REGION_IS_NOT_OPEN);
					}
					break;
				case Data.ItemDefine.ITEM_OP_RESULT_STACK_FULL:
					{
						SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.BAG_CAN_NOT_PUT_NEW_ITEM);
					}
					break;
				case Data.ItemDefine.ITEM_OP_RESULT_PARTIAL_STACK_FULL:
					{
						SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.PARTIAL_STACK_FULL);
					}
					break;
				case 18:
					{
						SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.SEX_DONT_FIT);
					}
					break;
				case 16:
					{
						SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.LEVEL_NOT_ENOUGH);
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Applies a batch of item changes: added or changed items arrive in update_items, removed
		/// ones in global_indexs.
		/// </summary>
		private void OnNetNotifyUpdateItemInfo(TELNERIO.Proto.SS2C_Item.NotifyUpdateItemInfo msg)
		{
			ushort container_type;
			// 如果是背包物品发生变动was新增，修改，移除则记录背包物品数量
			bool bRecordItem = false;
			// The two scans only decide whether any touched index lies in the pack, so that the
			// bag's item counts are recorded once around the whole batch.
			foreach (TELNERIO.Common.ItemDataDef.ItemInstData inst_data in msg.update_items)
			{
				container_type = ContainerHelper.GetContainerType(inst_data.global_index);
				if (container_type == Data.ItemDefine.CONTAINER_TYPE_PACK)
				{
					bRecordItem = true;
					break;
				}
			}
			if (bRecordItem == false)
			{
				foreach (ushort global_index in msg.global_indexs)
				{
					container_type = ContainerHelper.GetContainerType(global_index);
					if (container_type == Data.ItemDefine.CONTAINER_TYPE_PACK)
					{
						bRecordItem = true;
						break;
					}
				}
			}

			if (bRecordItem == true)
			{
				// Counting starts before any item is added or removed, and EndRecordItemCount
				// below runs after both loops with the op and event type.
				BagManager.Instance().BeginRecordItemCount();
			}

			bool bNeedCheckRemake = false;
			ItemInstManager manager;
			foreach (TELNERIO.Common.ItemDataDef.ItemInstData inst_data in msg.update_items)
			{
				container_type = ContainerHelper.GetContainerType(inst_data.global_index);
				manager = this.GetItemInstManager(container_type);
				// Items in an unknown container are skipped after GetItemInstManager logs them.
				if (manager == null) continue;
				manager.AddItemInst(inst_data);
				// Auto-use is checked only for items inserted into the pack, and only when the
				// batch touches the pack at all.
				if (bRecordItem == true
					&& msg.op_type == Data.ItemDefine.ITEM_OPERATION_TYPE_INSERT
					&& container_type == Data.ItemDefine.CONTAINER_TYPE_PACK)
				{
					ItemAutoUseLogic.Instance().CheckItemAdd(inst_data.global_index);
				}
				// Reset for each item, so one item's remake result does not carry over to the
				// next.
				bNeedCheckRemake = false;
				switch (msg.event_type)
				{
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_IMPROVE:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_STRENGTHEN:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_SPLIT:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_WASH:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_ATTACH_STAR:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY_IMPROVE:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY_HOLE:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY_GEM:
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_FORGE_UP:
						{
							if (container_type == Data.ItemDefine.CONTAINER_TYPE_EQUIP)
							{
								bNeedCheckRemake = true;
							}
						}
						break;
					// Inlay insertions trigger the remake path whatever container the item is in,
					// unlike the equipment-only events above.
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY:
						{
							if (msg.op_type == Data.ItemDefine.ITEM_OPERATION_TYPE_INSERT)
							{
								bNeedCheckRemake = true;
							}
						}
						break;
					case Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_CHANGEWING:
						// The flag stays set for the rest of this handler, including the removals
						// and EndRecordItemCount, and is cleared at its end.
						_bIgnoreItemAddNotice = true;
						break;
				}

				if (bNeedCheckRemake == true)
				{
					ItemRemakeLogic.Instance().OnRemakeSuccess(inst_data.global_index);
					// The web activities counting equipment levels recount them.
					WebActivityTriggerLogic.Instance().RefreshAllActivity();
				}
			}

			// Removals run after all additions, so an index that is both updated and removed in
			// one message ends up removed.
			foreach (ushort global_index in msg.global_indexs)
			{
				container_type = ContainerHelper.GetContainerType(global_index);
				manager = this.GetItemInstManager(container_type);
				if (manager == null) continue;
				manager.RemoveItemByGlobalIndex(global_index);
			}

			if (bRecordItem == true)
			{
				BagManager.Instance().EndRecordItemCount(msg.op_type, msg.event_type);
			}

			_bIgnoreItemAddNotice = false;
		}
		public bool IsIgnoreItemAddNotice()
		{
			return _bIgnoreItemAddNotice;
		}

		/// <summary>
		/// Only costars receive avatar updates; a missing AoI object is ignored silently, while a
		/// non-costar is logged.
		/// </summary>
		private void OnNetNotifyUpdateAvatar(TELNERIO.Proto.SS2C_Item.NotifyUpdateAvatar msg)
		{
			AoIObject aoi_obj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(msg.aoi_id);
			if (aoi_obj == null) return;
			if (aoi_obj.IsCostar() == false)
			{
				Module.Log.Error("ItemLogic.OnNetNotifyUpdateAvatar not a costar:" + msg.aoi_id);
				return;
			}
			Costar costar = aoi_obj as Costar;
			if(costar != null)
            {
                for (int i = 0; i < msg.update_items.Count; ++i)
                {
                    costar.ChangeAvatar(msg.update_items[i].equip_slot, msg.update_items[i].item_template_id);
                }
                costar.SetTotalImproveLevel(msg.improve_total_level);
                costar.SetTotalGemLevel(msg.gem_total_level);
            }
		}

		/// <summary>
		/// Looks up the item template and plays its chant skill with the caster as both source and
		/// target; gift templates only log.
		/// </summary>
		private void OnNetNotifyItemCast(TELNERIO.Proto.SS2C_Item.NotifyItemCast msg)
		{
			Data.ItemTemplate item_template = ItemTemplateData.Instance().GetItemTemplate(msg.item_id);
			if (item_template == null) return;
			if (item_template.IsGift())
			{
				Module.Log.Info("use gift not implement");
			}
			if (item_template.ChantSkillID != 0)
			{
				SkillLogic.Instance().DoSkillAct(msg.caster_aoi_id, msg.caster_aoi_id, ref mVector3Zero, item_template.ChantSkillID);
			}
		}

		/// <summary>
		/// Handles the act packet the same way OnNetNotifyItemCast handles the cast packet.
		/// </summary>
		private void OnNetNotifyItemAct(TELNERIO.Proto.SS2C_Item.NotifyItemAct msg)
		{
			Data.ItemTemplate item_template = ItemTemplateData.Instance().GetItemTemplate(msg.item_id);
			if (item_template == null) return;
			if (item_template.IsGift())
			{
				Module.Log.Info("use gift not implement");
			}
			if (item_template.ChantSkillID != 0)
			{
				SkillLogic.Instance().DoSkillAct(msg.caster_aoi_id, msg.caster_aoi_id, ref mVector3Zero, item_template.ChantSkillID);
			}
		}

		/// <summary>
		/// Maps a container type to its manager: pack to BagManager, equip to EquipManager and
		/// warehouse to RepositoryManager. Any other type logs and returns null, and every caller
		/// in this class checks for that null.
		/// </summary>
		public ItemInstManager GetItemInstManager(ushort container_type)
		{
			switch (container_type)
			{
				case Data.ItemDefine.CONTAINER_TYPE_PACK:
					return World.Item.BagManager.Instance();
				case Data.ItemDefine.CONTAINER_TYPE_EQUIP:
					return World.Item.EquipManager.Instance();
				case Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE:
					return World.Item.RepositoryManager.Instance();
				default:
					Module.Log.Error("ItemLogic.GetItemInstManagerByContainerType can't find the container:" + container_type);
					break;
			}
			return null;
		}

		/// <summary>
		/// The container type is decoded from the global index itself, so one call covers all three
		/// containers.
		/// </summary>
		public ItemInst GetItemInstByGlobalIndex(ushort global_index)
		{
			ushort container_type = ContainerHelper.GetContainerType(global_index);
			ItemInstManager pManager = GetItemInstManager(container_type);
			if (pManager == null) return null;
			return pManager.GetItemInstByGlobalIndex(global_index);
		}

		/// <summary>
		/// Searches only the bag; items in equipment or the warehouse return null.
		/// </summary>
		public ItemInst GetItemInstByInstID(ulong instID)
		{
			ItemInst item_inst = World.Item.BagManager.Instance().GetItemInstByInstID(instID);
			if (item_inst != null) return item_inst;

			return null;
		}

		/// <summary>
		/// The global index only chooses the container; the item is then found by instance id.
		/// OnNetNotifyUpdateItemGlobalIndex passes the new index of an item still stored under its
		/// old one.
		/// </summary>
		public ItemInst GetItemInst(ulong instID, ushort global_index)
		{
			ushort container_type = ContainerHelper.GetContainerType(global_index);
			ItemInstManager pManager = GetItemInstManager(container_type);
			if (pManager == null) return null;
			return pManager.GetItemInstByInstID(instID);
		}

		/// <summary>
		/// On success the observe manager is cleared before the costar's data and equipment are
		/// loaded, and then the observe dialog opens; other results only log.
		/// </summary>
		private void OnNetReplyCostarEquip(TELNERIO.Proto.SS2C_Item.ReplyCostarEquip msg)
		{
			if (msg.result == TELNERIO.Proto.SS2C_Item.CostarEquipResult.SUCCESS)
			{
				CostarObserveManager.Instance().Clear();
				CostarObserveManager.Instance().SetAoIID(msg.costar_aoi_id);
				CostarObserveManager.Instance().SetRoleData(msg.role_data);
				CostarObserveManager.Instance().SetWingLevel(msg.wing_lv);
				CostarObserveManager.Instance().SetShowDress(msg.is_dress_visible);
				for (int i = 0; i < msg.equips.Count; ++i)
				{
					CostarObserveManager.Instance().AddItemInst(msg.equips[i]);
				}
				CostarObserveLogic.Instance().OpenCostarObserveDialog();
			}
			else
			{
				Module.Log.Error("ItemLogic.OnNetReplyCostarEquip errorCode:" + msg.result);
			}
		}
		/// <summary>
		/// The answer arrives as ReplyCostarEquip and is handled by OnNetReplyCostarEquip.
		/// </summary>
		public void RequestObserveCostar(ulong costarAOIID)
		{
			TELNERIO.Proto.C2SS_Item.RequestCostarEquip msg = new TELNERIO.Proto.C2SS_Item.RequestCostarEquip();
			msg.costar_aoi_id = costarAOIID;
			CommManager.Instance().Send(msg);
		}

		/// <summary>
		/// Returns true once a request is sent, not when the server accepts it. Equipment is not
		/// used but moved into the equipment container through _ReplaceEquip; use_count is cast to
		/// ushort.
		/// </summary>
		public bool UseItem(World.Item.ItemInst itemInst, int use_count = 1)
		{
			if (itemInst == null) return false;
			// CanUseItem shows its own message when it refuses, so callers get only false.
			if (!CanUseItem(itemInst)) return false;
			Data.ItemTemplate itemTemplate = itemInst.itemTemplate;
			if (itemTemplate == null) return false;
			if (itemTemplate.IsEquip())
			{
				mReplaceEquipGlobalIndex = itemInst.global_index;
				_ReplaceEquip();
				return true;
			}
			TELNERIO.Proto.C2SS_Item.RequestUseItem msg = new TELNERIO.Proto.C2SS_Item.RequestUseItem();
			msg.src_global_index = itemInst.global_index;
			msg.use_count = (ushort)use_count;
			CommManager.Instance().Send(msg);
			return true;
		}
		/// <summary>
		/// Only the destination container is sent, not a slot.
		/// </summary>
		public void UnEquipItem(World.Item.ItemInst itemInst)
		{
			if (itemInst == null) return;
			TELNERIO.Proto.C2SS_Item.RequestAutoDragItem msg = new TELNERIO.Proto.C2SS_Item.RequestAutoDragItem();
			msg.src_global_index = itemInst.global_index;
			msg.dst_container_type = Data.ItemDefine.CONTAINER_TYPE_PACK;
			CommManager.Instance().Send(msg);
		}
		
		// 仓库或背包拖动物品
		public void RequestDragBagItem(World.Item.ItemInst itemInst, ushort targetContainerType)
		{
			if (itemInst == null) return;
			TELNERIO.Proto.C2SS_Item.RequestAutoDragItem msg = new TELNERIO.Proto.C2SS_Item.RequestAutoDragItem();
			msg.src_global_index = itemInst.global_index;
			msg.dst_container_type = targetContainerType;
			CommManager.Instance().Send(msg);
		}
		
		/// <summary>
		/// The split-off stack goes to the first empty slot of the same container. No request is
		/// sent when the stack is smaller than splitCount or no slot is free.
		/// </summary>
		public void SplitItem(World.Item.ItemInst itemInst, int splitCount = 1)
		{
			if (itemInst == null) return;
			if (itemInst.stack_count < splitCount) return;
			ushort global_index = _GetFirstEmptyItemSlot(itemInst.global_index);
			if (global_index == Data.ItemDefine.INVALID_GLOBAL_INDEX) return;
			TELNERIO.Proto.C2SS_Item.RequestSplitItem msg = new TELNERIO.Proto.C2SS_Item.RequestSplitItem();
			msg.src_global_index = itemInst.global_index;
			msg.dst_global_index = global_index;
			msg.count = (ushort)splitCount;
			CommManager.Instance().Send(msg);
		}
		/// <summary>
		/// The item's global index is sent as the shop slot, and no request is sent when the stack
		/// holds fewer than splitCount.
		/// </summary>
		public void SaleItem(World.Item.ItemInst itemInst, int splitCount = 1)
		{
			if (itemInst == null) return;
			if (itemInst.stack_count < splitCount) return;
			TELNERIO.Proto.C2SS_Shop.RequestOpShop msg = new TELNERIO.Proto.C2SS_Shop.RequestOpShop();
			msg.op_type = Data.ItemDefine.SHOP_OP_TYPE_SALE;
			msg.slot = itemInst.global_index;
			msg.count = (ushort)splitCount;
			CommManager.Instance().Send(msg);
		}
		public void DestroyItem(World.Item.ItemInst itemInst)
		{
			if (itemInst == null) return;
			TELNERIO.Proto.C2SS_Item.RequestDropItem msg = new TELNERIO.Proto.C2SS_Item.RequestDropItem();
			msg.src_global_index = itemInst.global_index;
			CommManager.Instance().Send(msg);
		}
		/// <summary>
		/// Sends one sale request for each non-null bag entry, each for its whole stack.
		/// </summary>
		public void SaleAllBagItem()
		{
			List<World.Item.ItemInst> ItemInstList = World.Item.BagManager.Instance().Container;
			foreach (World.Item.ItemInst item in ItemInstList)
			{
				if (item == null) { continue; }
				SaleItem(item, item.stack_count);
			}
		}
		/// <summary>
		/// Sends one drop request for each non-null bag entry.
		/// </summary>
		public void DestroyAllBagItem()
		{
			List<World.Item.ItemInst> ItemInstList = World.Item.BagManager.Instance().Container;
			foreach (World.Item.ItemInst item in ItemInstList)
			{
				if (item == null) { continue; }
				DestroyItem(item);
			}
		}

		/// <summary>
		/// Returns the bag's first empty slot for a pack index and -1 for any other container.
		/// </summary>
		private int _GetFirstEmptySlotIndex(ushort source_global_index)
		{
			ushort container_type = ContainerHelper.GetContainerType(source_global_index);
			switch (container_type)
			{
				case Data.ItemDefine.CONTAINER_TYPE_PACK:
					{
						return World.Item.BagManager.Instance().GetFirstEmptyItemSlot();
					}
				default:
					break;
			}
			return -1;
		}

		/// <summary>
		/// Turns the first empty slot of the source's container into a global index. Example: a
		/// pack item whose container has slot 4 free gives MakeGlobalIndex(PACK, 4). For containers
		/// other than pack and warehouse, first_empty_slot stays 0 and slot 0 of that container is
		/// returned. A -1 from a manager gives INVALID_GLOBAL_INDEX.
		/// </summary>
		private ushort _GetFirstEmptyItemSlot(ushort source_global_index)
		{
			ushort container_type = ContainerHelper.GetContainerType(source_global_index);
			int first_empty_slot = 0;
			switch (container_type)
			{
				case Data.ItemDefine.CONTAINER_TYPE_PACK:
					{
						first_empty_slot = World.Item.BagManager.Instance().GetFirstEmptyItemSlot();
					}
					break;
				case Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE:
					{
						first_empty_slot = World.Item.RepositoryManager.Instance().GetFirstEmptyItemSlot();
					}
					break;
				default:
					break;
			}
			if (first_empty_slot == -1)
			{
				return Data.ItemDefine.INVALID_GLOBAL_INDEX;
			}
			return ContainerHelper.MakeGlobalIndex(container_type, (ushort)first_empty_slot);
		}

		/// <summary>
		/// Reads the index that UseItem stores just before calling it, so mReplaceEquipGlobalIndex
		/// must be set first.
		/// </summary>
		private void _ReplaceEquip()
		{
			TELNERIO.Proto.C2SS_Item.RequestAutoDragItem msg = new TELNERIO.Proto.C2SS_Item.RequestAutoDragItem();
			msg.src_global_index = mReplaceEquipGlobalIndex;
			msg.dst_container_type = Data.ItemDefine.CONTAINER_TYPE_EQUIP;
			CommManager.Instance().Send(msg);
		}

		/// <summary>
		/// With the debug client pre-check turned off, every item passes, expired ones included.
		/// Expiry is tested first. Then the bits from CantUseItem are checked in the order level,
		/// sex, then group or job, and only the first match is shown. Any nonzero result without
		/// these bits is logged and still refuses the item. itemInst must not be null.
		/// </summary>
		public bool CanUseItem(World.Item.ItemInst itemInst)
		{
			if (DebugLogic.Instance().GetClientPreCheck() == false)
			{
				return true;
			}
			if (itemInst.IsExpired() == true)
			{
				SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.ITEM_EXPIRED);
				return false;
			}
			uint uiResult = itemInst.CantUseItem();
			if (uiResult != 0)
			{
				if (BitHelper.CheckBit(uiResult, Data.ItemDefine.CAN_NOT_USE_LEVEL) != 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.LEVEL_NOT_ENOUGH);
					return false;
				}
				else if (BitHelper.CheckBit(uiResult, Data.ItemDefine.CAN_NOT_USE_SEX) != 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.SEX_DONT_FIT);
					return false;
				}
				else if (BitHelper.CheckBit(uiResult, Data.ItemDefine.CAN_NOT_USE_PLAYER_GROUP) != 0 || BitHelper.CheckBit(uiResult, Data.ItemDefine.CAN_NOT_USE_PLAYER_JOB) != 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(GlobalSystemInfoID.JOB_OR_GROUP_DONT_FIT);
					return false;
				}
				else
				{
					Module.Log.Error("ItemLogic.CanUseItem() cant use cause" + uiResult);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Moves items to new global indices in three passes. The first changes each item's
		/// global_index and records its old index, the second erases every old slot, and the third
		/// writes each item at its new slot. Erasing all old slots first keeps swaps intact: when A
		/// at 5 and B at 7 exchange places, slots 5 and 7 are both erased before A is written to 7
		/// and B to 5.
		/// </summary>
		private void OnNetNotifyUpdateItemGlobalIndex(TELNERIO.Proto.SS2C_Item.NotifyUpdateItemGlobalIndex msg)
		{
			ItemInst itemInst;
			ItemInstManager manager = null;
			ushort containerType = 0;
			mGlobalIndexDict.Clear();
			mOldGlobalIndex.Clear();
			foreach (TELNERIO.Common.ItemDataDef.ItemGlobalIndex item_global in msg.items)
			{
				itemInst = GetItemInst(item_global.item_inst_id, item_global.global_index);
				if (itemInst == null)
				{
					Module.Log.Error("ItemLogic.OnNetNotifyUpdateItemGlobalIndex can't find the iteminst:" + item_global.item_inst_id);
					continue;
				}
				// Items already at their target index are skipped, so they are neither erased nor
				// rewritten.
				if (itemInst.global_index == item_global.global_index)
				{
					Module.Log.Info("ItemLogic.OnNetNotifyUpdateItemGlobalIndex the same");
					continue;
				}
				mOldGlobalIndex.Add(itemInst.global_index);
				itemInst.global_index = item_global.global_index;
				// Two entries with the same new index in one message make Dictionary.Add throw.
				mGlobalIndexDict.Add(item_global.global_index, itemInst);
			}
			foreach (ushort oldIndex in mOldGlobalIndex)
			{
				containerType = ContainerHelper.GetContainerType(oldIndex);
				// The manager is looked up from the first old index and then kept for every later
				// index in both passes.
				if (manager == null)
				{
					manager = GetItemInstManager(containerType);
				}
				if (manager == null)
				{
					continue;
				}
				manager.EraseItemOnly(oldIndex);
			}
			foreach (var item in mGlobalIndexDict)
			{
				ItemInst value = item.Value;
				containerType = ContainerHelper.GetContainerType(value.global_index);
				if (manager == null)
				{
					manager = GetItemInstManager(containerType);
				}
				if (manager == null)
				{
					continue;
				}
				manager.UpdateItemByGlobalIndex(value.global_index, value);
			}
			mGlobalIndexDict.Clear();
			mOldGlobalIndex.Clear();
		}

		/// <summary>
		/// Both tidy requests send the same packet and differ only in container type.
		/// </summary>
		public void OnTriggerTidyBag()
		{
			var req = new TELNERIO.Proto.C2SS_Item.RequestBagClearUp();
			req.container_type = Data.ItemDefine.CONTAINER_TYPE_PACK;
			CommManager.Instance().Send(req);
		}
		public void OnTriggerTidyRepository()
		{
			var req = new TELNERIO.Proto.C2SS_Item.RequestBagClearUp();
			req.container_type = Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE;
			CommManager.Instance().Send(req);
		}

		/// <summary>
		/// Shared static buffers reused by the text helpers below; each call overwrites them, so
		/// only the returned strings should be kept.
		/// </summary>
		private static int[] mCombatValueArray = new int[(int)BaseProperty.MAX_TYPE];
		private static StringBuilder mSuitMsgSB = new StringBuilder();

		// 获取强化属性
		public static string GetItemStrengthenPropertyText(Data.ItemTemplate iTemplate, ushort improveLevel, string link = null)
		{
			// Adds the strengthen and improve arrays prepared by CombatValueManager slot by slot
			// and formats the sum for the main player's job. Example: 10 attack in Props and 5 in
			// TempProps give 15. The loop reads MAX_TYPE entries from each array.
			CombatValueManager.Instance().ResetCalculate();
			CombatValueManager.Instance().PrepareStrengthenProperty(iTemplate, improveLevel);
			int[] strengthenProperty = CombatValueManager.Instance().Props;
			int[] improveProperty = CombatValueManager.Instance().TempProps;
			if (strengthenProperty == null || improveProperty == null) return string.Empty;
			for (int i = 0; i < (int)BaseProperty.MAX_TYPE; ++i)
			{
				mCombatValueArray[i] = strengthenProperty[i] + improveProperty[i];
			}

			return CombatTemplate.GetCombatPropertyText(World.AoI.MainPlayer.Instance().GetJob(), mCombatValueArray, link);
		}

		// 获取精炼属性
		public static CombatTemplate GetImproveCombatProperty(Data.ItemTemplate iTemplate, ushort improveLevel)
		{
            // Finds the improve template for the item subclass and level, then the improve-type
            // combat template for its combat id; returns null when no improve template exists.
            Data.ItemImproveTemplate template = Data.ItemImproveData.Instance().GetImproveTemplate(iTemplate.ItemSubclass, improveLevel);
            if (template == null)
            {
                return null;
            }
            Data.CombatTemplate combatTemplate = Data.CombatTemplateData.Instance().GetCombatTemplate((byte)Data.CombatTemplateData.CombatTemplate.COMBAT_TEMPLATE_TYPE_IMPROVE, template.CombatID, improveLevel);
            return combatTemplate;
		}

        /// <summary>
        /// Builds the attach-star suit text: a header with the suit name and the number of suit
        /// pieces, then one line for each property of each tier. A line is coloured as fit when the
        /// piece count reaches the tier's SuitCountBegin; with 3 pieces, a tier starting at 2 fits
        /// and one starting at 4 does not. With no attach star or no suit data the result is empty.
        /// </summary>
        public static string GetAttachStarText(World.Item.ItemInst inst)
        {
            if (inst == null) return string.Empty;
            // Clearing the shared builder first keeps text from an earlier call out of this one.
            mSuitMsgSB.Remove(0, mSuitMsgSB.Length);
            int studNum = inst.GetSuitCount(false);
            int attachStarId = inst.GetAttachStarID();
            if (attachStarId == 0)                                                  //该装备无附星（附属魂环）
            {
                return mSuitMsgSB.ToString();
            }

            ItemSuitGroup suitGroup = Data.ItemSuitData.Instance().GetItemSuitGroup(inst.GetSuitID(), (ushort)attachStarId);
            if (suitGroup == null) return mSuitMsgSB.ToString();
            List<ItemSuitTemplate> suitList = suitGroup.ItemSuitList;
            if (suitList == null) return mSuitMsgSB.ToString();
            string suitName = GetSuitName(inst);
            mSuitMsgSB.AppendLine(string.Format(Data.GlobalStringData.ATTACH_STAR_SUIT_INFO, suitName, studNum));         //套装信息: [name] [studNum]/[totalCount]  (套装名字, 套装已有数量, 套装总数量)

            bool sFit = false;                              //  该条属性是否有效. (每生效该条属性则该属性显示不同表现形式)
            string PropertyStr;
            foreach (ItemSuitTemplate item in suitList)
            {
                sFit = studNum >= item.SuitCountBegin;
                List<ItemSuitProperty> properties = item.GetAllProperty();
                foreach (ItemSuitProperty p in properties)
                {
                    // Properties of invalid type, zero value or the text "null" produce no line.
                    if (p.PropertyType == (ushort)BaseProperty.INVALID || p.PropertyValue == 0)
                    {
                        continue;
                    }
                    if (p.PropertyText == "null") continue;                     //客户端不解析属性的
                    PropertyStr = string.Format(Data.GlobalStringData.SUIT_CONDITION_COUNT, item.SuitCountBegin, p.PropertyText);
                    string color = sFit ? Data.GlobalStringData.COLOR_SUIT_FIT : Data.GlobalStringData.COLOR_SUIT_NOFIT;
                    PropertyStr = Data.GlobalStringData.FormatColorText(PropertyStr, color);
                    mSuitMsgSB.AppendLine(PropertyStr);
                }
            }
            return mSuitMsgSB.ToString();
        }

        /// <summary>
        /// The name comes from the first template in the item's suit group; it is an empty string
        /// when the item, the group or that template is missing.
        /// </summary>
        public static string GetSuitName(ItemInst inst)
        {
            string suitName = string.Empty;
            if (inst == null) return suitName;
            ItemSuitGroup suitGroup = Data.ItemSuitData.Instance().GetItemSuitGroup(inst.GetSuitID(), (ushort)inst.GetAttachStarID());
            if (suitGroup == null) return suitName;
            ItemSuitTemplate suitTemp = suitGroup.GetSuitTemplateByIndex(0);
            if (suitTemp == null) return suitName;
            suitName = suitTemp.SuitName;
            return suitName;
        }

        /// <summary>
        /// count is cast to ushort before sending.
        /// </summary>
        public void RequestExtendContainer(ushort containerType, int count)
        {
            TELNERIO.Proto.C2SS_Item.RequestExtendContainer msg = new TELNERIO.Proto.C2SS_Item.RequestExtendContainer();
            msg.container_type = containerType;
            msg.count = (ushort)count;
            World.CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// Sums the cost of each extension step from currentIndex+1 through
        /// currentIndex+beExtendNum. Example: currentIndex 10 and beExtendNum 3 read templates 11,
        /// 12 and 13 and add up their diamond and bind-diamond costs. Missing steps add nothing,
        /// and a beExtendNum of zero or less leaves both outputs at 0.
        /// </summary>
        public void GetExtendContainerConsume(ushort containerType, int currentIndex, int beExtendNum, out int diamond, out int bindDiamond)
        {
            diamond = 0;
            bindDiamond = 0;
            Data.ContainerExtendTemplate template;
            int singleDiamond = 0;
            int singleBindDiamond = 0;
            for (int i = (currentIndex + 1); i <= (currentIndex + beExtendNum); ++i)
            {
                template = Data.ContainerExtendData.Instance().GetExtendTemplate(containerType, (ushort)i);
                if(template == null)
                {
                    continue;
                }
                template.GetConsume(out singleDiamond, out singleBindDiamond);
                diamond += singleDiamond;
                bindDiamond += singleBindDiamond;
            }
        }
    }
}
