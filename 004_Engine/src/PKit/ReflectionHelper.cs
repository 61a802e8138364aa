/*
 * Reflection helpers for PKit: create instances through parameterless constructors, recognise
 * List<> field types, and read a type's static version hash and message ID fields.
 */
using System;
using System.Reflection;

namespace PKit
{
    [Obfuscation(Exclude = true)]
    public class ReflectionHelper
    {
        private const string META_FIELD = "__META__";
        private const string VHASH_FIELD = "__VHASH__";
        private const string MSGID_FIELD = "__MSGID__";

        public static object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }

        public static T CreateInstance<T>()
        {
            return Activator.CreateInstance<T>();
        }

        public static bool IsList(Type type)
        {
            if (!type.IsGenericType) {
                return false;
            }

            // Only List<T> itself counts; other IList types and subclasses of List<T> do not.
            return type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>);
        }

        public static uint GetVersionHash(Type objType)
        {
            // If the type has no public __VHASH__ field, fi is null and this throws
            // NullReferenceException. The field's value must also be a uint to unbox.
            var fi = objType.GetField(VHASH_FIELD);
            return (uint)fi.GetValue(null);
        }

        public static ushort GetMessageID(Type objType)
        {
            var fi = objType.GetField(MSGID_FIELD);
            // As with the version hash, the value must be exactly a ushort.
            return (ushort)fi.GetValue(null);
        }
    }
}
