/*
 * Singleton that holds the mall's category tree and item pages on the client. UpdateMallClass
 * rebuilds the tree from a catalog message and tells the listener when the catalog version string
 * changes. AddMallPageData stores each page under a key built from its two class IDs; it refills
 * an existing page in place or adds a new one, and notifies the listener either way. Categories
 * and pages are pooled and handed back on Clear. The hot page uses class IDs 65535 and 65535.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace World.Mall
{
    //商城道具信息
    //1.MallClassGroup：商城的类别，包括父类别和子类别（只有2层）
    //MallInst：商城道具
    //MallPageInst：某个类别下的道具
    //MallBuyLimitInst：道具的限购信息，包括时间和次数
    public class MallInstManager : WorldSingleton<MallInstManager>
    {
        //商城监听
        IMallListener _mallListener;

        //商城分类版本
        string _catalogVersion = string.Empty;

        //商城分类
        List<MallClassGroup> _mallClass = new List<MallClassGroup>();

        //目录下的商品集合，
        //key=FirstClassID*10000+Second（如果没有二级，则是0）
        //value=对应分页详细
        Dictionary<int, MallPageInst> _mallItems = new Dictionary<int, MallPageInst>();

        public MallInstManager()
        {
        }

        /// <summary>
        /// Drops everything without notifying the listener. The version is emptied, so the next
        /// catalog with a non-empty version counts as changed.
        /// </summary>
        public void Clear()
        {
            _catalogVersion = string.Empty;
            _ClearMallClass();
            _ClearMallItems();
        }

        /// <summary>
        /// Each root is pooled, which also resets and pools its subcategories.
        /// </summary>
        void _ClearMallClass()
        {
            foreach (var item in _mallClass)
            {
                if (item == null)
                {
                    continue;
                }
                item.Reset();
                MallClassGroup.ToPool(item);
            }
            _mallClass.Clear();
        }

        /// <summary>
        /// Pooling a page also returns its items to the MallInst pool.
        /// </summary>
        void _ClearMallItems()
        {
            foreach (var item in _mallItems)
            {
                var inst = item.Value;
                if (inst == null)
                {
                    continue;
                }
                MallPageInst.ToPool(inst);
            }
            _mallItems.Clear();
        }

        public void SetListener(IMallListener listener)
        {
            _mallListener = listener;
        }

        #region MallClass
        public void UpdateMallClass(MallCatalogData data)
        {
            // Null data leaves the current tree in place.
            if (null == data)
            {
                return;
            }

            _ClearMallClass();

            // Records are handled in list order. Parent ID 0 makes a root; any other record is
            // attached to a root seen earlier, so a subcategory listed before its parent is logged
            // and dropped.
            List<MallClassData> clsDatas = data.class_list;
            if (null != clsDatas)
            {
                for (int i = 0; i < clsDatas.Count; i++)
                {
                    var item = clsDatas[i];
                    if (null == item)
                    {
                        continue;
                    }
                    if (item.parent_class_id == 0)
                    {
                        MallClassGroup root = MallClassGroup.FromPool();
                        root.Assign(item);
                        _mallClass.Add(root);
                    }
                    else
                    {
                        _AddMallSubClass(item, true);
                    }
                }
            }

            // The listener hears of a version change even when the class list is unchanged. It is
            // not told when only the classes change.
            if (_catalogVersion != data.catalog_ver_str)
            {
                _catalogVersion = data.catalog_ver_str;
            
                if (null != _mallListener)
                {
                    _mallListener.ChangeMallCatalogVersion();
                }
            }
            
        }

        /// <summary>
        /// Searches only top-level categories, so a third level cannot be attached, and the first
        /// matching root wins.
        /// </summary>
        void _AddMallSubClass(MallClassData data, bool changeNotify = true)
        {
            if (null == data)
            {
                return;
            }

            foreach (var item in _mallClass)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.GetClassID() == data.parent_class_id)
                {
                    item.AddSubClass(data);
                    return;
                }
            }
            if (changeNotify)
            {
                Module.Log.Error("MallInstManager.AddMallSubClass() no find parent class" + data.parent_class_id);
            }
        }

        public string GetCatalogVersion()
        {
            return _catalogVersion;
        }

        public List<MallClassGroup> GetMallClass()
        {
            // Returns the live list, which is emptied on the next rebuild.
            return _mallClass;
        }

        public MallClassGroup GetFirstMallClass()
        {
            if (_mallClass.Count < 1)
            {
                return null;
            }
            return _mallClass[0];
        }

        #endregion

        #region MallItem
        public void AddMallPageData(MallPageData data)
        {
            int key = MallPageInst.CalKey(data.first_class_id, data.second_class_id);

            MallPageInst pageInst;
            // An existing page object is reset and refilled rather than replaced, so references to
            // it held elsewhere stay valid. The listener gets UpdateMallPageInst in this case and
            // AddMallPageInst for a new key.
            if (_mallItems.TryGetValue(key, out pageInst))
            {
                pageInst.Reset();
                pageInst.Assign(data);
                if (null != _mallListener)
                {
                    _mallListener.UpdateMallPageInst(pageInst);
                }
            }
            else
            {
                pageInst = MallPageInst.FromPool();
                pageInst.Assign(data);
                _mallItems.Add(key, pageInst);
                if (null != _mallListener)
                {
                    _mallListener.AddMallPageInst(pageInst);
                }
            }
        }

        public Dictionary<int, MallPageInst> GetData()
        {
            return _mallItems;
        }

        /// <summary>
        /// Returns null when no page has the key; logging the error is opt-in.
        /// </summary>
        public MallPageInst GetMallPageInst(ushort firstClassID, ushort secondClassID, bool logError = false)
        {
            int key = MallPageInst.CalKey(firstClassID, secondClassID);
            MallPageInst pageInst;
            if (!_mallItems.TryGetValue(key, out pageInst))
            {
                if (logError)
                {
                    Module.Log.Error("MallInstManager.GetMallPageInst no find inst" + key);
                }
            }
            return pageInst;
        }

        //检查某个物品是否是大热门
        public bool IsHotMallItem(ushort firstClassID,ushort secondClassID)
        {
            // The ushort maximum in both IDs marks the hot page, which is the key
            // GetHotMallPageInst reads.
            return firstClassID == 65535 && secondClassID == 65535;
        }

        public string GetHotPageVersion()
        {
            // Gives an empty string until the hot page has arrived.
            MallPageInst pageInst = GetHotMallPageInst();
            if (null == pageInst)
            {
                return string.Empty;
            }
            return pageInst.GetPageVersion();
        }

        public MallPageInst GetHotMallPageInst(bool logError = false)
        {
            // The key is 65535 * 10000 + 65535 = 655415535, which is within int range.
            int key = MallPageInst.CalKey(65535, 65535);
            MallPageInst pageInst;
            if (!_mallItems.TryGetValue(key, out pageInst))
            {
                if (logError)
                {
                    Module.Log.Error("MallInstManager.GetHotMallPageInst no find inst");
                }
            }
            return pageInst;
        }

        #endregion
    }
}
