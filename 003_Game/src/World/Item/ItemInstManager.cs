/*
 * Manages one container's items as a list with one entry per slot, where the slot comes from
 * ContainerHelper.GetSlotIndex of an item's global index. A per-template count table is updated on
 * every add, update and remove through the same delta routine. SetMaxSlotCount must run first to
 * size the list, and _openSlotCount limits which slots can be read or written. New items come from
 * the ItemInst pool with this manager's listeners attached, and removed items go back to it.
 * BeginRecordItemCount and EndRecordItemCount bracket an operation and report per-template count
 * deltas to the manager listener.
 */
using System.Collections.Generic;
using Engine.Pool;
using Data;
using TELNERIO.Common.ItemDataDef;

namespace World.Item
{
    // 物品实例管理类
    public class ItemInstManager : WorldBaseManager
    {
        protected int _maxSlotCount;            // 客户端开到最大允许的格子数量
        protected int _openSlotCount;           // 当前服务器认可的开启到可进入包裹的格子数量，不能访问超过此上限的位置的物品
        protected int _extendSlotCount;         // 扩充格子数量，跟vip相关

        /// <summary>
        /// Holds _maxSlotCount entries, with null marking an empty slot; slot i holds the item
        /// whose global index maps to i.
        /// </summary>
        protected List<ItemInst> _data = new List<ItemInst>();// 一维数据
        /// <summary>
        /// An entry exists only while its count is positive. Its helper comes from SimplePool and
        /// goes back there when the count drops to zero or below, or when RemoveAllItem runs.
        /// </summary>
        protected Dictionary<ushort, ItemCountHelper> _itemCountInfo = new Dictionary<ushort, ItemCountHelper>(); // key: templateID; value: itemCount

        protected IItemManagerListener _managerListener;
        protected IItemInstListener _instListener;
        protected IItemRemakeListener _remakeListener;
        protected IItemCombatValueListener _combatValueListener;

        /// <summary>
        /// Returns the live list, so writes through it skip the count table and the listeners.
        /// </summary>
        public List<ItemInst> Container
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Also returned live; callers must not hold a helper after its template's count reaches
        /// zero, because the helper returns to the pool.
        /// </summary>
        public Dictionary<ushort, ItemCountHelper> ItemCountInfo
        {
            get
            {
                return _itemCountInfo;
            }
        }

        // 得到宝石总等级
        public ushort GetTotalGemLevel()
        {
            // Sums gem levels over every occupied slot, including slots past the open count, into
            // a ushort.
            ushort count = 0;
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                count += inst.GetTotalGemLevel();
            }
            return count;
        }

        /// <summary>
        /// Snapshot of counts taken by BeginRecordItemCount and consumed by EndRecordItemCount.
        /// </summary>
        Dictionary<ushort, int> _itemCountInfoTempMem = new Dictionary<ushort, int>(); // key: templateID; value: itemCount

        #region 记录物品信息，为了事件使用
        // 用于记录物品信息，为了事件使用
        public void BeginRecordItemCount()
        {
            // Stores plain ints rather than helper references, because helpers may be pooled and
            // reused during the recorded operation.
            _itemCountInfoTempMem.Clear();
            foreach (var pair in _itemCountInfo)
            {
                _itemCountInfoTempMem.Add(pair.Key, pair.Value.itemCount);
            }
        }

        /// <summary>
        /// For each template counted now, the snapshot count is looked up; a missing key yields 0.
        /// Any difference is reported as the new count minus the old, so 5 before and 3 after
        /// reports -2. Matched keys are removed, so the keys left afterwards belong to templates
        /// that disappeared, and each is reported as its negative old count. The snapshot is empty
        /// again on return.
        /// </summary>
        public void EndRecordItemCount(ushort reason, ushort param)
        {
            int count = 0;
            bool exist = false;
            foreach (var pair in _itemCountInfo)
            {
                exist = _itemCountInfoTempMem.TryGetValue(pair.Key, out count);
                if (count != pair.Value.itemCount)
                {
                    if (_managerListener != null)
                    {
                        _managerListener.OnItemCountChange(pair.Key, pair.Value.itemCount - count, reason, param);
                    }
                }
                // 没有必要了
                if (exist)
                {
                    _itemCountInfoTempMem.Remove(pair.Key);
                }
            }

            foreach (var pair in _itemCountInfoTempMem)
            {
                if (_managerListener != null)
                {
                    _managerListener.OnItemCountChange(pair.Key, -pair.Value, reason, param);
                }
            }
            _itemCountInfoTempMem.Clear();
        }
        #endregion


        #region Option
        /// <summary>
        /// Applies a signed delta to one template's count. A zero delta does nothing. When a count
        /// reaches zero or below, the entry is pooled and removed, and a negative result is logged.
        /// A negative delta for an absent template is logged and ignored. Example: 3 then -3 leaves
        /// no entry.
        /// </summary>
        private void OnItemCountChange(ushort id, int count)
        {
            if (count == 0)
            {
                return;
            }
            ItemCountHelper helper = null;
            if (_itemCountInfo.TryGetValue((ushort)id, out helper))
            {
                helper.itemCount += count;
                if (helper.itemCount <= 0)
                {
                    if (helper.itemCount < 0)
                    {
                        Module.Log.Error("ItemInstManager.OnItemCountAdd count < 0:" + helper);
                    }
                    SimplePool<ItemCountHelper>.ToPool(helper);
                    _itemCountInfo.Remove(id);
                }
            }
            else
            {
                if (count < 0)
                {
                    Module.Log.Error("ItemInstManager.OnItemCountChange no existed 0:" + count);
                    return;
                }
                // A new entry takes a pooled helper and caches the template looked up by id, which
                // the Reset of ItemCountHelper had cleared.
                helper = SimplePool<ItemCountHelper>.FromPool();
                helper.itemTemplate = ItemTemplateData.Instance().GetItemTemplate(id);
                helper.itemCount = count;
                _itemCountInfo.Add(id, helper);
            }
        }
        #endregion


        #region set func
        /// <summary>
        /// Replaces every slot with null without pooling instances or touching the count table, so
        /// it belongs before items are added or after RemoveAllItem.
        /// </summary>
        public void SetMaxSlotCount(int count)
        {
            _maxSlotCount = count;
            _data.Clear();
            for (int i = 0; i < _maxSlotCount; i++)
            {
                _data.Add(null);
            }
        }

        /// <summary>
        /// An unchanged value sends no event; otherwise the listener receives the old and new open
        /// counts.
        /// </summary>
        public void SetOpenSlotCount(int count)
        {
            if (_openSlotCount == count)
            {
                return;
            }
            int oldOpenSlotCount = _openSlotCount;
            _openSlotCount = count;
            if (_managerListener != null)
            {
                _managerListener.OnOpenSlotCountChange(oldOpenSlotCount, count);
            }
        }

        /// <summary>
        /// Relative form of SetOpenSlotCount; a negative count shrinks the open area.
        /// </summary>
        public void AddOpenSlotCount(int count)
        {
            SetOpenSlotCount(_openSlotCount + count);
        }

        public int GetOpenSlotCount()
        {
            return _openSlotCount;
        }

        /// <summary>
        /// Stored only; no method shown here reads it.
        /// </summary>
        public void SetExtendSlotCount(int count)
        {
            _extendSlotCount = count;
        }

        public int GetExtendSlotCount()
        {
            return _extendSlotCount;
        }

        /// <summary>
        /// These listeners go only to instances created later in AddItemInst; items already in
        /// slots keep the ones they were given.
        /// </summary>
        public void SetItemInstListener(IItemInstListener listener)
        {
            _instListener = listener;
        }

        public void SetItemManagerListener(IItemManagerListener listener)
        {
            _managerListener = listener;
        }

        public void SetRemakeListener(IItemRemakeListener listener)
        {
            _remakeListener = listener;
        }

        public void SetCombatValueListener(IItemCombatValueListener listener)
        {
            _combatValueListener = listener;
        }
        #endregion


        #region Command
        // update every frame
        public override void Update(float deltaTime)
        {
            // Forwards frame time to each occupied slot, driving cooldown and expiry countdowns.
            base.Update(deltaTime);
            foreach (ItemInst inst in this._data)
            {
                if (inst == null)
                {
                    continue;
                }
                inst.Update(deltaTime);
            }
        }

        /// <summary>
        /// Inserts or refreshes the item at the slot for data.global_index. The slot must be below
        /// the open count and the template must exist, otherwise the call returns false and changes
        /// nothing.
        /// </summary>
        public virtual bool AddItemInst(ItemInstData data)
        {
            // 能添加的最大格子数量由服务器指定
            int index = ContainerHelper.GetSlotIndex(data.global_index);
            if (index >= _openSlotCount)
            {
                Module.Log.Error(string.Format("ItemInstManager.AddItemInst itemIndex out of range {0}, max slot {1}", index, _openSlotCount));
                return false;
            }

            ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(data.template_id);
            if (template == null)
            {
                return false;
            }
            ItemInst item = _data[index];
            if (item != null)
            {
                // 将旧的数量备份一下，在刷新时修改统计数量
                int oldCount = item.stack_count;
                // The old template ID is kept because Assign overwrites template_id, and the count
                // table needs it to subtract the old stack.
                ushort oldTemplateID = item.template_id;
                // Setting the template before Assign is needed: Assign only looks one up while the
                // field is null, so the slot's previous template would otherwise stay.
                item.itemTemplate = template;
                item.Assign(data);
                if (oldTemplateID == data.template_id)
                {
                    // Same template: only the stack difference is applied, so going from 5 to 8
                    // adds 3. A different template removes the whole old stack and adds the whole
                    // new one.
                    OnItemCountChange(oldTemplateID, item.stack_count - oldCount);
                }
                else
                {
                    OnItemCountChange(oldTemplateID, -oldCount);
                    OnItemCountChange(data.template_id, data.stack_count);
                }
                if (_managerListener != null)
                {
                    _managerListener.OnItemUpdate(item);
                }
            }
            else
            {
                // A pooled instance has no listeners after Reset, so all three are attached before
                // Assign; Assign may already fire remake and combat value events.
                item = ItemInst.FromPool();
                item.itemTemplate = template;
                item.SetListener(_instListener);
                item.SetRemakeListener(_remakeListener);
                item.SetCombatValueListener(_combatValueListener);
                item.Assign(data);
                OnItemCountChange(data.template_id, item.stack_count);
                _data[index] = item;
                if (_managerListener != null)
                {
                    _managerListener.OnItemAdd(item);
                }
            }
            return true;
        }

        /// <summary>
        /// Logs and returns false for a slot at or past the open count, rather than reading the
        /// list.
        /// </summary>
        public bool IsHasItemByGlobalIndex(ushort globalIndex)
        {
            int itemIndex = ContainerHelper.GetSlotIndex(globalIndex);
            if (itemIndex >= _openSlotCount)
            {
                Module.Log.Error(string.Format("ItemInstManager.IsHasItemByGlobalIndex index out of range: {0} maxOpen is {1}", itemIndex, _openSlotCount));
                return false;
            }
            ItemInst item = _data[itemIndex];
            return (item != null);
        }

        /// <summary>
        /// Takes a slot index, not a global index. Removal subtracts the stack from the count
        /// table, pools the instance, empties the slot, then notifies.
        /// </summary>
        public virtual bool RemoveItemBySlot(ushort slotIndex)
        {
            if (slotIndex >= _openSlotCount)
            {
                Module.Log.Error(string.Format("ItemInstManager.RemoveItemBySlot index out of range: {0} maxOpen is {1}", slotIndex, _openSlotCount));
                return false;
            }
            ItemInst item = (_data[slotIndex] as ItemInst);
            if (item == null)
            {
                Module.Log.Error(string.Format("ItemInstManager.RemoveItemBySlot no item: {0}", slotIndex));
                return false;
            }
            // Global index and template ID are captured first because ToPool resets the instance
            // to zeros.
            ushort globalIndex = item.global_index;
            ushort templateID = item.template_id;

            // The count change must come before ToPool, since Reset sets stack_count to 0.
            OnItemCountChange(templateID, -item.stack_count);
            ItemInst.ToPool(item);
            _data[slotIndex] = null;
            if (_managerListener != null)
            {
                _managerListener.OnItemRemove(globalIndex, templateID);
            }
            return true;
        }

        /// <summary>
        /// The boolean result of RemoveItemBySlot is dropped here; failures are only logged.
        /// </summary>
        public void RemoveItemByGlobalIndex(ushort globalIndex)
        {
            ushort slotIndex = ContainerHelper.GetSlotIndex(globalIndex);
            RemoveItemBySlot(slotIndex);
        }

        public ItemInst GetItemInstByGlobalIndex(ushort globalIndex)
        {
            ushort slotIndex = ContainerHelper.GetSlotIndex(globalIndex);
            return GetItemInstBySlot(slotIndex);
        }

        /// <summary>
        /// Out-of-range slots are logged and return null, the same result as an empty slot.
        /// </summary>
        public ItemInst GetItemInstBySlot(ushort slotIndex)
        {
            if (slotIndex >= _openSlotCount)
            {
                Module.Log.Error(string.Format("ItemInstManager.GetItemInstBySlot index out of range: {0} maxOpen is {1}", slotIndex, _openSlotCount));
                return null;
            }
            return (_data[slotIndex] as ItemInst);
        }

        /// <summary>
        /// Linear scan over all slots; the first match is returned, or null when none matches.
        /// </summary>
        public ItemInst GetItemInstByInstID(ulong instID)
        {
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                if (inst.inst_id == instID)
                {
                    return inst;
                }
            }
            return null;
        }

        public ItemInst GetItemInstByTemplateID(uint templateID)
        {
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                if (inst.template_id == templateID)
                {
                    return inst;
                }
            }
            return null;
        }

        /// <summary>
        /// Prefers a bound instance: it returns the first bound match, otherwise the first match.
        /// For slots [unbound A, bound B, bound C] it picks A, switches to B because B is bound,
        /// then stops, returning B.
        /// </summary>
        public ItemInst GetItemInstByTemplateIDPriority(uint templateID)
        {
            ItemInst theInst = null;
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }

                if (inst.template_id == templateID)
                {
                    if (theInst == null)
                    {
                        theInst = inst;
                    }

                    if (theInst != inst && !theInst.IsBinding() && inst.IsBinding())
                    {
                        theInst = inst;
                    }

                    if (theInst.IsBinding())
                    {
                        break;
                    }
                }
            }
            return theInst;
        }

        // subClass 为0 忽略
        public void GetItemInstByClass(List<ItemInst> retList, int itemClass, int subClass)
        {
            // Appends to retList without clearing it first; a subClass of 0 matches any subclass.
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                if (inst.itemTemplate.ItemClass == itemClass)
                {
                    if (subClass == 0 || subClass == inst.itemTemplate.ItemSubclass)
                    {
                        retList.Add(inst);
                    }
                }
            }
        }

        // 获得指定道具的数量
        public int GetItemCountByTemplateID(uint templateID)
        {
            // Reads the count table, so this costs one lookup instead of a scan. The ID is
            // narrowed to ushort to match the table keys, and an absent entry counts as 0.
            ItemCountHelper val;
            _itemCountInfo.TryGetValue((ushort)templateID, out val);
            if (val == null)
            {
                return 0;
            }
            return val.itemCount;
        }

        // 获得指定道具的数量
        public int GetItemCountByTemplateID(uint templateID, bool countBind, bool countUnBind)
        {
            // Scans slots and matches on the template's ItemTypeID, adding each stack to the total
            // only when its binding state is requested. For example, countBind true and
            // countUnBind false counts bound stacks only.
            int count = 0;
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                if (inst.itemTemplate.ItemTypeID == templateID)
                {
                    if (inst.IsBinding())
                    {
                        if (countBind)
                        {
                            count += inst.stack_count;
                        }
                    }
                    else
                    {
                        if (countUnBind)
                        {
                            count += inst.stack_count;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// SetLock notifies only for items that were locked, so already unlocked items produce no
        /// events.
        /// </summary>
        public void UnlockAllItem()
        {
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                inst.SetLock(false);
            }
        }

        /// <summary>
        /// An empty or out-of-range slot reads as unlocked.
        /// </summary>
        public bool IsItemLockByGlobalIndex(ushort globalIndex)
        {
            ItemInst item = GetItemInstByGlobalIndex(globalIndex);
            if (item == null)
            {
                return false;
            }
            return item.IsLock();
        }

        /// <summary>
        /// Missing items are ignored quietly, apart from the out-of-range log in GetItemInstBySlot.
        /// </summary>
        public void LockItemByGlobalIndex(ushort globalIndex)
        {
            ItemInst item = GetItemInstByGlobalIndex(globalIndex);
            if (item == null)
            {
                return;
            }
            item.SetLock(true);
        }

        public void UnlockItemByGlobalIndex(ushort globalIndex)
        {
            ItemInst item = GetItemInstByGlobalIndex(globalIndex);
            if (item == null)
            {
                return;
            }
            item.SetLock(false);
        }

        /// <summary>
        /// Every matching instance gets the update, and ItemInst.UpdateTemplateCD decides whether
        /// it overrides a current group cooldown.
        /// </summary>
        public void UpdateItemTemplateCD(uint templateID, float left, float total)
        {
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                if (inst.itemTemplate.ItemTypeID == templateID)
                {
                    // 模板proto自身的CD需要优先级最高
                    inst.UpdateTemplateCD(left, total);
                }
            }
        }

        /// <summary>
        /// Matches on the template's cooldown group; ItemInst.UpdateGroupCD keeps a longer template
        /// cooldown in place.
        /// </summary>
        public void UpdateItemGroupCD(ushort groupID, float left, float total)
        {
            foreach (ItemInst inst in _data)
            {
                if (inst == null)
                {
                    continue;
                }
                if (inst.itemTemplate.ItemCDGroup == groupID)
                {
                    inst.UpdateGroupCD(left, total);
                }
            }
        }
        #endregion


        #region help
        // 获得当前容器里的物品数量
        public int GetValidItemSlotCount()
        {
            // Counts every non-null entry in the list, including any past the open slot count.
            int num = 0;
            foreach (ItemInst inst in _data)
            {
                if (inst != null)
                {
                    ++num;
                }
            }
            return num;
        }

        // 返回可使用的第一个空位置
        public int GetFirstEmptyItemSlot()
        {
            // Searches only the open slots and returns -1 when all of them are occupied.
            ItemInst inst;
            for (int i = 0; i < (int)_openSlotCount; i++)
            {
                inst = _data[i];
                if (inst == null)
                {
                    return i;
                }
            }
            return -1;
        }

        public int GetEmptySlotCount()
        {
            // Open slots minus occupied ones; with 40 open and 35 occupied, this returns 5. If
            // more items are present than slots are open, it logs and returns 0 instead of a
            // negative number.
            int result = GetValidItemSlotCount();
            if (result > _openSlotCount)
            {
                Module.Log.Error("ItemInstManager.GetEmptySlotCount cur count great than maxCount");
                return 0;
            }
            return _openSlotCount - result;
        }
        #endregion


        #region CLEAR
        /// <summary>
        /// Keeps the list length from SetMaxSlotCount; only the items and the open count are reset.
        /// </summary>
        public virtual void Clear()
        {
            RemoveAllItem();
            _openSlotCount = 0;
        }

        // 清空物品数据
        public void RemoveAllItem()
        {
            // The count table is emptied first and in bulk, so the per-item removals below send no
            // count deltas. OnItemRemove still fires for each occupied slot.
            ushort index;
            ushort templateID;
            ItemInst inst;
            foreach (var pair in _itemCountInfo)
            {
                ItemCountHelper helper = pair.Value;
                SimplePool<ItemCountHelper>.ToPool(helper);
            }
            _itemCountInfo.Clear();

            // clear item
            for (int i = 0; i < _maxSlotCount; i++)
            {
                inst = (_data[i] as ItemInst);
                if (inst == null)
                {
                    continue;
                }
                templateID = inst.template_id;
                index = inst.global_index;
                ItemInst.ToPool(inst);
                _data[i] = null;
                if (_managerListener != null)
                {
                    _managerListener.OnItemRemove(index, templateID);
                }
            }
        }

        // 只删除物品数据
        public void EraseItemOnly(ushort index)
        {
            // Empties the slot and notifies removal, but neither pools the instance nor subtracts
            // it from the count table, so it stays usable by whoever holds it. The bound is the
            // list length, not the open count.
            ushort itemIndex = ContainerHelper.GetSlotIndex(index);
            if (itemIndex >= _data.Count)
            {
                Module.Log.Error("ItemInstManager.EraseItemOnly index out of range:" + itemIndex);
                return;
            }
            ItemInst item = _data[itemIndex];
            if (item == null)
            {
                Module.Log.Error("ItemInstManager.EraseItemOnly no item of index:" + itemIndex);
                return;
            }
            ushort templateID = item.template_id;
            _data[itemIndex] = null;
            if (_managerListener != null)
            {
                // The notification carries the global index passed in, not the item's own
                // global_index field.
                _managerListener.OnItemRemove(index, templateID);
            }
        }

        /// <summary>
        /// Puts the given instance straight into the slot: no template check, no count table change
        /// and no listener wiring. A null inst empties the slot and is still passed to
        /// OnItemUpdate.
        /// </summary>
        public void UpdateItemByGlobalIndex(ushort index, ItemInst inst)
        {
            ushort itemIndex = ContainerHelper.GetSlotIndex(index);
            if (itemIndex >= _data.Count)
            {
                Module.Log.Error("ItemInstManager.UpdateItemByGlobalIndex index out of range:" + itemIndex);
                return;
            }
            _data[itemIndex] = inst;
            if (_managerListener != null)
            {
                _managerListener.OnItemUpdate(inst);
            }
        }
        #endregion
    }
}
