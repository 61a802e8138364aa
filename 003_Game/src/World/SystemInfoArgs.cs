/*
 * Holds a fixed number of placeholder arguments as strings for text templates. Each SetValue
 * overload stores its value's decimal text, or the string itself, by index, and GetValue hands it
 * back. An index at or past the count set in the constructor is logged and ignored on set, or
 * gives null on get. A slot never set also reads as null.
 */
using System;

namespace World
{
    public class SystemInfoArgs
    {
        /// <summary>
        /// One common argument, at index 0.
        /// </summary>
        public const ushort ARG_COMMON_SIZE = 1;
        public const int ARG_COMMON_INDEX0 = 0;

        /// <summary>
        /// Argument kinds; each value is the count of arguments it takes.
        /// </summary>
        public enum TYPE
        {
            STRING = 1,
            INT = 1,
        }

        protected ushort _count;
        protected String[] _args;

        /// <summary>
        /// The count fixes the slot array for the object's life, and every slot starts as null.
        /// </summary>
        public SystemInfoArgs(ushort count)
        {
            _count = count;
            _args = new string[count];
        }
        public UInt16 GetCount()
        {
            return _count;
        }
        /// <summary>
        /// Every numeric overload stores the ToString text of its value, so 42 as ushort, uint, int
        /// or long all become "42".
        /// </summary>
        public void SetValue(int index, UInt16 value)
        {
            if (index >= _count)
            {
                Module.Log.Error("SystemInfoArgs.SetValue index out of range:" + index);
                return;
            }
            _args[index] = value.ToString();
        }
        public void SetValue(int index, UInt32 value)
        {
            if (index >= _count)
            {
                Module.Log.Error("SystemInfoArgs.SetValue index out of range:" + index);
                return;
            }
            _args[index] = value.ToString();
        }
        public void SetValue(int index, String value)
        {
            if (index >= _count)
            {
                Module.Log.Error("SystemInfoArgs.SetValue index out of range:" + index);
                return;
            }
            _args[index] = value;
        }
        public void SetValue(int index, int value)
        {
            if (index >= _count)
            {
                Module.Log.Error("SystemInfoArgs.SetValue index out of range:" + index);
                return;
            }
            _args[index] = value.ToString();
        }

        public void SetValue(int index, long value)
        {
            if (index >= _count)
            {
                Module.Log.Error("SystemInfoArgs.SetValue index out of range:" + index);
                return;
            }
            _args[index] = value.ToString();
        }

        /// <summary>
        /// Returns the stored string, or null when the index is at or past the count; a null
        /// appended to a StringBuilder adds nothing, so the placeholder then expands to nothing.
        /// </summary>
        public String GetValue(int index)
        {
            if (index >= _count)
            {
                Module.Log.Error("SystemInfoArgs.SetValue index out of range:" + index);
                return null;
            }
            return _args[index];
        }
    }
}
