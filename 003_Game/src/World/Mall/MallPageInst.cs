/*
 * One page of mall items under a pair of class IDs. Assign copies the page header and appends a
 * pooled MallInst for each non-null item record, and Reset returns those items to their pool.
 * CalKey turns the class pair into the dictionary key that MallInstManager uses.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace World.Mall
{
    //商城道具分页
    public class MallPageInst
    {
        ushort _firstClassID;

        ushort _secondClassID;

        string _pageVersion;

        /// <summary>
        /// Owned by this page. Assign fills it and only Reset empties it.
        /// </summary>
        List<MallInst> _items = new List<MallInst>();

        public MallPageInst()
        {

        }

        public static int CalKey(ushort firstClassID, ushort secondClassID)
        {
            // Example: first ID 3 and second ID 12 give 30012. The pair can be read back from the
            // key only while secondClassID stays below 10000.
            return firstClassID * 10000 + secondClassID;
        }

        /// <summary>
        /// Appends without clearing, so the page must be fresh from the pool or reset first, as
        /// MallInstManager does.
        /// </summary>
        public void Assign(MallPageData pageData)
        {
            _firstClassID = pageData.first_class_id;
            _secondClassID = pageData.second_class_id;
            _pageVersion = pageData.page_ver_str;
            List<MallItemData> pageItems = pageData.item_list;
            for (int i = 0; i < pageItems.Count; i++)
            {
                MallItemData itemData = pageItems[i];
                if (null == itemData)
                {
                    continue;
                }
                MallInst inst = MallInst.FromPool();
                // Passes the position i in the server list. After a skipped null record, an item's
                // stored index no longer equals its position in _items.
                inst.Assign(i, itemData);
                _items.Add(inst);
            }
        }

        public ushort GetFirstClassID()
        {
            return _firstClassID;
        }

        public ushort GetSecondClassID()
        {
            return _secondClassID;
        }

        public string GetPageVersion()
        {
            return _pageVersion;
        }

        public List<MallInst> GetData()
        {
            return _items;
        }

        /// <summary>
        /// The index here is the position in _items, not the index stored on the item.
        /// </summary>
        public MallInst GetMallInst(int index)
        {
            if (index < 0 || index >= _items.Count)
            {
                return null;
            }
            return _items[index];
        }

        /// <summary>
        /// Returns the first item with the template ID, or null if there is none.
        /// </summary>
        public MallInst GetMallInst(ushort itemTemplateID)
        {
            foreach (var item in _items)
            {
                if (item != null && item.GetItemTemplateID() == itemTemplateID)
                {
                    return item;
                }
            }
            return null;
        }


        public MallPageInst Reset()
        {
            _firstClassID = 0;
            _secondClassID = 0;
            _pageVersion = string.Empty;

            // Items go back to the MallInst pool before the list is cleared, so no caller should
            // keep using them after the page is reset.
            foreach (var item in _items)
            {
                MallInst.ToPool(item);
            }
            _items.Clear();
            return this;
        }


        static List<MallPageInst> _frees = new List<MallPageInst>();

        public static MallPageInst FromPool()
        {
            MallPageInst result;

            if (_frees.Count > 0)
            {
                result = _frees[_frees.Count - 1];
                _frees.RemoveAt(_frees.Count - 1);
            }
            else
            {
                result = new MallPageInst();
                result.Reset();
            }

            return result;
        }

        public static void ToPool(MallPageInst page)
        {
            if (null == page)
            {
                return;
            }

            page.Reset();

            if (_frees.IndexOf(page) != -1)
            {
                return;
            }

            _frees.Add(page);
        }
    }
}
