/*
 * Holds one client-side item: the fields inherited from ItemInstData plus derived state such as
 * the template reference, lock, cooldown, expiry countdown, combat value, and one "can do" flag
 * with a bitmask of blocking causes for each remake operation. Assign copies incoming data,
 * recomputes expiry and combat value, and, for non-dress items in equip slots, rebuilds every
 * cause mask through ItemRemakeHelper. The Refresh methods later recheck only chosen cause bits.
 * Setters call their listener only when a value actually changes, and Update counts down cooldown
 * and expiry each frame. Instances are recycled through a static list, and Reset clears the
 * listeners too, so callers must attach them again after FromPool.
 */
using Data;
using System.Collections.Generic;
using TELNERIO.Common.ItemDataDef;

namespace World.Item
{
    // 物品实例，在CSV的物品模板上附加了XML的可变信息
    public class ItemInst : ItemInstData
    {
        /// <summary>
        /// Assign looks the template up only while this is null, so a caller that changes
        /// template_id must set the new template first, as ItemInstManager.AddItemInst does before
        /// each Assign.
        /// </summary>
        public ItemTemplate itemTemplate;

        // 是否锁定
        bool _isLock;

        // 当前冷却时间，根据单实例中最长时间的CD来取
        float _curCD;

        // 总冷却时间
        float _totalCD;

        /// <summary>
        /// Receives lock, cooldown-start, cooldown-end, expiry and combat value notifications; it
        /// is null until SetListener is called, and every call site checks for null.
        /// </summary>
        IItemInstListener _listener;

        // 剩余时间
        float _leftTime;

        // 是否优先参考template上的CD
        bool _isUseTemplateCD = false;

        /// <summary>
        /// Each cause field is a bitmask of ItemRemakeHelper.RemakeCause values, and
        /// RemakeCause.None means the operation is allowed. Assign writes whole masks; the Refresh
        /// methods replace only the bits they test.
        /// </summary>
        uint cantStrengthenCause;
        uint cantLevelCause;
        uint cantMountCause;
        uint cantLegencyRemakeCause;
        uint cantImproveCause;
        uint cantOrangeRemakeCause;

        /// <summary>
        /// Each flag is true exactly when its cause mask equals RemakeCause.None, and it is stored
        /// through a Set method that notifies _remakeListener on change.
        /// </summary>
        bool _canStrengthen;
        bool _canLevelUp;
        bool _canMount;
        bool _canLegencyRemake;
        bool _canImpove;
        bool _canOrangeRemake;

        /// <summary>
        /// _remakeListener receives the can-do flag changes; _combatValueListener receives
        /// strengthen, gem and improve changes detected in Assign.
        /// </summary>
        IItemRemakeListener _remakeListener;
        IItemCombatValueListener _combatValueListener;

        /// <summary>
        /// Kept only for items whose template is equipment; the other items keep whatever value was
        /// last set, and Reset sets it to 0.
        /// </summary>
        uint _combatValue;

        public ItemInst() : base()
        {
        }

        #region public function
        /// <summary>
        /// Copies every serialized field from other, then rebuilds the derived state in a fixed
        /// order: cooldown reset, expiry, template lookup, combat value, change notifications and
        /// cause masks. The order matters because the combat value and the ItemRemakeHelper checks
        /// read the freshly copied fields.
        /// </summary>
        public void Assign(ItemInstData other)
        {
            // Assigning an item to itself returns at once, so nothing is recomputed and no
            // listener is called.
            if (this == other)
            {
                return;
            }
            // The change flags are computed before the copy; after the copy both sides would
            // compare equal and no change would be detected.
            bool isStrengthenChange = this.strengthen_level != other.strengthen_level;
            bool isGemProChange = this.advance_pro != other.advance_pro;
            bool isImproveChange = this.improve_level != other.improve_level;

            // A different template makes old and new levels incomparable, so all three change
            // notifications are forced.
            if (this.template_id != other.template_id)
            {
                isStrengthenChange = isGemProChange = isImproveChange = true;
            }
            this.inst_id = other.inst_id;
            this.template_id = other.template_id;
            this.global_index = other.global_index;
            this.stack_count = other.stack_count;
            this.use_count = other.use_count;
            this.status_flag = other.status_flag;
            this.advance_pro = other.advance_pro;
            this.destroy_time = other.destroy_time;
            this.strengthen_level = other.strengthen_level;
            this.improve_level = other.improve_level;
            this.improve_exp = other.improve_exp;


            // Cooldown is not among the copied fields, so it restarts at zero and is rebuilt by
            // later UpdateTemplateCD and UpdateGroupCD calls, with group cooldown taking priority
            // again.
            _isUseTemplateCD = false;
            _curCD = 0;
            _totalCD = 0;

            // For the sentinel destroy_time values 0 and UInt32.MaxValue, _leftTime keeps its
            // previous value.
            InitLeftTime();

            if (itemTemplate == null)
            {
                itemTemplate = ItemTemplateData.Instance().GetItemTemplate(template_id);
            }

            // Only equipment templates get a combat value computed here. SetCombatValue ignores an
            // unchanged value, so repeated Assigns with the same data send no event.
            if ((itemTemplate != null) && itemTemplate.IsEquip())
            {
                SetCombatValue(CombatValueManager.Instance().GetItemCombatValue(itemTemplate, this));
            }

            // 优化操作，只当需要刷的时候刷
            if (IsEquipItem() && itemTemplate != null && !itemTemplate.IsDress())
            {
                // The three notifications fire only for non-dress items in an equip slot and only
                // when the matching field actually changed (or the template changed).
                if (isStrengthenChange)
                {
                    OnStrengthenChange();
                }
                if (isGemProChange)
                {
                    OnGemValueChange();
                }
                if (isImproveChange)
                {
                    OnImporveChange();
                }

                // Each full check stores the returned mask, and the flag becomes true only for a
                // zero mask. For example, a strengthen mask with any cause bit set makes
                // GetCanStrengthen return false.
                uint cause = ItemRemakeHelper.CantStrengthen(this);
                cantStrengthenCause = cause;
                SetCanStrengthen(cause == (uint)ItemRemakeHelper.RemakeCause.None);

                cause = ItemRemakeHelper.CantLevelUp(this);
                cantLevelCause = cause;
                SetCanLevelUp(cause == (uint)ItemRemakeHelper.RemakeCause.None);

                cause = ItemRemakeHelper.CantOrangeRemake(this);
                cantOrangeRemakeCause = cause;
                SetCanOrangeRemake(cause == (uint)ItemRemakeHelper.RemakeCause.None);

                cause = ItemRemakeHelper.CantGemMountCause(this);
                cantMountCause = cause;
                SetCanMount(cause == (uint)ItemRemakeHelper.RemakeCause.None);

                cause = ItemRemakeHelper.CantLegencyRemake(this);
                cantLegencyRemakeCause = cause;
                SetCanLegencyRemake(cause == (uint)ItemRemakeHelper.RemakeCause.None);

                cause = ItemRemakeHelper.CantImproveCause(this);
                // 套装只有在其他洗练条件OK的情况下才会考虑是否可以洗练，暂时判断有没有材料
                var suitFlag = cause & (uint)ItemRemakeHelper.RemakeCause.ImproveSuitMaterial;
                cantImproveCause = cause;
                cantImproveCause |= suitFlag;
                // After this point SetCanImproveByMaterial can toggle the ImproveSuitMaterial bit
                // alone, and RefreshImproveRemake leaves that bit untouched.
                SetCanImprove(cantImproveCause == (uint)ItemRemakeHelper.RemakeCause.None);
            }
        }
        /// <summary>
        /// These three forwarders do nothing while no combat value listener is attached; Assign is
        /// the only caller shown.
        /// </summary>
        void OnStrengthenChange()
        {
            if (_combatValueListener != null)
            {
                _combatValueListener.OnStrengthenChange(this);
            }
        }

        void OnGemValueChange()
        {
            if (_combatValueListener != null)
            {
                _combatValueListener.OnGemValueChange(this);
            }
        }

        void OnImporveChange()
        {
            if (_combatValueListener != null)
            {
                _combatValueListener.OnImporveChange(this);
            }
        }

        // 得到当前剩余cd
        public float GetLeftCD()
        {
            return _curCD;
        }

        // 得到总cd
        public float GetTotalCD()
        {
            return _totalCD;
        }

        // 获取剩余时间
        public float GetLeftTime()
        {
            return _leftTime;
        }

        public bool IsLock()
        {
            return _isLock;
        }

        public void SetListener(IItemInstListener listener)
        {
            _listener = listener;
        }

        public void SetRemakeListener(IItemRemakeListener listener)
        {
            _remakeListener = listener;
        }

        public void SetCombatValueListener(IItemCombatValueListener listener)
        {
            _combatValueListener = listener;
        }

        /// <summary>
        /// Setting an unchanged value returns early. On a change, the call goes to
        /// _listener.OItemCombatValueChange, not to _combatValueListener.
        /// </summary>
        public void SetCombatValue(uint value)
        {
            if (_combatValue == value)
            {
                return;
            }
            _combatValue = value;
            if (_listener != null)
            {
                _listener.OItemCombatValueChange(this);
            }
        }

        public ushort GetStrengthenLevel()
        {
            return strengthen_level;
        }

        /// <summary>
        /// Shows the level above the template's default. For example, strengthen_level 12 with a
        /// default of 2 shows 10. Without a template the raw level is returned.
        /// </summary>
        public ushort GetShowStrengthenLevel()
        {
            if (itemTemplate == null)
            {
                return strengthen_level;
            }
            return (ushort)(strengthen_level - itemTemplate.GetDefaultStrengthenLevel());
        }

        /// <summary>
        /// Compares the displayed level, not the raw strengthen_level, against the global maximum.
        /// </summary>
        public bool IsMaxStrengthenLevel()
        {
            return GetShowStrengthenLevel() >= GlobalValueData.MAX_SHOW_STRENGTHEN_LEVEL;
        }

        public uint GetCombatValue()
        {
            return _combatValue;
        }

        public ushort GetSuitID()
        {
            return ItemAdvanceProHelper.GetSuitID(advance_pro);
        }

        public ushort GetImproveLevel()
        {
            return improve_level;
        }

        /// <summary>
        /// Both ranges include their end points and are checked against global_index, so a bag item
        /// is never reported as an equip item unless the two ContainerHelper ranges overlap.
        /// </summary>
        public bool IsEquipItem()
        {
            return (global_index >= ContainerHelper.EQUIP_START_POS && global_index <= ContainerHelper.EQUIP_END_POS);
        }

        public bool IsBagItem()
        {
            return (global_index >= ContainerHelper.BAG_START_POS && global_index <= ContainerHelper.BAG_END_POS);
        }

        public bool IsPetBook()
        {
            if (itemTemplate.ItemClass == 3 && itemTemplate.ItemSubclass == 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Without a template this returns UInt32.MaxValue, which has every bit set, so any cause
        /// bit a caller tests reads as set.
        /// </summary>
        public uint CantUseItem()
        {
            if (itemTemplate == null)
            {
                return System.UInt32.MaxValue;
            }
            return itemTemplate.CantUseItem();
        }

        public int GetSalePrice()
        {
            if (itemTemplate == null)
            {
                return 0;
            }
            return itemTemplate.GetSalePrice();
        }

        /// <summary>
        /// Returns 0 both when no expiry time is set (0) and for the permanent value
        /// UInt32.MaxValue; otherwise it returns the raw destroy_time.
        /// </summary>
        public uint GetExpiredTime()
        {
            if (IsInvalidTime() || IsNevetExpired())
            {
                return 0;
            }
            return destroy_time;
        }
        /// <summary>
        /// Reads the countdown kept by UpdateExpired, not the clock. Comparing against
        /// float.Epsilon treats 0 or any smaller value as expired.
        /// </summary>
        public bool IsExpired()
        {
            if (IsInvalidTime() || IsNevetExpired())
            {
                return false;
            }
            return _leftTime <= float.Epsilon;
        }

        /// <summary>
        /// Seeds the countdown from the server clock for a timed item; Update then reduces it by
        /// frame time.
        /// </summary>
        void InitLeftTime()
        {
            if (!IsInvalidTime() && !IsNevetExpired())
            {
                _leftTime = WorldSingleton<ServerTime>.Instance().GetRemainTime((int)destroy_time);
            }
        }

        /// <summary>
        /// destroy_time 0 means no expiry time is set.
        /// </summary>
        bool IsInvalidTime()
        {
            return destroy_time == 0;
        }

        /// <summary>
        /// destroy_time UInt32.MaxValue means the item never expires.
        /// </summary>
        bool IsNevetExpired()
        {
            return destroy_time == System.UInt32.MaxValue;
        }

        /// <summary>
        /// Calls OnItemLockChange only when the lock state actually flips.
        /// </summary>
        public void SetLock(bool isLock)
        {
            if (_isLock == isLock)
            {
                return;
            }
            _isLock = isLock;
            if (_listener != null)
            {
                _listener.OnItemLockChange(this);
            }
        }

        /// <summary>
        /// Template cooldown outranks group cooldown. While the current value came from a group, a
        /// shorter template value is ignored. For example, with a group cooldown of 5s remaining, a
        /// template 3s update is dropped, but an 8s update is taken and marks the cooldown as
        /// template-sourced. Once template-sourced, every differing template update is taken. Only
        /// this path notifies OnItemCDChange.
        /// </summary>
        public void UpdateTemplateCD(float left, float total)
        {
            if (_curCD == left && _totalCD == total)
            {
                return;
            }
            if (left < _curCD && !_isUseTemplateCD)
            {
                return;
            }
            _isUseTemplateCD = true;
            _curCD = left;
            _totalCD = total;
            if (_listener != null)
            {
                _listener.OnItemCDChange(this);
            }
        }

        /// <summary>
        /// A group update is ignored only when the current cooldown is template-sourced and longer
        /// than the new one. Otherwise it overwrites the cooldown, clears the template mark and
        /// sends no notification.
        /// </summary>
        public void UpdateGroupCD(float left, float total)
        {
            if (_curCD == left && _totalCD == total)
            {
                return;
            }
            if (_curCD > left && _isUseTemplateCD)
            {
                return;
            }
            _isUseTemplateCD = false;
            _curCD = left;
            _totalCD = total;
            // 群组不需要提示
        }

        // update every frame
        public void Update(float deltaTime)
        {
            // CD
            UpdateCD(deltaTime);

            // 过期
            UpdateExpired(deltaTime);
        }

        /// <summary>
        /// If less time remains than this frame's delta, the cooldown is clamped to 0 and
        /// OnItemCDEnd fires; otherwise the delta is subtracted. For example, 0.01s remaining with
        /// a 0.016s frame ends the cooldown this frame.
        /// </summary>
        void UpdateCD(float deltaTime)
        {
            if (_curCD > 0)
            {
                if (_curCD < deltaTime)
                {
                    _curCD = 0;
                    if (_listener != null)
                    {
                        _listener.OnItemCDEnd(this);
                    }
                }
                else
                {
                    _curCD -= deltaTime;
                }
            }
        }

        /// <summary>
        /// Counts down only for timed items with a template. A _leftTime of exactly 0 is treated as
        /// already expired or never started, so OnItemExpired fires once, on the frame the
        /// countdown crosses zero.
        /// </summary>
        void UpdateExpired(float deltaTime)
        {
            if (itemTemplate == null)
            {
                return;
            }
            if (IsInvalidTime() || IsNevetExpired())
            {
                return;
            }
            if (_leftTime == 0.0f)
            {
                return;
            }
            if (_leftTime > 0)
            {
                if (_leftTime < deltaTime)
                {
                    _leftTime = 0;
                    if (_listener != null)
                    {
                        _listener.OnItemExpired(this);
                    }
                }
                else
                {
                    _leftTime -= deltaTime;
                }
            }
        }

        // 是否绑定
        public bool IsBinding()
        {
            // True when any BIND bit is present in status_flag, whatever the bind mode.
            return (BitHelper.CheckBit(status_flag, ItemStatusFlag.BIND) != 0);
        }

        // 是否绑定使用绑定
        public bool IsUseBind()
        {
            // Masks status_flag with BIND_MASK and compares the result with one mode value, so it
            // is true only for that exact mode.
            int checkACTION = BitHelper.CheckBit(status_flag, ItemStatusFlag.BIND_MASK);
            return (checkACTION == ItemStatusFlag.EQUIP_BIND);
        }

        // 是否绑定拿取绑定
        public bool IsLootBind()
        {
            // Same masked comparison as IsUseBind, against the LOOT_BIND mode.
            int checkACTION = BitHelper.CheckBit(status_flag, ItemStatusFlag.BIND_MASK);
            return (checkACTION == ItemStatusFlag.LOOT_BIND);
        }

        // 判断是否已经鉴定过
        public bool IsHasIdentify()
        {
            // Property indices here start at 0 and stop before MAX_IDENTIFY_PROPERTY_COUNT; the
            // first identified property ends the scan.
            for (int i = 0; i < ItemAdvanceProHelper.MAX_IDENTIFY_PROPERTY_COUNT; ++i)
            {
                if (ItemAdvanceProHelper.IsProIdentify(advance_pro, i))
                {
                    return true;
                }
            }
            return false;
        }

        // 判断某属性是否已鉴定
        public bool HasIdentifyPro(int proTypeIndex)
        {
            return ItemAdvanceProHelper.IsProIdentify(advance_pro, proTypeIndex);
        }

        // 获取孔管理
        public ushort GetHoleValue(int index)
        {
            return ItemAdvanceProHelper.GetHoleValue(advance_pro, index);
        }

        // 获取孔上宝石模板ID，返回0表示没有
        public uint GetHoleGemTemplateID(int index)
        {
            // Hole values 0 and 4095 are both treated as an empty hole. Any other value is offset
            // by ITEM_GEM_STARTID, so a hole value of 7 gives template ID ITEM_GEM_STARTID + 7.
            ushort gemValue = GetHoleValue(index);
            if (gemValue == 0 || gemValue == 4095)
            {
                return 0;
            }
            return (uint)(gemValue + GlobalValueData.ITEM_GEM_STARTID);
        }

        // 判断是否有宝石
        public bool HasGem()
        {
            uint templateID = 0;
            // Holes are numbered from 1 to MAX_EQUIP_HOLE_COUNT inclusive; the scan stops at the
            // first filled hole.
            for (int i = 1; i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; i++)
            {
                templateID = GetHoleGemTemplateID(i);
                if (templateID != 0)
                {
                    return true;
                }
            }
            return false;
        }

        // 获得宝石等级和
        public ushort GetTotalGemLevel()
        {
            uint templateID = 0;
            ushort totalLevel = 0;
            for (int i = 1; i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; i++)
            {
                templateID = GetHoleGemTemplateID(i);
                if (templateID == 0)
                {
                    continue;
                }
                // Gems whose template is missing are skipped rather than failing the sum. The
                // total is a ushort, added level by level.
                ItemTemplate gemTemplate = ItemTemplateData.Instance().GetItemTemplate(templateID);
                if (gemTemplate == null)
                {
                    continue;
                }
                totalLevel += gemTemplate.ItemLevel;
            }
            return totalLevel;
        }

        // 判断孔是否可用
        public bool CanMount(int index)
        {
            return ItemAdvanceProHelper.CanMount(advance_pro, index);
        }

        // 判断是否可以镶嵌宝石
        public bool CanMount()
        {
            // True as soon as any hole from 1 to MAX_EQUIP_HOLE_COUNT allows mounting.
            for (int j = 1; j <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; j++)
            {
                if (CanMount(j))
                {
                    return true;
                }
            }
            return false;
        }

        // 判断孔是否可镶嵌宝石，参数从1开始
        public ushort GetMountID(int index)
        {
            return ItemAdvanceProHelper.GetMountID(advance_pro, index);
        }

        // 判断孔是否注入生力，参数从1开始
        public bool CanPick(int index)
        {
            return ItemAdvanceProHelper.CanPick(advance_pro, index);
        }

        public int GetAttachStarID()
        {
            return ItemAdvanceProHelper.GetAttachStartID(advance_pro);
        }

        /// <summary>
        /// Counts equipped items that share both this item's attach star ID and its suit ID. When
        /// GetAttachStarID is 0 or less, it returns 0 without scanning.
        /// </summary>
        public int GetSuitCount(bool fromServer)
        {
            int count = 0;
            var suitID = GetAttachStarID();
            if (suitID > 0)
            {
                ItemInst tempItem = null;
                for (int i = 1; i < TELNERIO.Common.ItemDef.EquipSlotType.SLOT_COUNT; i++)
                {
                    // 根据出处，这个逻辑的影响点是不一样的
                    if (fromServer)
                    {
                        Module.Log.Error("ItemInst.GetSuitCount not implement");
                    }
                    else
                    {
                        // The loop index runs from 1 to SLOT_COUNT - 1 and reads slot i - 1, so
                        // slots 0 to SLOT_COUNT - 2 are examined.
                        tempItem = EquipManager.Instance().GetItemInstBySlot((ushort)(i - 1));
                    }
                    if (tempItem == null)
                    {
                        continue;
                    }
                    if (tempItem.GetAttachStarID() == suitID && tempItem.GetSuitID() == GetSuitID())
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Notifies _remakeListener only when the flag changes. Assign and RefreshStrengthenRemake
        /// call this; it is public, so other code can also override the derived value.
        /// </summary>
        public void SetCanStrengthen(bool flag)
        {
            if (_canStrengthen == flag)
            {
                return;
            }
            _canStrengthen = flag;
            if (_remakeListener != null)
            {
                _remakeListener.OnItemCanStrengthen(this, _canStrengthen);
            }
        }

        // 是时装
        public bool IsDress()
        {
            if (itemTemplate != null)
            {
                return itemTemplate.IsDress();
            }
            return false;
        }

        // 是否可强化
        public bool GetCanStrengthen()
        {
            // Dress items always report false here, whatever the stored flag; the other GetCan
            // methods follow the same rule.
            return !IsDress() && _canStrengthen;
        }

        // 是否可升级
        public bool GetCanLevelUp()
        {
            return !IsDress() && _canLevelUp;
        }

        // 是否可镶嵌
        public bool GetCanMount()
        {
            return !IsDress() && _canMount;
        }

        // 是否可传奇洗练
        public bool GetCanLegencyRemake()
        {
            return !IsDress() && _canLegencyRemake;
        }

        public bool GetCanImprove()
        {
            return !IsDress() && _canImpove;
        }

        // 是否可以直接点击橙武洗练
        public bool GetCanOrangeRemake()
        {
            return !IsDress() && _canOrangeRemake;
        }

        public uint GetCantStrengthenCause()
        {
            return cantStrengthenCause;
        }

        public uint GetCantLevelUpCause()
        {
            return cantLevelCause;
        }

        public uint GetCantLegencyRemakeCause()
        {
            return cantLegencyRemakeCause;
        }

        public uint GetCantOrangeRemakeCause()
        {
            return cantOrangeRemakeCause;
        }

        /// <summary>
        /// Changes only the ImproveSuitMaterial cause and leaves the rest of cantImproveCause as it
        /// is, so improving stays blocked while any other cause bit remains set.
        /// </summary>
        public void SetCanImproveByMaterial(bool flag)
        {
            if (flag)
            {
                BitHelper.ClearBit(ref cantImproveCause, (int)ItemRemakeHelper.RemakeCause.ImproveSuitMaterial);
            }
            else
            {
                BitHelper.SetBit(ref cantImproveCause, (int)ItemRemakeHelper.RemakeCause.ImproveSuitMaterial);
            }
            SetCanImprove(cantImproveCause == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 设置是否可升级
        void SetCanLevelUp(bool flag)
        {
            if (_canLevelUp == flag)
            {
                return;
            }
            _canLevelUp = flag;
            if (_remakeListener != null)
            {
                _remakeListener.OnItemCanLevelUp(this, _canLevelUp);
            }
        }
        // 设置是否可橙武洗练
        void SetCanOrangeRemake(bool flag)
        {
            if (_canOrangeRemake == flag)
            {
                return;
            }
            _canOrangeRemake = flag;
            if (_remakeListener != null)
            {
                _remakeListener.OnItemCanOrangeRemake(this, _canOrangeRemake);
            }
        }
        // 设置是否可传奇洗练
        void SetCanLegencyRemake(bool flag)
        {
            if (_canLegencyRemake == flag)
            {
                return;
            }
            _canLegencyRemake = flag;
            if (_remakeListener != null)
            {
                _remakeListener.OnItemCanLegencyRemake(this, _canLegencyRemake);
            }
        }
        // 设置是否可洗练
        public void SetCanImprove(bool flag)
        {
            if (_canImpove == flag)
            {
                return;
            }
            _canImpove = flag;
            if (_remakeListener != null)
            {
                _remakeListener.OnItemCanImprove(this, _canImpove);
            }
        }

        // 设置是否可镶嵌
        void SetCanMount(bool flag)
        {
            if (_canMount == flag)
            {
                return;
            }
            _canMount = flag;
            if (_remakeListener != null)
            {
                _remakeListener.OnItemCanMount(this, _canMount);
            }
        }

        // 刷新强化条件
        void RefreshStrengthenRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.All)
        {
            if (IsDress())
            {
                return;
            }
            // Partial refresh: clear only the bits in test, ask ItemRemakeHelper to recheck just
            // those, then OR the result back. For example, if the mask holds Lvl and Gem and test
            // is Gem, clearing leaves Lvl, and a recheck that still finds Gem restores Lvl|Gem, so
            // the flag stays false. Dress items are skipped entirely.
            uint res = cantStrengthenCause;

            // 1. 清除 test 里所有位, 并&一下cantStrengthenCause
            BitHelper.ClearBit(ref res, test);
            // 2. 更新 test 里所有位
            uint checkCause = ItemRemakeHelper.CantStrengthen(this, test);
            // 3. | 一下cantStrengthenCause
            res |= checkCause;
            // 赋值
            cantStrengthenCause = res;

            // 就两条，不是0就是255
            SetCanStrengthen(res == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 刷新升级条件
        void RefreshLevelUpRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.All)
        {
            if (IsDress())
            {
                return;
            }
            uint res = cantLevelCause;

            // 1. 清除 test 里所有位, 并&一下cantLevelUpCause
            BitHelper.ClearBit(ref res, test);
            // 2. 更新 test 里所有位
            uint checkCause = ItemRemakeHelper.CantLevelUp(this, test);
            // 3. | 一下cantLevelUpCause
            res |= checkCause;
            // 赋值
            cantLevelCause = res;

            // 就两条，不是0就是255
            SetCanLevelUp(res == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 刷新橙色洗练条件
        void RefreshOrangeRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.All)
        {
            if (IsDress())
            {
                return;
            }
            uint res = cantOrangeRemakeCause;

            // 1. 清除 test 里所有位, 并&一下cantOrangeCause
            BitHelper.ClearBit(ref res, test);
            // 2. 更新 test 里所有位
            uint checkCause = ItemRemakeHelper.CantOrangeRemake(this, test);
            // 3. | 一下cantOrangeRemakeCause
            res |= checkCause;
            // 赋值
            cantOrangeRemakeCause = res;

            // 就两条，不是0就是255
            SetCanOrangeRemake(res == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 刷新宝石可镶嵌条件
        void RefreshGemMountRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.Lvl | (uint)ItemRemakeHelper.RemakeCause.Gem | (uint)ItemRemakeHelper.RemakeCause.CanMount)
        {
            if (IsDress())
            {
                return;
            }
            uint res = cantMountCause;

            // 1. 清除 test 里所有位, 并&一下cantMountCause
            BitHelper.ClearBit(ref res, test);
            // 2. 更新 test 里所有位
            uint checkCause = ItemRemakeHelper.CantGemMountCause(this, test);
            // 3. | 一下cantMountCause
            res |= checkCause;
            // 赋值
            cantMountCause = res;

            // 就两条，不是0就是255
            SetCanMount(res == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 刷新传奇洗练
        void RefreshLegencyRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.Other | (uint)ItemRemakeHelper.RemakeCause.ImproveStatus | (uint)ItemRemakeHelper.RemakeCause.PositionLimit)
        {
            if (IsDress())
            {
                return;
            }
            uint res = cantLegencyRemakeCause;

            // 1. 清除 test 里所有位, 并&一下cantLegencyRemakeCause
            BitHelper.ClearBit(ref res, test);
            // 2. 更新 test 里所有位
            uint checkCause = ItemRemakeHelper.CantLegencyRemake(this, test);
            // 3. | 一下cantLegencyRemakeCause
            res |= checkCause;
            // 赋值
            cantLegencyRemakeCause = res;

            // 就两条，不是0就是255
            SetCanLegencyRemake(res == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 刷新洗练
        void RefreshImproveRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.PositionLimit | (uint)ItemRemakeHelper.RemakeCause.ImproveInventoryCount)
        {
            if (IsDress())
            {
                return;
            }
            // Removing the material bit from test means a partial refresh never clears or rechecks
            // the state set by SetCanImproveByMaterial; that bit survives in res.
            BitHelper.ClearBit(ref test, (int)ItemRemakeHelper.RemakeCause.ImproveSuitMaterial);

            uint res = cantImproveCause;

            // 1. 清除 test 里所有位, 并&一下cantImproveCause
            BitHelper.ClearBit(ref res, test);
            // 2. 更新 test 里所有位
            uint checkCause = ItemRemakeHelper.CantImproveCause(this, test);
            // 3. | 一下cantImproveCause
            res |= checkCause;
            // 赋值
            cantImproveCause = res;

            // 就两条，不是0就是255
            SetCanImprove(res == (uint)ItemRemakeHelper.RemakeCause.None);
        }

        // 全部刷新，掉落、穿戴、强化时刷新
        public void RefreshAllRemake(uint test = (uint)ItemRemakeHelper.RemakeCause.All)
        {
            // The same test mask goes to all six refreshes, so a caller's argument replaces the
            // narrower defaults of the mount, legendary and improve refreshes.
            RefreshStrengthenRemake(test);
            RefreshLevelUpRemake(test);
            RefreshGemMountRemake(test);
            RefreshLegencyRemake(test);
            RefreshImproveRemake(test);
            RefreshOrangeRemake(test);
        }


        // 池子
        private static List<ItemInst> s_pool = new List<ItemInst>();
        
        /// 从池子拿
        public static ItemInst FromPool()
        {
            // Takes the most recently returned instance, so removal from the end costs constant
            // time.
            ItemInst item;
            if (s_pool.Count > 0)
            {
                item = s_pool[s_pool.Count - 1];
                s_pool.RemoveAt(s_pool.Count - 1);
            }
            else
            {
                item = new ItemInst();
                // A new instance is reset as well, so instances from either branch start in the
                // same zeroed state.
                item.Reset();
            }

            return item;
        }

        /// 还给池子
        public static void ToPool(ItemInst item)
        {
            if (item == null)
                return;

            // Reset runs before the duplicate check, so an item returned twice is still cleared
            // but appears in the list only once; IndexOf makes this check linear in pool size.
            item.Reset();

            if (s_pool.IndexOf(item) != -1)
                return;

            s_pool.Add(item);
        }

        // basic
        public ItemInst Reset()
        {
            // Clears serialized fields, derived state, cause masks and all three listeners. After
            // FromPool, callers must set the template and listeners again before Assign.
            inst_id = 0;
            template_id = 0;
            global_index = 0;
            stack_count = 0;
            use_count = 0;
            destroy_time = 0;
            status_flag = 0;
            advance_pro = 0;
            strengthen_level = 0;
            improve_level = 0;
            improve_exp = 0;
            
            _isLock = false;
            itemTemplate = null;
            _curCD = 0;
            _totalCD = 0;
            _isUseTemplateCD = false;
            _listener = null;
            _remakeListener = null;
            _combatValueListener = null;
            _combatValue = 0;
            _leftTime = 0;

            _canStrengthen = false;
            _canLevelUp = false;
            _canMount = false;
            _canLegencyRemake = false;
            _canImpove = false;
            _canOrangeRemake = false;

            cantStrengthenCause = 0;
            cantMountCause = 0;
            cantLevelCause = 0;
            cantLegencyRemakeCause = 0;
            cantImproveCause = 0;
            cantOrangeRemakeCause = 0;
            return this;
        }
        #endregion
    }
}
