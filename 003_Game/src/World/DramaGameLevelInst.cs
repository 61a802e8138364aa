/*
 * Keeps one player's record for a single drama level. Assign copies the id, mode, use count and
 * best pass time from a received record and looks up the level's template once; the pass and sweep
 * checks read only that copied state. Instances are recycled through a static list: FormPool hands
 * one out and ToPool resets it and stores it. A pooled instance is always blank, so it must be
 * filled with Assign before use.
 */
using System;
using System.Collections.Generic;
using Data;
using TELNERIO.Common;

namespace World
{
    public class DramaGameLevelInst : GameLevelDef.DramaGLData
    {
        /// <summary>
        /// Looked up in Assign with level type 1; it is null before Assign and after Reset, and
        /// CanSweepGameLevel then returns false.
        /// </summary>
        private GameLevelTemplate _gameLevelTemplate;
        public DramaGameLevelInst()
            : base()
        {
        }

        private static List<DramaGameLevelInst> _dataPool = new List<DramaGameLevelInst>();

        public void Assign(GameLevelDef.DramaGLData srcData)
        {
            id = srcData.id;
            mode = srcData.mode;
            use_count = srcData.use_count;
            // On an instance that already holds a record, the stored time is only lowered, never
            // raised: stored 90 with incoming 120 stays 90, while stored 0 with incoming 120
            // becomes 120.
            OnRecordUpdate(srcData.best_pass_time);
            _gameLevelTemplate = GameLevelTemplateData.Instance().GetGameLevelTemplate(1, id,
                mode, true);
        }

        /// <summary>
        /// A time of 0 means the level has not been passed, so any incoming value replaces it; a
        /// nonzero record is replaced only by a strictly smaller time.
        /// </summary>
        private void OnRecordUpdate(ushort new_record)
        {
            if (best_pass_time != 0 && new_record >= best_pass_time)
                return;
            best_pass_time = new_record;
        }

        public bool IsPassGameLevel()
        {
            return best_pass_time != 0;
        }

        public bool CanSweepGameLevel()
        {
            if (!IsPassGameLevel())
            {
                return false;
            }
            if (_gameLevelTemplate == null)
            {
                return false;
            }
            // The best time must be strictly below the template's limit: 45 against 60 allows a
            // sweep, but 60 against 60 does not.
            return best_pass_time < _gameLevelTemplate.SweepReqTime;
        }

        public GameLevelTemplate GetGameLevelTemplate()
        {
            return _gameLevelTemplate;
        }

        /// <summary>
        /// Takes the most recently pooled instance, which ToPool has already reset; only a newly
        /// built instance needs its own Reset here.
        /// </summary>
        public static DramaGameLevelInst FormPool()
        {
            DramaGameLevelInst returnInst = null;
            if (_dataPool.Count > 0)
            {
                returnInst = _dataPool[_dataPool.Count - 1];
                _dataPool.RemoveAt(_dataPool.Count - 1);
            }
            else
            {
                returnInst = new DramaGameLevelInst();
                returnInst.Reset();
            }
            return returnInst;
        }

        public static void ToPool(DramaGameLevelInst data)
        {
            if (data == null)
                return;
            // The fields are cleared before the duplicate check, so a second ToPool call still
            // blanks the instance without adding it to the list twice.
            data.Reset();
            if (_dataPool.IndexOf(data) != -1)
            {
                return;
            }
            _dataPool.Add(data);
        }

        public DramaGameLevelInst Reset()
        {
            id = 0;
            mode = 0;
            use_count = 0;
            best_pass_time = 0;
            _gameLevelTemplate = null;
            return this;
        }

    }
}
