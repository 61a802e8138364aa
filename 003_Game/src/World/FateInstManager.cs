/*
 * Stores fate instances in a fixed-length list indexed by slot, where an empty slot holds null.
 * SetMaxSlotCount sizes that list, and openSlotCount limits which slots the add, get and remove
 * methods accept. A slot is taken from a global index with ContainerHelper.GetSlotIndex.
 * AddFateInst either refreshes the instance already in the slot or takes a new one from FateInst's
 * pool, and removals return instances to that pool. The listener hears open-count changes, adds
 * and removals, and is also handed to each new instance so it hears level and experience changes.
 */
using System.Collections.Generic;
using Data;
using World.Item;
using TELNERIO.Common.FateDef;
using FateTemplate = Data.FateTemplate;

namespace World
{
    public class FateInstManager : WorldBaseManager
    {

        /// <summary>
        /// Protected so that subclasses share the listener that is also passed to each new
        /// FateInst.
        /// </summary>
        protected IFateListener _listener;

        private int openSlotCount = 0;//开启的格子数目

        private int maxSlotCount = 0;//最大的格子数

        /// <summary>
        /// Only stored and read back; it plays no part in any slot bounds check.
        /// </summary>
        private int extenedSlotCount = 0;

        /// <summary>
        /// Has maxSlotCount entries after SetMaxSlotCount, with null marking an empty slot.
        /// </summary>
        private List<FateInst> _postList = new List<FateInst>();

        //------------------------------------------------------------------------

        public FateInstManager()
        {

        }
        //------------------------------------------------------------------------

        public void SetListener(IFateListener listener)
        {
            _listener = listener;
        }
        //------------------------------------------------------------------------

        public List<FateInst> FateInstList
        {
            get
            {
                return _postList;
            }
        }
        //------------------------------------------------------------------------

        public void SetOpenSlotCount(int count)
        {
            if (openSlotCount == count)
            {
                return;
            }
            // The old value is kept so the listener can see both ends of the change.
            int oldValue = openSlotCount;
            openSlotCount  = count;
            if (_listener != null)
            {
                _listener.OnOpenSlotCountChange(oldValue, count);
            }
        }

        //------------------------------------------------------------------------

        public int GetOpenSlotCount()
        {
            return openSlotCount;
        }
        //-------------------------------------------------------------------

        public void SetExtendSlotCount(int count)
        {
            extenedSlotCount = count;
        }

        //-------------------------------------------------------------------

        public int GetExtendSlotCount()
        {
            return extenedSlotCount;
        }
        //-------------------------------------------------------------------

        public void AddOpenSlotCount(int count)
        {
            // Adds to the current count through SetOpenSlotCount, so the listener fires unless
            // count is 0.
            SetOpenSlotCount(openSlotCount + count);
        }
        //------------------------------------------------------------------------

        public void SetMaxSlotCount(int count)
        {
            if (maxSlotCount == count)
            {
                return;
            }
            // A second call with a different size logs an error but still rebuilds the list, so
            // every slot becomes null afterwards.
            if (maxSlotCount != 0)
            {
                Module.Log.Error("FateManager.SetMaxSlotCount reinit error");
            }

            maxSlotCount = count;
            _postList.Clear();
            for (int i = 0; i < maxSlotCount; i++)
            {
                _postList.Add(null);
            }
        }
        //------------------------------------------------------------------------

        public virtual bool AddFateInst(FateData fateData)
        {
            int slot = ContainerHelper.GetSlotIndex (fateData.global_idx);
            // The slot must be below the open count. For example, with 10 open slots, slot 9 is
            // accepted, while slot 10 logs an error and returns false.
            if (slot >= openSlotCount)
            {
                Module.Log.Error(string.Format("FateManager.AddFateInst index out of range {0} {1}", slot, openSlotCount));
                return false;
            }
            // The template is looked up before the list is touched, so an unknown fate ID fails
            // without changing any slot.
            FateTemplate fateTemp = FateTemplateData.Instance().GetFateTemplate(fateData.fate_id);
            if (fateTemp == null)
            {
                Module.Log.Error("FateInstManager.AddFateInst can't find the fateInst:" + fateData.fate_id);
                return false;
            }

            FateInst fateInst = _postList[slot];
            // An occupied slot is refreshed in place with no Add event, although the level and
            // experience setters can still fire. A different template ID is logged but then
            // overwritten.
            if (fateInst != null)
            {
                if (fateInst.fateTemplateID != fateData.fate_id)
                {
                    Module.Log.Error("FateInstManager.AddFateInst fatal error, id error");
                }
                fateInst.fateTemplateID = fateData.fate_id;
                fateInst.fateTemplate = fateTemp;
                fateInst.SetFateLevel(fateData.level);
                fateInst.SetFateExp(fateData.exp);
            }
            else
            {
                // A new instance gets the listener before its experience and level are set, so
                // nonzero values also fire change events before OnFateInstAdd.
                fateInst = FateInst.FromPool();
                fateInst.globalIndex = fateData.global_idx;
                fateInst.fateTemplate = fateTemp;
                fateInst.SetListener(_listener);
                fateInst.SetFateExp(fateData.exp);
                fateInst.SetFateLevel(fateData.level);
                fateInst.fateTemplateID = fateData.fate_id;
                _postList[slot] = fateInst;
                if (_listener != null)
                {
                    _listener.OnFateInstAdd(fateInst);
                }
            }

            return true;
        }

        //------------------------------------------------------------------------

        public FateInst GetFateInstBySlot(ushort slot)
        {
            // An out-of-range slot returns null without logging; because slot is a ushort, no
            // negative value can reach the list.
            if (slot >= openSlotCount)
            {
                return null;
            }

            return _postList[slot];
        }
        //-----------------------------------------------------------------
        public FateInst GetFateInstByGlobalIndex(ushort globalIndex)
        {
            // Only the slot part of the global index is used, so the container type it encodes is
            // not checked against this manager.
            ushort slot = ContainerHelper.GetSlotIndex (globalIndex);
            return GetFateInstBySlot(slot);
        }
        //------------------------------------------------------------------------

        public void RemoveFateInstBySlot(ushort slot)
        {
            if (slot >= openSlotCount)
            {
                Module.Log.Error(string.Format("FateManager.RemoveFateInstBySlot index out of range {0} {1} ", slot, openSlotCount));
                return;
            }
            FateInst postInst = _postList[slot];
            if (postInst == null)
            {
                Module.Log.Error("FateManager.RemoveFateInstBySlot no item:" + slot);
                return;
            }
            // The index and template ID are read before ToPool resets the instance, so the
            // listener receives the original values.
            ushort idx = postInst.globalIndex;
            ushort fateTemplateID = postInst.fateTemplateID;
            FateInst.ToPool(postInst);
            _postList[slot] = null;
            if (_listener != null)
            {
                _listener.OnFateInstRemove(idx, fateTemplateID);
            }
        }
        //-----------------------------------------------------------------

        public void RemoveFateInstByGlobalIndex(ushort globalIndex)
        {
            ushort slot = ContainerHelper.GetSlotIndex (globalIndex);
            RemoveFateInstBySlot(slot);
        }
        //------------------------------------------------------------------------

        public virtual void Clear()
        {
            // The open count is set directly, without an OnOpenSlotCountChange event. maxSlotCount
            // and the list length stay as they are.
            RemoveAllFate();
            openSlotCount = 0;
        }

        //------------------------------------------------------------------------

        public void RemoveAllFate()
        {
            FateInst fateInst;
            // Walks every allocated slot, including those above the open count, and sends no
            // per-instance remove events.
            for (int i = 0; i < maxSlotCount; i++)
            {
                fateInst = _postList[i];
                if (fateInst == null)
                {
                    continue;
                }
                FateInst.ToPool(fateInst);
                _postList[i] = null;
            }
        }
        //-----------------------------------------------------------------

        public int GetFirstEmptyFateSlot()
        {
            FateInst fateInst;
            // Only open slots are searched, lowest index first; -1 means every open slot is
            // filled.
            for (int i = 0; i < openSlotCount; i++)
            {
                fateInst = _postList[i];
                if (fateInst == null)
                {
                    return i;
                }
            }

            return -1;
        }
        //-----------------------------------------------------------------

        public int GetValidFateSlotCount()
        {
            // Counts only the open slots, so instances in slots at or above openSlotCount are left
            // out.
            int ret = 0;
            FateInst fateInst;
            for (int i = 0; i < openSlotCount; i++)
            {
                fateInst = _postList[i];
                if (fateInst != null)
                {
                    ret++;
                }
            }

            return ret;
        }
        //-----------------------------------------------------------------

        public int GetEmptySlotCount()
        {
            int curCount = GetValidFateSlotCount();
            if (curCount > openSlotCount)
            {
                Module.Log.Error("FateInstManager.GetEmptySlotCount cur count great than opencount");
                return 0;
            }
            else
            {
                // For example, 10 open slots with 4 filled leave 10 - 4 = 6 empty slots.
                return openSlotCount - curCount;
            }
        }
        //-----------------------------------------------------------------

    }
}
