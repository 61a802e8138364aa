/*
 * Holds the property data for every entity, read in one pass from a binary blob into a dictionary
 * keyed by entity name. Load replaces the whole contents. It reads a count, then for each entry a
 * name followed by the entity's life time and its list of component records. Fetch looks names up
 * in upper case, so a match happens only when the stored key was written in upper case.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace Engine
{
    /// <summary>
    /// 属性数据缓存
    /// </summary>
    public class EntityDataCache
    {
        private Dictionary<string, EntityPropertyData> _data = new Dictionary<string, EntityPropertyData>(512);

        /// <summary>
        /// 获取指定名称的属性信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public EntityPropertyData Fetch(string name)
        {
            EntityPropertyData data;
            // name must not be null here; EntityProperty checks for that before calling.
            if (_data.TryGetValue(name.ToUpperInvariant(), out data))
                return data;

            return null;
        }
        /// <summary>
        /// 加载属性信息
        /// </summary>
        /// <param name="buffer"></param>
        public void Load(byte[] buffer)
        {
            MemoryStream m = new MemoryStream(buffer);
            Load(m);
        }
        public void Load(Stream stream)
        {
            // Old entries are dropped before reading, so a count of zero or less leaves the cache
            // empty.
            _data.Clear();
            BinaryReader reader = new BinaryReader(stream);

            int count = reader.ReadInt32();
            if (count <= 0)
                return;

            for (int i = 0; i < count; ++i)
            {
                string key = reader.ReadString();
                // Keys are stored exactly as read, and a repeated key overwrites the earlier
                // entry.
                _data[key] = ReadEntity(reader);
            }
        }

        private static EntityPropertyData ReadEntity(BinaryReader r)
        {
            EntityPropertyData data = new EntityPropertyData();
            data.lifeTime = r.ReadSingle();
            // The component count is 16-bit. Zero or a negative count reads no components but
            // still gives an empty list with room for 8.
            int count = r.ReadInt16();

            data.component = new List<EntityComponentProperty>(count > 0 ? count : 8);
            for (int i = 0; i < count; ++i)
            {
                EntityComponentProperty comp = ReadComponent(r);
                data.component.Add(comp);
            }
            return data;
        }
        /// <summary>
        /// Field order must match the writer exactly: int16 type, four strings, life and delay
        /// singles, position, quaternion x y z w, scale, and an int32 parameter.
        /// </summary>
        private static EntityComponentProperty ReadComponent(BinaryReader r)
        {
            EntityComponentProperty comp = new EntityComponentProperty();
            // type is stored as 16 bits and widened to int.
            comp.type = r.ReadInt16();
            comp.aliasName = r.ReadString();
            comp.resourceName = r.ReadString();

            comp.parentComponent = r.ReadString();
            comp.parentNode = r.ReadString();

            comp.lifeTime = r.ReadSingle();
            comp.delayTime = r.ReadSingle();

            comp.x = r.ReadSingle();
            comp.y = r.ReadSingle();
            comp.z = r.ReadSingle();

            comp.rx = r.ReadSingle();
            comp.ry = r.ReadSingle();
            comp.rz = r.ReadSingle();
            comp.rw = r.ReadSingle();

            comp.scale = r.ReadSingle();
            comp.xParam = r.ReadInt32();
            return comp;
        }
    }
}
