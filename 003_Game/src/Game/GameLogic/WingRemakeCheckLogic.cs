/*
 * Answers whether each wing tab and the wing system button should show a red point. Changes that
 * could affect many checks only OR a bit into _changeKey; Update hands the gathered bits to
 * WingManager once. WingManager then calls the IWingRemakeListener methods, which re-read its
 * state through GetCanRemake, set the tab's red point and update the wing system button.
 */
using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Red points of the wing tabs and the wing system button. WingManager works out what can be
    /// upgraded and reports each change here; material, money and level changes only mark the
    /// checks to redo, and Update has WingManager redo them once a frame.
    /// </summary>
    public class WingRemakeCheckLogic : LogicBase, IWingRemakeListener
    {
        /// <summary>
        /// Created on first use; its constructor is what registers it with WingManager.
        /// </summary>
        private static WingRemakeCheckLogic s_instance = null;
        public static WingRemakeCheckLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new WingRemakeCheckLogic();
            }
            return s_instance;
        }

        // EnableCraftBit bits to check again on the next Update
        private uint _changeKey = 0;

        public WingRemakeCheckLogic()
        {
            WingManager.Instance().SetRemakeListener(this);
        }

        public override void Clear()
        {
            base.Clear();
            // Pending checks are dropped.
            _changeKey = 0;
        }

        public override void Update(float deltaTime)
        {
            if (_changeKey == 0)
            {
                return;
            }
            // The key is copied and zeroed before the refresh, so bits set during it wait for the
            // next Update instead of being lost.
            uint changeKey = _changeKey;
            _changeKey = 0;
            WingManager.Instance().RefreshAllRemake(changeKey);
        }

        public void OnBagItemMaterialChange()
        {
            // Changes within one frame merge: material and money give Material | Money and a
            // single refresh.
            _changeKey |= (uint)EnableCraftBit.Material;
        }

        public void OnRoleMoneyChange()
        {
            _changeKey |= (uint)EnableCraftBit.Money;
        }

        public void OnRoleLevelChange()
        {
            _changeKey |= (uint)EnableCraftBit.RoleLevel;
        }

        public void OnWingStoneInstChange()
        {
            // A stone change marks two bits at once.
            _changeKey |= (uint)(EnableCraftBit.StarLevel | EnableCraftBit.WingLevel);
        }

        public void OnTabEnable(int index, bool enabled)
        {
            // The tab's red point is redone because GetCanRemake is false while a tab is disabled.
            OnCanRemakeChange(index);
        }

        // 强化和升阶共用强化页
        public bool GetCanStrengthen()
        {
            return GetCanRemake(WingRemakeLogic.PAGE_STRENGTHEN);
        }

        public bool GetCanStoneStrengthen()
        {
            return GetCanRemake(WingRemakeLogic.PAGE_STONE_STRENGTHEN);
        }

        public bool GetCanSoul()
        {
            return GetCanRemake(WingRemakeLogic.PAGE_SOUL);
        }

        public bool GetCanGhost()
        {
            return GetCanRemake(WingRemakeLogic.PAGE_GHOST);
        }

        public bool CanWingRemake()
        {
            // Stops at the first tab that can be upgraded.
            return GetCanStrengthen() || GetCanStoneStrengthen() || GetCanSoul() || GetCanGhost();
        }

        // A tab counts only while it is enabled.
        bool GetCanRemake(int page)
        {
            if (!WingRemakeLogic.Instance().IsTabEnable(page))
            {
                return false;
            }
            WingManager wingMgr = WingManager.Instance();
            switch (page)
            {
                case WingRemakeLogic.PAGE_STRENGTHEN:
                    // IsWingRemakeLevelUp picks the level-up check or the strengthen check for
                    // this page.
                    return WingRemakeLogic.IsWingRemakeLevelUp() ? wingMgr.GetCanLevelUp() : wingMgr.GetCanStrengthen();
                case WingRemakeLogic.PAGE_STONE_STRENGTHEN:
                    // The page counts if any one stone can be strengthened.
                    for (int i = 0; i < WingManager.MAX_WING_STONE; ++i)
                    {
                        if (wingMgr.GetCanStoneStrengthen(i))
                        {
                            return true;
                        }
                    }
                    return false;
                case WingRemakeLogic.PAGE_SOUL:
                    return wingMgr.GetCanSoul();
                case WingRemakeLogic.PAGE_GHOST:
                    return wingMgr.GetCanGhost();
            }
            // An unknown page never shows a red point.
            return false;
        }

        void OnCanRemakeChange(int page)
        {
            WingRemakeLogic.Instance().ShowRedPoint(page, GetCanRemake(page));
            // The system button is updated after every tab change.
            SystemButtonLogic.Instance().UpdateOneSystemButton(SystemButtonLogic.WING);
        }

        #region IWingRemakeListener
        public void OnWingCanStrengthen(bool canStrengthen)
        {
            // The argument is unused; GetCanRemake re-reads the state from WingManager.
            OnCanRemakeChange(WingRemakeLogic.PAGE_STRENGTHEN);
        }

        public void OnWingCanLevelUp(bool canLevelUp)
        {
            OnCanRemakeChange(WingRemakeLogic.PAGE_STRENGTHEN);
        }

        public void OnWingCanStoneStrengthen(WingStoneInst stoneInst, bool canStone)
        {
            // The stone's own display is updated before its tab's red point.
            WingRemakeLogic.Instance().OnWingCanStoneStrengthenChange(stoneInst);
            OnCanRemakeChange(WingRemakeLogic.PAGE_STONE_STRENGTHEN);
        }

        public void OnWingCanGhost(bool canGhost)
        {
            OnCanRemakeChange(WingRemakeLogic.PAGE_GHOST);
        }

        public void OnWingCanSoul(bool canSoul)
        {
            OnCanRemakeChange(WingRemakeLogic.PAGE_SOUL);
        }
        #endregion
    }
}
