/*
 * Represents one fate: its position as a global index, its template ID and template, and its level
 * and experience, with an optional listener told when level or experience actually changes. Assign
 * copies values from FateData through the setters, so it can fire events, and AssignTo writes the
 * same four values back. IsFateEquip and IsFateBag read the container type out of the global
 * index. A static list pool recycles instances: FromPool takes the last pooled instance or creates
 * a new one, and ToPool resets an instance and stores it only once.
 */
using System.Collections.Generic;
using Data;

namespace World
{
    public class FateInst
    {
        public ushort globalIndex; //It locates the fate in the fateManager
        public ushort fateTemplateID;
        public ushort fateLevel;
        public uint fateExp;
        /// <summary>
        /// Reset leaves the listener in place; FateInstManager.AddFateInst sets it again on each
        /// instance it takes from the pool.
        /// </summary>
        private IFateListener _listener;
        /// <summary>
        /// Reset sets this to null, and it is filled by FateInstManager.AddFateInst rather than by
        /// Assign.
        /// </summary>
        public FateTemplate fateTemplate;
        public FateInst()
        {

        }

        //-------------------------Pool---------------------
        static private List<FateInst> _poolList = new List<FateInst>();
        //------------------------------------------------------------------------

        public void SetListener(IFateListener listener)
        {
            _listener = listener;
        }

        //------------------------------------------------------------------------

        public void Assign(TELNERIO.Common.FateDef.FateData fateData)
        {
            globalIndex = fateData.global_idx;
            fateTemplateID = fateData.fate_id;
            // Going through the setters means the listener fires only for a level or experience
            // that differs from the current value.
            SetFateLevel(fateData.level);
            SetFateExp(fateData.exp);
        }
        //------------------------------------------------------------------------

        public void AssignTo(TELNERIO.Common.FateDef.FateData fateData)
        {
            fateData.global_idx = globalIndex;
            fateData.fate_id = fateTemplateID;
            fateData.exp = fateExp;
            fateData.level = fateLevel;
        }
        //------------------------------------------------------------------------

        public void SetFateExp(uint value)
        {
            if (fateExp == value)
            {
                return;
            }
            fateExp = value;

            if (_listener != null)
            {
                _listener.OnFateExpChange(this);
            }
        }
        //------------------------------------------------------------------------

        public void SetFateLevel(ushort value)
        {
            if (fateLevel == value)
            {
                return;
            }
            fateLevel = value;
            if (_listener != null)
            {
                _listener.OnFateLevelChange(this);
            }

        }
        //------------------------------------------------------------------------

        public bool IsFateEquip()
        {
            // Only the container-type part of the global index matters here; the slot part is
            // ignored.
            ushort containerType = World.Item.ContainerHelper.GetContainerType (globalIndex);
            return containerType == (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_EQUIP;
        }
        //------------------------------------------------------------------------

        public bool IsFateBag()
        {
            ushort containerType = World.Item.ContainerHelper.GetContainerType (globalIndex);
            return containerType == (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG;
        }
        //------------------------------------------------------------------------
        public static FateInst FromPool()
        {
            FateInst ret;
            if (_poolList.Count > 0)
            {
                // Taking from the end means RemoveAt does not have to shift the remaining entries.
                ret = _poolList[_poolList.Count - 1];
                _poolList.RemoveAt(_poolList.Count - 1);
            }
            else
            {
                ret = new FateInst();
                // Pooled instances were already reset by ToPool, and brand-new ones are reset
                // here, so both paths hand out cleared fields.
                ret.Reset();
            }

            return ret;
        }
        //------------------------------------------------------------------------

        public static void ToPool(FateInst val)
        {
            if (val == null)
            {
                return;
            }

            // The reset runs before the duplicate check, so returning an instance twice clears it
            // again but still leaves a single pool entry.
            val.Reset();

            // IndexOf scans the whole pool linearly to keep the same instance from being stored
            // twice.
            if (_poolList.IndexOf(val) != -1)
            {
                return;
            }
            _poolList.Add(val);
        }

        //------------------------------------------------------------------------

        public FateInst Reset()
        {
            this.fateTemplateID = 0;
            this.fateExp = 0;
            this.fateLevel = 0;
            this.fateTemplate = null;
            this.globalIndex = 0;
            return this;
        }
    }
}
