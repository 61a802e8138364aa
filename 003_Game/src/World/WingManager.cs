/*
 * Holds the client-side wing state: four levels (strengthen, wing, ghost and soul) plus six stone
 * instances, and reports each real change to an optional IWingListener. It also tracks whether
 * each category can be advanced. Refresh methods rebuild a per-category bitmask from the change
 * key and WingRemakeHelper results, and a category can advance only when its mask is zero. Flag
 * changes go to an optional IWingRemakeListener, which SetRemakeListener also hands to every
 * stone. That listener should be set before refreshing, because a flag changed with no listener
 * attached is not reported again by a later refresh that yields the same value.
 */
using System;
using Ark4;
using World;
using World.AoI;

namespace World
{

    /// <summary>
    /// Exposes the wing state through a WorldSingleton instance and owns the fixed set of stone
    /// instances.
    /// </summary>
    public class WingManager: WorldSingleton<WingManager>
    {
        /// <summary>
        /// Fixes the stone array length. It is also the upper bound that GetWingStoneInst checks.
        /// </summary>
        public const int MAX_WING_STONE = 6;

        private IWingListener m_Listener;

        private ushort m_Strengthenlevel; //强化等级
        private ushort m_Level;           //翅膀等级
        private ushort m_GhostLevel;      //灵兽等级
        private ushort m_SoulLevel;       //命魂等级

        /// <summary>
        /// Only SetHasRequest and Clear change this flag. Callers set it and read it back with
        /// GetHasRequest.
        /// </summary>
        private bool m_HasReq;            //有请求没返回

        //翅膀改造相关
        private IWingRemakeListener m_RemakeListener;

        private bool m_bWingCanStrengthen; //强化进度是否可以提升
        private bool m_bWingCanLevelUp;    //升级进度是否可以突破
        private bool m_bWingCanGhost;      //灵兽进度是否可以突破
        private bool m_bWingCanSoul;       //命魂进度是否可以突破

        /// <summary>
        /// These four masks carry over between refresh calls. Each refresh starts from the stored
        /// mask rather than from zero.
        /// </summary>
        private uint m_WingFirstStrengthenBitMask;  //翅膀强化进度升级BitMask
        private uint m_WingLevelupBitMask;          //翅膀升级进度BitMask
        private uint m_GhostBitMask;                //翅膀灵兽进度BitMask
        private uint m_SoulBitMask;                 //翅膀命魂进度BitMask

        /// <summary>
        /// Every slot is filled in the constructor, so the array never holds null entries here.
        /// </summary>
        private WingStoneInst[] m_WingStoneInsts = new WingStoneInst[MAX_WING_STONE];

        public WingManager()
        {
            // Each stone gets stoneIndex 0 through 5. RefreshCantStrengthen passes that index to
            // WingRemakeHelper so each stone is checked on its own.
            for (int i = 0; i < MAX_WING_STONE; ++i)
            {
                m_WingStoneInsts[i] = new WingStoneInst();
                m_WingStoneInsts[i].stoneIndex = i;
            }
        }

        public void SetListener(IWingListener listener)
        {
            m_Listener = listener;
        }

        public void SetHasRequest(bool bHasReq)
        {
            m_HasReq = bHasReq;
        }

        public bool GetHasRequest()
        {
            return m_HasReq;
        }

        /// <summary>
        /// Returns early when the value is unchanged, so the listener fires only on a real change.
        /// For example, passing 5 when the level is already 5 sends no callback. The other level
        /// setters follow the same pattern.
        /// </summary>
        public void SetStrengthenLevel(ushort strengthenLevel)
        {
            if (m_Strengthenlevel == strengthenLevel)
                return;
            m_Strengthenlevel = strengthenLevel;

            if (m_Listener != null)
                m_Listener.OnWingStrengthenLevelChange(m_Strengthenlevel);
        }

        public ushort GetStrengthenLevel()
        {
            return m_Strengthenlevel;
        }

        public void SetWingLevel(ushort level)
        {
            if (((UInt32)m_Level) == level)
                return;
            m_Level = level;
            if (m_Listener != null)
                m_Listener.OnWingLevelChange(m_Level);
        }

        public ushort GetWingLevel()
        {
            return m_Level;
        }

        public void SetGhostLevel(ushort level)
        {
            if (m_GhostLevel == level)
                return;
            m_GhostLevel = level;
            if (m_Listener != null)
                m_Listener.OnWingGhostLevelChange(m_GhostLevel);
        }

        public ushort GetGhostLevel()
        {
            return m_GhostLevel;
        }

        public void SetSoulLevel(ushort level)
        {
            if (m_SoulLevel == level)
                return;
            m_SoulLevel = level;
            if (m_Listener != null)
                m_Listener.OnWingSoulLevelChange(m_SoulLevel);
        }

        public ushort GetSoulLevel()
        {
            return m_SoulLevel;
        }

        public WingStoneInst[] wingStoneInsts
        {
            get { return m_WingStoneInsts; }
        }

        /// <summary>
        /// Any index of MAX_WING_STONE or higher logs an error and returns null. For example, index
        /// 6 gives null, so callers must check for null.
        /// </summary>
        public WingStoneInst GetWingStoneInst(int index)
        {
            if (index >= MAX_WING_STONE)
            {
                Module.Log.Error("WingManager.GetWingStoneInst index out of range:" + index);
                return null;
            }

            return m_WingStoneInsts[index];
        }

        /// <summary>
        /// Does nothing for an out-of-range index or an unchanged level. Otherwise it stores the
        /// level and passes both the index and the stone to the listener.
        /// </summary>
        public void UpdateStoneLevel(int index, UInt16 level)
        {
            WingStoneInst stone = GetWingStoneInst(index);
            if (stone == null)
                return;

            if (stone.strengthenLevel == level)
                return;

            stone.strengthenLevel = level;
            if (m_Listener != null)
                m_Listener.OnStoneStrengthenLevelChange(index, stone);
        }

        /// <summary>
        /// Calls Reset on each stone, which puts every stone back to strengthen level 1, while the
        /// four wing levels drop to 0. No listener is notified of these changes.
        /// </summary>
        public void Clear()
        {
            foreach (WingStoneInst stone in m_WingStoneInsts)
            {
                stone.Reset();
            }

            m_HasReq = false;
            m_Strengthenlevel = 0;
            m_Level = 0;
            m_SoulLevel = 0;
            m_GhostLevel = 0;
        }

        /// <summary>
        /// Reports true only when both this manager's wing level and MainPlayer's wing level are
        /// above zero.
        /// </summary>
        public bool IsEquipWing()
        {
            if (m_Level == 0)
                return false;
            return m_Level > 0 && MainPlayer.Instance().GetWingLevel() > 0;
        }

        /// <summary>
        /// Passes the same listener to every stone, so the per-stone OnWingCanStoneStrengthen
        /// callbacks reach it too.
        /// </summary>
        public void SetRemakeListener(IWingRemakeListener listener)
        {
            m_RemakeListener = listener;

            foreach (WingStoneInst stone in m_WingStoneInsts)
            {
                stone.SetRemakeListener(listener);
            }
        }

        public bool GetCanStrengthen()
        {
            return m_bWingCanStrengthen;
        }

        public bool GetCanLevelUp()
        {
            return m_bWingCanLevelUp;
        }

        public bool GetCanGhost()
        {
            return m_bWingCanGhost;
        }

        public bool GetCanSoul()
        {
            return m_bWingCanSoul;
        }

        /// <summary>
        /// Returns false for an out-of-range index instead of throwing.
        /// </summary>
        public bool GetCanStoneStrengthen(int index)
        {
            WingStoneInst stone = GetWingStoneInst(index);
            if (stone == null)
                return false;

            return stone.GetCanStrengthen();
        }

        /// <summary>
        /// The four private flag setters only notify when the value actually flips. A refresh that
        /// leaves the result unchanged stays silent.
        /// </summary>
        private void _SetCanWingLevelUp(bool bCanLevelUp)
        {
            if (m_bWingCanLevelUp == bCanLevelUp)
                return;

            m_bWingCanLevelUp = bCanLevelUp;
            if (m_RemakeListener != null)
                m_RemakeListener.OnWingCanLevelUp(m_bWingCanLevelUp);
        }

        private void _SetCanWingStrengthen(bool bCanStrength)
        {
            if (m_bWingCanStrengthen == bCanStrength)
                return;

            m_bWingCanStrengthen = bCanStrength;
            if (m_RemakeListener != null)
                m_RemakeListener.OnWingCanStrengthen(m_bWingCanStrengthen);
        }

        private void _SetCanGhost(bool can)
        {
            if (m_bWingCanGhost == can)
                return;

            m_bWingCanGhost = can;
            if (m_RemakeListener != null)
                m_RemakeListener.OnWingCanGhost(m_bWingCanGhost);
        }

        private void _SetCanSoul(bool can)
        {
            if (m_bWingCanSoul == can)
                return;

            m_bWingCanSoul = can;
            if (m_RemakeListener != null)
                m_RemakeListener.OnWingCanSoul(m_bWingCanSoul);
        }

        /// <summary>
        /// Passes the stored mask through BitHelper.ClearBit with the change key, ORs in the bits
        /// returned by WingRemakeHelper.CantStrengthen, and stores the result. Strengthening is
        /// allowed only if the final mask equals 0. The ghost, soul and level-up refreshes work the
        /// same way with their own helper and mask.
        /// </summary>
        private void _WingRefreshFirstStrengthen(uint changeKey = 63u)
        {
            uint bitmask = m_WingFirstStrengthenBitMask;
            BitHelper.ClearBit(ref bitmask, changeKey);
            uint cantStr = WingRemakeHelper.CantStrengthen(changeKey);

            bitmask |= cantStr;
            m_WingFirstStrengthenBitMask = bitmask;
            _SetCanWingStrengthen( (bitmask == 0));

        }

        private void _WingRefreshLevelup(uint changeKey = 63u)
        {
            uint bitmask = m_WingLevelupBitMask;
            BitHelper.ClearBit(ref bitmask, changeKey);
            uint cantLvUp = WingRemakeHelper.CantLevelUp(changeKey);

            bitmask |= cantLvUp;
            m_WingLevelupBitMask = bitmask;

            _SetCanWingLevelUp((bitmask == 0));
        }

        private void _RefreshGhost(uint changeKey = 59u)
        {
            uint bitmask = m_GhostBitMask;
            BitHelper.ClearBit(ref bitmask, changeKey);
            uint cantLvUp = WingRemakeHelper.CantGhost(changeKey);

            bitmask |= cantLvUp;
            m_GhostBitMask = bitmask;

            _SetCanGhost((bitmask == 0));
        }

        private void _RefreshSoul(uint changeKey = 59u)
        {
            uint bitmask = m_SoulBitMask;
            BitHelper.ClearBit(ref bitmask, changeKey);
            uint cantLvUp = WingRemakeHelper.CantSoul(changeKey);

            bitmask |= cantLvUp;
            m_SoulBitMask = bitmask;

            _SetCanSoul((bitmask == 0));
        }

        /// <summary>
        /// The loop checks for null on each stone before calling RefreshCantStrengthen on it.
        /// </summary>
        private void _RefreshWingStoneStrengthen(uint changeKey = 51u)
        {
            foreach (WingStoneInst stone in m_WingStoneInsts)
            {
                if (stone != null)
                    stone.RefreshCantStrengthen(changeKey);
            }
        }

        /// <summary>
        /// Sends one change key to all five refreshes, so its default of 4095u replaces each
        /// private method's own default. Each category keeps its own mask. The call order therefore
        /// only sets the order of the listener notifications.
        /// </summary>
        public void RefreshAllRemake(uint changeKey = 4095u)
        {
            _WingRefreshFirstStrengthen(changeKey);
            _WingRefreshLevelup(changeKey);
            _RefreshSoul(changeKey);
            _RefreshGhost(changeKey);
            _RefreshWingStoneStrengthen(changeKey);
        }
    }

    /// <summary>
    /// Holds one stone slot: its index, its strengthen level, and its own can-strengthen mask and
    /// flag.
    /// </summary>
    public class WingStoneInst
    {
        public int stoneIndex;
        public ushort strengthenLevel;

        private bool m_Strengthen; //是否能加强化

        private uint m_StoneStrengthenBitMask;  //宝石强化bitmask
        private IWingRemakeListener m_RemakeListener;


        public WingStoneInst()
        {
        }

        /// <summary>
        /// Sets the flag directly instead of going through SetCanStrengthen, so the listener is not
        /// told. The stored mask is left as it is.
        /// </summary>
        public void Reset()
        {
            strengthenLevel = 1;
            m_Strengthen = false;
        }

        /// <summary>
        /// Works like the wing-level refreshes, but passes stoneIndex so WingRemakeHelper can
        /// return bits for this stone alone.
        /// </summary>
        public void RefreshCantStrengthen(uint changeKey = 51u)
        {
            uint bitmask = m_StoneStrengthenBitMask;
            BitHelper.ClearBit(ref bitmask, changeKey);
            uint cant = WingRemakeHelper.CantStoneStrengthen(stoneIndex, changeKey);

            bitmask |= cant;
            m_StoneStrengthenBitMask = bitmask;
            SetCanStrengthen(bitmask == 0);

        }

        public void SetRemakeListener(IWingRemakeListener listener)
        {
            m_RemakeListener = listener;
        }

        /// <summary>
        /// This is public, so outside code can set the flag directly too. The listener receives
        /// this stone so it can tell which slot changed.
        /// </summary>
        public void SetCanStrengthen(bool strengthen)
        {
            if (m_Strengthen == strengthen)
                return;
            m_Strengthen = strengthen;
            if (m_RemakeListener != null)
                m_RemakeListener.OnWingCanStoneStrengthen(this, m_Strengthen);
        }

        public bool GetCanStrengthen()
        {
            return m_Strengthen;
        }

    }
}
