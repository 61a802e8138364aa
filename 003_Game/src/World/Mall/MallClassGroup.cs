/*
 * A mall category with its subcategories, forming a tree two levels deep. Assign copies a category
 * record, AddSubClass builds a child from a pooled instance, and Reset resets each child and hands
 * it back to the shared free list.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace World.Mall
{
    //商城的类别，包括父类别和子类别（只有2层）
    public class MallClassGroup
    {
        /// <summary>
        /// Zero for a top-level category, which is how MallInstManager picks its roots.
        /// </summary>
        private ushort _parentClassID;

        private ushort _classID;

        private string _className;

        List<MallClassGroup> _subList = new List<MallClassGroup>();

        public MallClassGroup()
        {

        }

        public void Assign(MallClassData data)
        {
            _parentClassID = data.parent_class_id;
            _classID = data.class_id;
            _className = data.class_name;
        }

        public ushort GetParentClassID()
        {
            return _parentClassID;
        }

        public ushort GetClassID()
        {
            return _classID;
        }

        public string GetClassName()
        {
            return _className;
        }

        /// <summary>
        /// The child comes from the pool and belongs to this group until Reset returns it.
        /// </summary>
        public void AddSubClass(MallClassData data)
        {
            MallClassGroup cls = MallClassGroup.FromPool();
            cls.Assign(data);
            _subList.Add(cls);
        }

        public List<MallClassGroup> GetAllSubClass()
        {
            // Returns the live list, so callers see later additions and the clear done by Reset.
            return _subList;
        }

        public MallClassGroup GetSubClass(int index)
        {
            // Out-of-range indices, including negative ones, give null.
            if (index < 0 || index >= _subList.Count)
            {
                return null;
            }
            return _subList[index];
        }

        static List<MallClassGroup> _frees = new List<MallClassGroup>();

        /// <summary>
        /// Each child is reset and pooled before the list is cleared. A child reference kept
        /// elsewhere becomes a pooled object once its parent is reset.
        /// </summary>
        public MallClassGroup Reset()
        {
            _parentClassID = 0;
            _classID = 0;
            _className = string.Empty;

            foreach (var groud in _subList)
            {
                if (groud == null)
                {
                    continue;
                }
                groud.Reset();
                ToPool(groud);
            }
            _subList.Clear();
            return this;
        }

         public static MallClassGroup FromPool()
        {
            MallClassGroup result;

            if (_frees.Count > 0)
            {
                result = _frees[_frees.Count - 1];
                _frees.RemoveAt(_frees.Count - 1);
            }
            else
            {
                result = new MallClassGroup();
                result.Reset();
            }

            return result;
        }

        public static void ToPool(MallClassGroup cls)
        {
            if (null == cls)
            {
                return;
            }

            cls.Reset();

            // Stops one group from being listed twice and handed out twice.
            if (_frees.IndexOf(cls) != -1)
            {
                return;
            }

            _frees.Add(cls);
        }
    }
}
