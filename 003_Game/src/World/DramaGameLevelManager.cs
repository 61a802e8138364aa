/*
 * Holds the player's drama level records in a dictionary keyed by
 * GameLevelTemplate.CalKeyOfMode(id, mode). A record seen for the first time gets a pooled
 * DramaGameLevelInst and raises an add event; later records for the same key reassign it and raise
 * an update event. Entry-count changes raise their own event and change only use_count. The
 * listener is optional, and Clear sends every instance back to the pool without notifying it.
 */
using System.Collections.Generic;
using Module;
using UnityEngine;
using TELNERIO.Common;
using Data;

namespace World
{
    public class DramaGameLevelManager : WorldSingleton<DramaGameLevelManager>
    {
        IDramaGameLevelListener _dramaGameLevelListener = null;
        /// <summary>
        /// The values are pooled instances, and this same dictionary is exposed through
        /// dramaGameLevelContainer, so callers see every change made here.
        /// </summary>
        Dictionary<uint, DramaGameLevelInst> _dramaGameLevelDataContainer = new Dictionary<uint, DramaGameLevelInst>();
        public DramaGameLevelManager() : base()
        {

        }

        public void Clear()
        {
            foreach (KeyValuePair<uint, DramaGameLevelInst> pair in _dramaGameLevelDataContainer)
            {
                DramaGameLevelInst dramaGameLevelInst = pair.Value;
                if (dramaGameLevelInst == null)
                    continue;
                // ToPool zeroes the instance, so any reference still held outside the manager now
                // reads id 0 and no template.
                DramaGameLevelInst.ToPool(dramaGameLevelInst);
            }
            _dramaGameLevelDataContainer.Clear();
        }

        public void SetListener(IDramaGameLevelListener listener)
        {
            _dramaGameLevelListener = listener;
        }

        public Dictionary<uint, DramaGameLevelInst> dramaGameLevelContainer { get { return _dramaGameLevelDataContainer;} }
        public void AddDramaGameLevelInst(GameLevelDef.DramaGLData srcData)
        {
            if (srcData == null)
                return;
            uint key = GameLevelTemplate.CalKeyOfMode(srcData.id, srcData.mode);
            DramaGameLevelInst dramaGameLevel;
            // A new key takes an instance from the pool, fills it and adds it. An existing key
            // reuses its instance, and Assign keeps the lower of the stored and incoming best
            // times.
            if (!_dramaGameLevelDataContainer.TryGetValue(key, out dramaGameLevel))
            {
                dramaGameLevel = DramaGameLevelInst.FormPool();
                dramaGameLevel.Assign(srcData);
                _dramaGameLevelDataContainer.Add(key, dramaGameLevel);

                if (_dramaGameLevelListener != null)
                    _dramaGameLevelListener.OnDramaGameLevelAdd(dramaGameLevel);

            }
            else
            {
                dramaGameLevel.Assign(srcData);
                if (_dramaGameLevelListener != null)
                    _dramaGameLevelListener.OnDramaGameLevelUpdate(dramaGameLevel);
            }
        }

        /// <summary>
        /// The must flag only decides whether a miss is logged; a missing record returns null
        /// either way.
        /// </summary>
        public DramaGameLevelInst GetDramaGameLevelInst(ushort inst, ushort mode, bool must = false)
        {
            uint key = GameLevelTemplate.CalKeyOfMode(inst, mode);
            DramaGameLevelInst target;
            if (!_dramaGameLevelDataContainer.TryGetValue(key, out target))
            {
                if(must)
                    Log.Error("DramaGameLevelManager.GetDramaGameLevelInst can't find inst" + key);
                return null;
            }
            return target;
        }

        /// <summary>
        /// An unknown level is ignored and raises no event; the count is overwritten, not added to.
        /// </summary>
        public void UpdateDramaGameLevelEnterCount(ushort inst, ushort mode,ushort count)
        {
            DramaGameLevelInst dramaGameLevel = GetDramaGameLevelInst(inst,mode);
            if (dramaGameLevel == null)
                return;
            dramaGameLevel.use_count = count;
            if (_dramaGameLevelListener != null)
                _dramaGameLevelListener.OnDramaGameLevelCountUpdate(dramaGameLevel);
        }
    }
}
