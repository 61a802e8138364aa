/*
 * Groups the combat-value sources of one improve type in an indexed list and sums them. Index 0
 * always holds a null placeholder added by the constructor, so subclasses add their sources from
 * index 1 and address them with constants starting at 1. A change event calls NotifyChange(index)
 * to set that source's IsChanged flag. CheckChange then reports each visible changed source
 * through combatValueChangeCallback, and GetCombatValue recomputes and clears the flags. Level and
 * visibility changes reach every source through OnRoleLevelChange and OnShowChange.
 */
using System;
using System.Collections.Generic;
using Data;
using World;

namespace Game.GameLogic
{
    public abstract class RoleImproveCoreBase 
    {
        protected ushort _improveType;
        /// <summary>
        /// Receives this object and the list index of a visible source whose value is marked
        /// changed.
        /// </summary>
        public Callback<RoleImproveCoreBase, int> combatValueChangeCallback ;
        private List<CombatValueCoreBase> mLogicList = new List<CombatValueCoreBase>();
        public RoleImproveCoreBase(ushort type)
        {
            _improveType = type;
            // Placeholder at index 0, so the first real source gets index 1.
            AddCombatValueLogic(null);
        }
        public List<CombatValueCoreBase> CombatValueCoreList
        {
            get { return mLogicList; }
        }
        public ushort GetImproveType()
        {
            return _improveType;
        }
        /// <summary>
        /// IsChanged is not cleared here, so the callback fires again on every call until that
        /// source's GetCombatValue runs.
        /// </summary>
        public void CheckChange()
        {
            int count = mLogicList.Count;
            CombatValueCoreBase logic = null;
            for (int i = 0; i < count; i++)
            {
                logic = mLogicList[i];
                if(logic != null)
                {
                    if(!logic.IsShow())
                    {
                        continue;
                    }

                    if (logic.IsChanged && combatValueChangeCallback != null)
                    {
                        combatValueChangeCallback(this, i);
                    }
                }
            }
        }
        protected void AddCombatValueLogic(CombatValueCoreBase logic)
        {
            mLogicList.Add(logic);
        }
        public CombatValueCoreBase GetCombatValueLogic(int index)
        {
            // Only the upper bound is checked; a negative index goes straight to the list indexer.
            if (index >= mLogicList.Count)
            {
                Module.Log.Error("RoleImproveCoreBase.GetCombatValueLogic index out of range:" + index);
                return null;
            }
            return mLogicList[index];
        }
        protected void NotifyChange(int index)
        {
            CombatValueCoreBase logic = GetCombatValueLogic(index);
            if(logic == null)
            {
                return;
            }
            logic.IsChanged = true;
        }
        public virtual uint GetCombatValue()
        {
            uint value = 0;
            foreach (CombatValueCoreBase logic in mLogicList)
            {
                if (logic == null)
                {
                    continue;
                }
                if (!logic.IsShow())
                {
                    continue;
                }
                // Summing in uint wraps on overflow instead of throwing, in the default unchecked
                // context.
                value += logic.GetCombatValue();
            }
            return value;;
        }
        public uint GetMaxCombatValue()
        {
            uint value = 0;
            foreach (CombatValueCoreBase logic in mLogicList)
            {
                if (logic == null)
                {
                    continue;
                }
                if (!logic.IsShow())
                {
                    continue;
                }
                value += logic.GetMaxCombatValue();
            }
            return value;;
        }
        /// <summary>
        /// Returns true when at least one source is visible; an empty or all-null list gives false.
        /// </summary>
        public bool IsShow()
        {
            foreach (CombatValueCoreBase logic in mLogicList)
            {
                if(logic != null && logic.IsShow())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Marks every template cache stale and then visibility as well, since visibility is
        /// computed from the template.
        /// </summary>
        public void OnRoleLevelChange()
        {
            foreach (CombatValueCoreBase logic in mLogicList)
            {
                if (logic != null)
                {
                    logic.SetRoleLevelChange(true);
                }
            }
            OnShowChange();
        }
        public void OnShowChange()
        {
            foreach (CombatValueCoreBase logic in mLogicList)
            {
                if (logic != null)
                {
                    logic.SetShowChange(true);
                }
            }
        }

        public RoleImproveTemplate GetRoleImproveTemplate(ushort index)
        {
            CombatValueCoreBase logic = GetCombatValueLogic(index);
            if (logic == null)
            {
                return null;
            }
            return logic.GetRoleImproveTemplate();
        }
    }
}
