/*
 * Builds the god weapon list page and works out the panels, costs and red points for it. SetPage
 * must be called before OnEnter, because OnEnter → InitItem → InitWeaponList does nothing while
 * the page is null. Selecting an entry stores its id in _selectGodWeaponID, and the cost, property
 * and required-level helpers all read that id. _productType picks whether the cost lookups use the
 * spell table or the star table. The red point methods rewrite list rows by position, so each one
 * must filter the weapons the same way the list was built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.GameLogic
{
    /// <summary>
    /// Base for the god weapon pages. It holds the selected weapon, the row count, the bound page
    /// and the state of the rotating model preview.
    /// </summary>
    class GodWeaponCoreBase : IAutoBuyListener
    {
        protected const int INVALID_GODWEAPON_ID = 0;

        /// <summary>
        /// Compared against GOD_WEAPON_PRODUCT_TYPE_SPELL and GOD_WEAPON_PRODUCT_TYPE_STAR.
        /// OnTriggerConsumeItem and UpdateRequireLevel read it, so subclasses set it before they
        /// build the page.
        /// </summary>
        protected ushort _productType;//=(1:升星 2:技能升级)

        /// <summary>
        /// INVALID_GODWEAPON_ID (0) means nothing is selected, and the consume and require-level
        /// updates then do nothing.
        /// </summary>
        protected UInt16 _selectGodWeaponID;
        /// <summary>
        /// Counts the rows that InitWeaponList added. OnLeave resets it.
        /// </summary>
        protected int _godWeaponCount;
        protected Game.UI.GodWeaponBasePage _basePage = null;

        /// <summary>
        /// Degrees added to the model's Y angle per second of frame time. SetGodWeaponAvatar loads
        /// it from the display data.
        /// </summary>
        protected float _rotateSpeed;
        protected World.AvatarShow _avatarShow = new World.AvatarShow();
        /// <summary>
        /// X stays 0, Z holds the display incline angle, and Y is the spin that builds up in
        /// UpdateGodWeaponAvatarRotation.
        /// </summary>
        protected UnityEngine.Vector3 _avatarRotation = UnityEngine.Vector3.zero;

        public GodWeaponCoreBase()
        {

        }

        public void SetPage(Game.UI.GodWeaponBasePage page) { _basePage = page; }

        /// <summary>
        /// With no page bound it returns at once, so the rows, the model and _godWeaponCount are
        /// all left as they are.
        /// </summary>
        public virtual void OnLeave()
        {
            // 清空列表内容
            if (null == _basePage)
            {
                return;
            }

            // The rows are cleared and the count is reset together, so the next InitWeaponList
            // counts again from zero and does not add to a stale total.
            _basePage.RemoveAllGodWeaponItem();

            // 清空模型
            HideGodWeaponAvatar();

            _godWeaponCount = 0;
        }

        public void OnEnter()
        {
            InitItem();
        }

        #region OnAutoBuyListener
        public void OnBuyFinish()
        {

        }
        #endregion

        /// <summary>
        /// Subclasses override this to set _productType and the selection, and they call this base
        /// version for the list.
        /// </summary>
        public virtual void InitItem()
        {
            if (null == _basePage)
            {
                return;
            }

            InitWeaponList();
        }

        /// <summary>
        /// Picks the explanation text by star level. A level below GOD_WEAPON_FOUR_UNLOCK gets the
        /// four-skill text, a level below GOD_WEAPON_SEVEN_UNLOCK gets the seven-skill text, and
        /// any higher level gets an empty string.
        /// </summary>
        public string GetExplainByLevel(ushort level)
        {
            if (level < 0)
            {
                return Data.GlobalStringData.GOD_WEAPON_EXPLAIN[(int)Data.E_GOD_WEAPON_EXPLAIN_INDEX.E_GOD_EXPLAIN_REMAKE];
            }

            if (level < Data.GlobalValueData.GOD_WEAPON_FOUR_UNLOCK)
            {
                return Data.GlobalStringData.GOD_WEAPON_EXPLAIN[(int)Data.E_GOD_WEAPON_EXPLAIN_INDEX.E_GOD_EXPLAIN_FOUR_SKILL];
            }

            if (level < Data.GlobalValueData.GOD_WEAPON_SEVEN_UNLOCK)
            {
                return Data.GlobalStringData.GOD_WEAPON_EXPLAIN[(int)Data.E_GOD_WEAPON_EXPLAIN_INDEX.E_GOD_EXPLAIN_SEVEN_SKILL];
            }

            return string.Empty;
        }

        public void OnTriggerActive()
        {
            Activate();
        }

        public void OnTriggerLevelUp()
        {
            LevelUp();
        }

        #region GodWeaponModel
        /// <summary>
        /// The display lookup uses the weapon id and its star level, so a star change can load a
        /// different model. With no display entry the old model stays.
        /// </summary>
        public void SetGodWeaponAvatar(World.GodWeaponInst godWeaponInst)
        {
            Data.GodWeaponDisplay godWeaponDisplay = Data.GodWeaponDisplayData.Instance().GetGodWeaponDisplay(1, godWeaponInst.id, godWeaponInst.starLevel);

            if (godWeaponDisplay == null)
            {
                return;
            }

            if (null != _avatarShow)
            {
                UInt16 playerJob = World.AoI.MainPlayer.Instance().GetJob();
                int playerSex = RoleCreateLogic.GetJobSex(playerJob);
                if (playerSex == RoleDef.SexType.SEX_MALE)
                {
                    _avatarShow.CreateAvatar(godWeaponDisplay.UiModel);
                }
                else
                {
                    _avatarShow.CreateAvatar(godWeaponDisplay.UiModel);
                }

                // Starting a new model resets the built-up Y spin to 0 and keeps only the incline
                // angle on Z.
                _avatarRotation = new Vector3(0, 0, godWeaponDisplay.InclineAngle);
                _rotateSpeed = godWeaponDisplay.RotateSpeed;
                // Dragging is turned off because UpdateGodWeaponAvatarRotation drives the
                // rotation.
                _avatarShow.SetCanDrag(false);
            }
        }

        public void SetGodWeaponAvatarPos(GameObject root)
        {
            if ((null != root) && (null != _avatarShow))
            {
                // Places the model at the given UI object with a scale of 1. Callers pass the
                // page's model anchor.
                _avatarShow.SetTransformByUI(root, 1.0f);
            }
        }

        public void HideGodWeaponAvatar()
        {
            if (null != _avatarShow)
            {
                _avatarShow.HideAvatar();
            }
        }

        /// <summary>
        /// Must be called every frame to spin the model. For example, a speed of 90 and a deltaTime
        /// of 0.02 add 1.8 degrees to Y on each call.
        /// </summary>
        public void UpdateGodWeaponAvatarRotation()
        {
            if (null != _avatarShow)
            {
                float speed = _avatarRotation.y + _rotateSpeed * UnityEngine.Time.deltaTime;
                // The X and Z values carry over unchanged, so only the spin changes between
                // frames.
                _avatarRotation = new UnityEngine.Vector3(_avatarRotation.x, speed, _avatarRotation.z);
                _avatarShow.SetRotation(ref _avatarRotation);
            }
        }
        #endregion
        // 更新某个神兵的等级
        public virtual void UpdateLevel(World.GodWeaponInst godWeaponInst)
        {

        }

        // 获取星级属性
        protected Data.CombatTemplate GetStarCombatTemplate(UInt16 level)
        {
            // Returns null when CheckMaxStarLevel rejects the level, so callers must handle a
            // missing template. The star lookup passes type 20 and the spell lookup passes type
            // 21.
            if (World.GodWeaponInst.CheckMaxStarLevel(level))
            {
                return GetPropertyTemplate(20, _selectGodWeaponID, level);
            }

            return null;
        }

        protected Data.CombatTemplate GetSpellCombatTemplate(UInt16 level)
        {
            if (World.GodWeaponInst.CheckMaxSpellLevel(level))
            {
                return GetPropertyTemplate(21, _selectGodWeaponID, level);
            }
            return null;
        }

        /// <summary>
        /// The base version only clears the property rows. Subclasses fill them again.
        /// </summary>
        protected virtual void UpdateProperty(UInt16 level)
        {
            if (null != _basePage)
            {
                _basePage.RemoveAllProperty();
            }
        }

        protected virtual Data.CombatTemplate GetPropertyTemplate(UInt16 type, UInt16 id, UInt16 level)
        {
            // The final true is passed on to GetCombatTemplate unchanged. The same flag appears in
            // the other template lookups here.
            Data.CombatTemplate data = Data.CombatTemplateData.Instance().GetCombatTemplate(type, id, level, true);
            return data;
        }

        // 更新列表项
        public Game.UI.GodWeaponListItemData UpdateListItem(World.GodWeaponInst godWeaponInst)
        {
            // Returns null when the weapon is null or has no template. Otherwise it fills a pooled
            // row with the weapon's id, name and icon.
            Game.UI.GodWeaponListItemData itemData = Engine.Pool.SimplePool<Game.UI.GodWeaponListItemData>.FromPool();
            if (godWeaponInst == null)
            {
                return null;
            }

            int id = (int)godWeaponInst.id;

            Data.GodWeaponTemplate temp = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate((ushort)id, true);
            if (temp == null)
            {
                return null;
            }

            itemData.godWeaponID = godWeaponInst.id;
            itemData.itemName = temp.Name;
            itemData.icon = temp.Picture;

            return itemData;
        }

        public virtual void OnBagItemChange()
        {

        }

        // 神兵列表初始化
        protected virtual void InitWeaponList()
        {
            // Base list: only weapons that are activated and have a template become rows. The
            // spell and level-up red point methods skip inactive weapons in the same way, so their
            // row indexes line up.
            Dictionary<UInt16, World.GodWeaponInst> instList = World.WorldSingleton<World.GodWeaponManager>.Instance().GetAllGodWeapon();
            foreach (KeyValuePair<UInt16, World.GodWeaponInst> iter in instList)
            {
                World.GodWeaponInst godWeaponInst = iter.Value;

                if (!godWeaponInst.isActivate)
                {
                    continue;
                }

                Game.UI.GodWeaponListItemData itemData = UpdateListItem(iter.Value);
                if (itemData == null)
                {
                    continue;
                }

                // Counted even when no page is bound. InitItem only calls this method after
                // checking the page, though.
                _godWeaponCount++;

                if(null != _basePage)
                {
                    _basePage.AddGodWeaponItem(itemData);
                }
            }
        }

        // 点击激活神兵
        protected virtual void SendActivateMessage() { }

        // 升级神兵
        protected virtual void SendLevelUpMessage() { }

        /// <summary>
        /// Only changes which row the page highlights. It does not update _selectGodWeaponID.
        /// </summary>
        public void SetSelectGodWeapon(int index)
        {
            if ((null != _basePage))
            {
                _basePage.SetSelectGodWeapon(index);
            }
        }

        #region ItemTip
        /// <summary>
        /// Shows the detail for consume item slot index of the selected weapon's next step. It does
        /// nothing if the selection or its cost entry is missing.
        /// </summary>
        public void OnTriggerConsumeItem(int index)
        {
            World.GodWeaponInst godWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(_selectGodWeaponID);
            if (godWeaponInst == null)
            {
                return;
            }

            // The cost is keyed on _productType and the current level of that type, spell or star.
            UInt16 productLevel = (_productType == (int)World.GodWeaponConstValue.GOD_WEAPON_PRODUCT_TYPE_SPELL) ? godWeaponInst.spellLevel : godWeaponInst.starLevel;
            Data.GodWeaponProductTemplate consumeItemData = Data.GodWeaponProductData.Instance().GetProductTemplate(_productType, godWeaponInst.id, productLevel, true);
            if (consumeItemData == null)
            {
                return;
            }

            // The cast relies on the product template implementing IProductTemplateListener.
            CraftProductHelper.ShowConsumeItemDetail((Data.IProductTemplateListener)consumeItemData, index);
        }
        #endregion
        // 点击激活
        public virtual void Activate()
        {
            SendActivateMessage();
        }

        //点击升级
        public virtual void LevelUp()
        {
            SendLevelUpMessage();
        }

        // 操作神兵
        public virtual void OnTriggerGodWeaponItem(UInt16 godWeaponID)
        {
            _selectGodWeaponID = godWeaponID;
        }

        // 获取某个神兵的技能升级消耗
        public Data.GodWeaponProductTemplate GetGodWeaponSpellProductData(UInt16 godWeaponID, UInt16 spellLevel)
        {
            Data.GodWeaponProductTemplate data = null;
            if (World.GodWeaponInst.CheckMaxSpellLevel(spellLevel))
            {
                data = Data.GodWeaponProductData.Instance().GetProductTemplate((UInt16)World.GodWeaponConstValue.GOD_WEAPON_PRODUCT_TYPE_SPELL, godWeaponID, spellLevel, true);
            }

            return data;
        }

        // 获取某个神兵的升星消耗
        public Data.GodWeaponProductTemplate GetGodWeaponStarProductData(UInt16 godWeaponID, UInt16 starLevel, bool bgetGeneric = true)
        {
            Data.GodWeaponProductTemplate data = null;
            if (World.GodWeaponInst.CheckMaxStarLevel(starLevel))
            {
                data = Data.GodWeaponProductData.Instance().GetProductTemplate((UInt16)World.GodWeaponConstValue.GOD_WEAPON_PRODUCT_TYPE_STAR, godWeaponID, starLevel, bgetGeneric);
            }
            return data;
        }

        /// <summary>
        /// Returns null when the id is 0, the weapon is unknown, or the next spell level fails
        /// CheckMaxSpellLevel. For example, spellLevel 3 checks level 4 and, if that passes,
        /// returns the cost keyed at level 3.
        /// </summary>
        protected virtual Data.IProductTemplateListener GetSpellProductTemplate(UInt16 id)
        {
            if (id == INVALID_GODWEAPON_ID)
            {
                return null;
            }

            World.GodWeaponInst godWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(id);
            if (godWeaponInst == null)
            {
                return null;
            }

            if (!World.GodWeaponInst.CheckMaxSpellLevel((UInt16)(godWeaponInst.spellLevel + 1)))
            {
                return null;
            }

            return GetGodWeaponSpellProductData(id, godWeaponInst.spellLevel);
        }

        // 根据神兵的ID获得升星的产品数据
        protected virtual Data.IProductTemplateListener GetStarProductTemplate(UInt16 id, bool bgetGeneric = true)
        {
            if (id == INVALID_GODWEAPON_ID)
            {
                return null;
            }

            World.GodWeaponInst godWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(id);
            if (null == godWeaponInst)
            {
                return null;
            }

            return GetGodWeaponStarProductData(id, godWeaponInst.starLevel, bgetGeneric);
        }

        protected virtual void UpdateSpellRemakeConsume()
        {
            // 非默认神兵
            if(_selectGodWeaponID != INVALID_GODWEAPON_ID)
            {
                UInt16 godWeaponID = _selectGodWeaponID;
                Data.IProductTemplateListener data = GetSpellProductTemplate(godWeaponID);
                // With no spell cost, both consume slots 0 and 1 are cleared and the required
                // level is not shown.
                if (null == data)
                {
                    _basePage.SetConsumeItemInfo( 0,null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                    _basePage.SetConsumeItemInfo(1, null, string.Empty, string.Empty, string.Empty, string.Empty, 0);

                    return;
                }

                CraftProductHelper.UpdateRemakeConsume(_basePage, data);
                UpdateRequireLevel();
            }
        }

        protected virtual void UpdateStarRemakeConsume()
        {
            if (_selectGodWeaponID != INVALID_GODWEAPON_ID)
            {
                UInt16 godWeaponID = _selectGodWeaponID;

                Data.IProductTemplateListener data = GetStarProductTemplate(godWeaponID, true);
                // With no star cost it returns and leaves the consume slots and the required level
                // as they were.
                if (null == data)
                {
                    return;
                }

                CraftProductHelper.UpdateRemakeConsume(_basePage, data);
                UpdateRequireLevel();
            }
        }

        /// <summary>
        /// Shows the required character level for the selected weapon's next step. If _productType
        /// is neither spell nor star, nothing is set.
        /// </summary>
        protected virtual void UpdateRequireLevel()
        {
            // 当前选择的神兵不为0
            if (_selectGodWeaponID != INVALID_GODWEAPON_ID)
            {
                UInt16 godWeaponID = _selectGodWeaponID;
                Data.IProductTemplateListener data = null;
                if (_productType == (int)World.GodWeaponConstValue.GOD_WEAPON_PRODUCT_TYPE_SPELL)
                {
                    data = GetSpellProductTemplate(godWeaponID);
                }
                else if (_productType == (int)World.GodWeaponConstValue.GOD_WEAPON_PRODUCT_TYPE_STAR)
                {
                    data = GetStarProductTemplate(godWeaponID);
                }

                if (data != null)
                {
                    string level = string.Format("{0}", RoleDataLogic.GetLevelText(data.GetReqLevel()));
                    // The text turns red only when the required level is strictly above the
                    // player's level, so an equal level stays uncoloured.
                    if (data.GetReqLevel() > World.AoI.MainPlayer.Instance().GetLevel())
                    {
                        level = Data.GlobalStringData.FormatColorText(level, Data.GlobalStringData.COLOR_RED);
                    }

                    string levelString = string.Format(Data.GlobalStringData.REMAKE_REQUIRE_LEVEL, level);
                    _basePage.SetConsumeLevel(levelString);
                }
            }
        }

        /// <summary>
        /// Indexes outside the page's row count are ignored. This keeps a red point pass over more
        /// weapons than there are rows from writing past the list.
        /// </summary>
        public void UpdateGodWeaponListItem(int index, Game.UI.GodWeaponListItemData itemData)
        {
            if((null != _basePage) && (index >= 0) && (index < _basePage.GetGodWeaponCount()))
            {
                _basePage.UpdateGodWeaponItem(index, itemData);
            }
        }

        // 更新列表项的显示
        public bool UpdateActivateRedPoint()
        {
            bool canLevelUp = false;

            int index = 0;
            Dictionary<UInt16, World.GodWeaponInst> locList = World.WorldSingleton<World.GodWeaponManager>.Instance().GetAllGodWeapon();
            foreach (KeyValuePair<UInt16, World.GodWeaponInst> iter in locList)
            {
                World.GodWeaponInst godWeaponInst = iter.Value;
                if (null == godWeaponInst)
                {
                    continue;
                }

                Game.UI.GodWeaponListItemData itemData = UpdateListItemActivateInfo(godWeaponInst);
                if (null != itemData)
                {
                    UpdateGodWeaponListItem(index, itemData);
                    // The index moves only when a row was produced, so weapons without a template
                    // do not shift the rows that follow.
                    ++index;
                }

                if (null != itemData && itemData.showRedPoint)
                {
                    canLevelUp = true;
                }
            }
            return canLevelUp;
        }

        /// <summary>
        /// Visits only activated weapons, which matches the base InitWeaponList. It returns true if
        /// any of them can upgrade its spell.
        /// </summary>
        public bool UpdateSpellActivateRedPoint()
        {
            bool canLevelUp = false;
            int index = 0;
            Dictionary<UInt16, World.GodWeaponInst> locList = World.WorldSingleton<World.GodWeaponManager>.Instance().GetAllGodWeapon();
            foreach (KeyValuePair<UInt16, World.GodWeaponInst> iter in locList)
            {
                World.GodWeaponInst godWeaponInst = iter.Value;
                if (godWeaponInst.isActivate)
                {
                    Game.UI.GodWeaponListItemData itemData = UpdateListItemSpellUpgradeInfo(godWeaponInst);
                    if (null != itemData)
                    {
                        UpdateGodWeaponListItem(index, itemData);
                        ++index;
                    }

                    if (null != itemData && itemData.showRedPoint)
                    {
                        canLevelUp = true;
                    }
                }
            }

            return canLevelUp;
        }

        private Game.UI.GodWeaponListItemData UpdateListItemSpellUpgradeInfo(World.GodWeaponInst godWeaponInst)
        {
            Game.UI.GodWeaponListItemData itemData = UpdateListItem(godWeaponInst);
            if (null == itemData)
            {
                return null;
            }

            UInt32 problemResult = World.GodWeaponRemakeHelper.CheckSpell(godWeaponInst);
            Data.IProductTemplateListener templateData = GetSpellProductTemplate(godWeaponInst.id);

            // 可以激活
            if (templateData != null)
            {
                // A red point needs both enough consume items for the spell cost and a CheckSpell
                // result of 0, which means no problem bits are set.
                itemData.showRedPoint = CraftProductHelper.CheckRemakeConsume(templateData, false) && (0u == problemResult);
            }
            else
            {
                itemData.showRedPoint = false;
            }
            return itemData;
        }

        /// <summary>
        /// An activated weapon never shows a red point here. An inactive one shows it when
        /// CheckActivate reports no problems.
        /// </summary>
        private Game.UI.GodWeaponListItemData UpdateListItemActivateInfo(World.GodWeaponInst generalInst)
        {
            Game.UI.GodWeaponListItemData itemData = UpdateListItem(generalInst);
            if (null == itemData)
            {
                return null;
            }

            if (generalInst.isActivate)
            {
                itemData.showRedPoint = false;
            }
            else
            {
                // 激活的时候不判断该武将的属性,会出现激活武将导致红点消失的不正确表现.
                uint activateTerm = World.GodWeaponRemakeHelper.CheckActivate(generalInst);
                itemData.showRedPoint = (0 == activateTerm);
            }
            return itemData;
        }

        /// <summary>
        /// A star upgrade red point needs the star cost with bgetGeneric set to false, enough items
        /// for it, and a CheckStar result of 0. Only activated weapons are visited.
        /// </summary>
        public bool UpdateLevelUpRedPoint()
        {
            bool canLevelUp = false;
            int index = 0;
            Dictionary<UInt16, World.GodWeaponInst> locList = World.WorldSingleton<World.GodWeaponManager>.Instance().GetAllGodWeapon();
            foreach (KeyValuePair<UInt16, World.GodWeaponInst> iter in locList)
            {
                World.GodWeaponInst godWeaponInst = iter.Value;
                if (null == godWeaponInst)
                {
                    continue;
                }

                if (godWeaponInst.isActivate)
                {
                    Game.UI.GodWeaponListItemData itemData = UpdateListItem(godWeaponInst);

                    if (null != itemData)
                    {
                        Data.IProductTemplateListener templateData = GetStarProductTemplate(godWeaponInst.id, false);
                        // 可以激活
                        if (templateData != null)
                        {
                            itemData.showRedPoint = CraftProductHelper.CheckRemakeConsume(templateData, false)
                                && (0 == World.GodWeaponRemakeHelper.CheckStar(godWeaponInst));
                        }
                        else
                        {
                            itemData.showRedPoint = false;
                        }

                        // The post-increment writes this row at the current index and then moves
                        // on, so a weapon with no template takes no row slot.
                        UpdateGodWeaponListItem(index++, itemData);
                    }

                    if (null != itemData && itemData.showRedPoint)
                    {
                        canLevelUp = true;
                    }
                }
            }

            return canLevelUp;
        }

    }
}
