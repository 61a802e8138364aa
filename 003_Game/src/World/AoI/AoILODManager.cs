/*
 * Once every LOD_UPDATE_TIME seconds, sorts players and pets whose model is shown into square grid
 * cells. It then gives every unit in a cell the same LOD level from 0 to 2, which rises with how
 * crowded the cell is and how far it is from the main player's cell. The cell table is rebuilt
 * from pooled CellInfo objects on each pass and emptied at its end, so only the timer carries over
 * between passes.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Pool;

namespace World.AoI
{
    public class AoILODManager
    {
        public static float LOD_CELL_SIZE = 2;
        public static float LOD_DIST_RATE = 0.5f;
        public static float LOD_COUNT_RATE = 0.2f;
        public static float LOD_UPDATE_TIME = 1.0f;
        private static AoILODManager instance;
        private float m_updateTime;
        private Dictionary<uint, CellInfo> mDictCellInfo = new Dictionary<uint, CellInfo>();

        public AoILODManager() { }
        public static AoILODManager Instance()
        {
            return instance ?? (instance = new AoILODManager());
        }

        public void Update(float delta)
        {
            m_updateTime -= delta;
            if (m_updateTime < 0)
            {
                UpdateLODLevel();
            }
        }

        private void DeleteLODInfoCache()
        {
            foreach (var value in mDictCellInfo)
            {
                CellInfo cellInfo = value.Value;
                SimplePool<CellInfo>.ToPool(cellInfo);
            }
            mDictCellInfo.Clear();
        }

        private void UpdateLODLevel()
        {
            // The timer is rearmed before the player check, so without a valid main player the
            // pass is retried once per interval rather than every frame.
            m_updateTime = LOD_UPDATE_TIME;
            if (!MainPlayer.isValid)
                return;

            DeleteLODInfoCache();
            Vector3 mainPlayerPos = MainPlayer.Instance().GetLocationEx().pos;
            // Casting to short truncates toward zero: with cell size 2, x = 5.3 gives 2.65, which
            // is cell 2.
            short mainPlayerX = (short)(mainPlayerPos.x / LOD_CELL_SIZE);
            short mainPlayerZ = (short)(mainPlayerPos.z / LOD_CELL_SIZE);

            short x;
            short z;
            Dictionary<ulong, AoIObject> dict =
                WorldSingleton<AoIObjectManager>.Instance().AoIObjects;
            foreach (var kv in dict)
            {
                var entity = kv.Value;
                if (entity == null)
                    continue;

                if (entity.IsPlayer() || entity.IsPet())
                {
                    Unit unit = entity as Unit;
                    if (unit == null)
                        continue;

                    bool isShowUnitModel = unit.IsShowUnitModel();
                    if (!isShowUnitModel)
                        continue;

                    Vector3 entityPos = entity.GetLocationEx().pos;
                    x = (short)(entityPos.x / LOD_CELL_SIZE);
                    z = (short)(entityPos.z / LOD_CELL_SIZE);
                    CellInfo info = GetCellInfo(x, z, mainPlayerX, mainPlayerZ);
                    if (info == null)
                        continue;

                    info.AddAoIObject(entity);
                }
            }

            float countRate, distRate;
            sbyte lodLevel;
            foreach (var value in mDictCellInfo)
            {
                CellInfo info = value.Value;
                if (info == null)
                    continue;

                countRate = info.count * LOD_COUNT_RATE;
                distRate = info.dist * LOD_DIST_RATE;
                // The sum is truncated. For example, 3 units at distance 1 give 3*0.2 + 1*0.5 =
                // 1.1, which is level 1. A lone unit in the main player's cell gives 0.2, which is
                // level 0. Only the upper bound needs a cap, because count and dist are never
                // negative.
                lodLevel = (sbyte)(countRate + distRate);
                if (lodLevel >= 2)
                    lodLevel = 2;

                info.SetLODLevel(lodLevel);
            }

            // Returns the cells to the pool straight away, so the table holds no AoIObject
            // references between passes.
            DeleteLODInfoCache();
        }

        private CellInfo GetCellInfo(short x, short z, short cx, short cz)
        {
            uint key = CellInfo.CalKey(x, z);
            CellInfo info;
            mDictCellInfo.TryGetValue(key, out info);
            if (info == null)
            {
                info = SimplePool<CellInfo>.FromPool();
                info.x = x;
                info.z = z;
                // Distance is measured in cells, not world units.
                info.dist = Mathf.Sqrt((x - cx) * (x - cx) + (z - cz) * (z - cz));
                mDictCellInfo[key] = info;
            }
            return info;
        }

        private class CellInfo : SimplePool<CellInfo>, IPool<CellInfo>
        {
            public short x;
            public short z;
            public float dist;
            public int count;
            private List<AoIObject> lodEntityList = new List<AoIObject>();

            public CellInfo() { }
            public static uint CalKey(short x, short z)
            {
                // Packs x into the high 16 bits and z into the low 16. The ushort casts keep
                // negative coordinates distinct: x = -1 becomes 0xFFFF.
                return (((uint)(ushort)x) << 16 | (uint)(ushort)z);
            }

            public void AddAoIObject(AoIObject entity)
            {
                lodEntityList.Add(entity);
                this.count = this.lodEntityList.Count;
            }

            public void SetLODLevel(sbyte lodLevel)
            {
                foreach (AoIObject entity in lodEntityList)
                {
                    // The main player and its own pets keep their current LOD, but they still
                    // count toward their cell's crowding.
                    if (entity.IsMainPlayer())
                        continue;
                    if (entity.IsPet()) {
                        Pet pet = entity as Pet;
                        if (pet != null && pet.GetOwnerAoIID() == MainPlayer.Instance().GetAoIID())
                            continue;
                    }

                    if (entity != null)
                        entity.SetLODLevel(lodLevel);
                }
            }

            public CellInfo Reset()
            {
                x = 0;
                z = 0;
                dist = 0;
                count = 0;
                lodEntityList.Clear();
                return this;
            }
        }
    }
}
