/*
 * Thin reflection wrappers that BinarySheet uses to build row objects and to map column names onto
 * public members, using the default public, case-sensitive lookups.
 */
using System;
using System.Reflection;

namespace DataSheet
{
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    public sealed class ReflectionHelper
    {
        /// <summary>
        /// For reference types this needs a public parameterless constructor, otherwise Activator
        /// throws.
        /// </summary>
        public static object CreateInstance(System.Type type)
        {
            return Activator.CreateInstance(type);
        }

        public static FieldInfo[] GetFields(System.Type objType, string[] names)
        {
            if (objType == null || names == null)
            {
                return null;
            }
            int nameCount = names.Length;
            // The result lines up with names by index; an entry is null where no public field of
            // that exact name exists.
            var fields = new FieldInfo[nameCount];
            for (int i = 0; i < nameCount; ++i)
            {
                fields[i] = objType.GetField(names[i]);
            }
            return fields;
        }

        public static PropertyInfo GetProperty(System.Type objType, string name)
        {
            // Either argument being null gives null instead of a reflection exception.
            if (objType == null || name == null)
            {
                return null;
            }
            return objType.GetProperty(name);
        }

        

    }
}
