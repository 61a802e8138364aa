/*
 * Drives the ride-improve screen: it lists bag items that count as ride-improve materials, shows
 * the selected pet's improve level, experience bar, required role level and stat changes for the
 * next level, and sends an improve request when a material is used. A click sends one item. A long
 * press passes the item's global index to an AutoRepeatHelper that only advances from Update, with
 * this class as its CheckContinue and DoRepeat listener. ConsumeUpItem stores the index and count
 * in fields before an optional confirmation dialog, and the confirm callback sends whatever was
 * stored last. Bag events rebuild or refresh the material list, and pet events refresh rows and
 * the detail panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.Pool;
using Data;
using Module;
using World;
using World.AoI;
using World.Item;
using TELNERIO.Proto;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// 界面名称：宝宝改造--宝宝强化。
    /// </summary>
    public class RideRemakeImprove : RideRemakeProperty, IRepeatButtonListener, World.IAutoRepeatListener<UInt16>
    {
        # region 私有变量

        /// <summary>
        /// Points to the same object the base class keeps as its property page. SetImprovePage
        /// assigns both.
        /// </summary>
        private RideImprovePage _ridePage = null;  // 宝宝强化界面

        /// <summary>
        /// The pending consume request. ConsumeUpItem writes these and __OnConfirmRideImprove reads
        /// them after any confirmation, so a newer ConsumeUpItem call made before confirming
        /// replaces them.
        /// </summary>
        private UInt16 _consumeCount = 0;     // 消耗品数量
        private UInt16 _consumeGlobalIndex = 0;    // 消耗品缓存
        /// <summary>
        /// Created with the instance. OnLongPress starts and stops it, and Update is the only place
        /// that advances it.
        /// </summary>
        private AutoRepeatHelper<UInt16> _repeatHelper = new AutoRepeatHelper<ushort>();
        # endregion

        #region 基础方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public RideRemakeImprove()
            : base()
        {
        }

        /// <summary>
        /// 设置当前界面
        /// </summary>
        /// <param name="page"></param>
        public void SetImprovePage(RideImprovePage page)
        {
            // The same page goes to this class, to the property base through SetPropertyPage and
            // to SetPage, so every layer writes to one view.
            this._ridePage = page;
            this.SetPropertyPage(page);
            this.SetPage(page);
        }

        public override void Update(float delta)
        {
            base.Update(delta);

            if (this._repeatHelper != null)
            {
                // If Update is not called, a long press never produces repeated sends.
                this._repeatHelper.Update(delta);
            }
        }

        protected override void InitPetList()
        {
            base.InitPetList();

            // 需要等待宝宝信息先初始化
            InitConsumeList();
        }

        /// <summary>
        /// 初始化消耗品列表
        /// </summary>
        private void InitConsumeList()
        {
            // Returns while no page is set, so bag events that arrive before SetImprovePage change
            // nothing.
            if (null == this._ridePage)
            {
                return;
            }
            // Rebuilds from scratch: it clears all rows, then adds one row per non-null bag item
            // whose template is a ride-improve item, in bag container order.
            this._ridePage.RemoveAllMaterial();
            List<ItemInst> itemInstList = BagManager.Instance().Container;
            foreach (ItemInst itemInst in itemInstList)
            {
                if (null == itemInst)
                {
                    continue;
                }
                if (itemInst.itemTemplate.IsRideImprove())
                {
                    UpdateOneConsume(itemInst, true);
                }
            }
        }

        /// <summary>
        /// 更新一个消耗品信息
        /// </summary>
        /// <param name="itemInst"></param>
        /// <param name="add"></param>
        private void UpdateOneConsume(ItemInst itemInst, bool add)
        {
            if (null == itemInst)
            {
                return;
            }
            // Row data comes from a pool and is handed to the page. The global index stored here
            // is what OnClick and OnLongPress later convert back from their item argument.
            ItemRepeatListItemData itemData = SimplePool<ItemRepeatListItemData>.FromPool();
            itemData.globalIndex = itemInst.global_index;
            itemData.itemDesc = string.Format(GlobalStringData.RIDE_IMPROVE_EXP, itemInst.itemTemplate.GetRideImproveExp());
            itemData.itemCount = string.Format("{0}", itemInst.stack_count);
            // Registers this instance for the row's click and long-press callbacks.
            itemData.repeatListener = this;
            // True while building the list in InitConsumeList. False when OnBagItemUpdate
            // refreshes the count of a row that already exists.
            if (add)
            {
                this._ridePage.AddMaterial(itemData);
            }
            else
            {
                this._ridePage.UpdateMaterial(itemData);
            }
        }

        /// <summary>
        /// 更新当前选中宝宝属性信息
        /// </summary>
        protected override void UpdateSelPetInfo()
        {
            // The base runs first and refreshes consume and required level. This override then
            // draws the exp panel and the property deltas for the selected pet.
            base.UpdateSelPetInfo();

            // 宝宝基本属性
            PetInst petInst = GetSelectPetInst();
            if (petInst != null)
            {
                // Also writes the required-level text. The base UpdateRequireLevel writes nothing
                // here, because GetProductTemplate returns null.
                UpdateRideImproveExp();

                // 更新属性
                UpdateDeltaPetProperty(petInst);               
            }
        }
        #endregion

        # region 列表项相关

        /// <summary>
        /// 更新单一宝宝信息
        /// </summary>
        /// <param name="petInst"></param>
        /// <param name="update"></param>
        public override void UpdateOnePet(PetInst petInst, bool update)
        {
            if (null == petInst)
            {
                return;
            }

            // The row label shows the improve level rather than the pet's own level, which is why
            // level and improve changes refresh the row.
            PetListItemData pinfo = SimplePool<PetListItemData>.FromPool();
            pinfo.petInstID = petInst.PetInstID;
            pinfo.petLevel = string.Format(GlobalStringData.RIDE_IMPROVE_LEVEL, petInst.GetRideImproveLevel());
            pinfo.petTemplateID = petInst.PetTemplateID;
            pinfo.isFightPet = petInst.IsFight();
            // True edits the existing row for this pet, and false appends a new one.
            if (update)
            {
                _basePage.UpdatePet(pinfo);
            }
            else
            {
                _basePage.AddPet(pinfo);
            }
        }

        # endregion

        #region 事件处理
       
        public override void OnPetLevelChange(PetInst petInst)
        {
            base.OnPetLevelChange(petInst);
            // Refreshes the pet's row. For the selected pet, the detail panel is redrawn here as
            // well as in the RideRemakeProperty override.
            UpdateOnePet(petInst, true);

            if (petInst.PetInstID == _selPetID)
            {
                this.UpdateSelPetInfo();
            }
        }

        /// <summary>
        /// 宝宝经验发生变化
        /// </summary>
        /// <param name="petInst"></param>
        public override void OnPetExpChange(PetInst petInst)
        {
            base.OnPetExpChange(petInst);

            // Only the exp panel is redrawn for an exp change. The pet row and the property deltas
            // are left as they are.
            if (petInst.PetInstID == _selPetID)
            {
                UpdateRideImproveExp();
            }
        }

        /// <summary>
        /// 背包中物品数量变化
        /// </summary>
        /// <param name="itemInst"> 变化的物品 </param>
        public override void OnBagItemUpdate(ItemInst itemInst)
        {
            base.OnBagItemUpdate(itemInst);

            ItemTemplate tempalte = itemInst.itemTemplate;
            // A count change of a ride-improve item updates its existing row in place, while other
            // items leave the list untouched.
            if (tempalte != null && tempalte.IsRideImprove())
            {
                UpdateOneConsume(itemInst, false);
            }
        }

        /// <summary>
        /// 背包中物品列表有变化
        /// </summary>
        public override void OnBagItemAdd(ItemInst itemInst)
        {
            // An item can appear here, so the whole list is rebuilt instead of one row being
            // updated.
            base.OnBagItemAdd(itemInst);

            // 需要等待宝宝信息先初始化
            InitConsumeList();           
        }

        public override void OnBagItemRemove(UInt16 bagIndex, UInt16 cnt)
        {
            // A row can disappear here, so the list is rebuilt instead of one row being updated.
            base.OnBagItemRemove(bagIndex, cnt);

            // 需要等待宝宝信息先初始化
            InitConsumeList();
        }
        #endregion

        #region 逻辑

        /// <summary>
        /// 更新宝宝改造经验
        /// </summary>
        private void UpdateRideImproveExp()
        {
            if (!IsCurLogic())
            {
                return;
            }
            PetInst petInst = GetSelectPetInst();
            if (petInst != null)
            {
                PetTemplate petTemplate = petInst.GetPetTemplate();
                if (petTemplate == null)
                {
                    return;
                }
                // 宝宝名称
                this._ridePage.SetRideName(petTemplate.PetName);

                // 宝宝强化等级
                string text = string.Format(GlobalStringData.RIDE_IMPROVE_LEVEL, petInst.GetRideImproveLevel());
                _ridePage.SetImproveLevel(text);

                // Template for the pet's current improve level. UpperExp is the exp that fills
                // this level, and ReqLevel is the role level needed to feed it.
                RideImproveTemplate rideImproveTemplate = RideImproveData.Instance().
                    GetRideImprove(petTemplate.PetTemplateID, petInst.GetRideImproveLevel(), true);
                if (rideImproveTemplate != null)
                {
                    float progress = 0.0f;
                    // At max level the text shows zeros and the bar is full, whatever exp is
                    // stored.
                    if (PetLogic.IsMaxImproveLevel(petInst))
                    {
                        text = string.Format(GlobalStringData.TWO_VALUE_FORMAT, 0, 0);
                        progress = 1.0f;
                    }
                    else
                    {                    
                        text = string.Format(GlobalStringData.TWO_VALUE_FORMAT, petInst.GetRideImproveExp(), rideImproveTemplate.UpperExp);
                        // Example: exp 30 with UpperExp 120 gives a bar of 0.25.
                        progress = (float)petInst.GetRideImproveExp() / (float)rideImproveTemplate.UpperExp;
                    }
                    _ridePage.SetImproveExp(text);
                    _ridePage.SetImproveExpBar(progress);

                    text = string.Format("{0}",
                        RoleDataLogic.GetLevelText(rideImproveTemplate.ReqLevel));
                    // The level text turns red when the player's level is below ReqLevel.
                    if (rideImproveTemplate.ReqLevel > MainPlayer.Instance().GetLevel())
                    {
                        text = GlobalStringData.FormatColorText(
                            text, GlobalStringData.COLOR_RED);
                    }
                    text = string.Format(GlobalStringData.REMAKE_REQUIRE_LEVEL, text);
                    _ridePage.SetRequireLevel(text);
                }
            }
            else
            {
                // With no pet selected, the exp, bar, level text and property rows are cleared.
                // The name and required-level text keep their last values.
                _ridePage.SetImproveExp(string.Empty);
                _ridePage.SetImproveExpBar(0.0f);
                _ridePage.SetImproveLevel(string.Empty);
                _ridePage.RemoveAllProperty();
            }
        }

        /// <summary>
        /// 获得产品模板
        /// </summary>
        protected override IProductTemplateListener GetProductTemplate()
        {
            // 宝宝改造采用另外的消耗材料协议
            return null;
        }

        protected override CombatTemplate GetCurCombatTemplate()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return null;
            }

            // Stats for the current improve level, found by the pet template's CombatID under the
            // RIDE_IMPROVE type. UpdateDeltaPetProperty compares them with GetNextCombatTemplate.
            return CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.RIDE_IMPROVE, 
                petInst.GetPetTemplate().CombatID, petInst.GetRideImproveLevel(), true);
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return null;
            }

            // At max level there is no next template, so the delta view gets null for the next
            // stats.
            if (PetLogic.IsMaxImproveLevel(petInst))
            {
                return null;
            }

            // The next level is the current one plus 1, so level 4 looks up level 5.
            UInt16 nextLevel = (UInt16)(petInst.GetRideImproveLevel() + 1);
            return CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.RIDE_IMPROVE, 
                petInst.GetPetTemplate().CombatID, nextLevel, true);
        }

        /// <summary>
        /// 投入物品
        /// </summary>
        /// <param name="index"> 背包索引 </param>
        public void OnTriggerItem(UInt16 index)
        {
            ItemInst itemInst = BagManager.Instance().GetItemInstByGlobalIndex(index);
            if (itemInst == null)
            {
                return;
            }

            // 一次点击只操作一个物品
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CanPutUpItem(itemInst))
                {
                    return;
                }
            }         

            ConsumeUpItem(index, 1);
        }

        /// <summary>
        /// 消耗体品
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <param name="count"></param>
        private void ConsumeUpItem(UInt16 itemIndex, UInt16 count)
        {              
            this._consumeGlobalIndex = itemIndex;
            this._consumeCount = count;
            ItemInst itemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(_consumeGlobalIndex);
            if (itemInst == null || itemInst.itemTemplate == null)
            {
                return;
            }
            // Items at or above the high-quality threshold show a confirmation notice whose
            // callback sends the request. Lower-quality items are sent straight away.
            if (itemInst.itemTemplate.Quality >= GlobalValueData.RIDE_IMPROVE_HIGH_QUALITY)
            {
                ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.RIDE_IMPROVE,
                   true, 9128, null, __OnConfirmRideImprove);
            }
            else
            {
                __OnConfirmRideImprove();
            }           
        }

        /// <summary>
        /// 确定使用物品
        /// </summary>
        private void __OnConfirmRideImprove()
        {
            // Sends the values stored by the latest ConsumeUpItem call.
            __SendRequestRideImprove(this._consumeGlobalIndex, this._consumeCount);
        }

        /// <summary>
        /// 发送宝宝改造请求
        /// </summary>
        /// <param name="globalIndex"></param>
        /// <param name="count"></param>
        private void __SendRequestRideImprove(UInt16 globalIndex, UInt16 count)
        {
            C2SS_Pet.RequestImproveRide request = new C2SS_Pet.RequestImproveRide();
            // Uses the pet selected when the request is sent, which may differ from the one
            // selected when the dialog opened.
            request.ride_id = this._selPetID;
            request.bag_global_idx = globalIndex;
            request.count = count;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// 能否投入道具
        /// </summary>
        /// <param name="itemInst"></param>
        private bool CanPutUpItem(ItemInst itemInst)
        {
            // Checks run in order and stop at the first failure. Max level and too-low role level
            // show a system message, while a non-improve item or full exp only writes a log entry.
            if (itemInst == null)
            {
                return false;
            }

            if (itemInst.itemTemplate == null)
            {
                return false;
            }

            if (!itemInst.itemTemplate.IsRideImprove())
            {
                Log.Error("RideRemakeImprove.OnTriggerItem not improve item:" + itemInst.itemTemplate.Name);
                return false;
            }

            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return false;
            }
            PetTemplate petTemplate = petInst.GetPetTemplate();
            if (petTemplate == null)
            {
                return false;
            }

            // 满级
            if (PetLogic.IsMaxImproveLevel(petInst))
            {
                SystemInfoManager.Instance().ShowSystemInfo(9304);
                return false;
            }

            // 检查限制条件
            RideImproveTemplate rideImproveTemplate = RideImproveData.Instance().
                    GetRideImprove(petTemplate.PetTemplateID, petInst.GetRideImproveLevel(), true);
            if (rideImproveTemplate == null)
            {
                return false;
            }

            // The message receives the required level as text in its single argument.
            if (rideImproveTemplate.ReqLevel > MainPlayer.Instance().GetLevel())
            {
                string roleLevel = RoleDataLogic.GetLevelText(rideImproveTemplate.ReqLevel);
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, roleLevel);
                SystemInfoManager.Instance().ShowSystemInfo(7001, args);
                return false;
            }
            // Once exp reaches UpperExp for the current level, no more items are accepted.
            if (petInst.GetRideImproveExp() >= rideImproveTemplate.UpperExp)
            {
                Log.Error("ItemRemakeImprove.CanPutupItem exp full");
                return false;
            }

            return true;
        }

        # endregion

        #region IRepeatButtonListener实现
        public void OnLongPress(bool press, object item)
        {
            // A true press argument stops the repeat helper, and false starts it for this row's
            // global index.
            if (press)
            {
                _repeatHelper.Stop();
            }
            else
            {
                UInt16 globalIndex = Convert.ToUInt16(item);
                _repeatHelper.AutoRepeat(this, globalIndex);
            }
        }

        public void OnClick(object item)
        {
            UInt16 globalIndex = Convert.ToUInt16(item);
            OnTriggerItem(globalIndex);
        }

        #endregion

        #region IAutoRepeatListener接口实现

        /// <summary>
        /// Each repeat step runs the full CanPutUpItem checks whatever the debug flag is set to.
        /// Repeating therefore stops at max level, when the role level is too low, when exp is full
        /// or when the item is gone.
        /// </summary>
        public bool CheckContinue(UInt16 globalIndex)
        {
            ItemInst itemInst = BagManager.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (itemInst == null)
            {
                return false;
            }

            if (!CanPutUpItem(itemInst))
            {
                return false;
            }
            return true;
        }
        public bool DoRepeat(UInt16 itemIndex, int count)
        {
            ItemInst itemInst = BagManager.Instance().GetItemInstByGlobalIndex(itemIndex);
            if (itemInst == null)
            {
                return false;
            }
            UInt16 _count;
            // Caps the count at the stack size: a requested 5 with 3 in the stack sends 3.
            if (itemInst.stack_count >= count)
            {
                _count = (UInt16)count;
            }
            else
            {
                _count = (UInt16)itemInst.stack_count;
            }

            // 执行专心点击
            ConsumeUpItem(itemIndex, _count);
            return true;
        }

     
        #endregion
    }
}
