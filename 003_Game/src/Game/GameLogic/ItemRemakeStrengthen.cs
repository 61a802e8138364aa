/*
 * Drives the strengthen page: it fills the view with the operated item's current and next-level
 * stats, decides whether an item may be placed and remade, and sends the craft request. Recipes
 * come from CraftProductData, keyed by _opType and the item's strengthen level, so each level has
 * its own entry. A missing entry means the item can go no further. The base class calls these
 * overrides. The update methods write to _strengthenPage without a null check, so they rely on
 * SetStrengthenPage having supplied a page.
 */
using UnityEngine;
using Engine.Utility;
using Engine.Audio;
using Data;
using PKit;
using TELNERIO.Proto;
using World;
using World.Item;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// ItemRemakeLogic binds its view on the dialog's first open and passes null on disposal.
    /// </summary>
    public class ItemRemakeStrengthen : ItemRemakeCoreBase
    {
        #region 

        /// <summary>
        /// 强化页
        /// </summary>
        private ItemStrengthenPage _strengthenPage;
        #endregion


        #region 

        /// <summary>
        /// 构造
        /// </summary>
        public ItemRemakeStrengthen()
            : base()
        {
            // _opType is sent as product_type in the request and is also the first key of every
            // CraftProductData lookup here.
            _opType = 2;
        }

        /// <summary>
        /// 设置强化页
        /// </summary>
        public void SetStrengthenPage(ItemStrengthenPage strengthenPage)
        {
            _strengthenPage = strengthenPage;

            // The typed view serves the strengthen-specific setters, and the same object goes to
            // the base. Passing null detaches both.
            SetPage(strengthenPage);
        }
        #endregion


        #region

        /// <summary>
        /// 找不到产品配置事件
        /// </summary>
        protected override void OnCantFindProductTemplate()
        {
            base.OnCantFindProductTemplate();

 
            // After the base handling, system message 7007 is shown. CheckOpItemCondition uses the
            // same message for its refusals.
            SystemInfoManager.Instance().ShowSystemInfo(7007, null, null, null);
        }

        /// <summary>
        /// 更新操作道具信息
        /// </summary>
        protected override void UpdateOpItemInfo(int index)
        {
            base.UpdateOpItemInfo(index);

            // ushort.MaxValue marks an empty operation slot. The else branch then blanks every
            // field on the page.
            ushort globalIndex = GetOpItem(index);
            if (globalIndex != ushort.MaxValue)
            {
                ItemInst opItem = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (opItem != null)
                {
                    _strengthenPage.SetOpItemName(0, opItem.itemTemplate.Name);
                    _strengthenPage.SetOpItemProperty(ItemLogic.GetItemStrengthenPropertyText(opItem.itemTemplate,opItem.GetStrengthenLevel()));

                    //等级条件
                    string text;
                    CraftProductTemplate cpTemplate = GetProductTemplate();
                    if (cpTemplate != null)
                    {
                        //物品等级显示
                        uint cantStrengthenCause = opItem.GetCantStrengthenCause();
                        // The required item level turns red when CheckBit reports 8u in
                        // GetCantStrengthenCause(). The role level uses 16u the same way.
                        string levelStr = string.Format("{0}", cpTemplate.GetReqItemLevel());
                        if (BitHelper.CheckBit(cantStrengthenCause, 8u) != 0)
                        {
                            levelStr = GlobalStringData.FormatColorText(levelStr, GlobalStringData.COLOR_RED);
                        }
                        text = string.Format(GlobalStringData.REQUIRE_ITEM_LEVEL, levelStr);
                        _strengthenPage.SetRequireItemLevel(text);

                        //角色等级显示
                        levelStr = string.Format("{0}", RoleDataLogic.GetLevelText(cpTemplate.ReqLevel));
                        if (BitHelper.CheckBit(cantStrengthenCause, 16u) != 0)
                        {
                            levelStr = GlobalStringData.FormatColorText(levelStr, GlobalStringData.COLOR_RED);
                        }
                        text = string.Format(GlobalStringData.REMAKE_REQUIRE_LEVEL, levelStr);
                        _strengthenPage.SetRequireRoleLevel(text);
                    }

                    //战斗力
                    text = string.Format(GlobalStringData.COMBAT_VALUE_FORMAT, opItem.GetCombatValue());
                    _strengthenPage.SetCombatValue(text);

                    // 等级
                    text = string.Format("{0}", opItem.GetShowStrengthenLevel());
                    _strengthenPage.SetStrengthendLevel(text);
                }
            }
            else
            {
                _strengthenPage.SetOpItemName(0, string.Empty);
                _strengthenPage.SetOpItemProperty(string.Empty);
                _strengthenPage.SetCombatValue(string.Empty);
                _strengthenPage.SetRequireItemLevel(string.Empty);
                _strengthenPage.SetStrengthendLevel(string.Empty);
                _strengthenPage.SetRequireRoleLevel(string.Empty);
            }
        }

        /// <summary>
        /// 更新结果道具信息
        /// </summary>
        protected override void UpdateResultItemInfo()
        {
            //结果道具
            ushort globalIndex = GetOpItem(0);

            if (globalIndex != ushort.MaxValue)
            {
                ItemInst opItem = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (opItem != null)
                {
                    // The next level is the displayed level plus one, so a shown 4 gives 5. It is
                    // computed before the cap checks below.
                    ushort nextStrengthenLevel = (ushort)(opItem.GetShowStrengthenLevel() + 1);

                    // At MAX_STRENGTHEN_LEVEL the result reads as fully strengthened, and at
                    // MAX_SHOW_STRENGTHEN_LEVEL as cannot strengthen. The first check wins when
                    // both hold.
                    if (opItem.GetShowStrengthenLevel() >= GlobalValueData.MAX_STRENGTHEN_LEVEL)
                    {
                        _strengthenPage.SetResultItemName(string.Empty);
                        _strengthenPage.SetResultItemProperty(GlobalStringData.REMAKE_MAX_STRENGTHEN);
                        _strengthenPage.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty,string.Empty,0);
                        _strengthenPage.SetResultStrengthenLevel(string.Empty);
                    }
                    else if (opItem.GetShowStrengthenLevel() >= GlobalValueData.MAX_SHOW_STRENGTHEN_LEVEL)
                    {
                        _strengthenPage.SetResultItemName(string.Empty);
                        _strengthenPage.SetResultItemProperty(GlobalStringData.ITEM_CANT_STRENGTHEN);
                        _strengthenPage.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty,string.Empty,0);
                        _strengthenPage.SetResultStrengthenLevel(string.Empty);
                    }
                    else
                    {

                        // The property preview uses the raw strengthen level plus one, while the
                        // label below uses the shown level plus one.
                        ushort text1 = (ushort) (opItem.GetStrengthenLevel() + 1);
                        //结果属性
                        string text = ItemLogic.GetItemStrengthenPropertyText(opItem.itemTemplate, text1, GlobalStringData.COLOR_GREEN);
                        // An empty property text falls back to the cannot-strengthen message.
                        if (string.IsNullOrEmpty(text))
                        {
                            text = GlobalStringData.ITEM_CANT_STRENGTHEN;
                        }
                        _strengthenPage.SetResultItemProperty(text);

                        //结果道具信息

                        _strengthenPage.SetResultItemInfo(UIAssets.GetItemAtlas(opItem.itemTemplate),
                            opItem.itemTemplate.Icon,
                            string.Empty,
                            GlobalStringData.ITEM_QUALITY_SPRITE[(int)opItem.itemTemplate.Quality],
                            GlobalStringData.ITEM_QUALITY_FX[(int)opItem.itemTemplate.Quality],
                            0);

                        //强化
                        text = string.Format("{0}", nextStrengthenLevel);
                        _strengthenPage.SetResultStrengthenLevel(text);

                        //名称
                        _strengthenPage.SetResultItemName(opItem.itemTemplate.Name);
                    }
                }
            }
            else
            {
                //物品名称
                _strengthenPage.SetResultItemName(string.Empty);

                //结果属性
                _strengthenPage.SetResultItemProperty(string.Empty);

                //结果道具信息

                _strengthenPage.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty,string.Empty,0);

                //强化
                _strengthenPage.SetResultStrengthenLevel(string.Empty);
            }
        }

        /// <summary>
        /// 播放成功音效
        /// </summary>
        protected override void PlaySucessSound()
        {
            // Both sound overrides play fixed IDs through AudioSystem.
            AudioSystem.Instance().PlaySoundByID(0, 59);
        }

        /// <summary>
        /// 播放失败音效
        /// </summary>
        protected override void PlayFailedSound()
        {
            AudioSystem.Instance().PlaySoundByID(0, 68);
        }

        /// <summary>
        /// 获取当前产品配置
        /// </summary>
        protected override CraftProductTemplate GetProductTemplate(bool addCount = true)
        {
            // An empty slot or an unknown item yields null, which callers treat as "no recipe".
            ushort globalIndex = GetOpItem(0);
            if (globalIndex == ushort.MaxValue)
            {
                return null;
            }

            ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (inst == null)
            {
                return null;
            }

            return CraftProductData.Instance().GetCraftProductTemplate((ushort)_opType, inst.GetStrengthenLevel(), addCount);
        }

        /// <summary>
        /// 能否放置道具判断
        /// </summary>
        protected override bool CanPutupItem(ItemInst inst)
        {
            if (!base.CanPutupItem(inst))
            {
                return false;
            }

            // Placement checks that a recipe exists for the item's current strengthen level,
            // passing false for the counting flag.
            CraftProductTemplate cpTemp = CraftProductData.Instance().GetCraftProductTemplate((ushort)_opType, inst.GetStrengthenLevel(), false);
            if (cpTemp == null)
            {
                // Without a recipe the item is refused. The page still switches to the fully
                // strengthened display so the player sees why.
                OnCantFindProductTemplate();

                OnMaxStrengthen(inst);

                return false;
            }

            return true;
        }

        /// <summary>
        /// 已达强化最大值
        /// </summary>
        private void OnMaxStrengthen(ItemInst inst)
        {
            // Calls the base ItemInst overload, then overwrites the property, result fields and
            // level label. The label here uses strengthen_level with ITEM_LEVEL_FORMAT.
            UpdateOpItemInfo(inst);

            _strengthenPage.SetOpItemProperty(ItemLogic.GetItemStrengthenPropertyText(inst.itemTemplate, inst.GetStrengthenLevel()));

            _strengthenPage.SetResultItemProperty(GlobalStringData.REMAKE_MAX_STRENGTHEN);
            _strengthenPage.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty,0);
            _strengthenPage.SetResultStrengthenLevel(string.Empty);

            string text = string.Format(GlobalStringData.ITEM_LEVEL_FORMAT, inst.strengthen_level);
            _strengthenPage.SetStrengthendLevel(text);
        }

        /// <summary>
        /// 协议中，请求可不可改造。子类重绘
        /// </summary>
        protected override bool CanRemake(ItemInst inst)
        {
            if (inst == null)
            {
                return false;
            }
            // Remake permission follows GetCanStrengthen. The list red point below uses the same
            // flag.
            return inst.GetCanStrengthen();
        }

        /// <summary>
        /// 检查操作道具条件
        /// </summary>
        protected override bool CheckOpItemCondition(bool prompt = true)
        {
            //增加开关
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                // With the client pre-check off, every condition passes and the server alone
                // decides.
                return true;
            }

            if (!base.CheckOpItemCondition(prompt))
            {
                return false;
            }

            ushort globalIndex = GetOpItem(0);

            // An empty slot skips the strengthen checks and returns true once the base check has
            // passed.
            if (globalIndex != ushort.MaxValue)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (inst == null)
                {
                    return false;
                }

                CraftProductTemplate cpTemp = GetProductTemplate();
                if (cpTemp == null)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7007, null, null, null);
                    return false;
                }
                else if (cpTemp.GetReqItemLevel() > inst.itemTemplate.ItemLevel)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7007, null, null, null);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 改造成功
        /// </summary>
        public override void OnRemakeSuccess(ushort globalIndex)
        {
            base.OnRemakeSuccess(globalIndex);

            ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (inst != null)
            {
                // The success message shows the display level read after the base handling.
                SystemInfoArgs argsArr = new SystemInfoArgs(1);
                argsArr.SetValue(0, inst.GetShowStrengthenLevel());
                SystemInfoManager.Instance().ShowSystemInfo(7008, argsArr, null, null);
            }
        }

        /// <summary>
        /// 发改造消息
        /// </summary>
        protected override void SendRemakeRequest(bool isAuto)
        {
            // Nothing is sent when no recipe exists for the current level.
            CraftProductTemplate cpTemp = GetProductTemplate();
            if (cpTemp == null)
            {
                return;
            }

            System.Collections.Generic.List<CraftProductConsume> consumes = cpTemp.GetConsume();
            if (cpTemp == null && !isAuto)
            {
                return;
            }

            C2SS_SkillCast.RequestProduct request = new C2SS_SkillCast.RequestProduct();
            request.product_type = (ushort)_opType;

            // The first three slots come from _opItem. The fourth is always ushort.MaxValue, and
            // money consumption is always requested.
            request.item1_global_idx = _opItem[0];

            request.item2_global_idx = _opItem[1];
            request.item3_global_idx = _opItem[2];
            request.item4_global_idx = ushort.MaxValue;
            request.is_money_consume = true;
        
            request.is_auto = isAuto;


            CommManager.Instance().Send(request);
        }
        /// <summary>
        /// 物品item数据更新的时候，需要知道如何处理listiteam的数据
        /// </summary>
        protected override void UpdateListItemData(ItemRemakeListItemData itemData, ItemInst inst)
        {

            if (itemData == null || inst==null)
            {
                return;
            }
            // The list entry shows the displayed strengthen level through REMAKE_STRENGTHEN_LEVEL.
            itemData.globalIndex = inst.global_index;

            string text;


            text = string.Format(GlobalStringData.REMAKE_STRENGTHEN_LEVEL, inst.GetShowStrengthenLevel());
            itemData.itemDesc = text;

            itemData.showRedPoint =  inst.GetCanStrengthen() ;



        }

        /// <summary>
        /// Returns the system message ID 6806 to the base class for the cannot-auto-remake case.
        /// </summary>
        protected override int GetCantAutoRemakeSystemID()
        {
            return 6806;
        }

        protected override bool HasAutoRemakePrivilege()
        {
            // Auto strengthen depends on VIP privilege 64 from VIPDataManager.
            return VIPDataManager.Instance().HasPrivilege(64);
        }

        
        #endregion
    }
}
