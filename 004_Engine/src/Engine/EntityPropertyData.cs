/*
 * One entity's record: its life time and the list of component properties read from the binary
 * cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace Engine
{
    [ObfuscationAttribute(Exclude = true)]
    public class EntityPropertyData
    {
        public float lifeTime;
        public List<EntityComponentProperty> component;
    }
}
