/*
 * Computes cached totals used for activity progress, such as summed equipment strengthen, gem or
 * improve levels and wing-related levels. The base class keeps the last total and a dirty flag,
 * and GetTotalLevel calls the subclass's CalTotalLevel only when the flag is set and then clears
 * it. SetDataChange(true) marks the cached total stale, so it is recalculated on the next read.
 */
using System.Collections.Generic;
using World;
using World.Item;

namespace Game.GameLogic
{
    /// <summary>
    /// Holds a cached total level and recomputes it lazily whenever the data has been marked as
    /// changed.
    /// </summary>
    abstract class WebActivityTriggerCore
    {
        protected int _totalLevel;
        protected WebActivityTriggerCore() { }
        protected abstract int CalTotalLevel();
        /// <summary>
        /// Setting false keeps the cached value even after the source data has changed.
        /// </summary>
        public void SetDataChange(bool isChange)
        {
            _dataChange = isChange;
        }
        public int GetTotalLevel()
        {
            // The flag starts out true, so the first read always computes; later reads return the
            // cached value until the data is marked as changed again.
            if (_dataChange)
            {
                _dataChange = false;
                _totalLevel = CalTotalLevel();
            }
            return _totalLevel;
        }

        protected bool _dataChange = true;
    }
    class WebActivityTrigger_EquipStrengthenLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_EquipStrengthenLevel()
        {

        }
        /// <summary>
        /// Sums the strengthen level of every equipped item, skipping null and expired items; an
        /// empty container gives 0.
        /// </summary>
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            List<ItemInst> _equipmentListForCurPageType = EquipManager.Instance().Container;
            foreach (ItemInst item in _equipmentListForCurPageType)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.IsExpired())
                {
                    continue;
                }
                countLevel += item.strengthen_level;
            }
            return countLevel;
        }

    }

    class WebActivityTrigger_EquipGemLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_EquipGemLevel()
        {

        }
        /// <summary>
        /// Sums each equipped item's total gem level, skipping null and expired items.
        /// </summary>
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            List<ItemInst> _equipmentListForCurPageType = EquipManager.Instance().Container;
            foreach (ItemInst item in _equipmentListForCurPageType)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.IsExpired())
                {
                    continue;
                }
                countLevel += item.GetTotalGemLevel();
            }
            return countLevel;
        }
    }

    class WebActivityTrigger_EquipImproveLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_EquipImproveLevel()
        {

        }
        /// <summary>
        /// Sums the improve level of every equipped item, skipping null and expired items.
        /// </summary>
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            List<ItemInst> _equipmentListForCurPageType = EquipManager.Instance().Container;
            foreach (ItemInst item in _equipmentListForCurPageType)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.IsExpired())
                {
                    continue;
                }
                countLevel += item.improve_level;
            }
            return countLevel;
        }
    }
    class WebActivityTrigger_WinStoneLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_WinStoneLevel()
        {

        }
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            WingStoneInst[] winStoneInfo = WorldSingleton<WingManager>.Instance().wingStoneInsts;
            // A null stone array gives 0; otherwise every stone's strengthen level is added.
            if (winStoneInfo != null)
            {
                foreach (WingStoneInst inst in winStoneInfo)
                {
                    countLevel += inst.strengthenLevel;
                }
            }
            return countLevel;
        }

    }

    class WebActivityTrigger_WingStrengthenLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_WingStrengthenLevel()
        {

        }
        /// <summary>
        /// Takes one value straight from the wing manager without summing anything; the two
        /// subclasses that follow do the same for wing level and soul level.
        /// </summary>
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            countLevel = WorldSingleton<WingManager>.Instance().GetStrengthenLevel();
            return countLevel;
        }

    }
    class WebActivityTrigger_WingLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_WingLevel()
        {

        }
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            countLevel = WorldSingleton<WingManager>.Instance().GetWingLevel();
            return countLevel;
        }

    }
    class WebActivityTrigger_WingSoulLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_WingSoulLevel()
        {

        }
        protected override int CalTotalLevel()
        {
            int countLevel = 0;
            countLevel = WorldSingleton<WingManager>.Instance().GetSoulLevel();
            return countLevel;
        }

    }
}
