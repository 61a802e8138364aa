/*
 * Holds one drag operation's payload (a type, an index and an untyped parameter) and recycles
 * instances through a static list used as a stack. FromPool pops the most recently returned
 * instance or creates a fresh one, and ToPool clears an instance before storing it, so pooled
 * objects come back zeroed.
 */
using System;
using System.Collections.Generic;



namespace Engine.UI
{
    public class DragData
    {
        public Int32 dragType;
        public Int32 dragIndex;
        public object dragParam;

        public DragData()
        {
        }

        /// <summary>
        /// 内存池
        /// </summary>
        static List<DragData> objPool = new List<DragData>();
        public static DragData FromPool()
        {
            DragData data;
            if (objPool.Count > 0)
            {
                data = objPool[objPool.Count - 1];
                objPool.RemoveAt(objPool.Count - 1);
            }
            else
            {
                data = new DragData();
                data.Reset();
            }

            return data;
        }

        public static void ToPool(DragData obj)
        {
            if (obj == null)
                return;

            obj.Reset();
            // The reset runs before this check, so returning an instance that is already pooled
            // still clears it, and the IndexOf scan keeps it from being listed twice.
            if (objPool.IndexOf(obj) != -1)
                return;

            objPool.Add(obj);
        }

        public DragData Reset()
        {
            dragType = 0;
            dragIndex = 0;
            dragParam = null;

            return this;
        }
    }
}
