/*
 * Tracks use and buy counts per level in a dictionary keyed by GameLevelTemplate.CalKey(type, id,
 * mode). It also keeps a separate table of remaining material counts by level type. Use and buy
 * counts arrive separately: whichever arrives first creates a pooled GameLevelInst, and later
 * calls overwrite only their own field. The optional listeners are told of each change, and Clear
 * returns every instance to the pool and empties both tables without notifying them.
 */
using System.Collections.Generic;
using TELNERIO.Common;
using Data;
using Engine.Pool;

namespace World
{
    public class GameLevelManager : WorldSingleton<GameLevelManager>
    {
        private IGameLevelListener _gameLevelListener;
        private IRoleMatrialLeftListener _roleMatrialLeftListener;
        private Dictionary<uint, GameLevelInst> _gameLevelMap = new Dictionary<uint, GameLevelInst>();
        /// <summary>
        /// AddRoleMaterialLeftData replaces this table wholesale with the caller's dictionary, so
        /// Clear then empties that same dictionary.
        /// </summary>
        private Dictionary<ushort, ushort> _roleMaterialLeftData = new Dictionary<ushort, ushort>();

        public GameLevelManager()
            : base()
        {
        }

        public void SetGameLevelListener(IGameLevelListener value)
        {
            _gameLevelListener = value;
        }

        public void SetIRoleMatrialLeftListener(IRoleMatrialLeftListener value)
        {
            _roleMatrialLeftListener = value;
        }

        public void Clear()
        {
            foreach (KeyValuePair<uint, GameLevelInst> pair in _gameLevelMap)
            {
                GameLevelInst gameLevelInst = pair.Value;
                GameLevelInst.ToPool(gameLevelInst);
            }
            _gameLevelMap.Clear();
            _roleMaterialLeftData.Clear();
        }

        public void AddGameLevelUseCount(ushort type, ushort id, ushort mode, int useCount)
        {
            // The count is overwritten, not added: 2 followed by 3 leaves 3. A new instance keeps
            // a buy count of 0 until AddGameLevelBuyCount arrives.
            uint key = GameLevelTemplate.CalKey(type, id, mode);
            GameLevelInst data = null;
            _gameLevelMap.TryGetValue(key, out data);
            if (data == null)
            {
                data = GameLevelInst.FromPool();
                data.Assign(type, id, mode);
                data.useCount = useCount;
                _gameLevelMap[key] = data;
                if (_gameLevelListener != null)
                {
                    _gameLevelListener.OnGameLevelInstAdd(data);
                }
            }
            else
            {
                data.useCount = useCount;
                if (_gameLevelListener != null)
                {
                    _gameLevelListener.OnGameLevelInstUpdate(data);
                }
            }
        }

        public void AddGameLevelBuyCount(ushort type, ushort id, ushort mode, int buyCount)
        {
            // Mirrors AddGameLevelUseCount for the buy count; a new instance keeps a use count of
            // 0.
            uint key = GameLevelTemplate.CalKey(type, id, mode);
            GameLevelInst data = null;
            _gameLevelMap.TryGetValue(key, out data);
            if (data == null)
            {
                data = GameLevelInst.FromPool();
                data.Assign(type, id, mode);
                data.buyCount = buyCount;
                _gameLevelMap[key] = data;
                if (_gameLevelListener != null)
                {
                    _gameLevelListener.OnGameLevelInstAdd(data);
                }
            }
            else
            {
                data.buyCount = buyCount;
                if (_gameLevelListener != null)
                {
                    _gameLevelListener.OnGameLevelInstUpdate(data);
                }
            }
        }

        /// <summary>
        /// 获取玩家的次数
        /// </summary>
        public GameLevelInst GetGameLevelInst(ushort type, ushort id, ushort mode = 1)
        {
            uint key = GameLevelTemplate.CalKey(type, id, mode);
            GameLevelInst data = null;
            _gameLevelMap.TryGetValue(key, out data);
            return data;
        }

        public GameLevelInst GetGameLevelInst(GameLevelTemplate template)
        {
            // Builds the same key from the template's type, id and mode.
            return GetGameLevelInst(template.GameLevelType, template.GameLevelID, template.GameLevelMode);
        }

        public void AddRoleMaterialLeftData(Dictionary<ushort, ushort> newData)
        {
            // Stores the caller's dictionary without copying it, so later changes the caller makes
            // show up here.
            _roleMaterialLeftData = newData;
            if (_roleMatrialLeftListener != null)
            {
                _roleMatrialLeftListener.OnRoleMaterialLeftDataAdd();
            }
        }

        public Dictionary<ushort, ushort> GetRoleMaterialLeftData()
        {
            return _roleMaterialLeftData;
        }

        public int GetRoleMaterialLeftDataCount()
        {
            return _roleMaterialLeftData.Count;
        }

        public ushort GetMaterialLeftCount(ushort pGameLevelType, bool log = false)
        {
            ushort count = 0;
            // On a miss TryGetValue sets count to 0, so 0 means either no materials left or an
            // unknown type; it is logged only when asked.
            if (!_roleMaterialLeftData.TryGetValue(pGameLevelType, out count))
            {
                if (log)
                {
                    Module.Log.Error("GameLevelManager.GetMaterialLeftCount Can't Get Left Count By " + pGameLevelType);
                }
            }
            return count;
        }
    }
}
