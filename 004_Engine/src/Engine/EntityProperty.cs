/*
 * A per-entity load request that looks up its property data in one shared static EntityDataCache
 * and reports back through completeHandle. LoadDataCache must fill the cache before Load or Fetch
 * can find anything. Flag bits from Entity.LoadFlag select pause, auto release and fixed rotation.
 */
using System;

namespace Engine
{
    public class EntityProperty
    {
        public delegate void EntityPropertyLoadComplete(EntityProperty props);
        /// <summary>
        /// Shared by every instance, so loading new data changes the lookup for all of them.
        /// </summary>
        private static EntityDataCache _dataCache = new EntityDataCache();
        //跳转路径，来自ab预加载资源后的回调
        public EntityPropertyLoadComplete completeHandle;
        public EntityPropertyData propData;

        
        public string textParam;
        public float floatParam;
        public int flag;                  //主要实体特殊功能，如:自动销毁，固定朝向，播放暂停
        public string resPathName;        //依附的资源名(文件名)，用于LoadCompleteCallback中再次依附实体表现
        public void Load(string filename)
        {
            // The strings "null" and "NULL" count as empty, as do null and "". In that case
            // completeHandle is not called.
            if (string.IsNullOrEmpty(filename) || filename == "null" || filename == "NULL")
            {
                Module.Log.Error("EntityProperty.Load() filename is empty/null");
                return;
            }

            resPathName = filename;
            propData = _dataCache.Fetch(filename);
            // A lookup miss is logged, but completeHandle still runs with propData left null, so
            // handlers must check it.
            if(propData == null)
            {
                Module.Log.Error("EntityProperty.Load fetch file failed:" + filename);
            }
            if (completeHandle != null)
                completeHandle(this);
        }
        public bool IsPause()
        {
            return (BitHelper.CheckBit(flag, Convert.ToInt32(Entity.LoadFlag.FLAG_PAUSE)) != 0);
        }
        public bool IsAutoRelease()
        {
            return (BitHelper.CheckBit(flag, Convert.ToInt32(Entity.LoadFlag.FLAG_AUTORELEASE)) != 0);
        }
        public bool IsFixedRotate()
        {
            return (BitHelper.CheckBit(flag, Convert.ToInt32(Entity.LoadFlag.FLAG_FIXED_ROTATE)) != 0);
        }

        public static void LoadDataCache(byte[] buffer)
        {
            _dataCache.Load(buffer);
        }
        public static EntityPropertyData Fetch(string filename)
        {
            if (string.IsNullOrEmpty(filename) || filename == "null" || filename == "NULL")
                return null;

            return _dataCache.Fetch(filename);
        }
    }
}
