/*
 * Shows a preview list of wing levels together with name and level labels and an avatar container.
 * Rows are keyed by wingLevel: AddWing stores it as user data, and SetSelectWing finds a row by
 * that level. Clicking a row sends its level to WingLogic.OnSelectPreviewWing. Row data comes from
 * a pool held in a static list on WingPreviewListItemData.
 */
using UnityEngine;


using System.Collections.Generic;

using Engine.UI;

using Table = Game.UI;

using Core;



#region 幻武预览界面

namespace Game.UI

{
    public class WingPreviewDialog : Table.Dialog

    {

        ListCtrlListener<WingPreviewListItem, WingPreviewListItemData> _wingListListener;

        UIListCtrl _wingList;

        UILabel _wingName;

        UILabel _level;

        GameObject _avatarContainer;





        public WingPreviewDialog()

            : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();



            //炫武列表

            { _wingList = AddComponentToChild<UIListCtrl>("SubPanel/WingList"); }

            GameObject listItemRes = GetChildObject("SubPanel/WingList/ListItem");

            // The listener is kept in a field as well as being set on the list.
            _wingListListener = new ListCtrlListener<WingPreviewListItem, WingPreviewListItemData>(listItemRes, _wingList.gameObject);

            _wingList.SetListener(_wingListListener);

            //头像容器

            { _avatarContainer = GetChildObject("AvatarContainer"); }

            //炫武名称

            { _wingName = GetChild<UILabel>("WingName"); }

            //炫武等级

            { _level = GetChild<UILabel>("WingLevel"); }

        }



        public GameObject avatarContainer

        {

            get

            {

                return _avatarContainer;

            }

        }



        public void SetWingName(string name)

        {

            if (_wingName != null)

            {

                _wingName.text = name;

            }

        }



        public void SetWingLevel(string level)

        {

            if (_level != null)

            {

                _level.text = level;

            }

        }



        public void RemoveAllWing()

        {

            if (_wingList != null)

            {

                _wingList.RemoveAllItem();

            }

        }





        public void AddWing(WingPreviewListItemData _data)

        {

            if (_wingList != null)

            {

                // wingLevel is boxed as ushort, and IsUserDataEqual unboxes it as ushort.
                _wingList.AddItem(_data, _data.wingLevel);

            }

        }



        public void SetSelectWing(ushort level)

        {

            if (_wingList != null)

            {

                // level is boxed as a ushort here, matching the key AddWing stores; a boxed int
                // would fail to unbox in IsUserDataEqual.
                int index = _wingList.GetItemIndexByUserData(level);

                _wingList.SetSelItem(index);

            }

        }

    }

    public class WingPreviewListItem : Engine.UI.UIListItem, IListItemListener<WingPreviewListItemData>

    {

        UILabel _name;

        /// <summary>
        /// Copied from the data in Assign so that the click handler can report the level without
        /// keeping the data object.
        /// </summary>
        ushort _level;



        public WingPreviewListItem()

            : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();



            { _name = GetChild<UILabel>("WingName"); }

        }



        /// <summary>
        /// Runs the base button behaviour first, then reports this row's level as the selected
        /// preview.
        /// </summary>
        protected override void OnTriggerButton()

        {

            //类默认行为

            base.OnTriggerButton();



            //选择该炫武项

            GameLogic.WingLogic.Instance().OnSelectPreviewWing(_level);

        }



        public void Assign(WingPreviewListItemData _data)

        {

            _level = _data.wingLevel;

            _name.text = _data.wingName;

        }

    }

    public class WingPreviewListItemData : IListItemDataListener

    {

        public ushort wingLevel;

        public string wingName;



        public WingPreviewListItemData()

        {



        }



        #region 池逻辑



        public bool IsUserDataEqual(object userData)

        {

            return wingLevel == (ushort)userData;

        }

        //炫武列表项数据池

        static List<WingPreviewListItemData> _itemPool = new List<WingPreviewListItemData>();

        //从池中请求

        public static WingPreviewListItemData FromPool()

        {

            // Takes the last item in the pool, so the most recently returned item is reused first
            // and removing it is cheap. A new item is created and reset only when the pool is
            // empty.
            WingPreviewListItemData itemData;

            if (_itemPool.Count > 0)

            {

                itemData = _itemPool[_itemPool.Count - 1];

                _itemPool.RemoveAt(_itemPool.Count - 1);

            }

            else

            {

                itemData = new WingPreviewListItemData();

                itemData.Reset();

            }



            return itemData;

        }

        //从使用列表中归还到池中

        public static void ToPool(WingPreviewListItemData itemData)

        {

            // A null item is ignored.
            if (itemData == null)

                return;



            //归零重置一次

            itemData.Reset();

            // Reset runs before the duplicate check. An item already in the pool is cleared again
            // but not added a second time, and IndexOf scans the whole pool on every return.
            if (_itemPool.IndexOf(itemData) != -1)

            {

                return;

            }



            _itemPool.Add(itemData);

        }



        /// <summary>
        /// Returns this so the reset can be chained.
        /// </summary>
        public WingPreviewListItemData Reset()

        {

            wingLevel = 0;

            wingName = string.Empty;



            return this;

        }

        public void ToPool()

        {

            // Calls the static overload, which resets the item and returns it to the pool.
            ToPool(this);

        }

        #endregion

    }

}

#endregion
