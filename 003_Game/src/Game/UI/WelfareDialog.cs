/*
 * Hosts the welfare screen as a paged dialog. Eight pages are created from named children and
 * registered with AddPage, and a side list of welfare types chooses among them. Each type row
 * carries its welfareTypeID as user data. When the selection changes, that id is converted to a
 * page index and passed to WelfareLogic. SetCurWelfarePage works the other way, selecting the row
 * whose id equals a page index. Rows are WelfareItem views filled from pooled WelfareItemData,
 * each showing a label, a red point and a status sprite.
 */
using System;






using Engine.UI;

using UnityEngine;

using Table = Game.UI;

using Data;

using Game.GameLogic;



namespace Game.UI

{
    public class WelfareDialog : Table.PageDialog

    {

        #region 页面索引定义

        /// <summary>
        /// These page indexes follow the same order as the AddPage calls in Awake, from sign-in at
        /// 0 to the invest plan at 7.
        /// </summary>
        public const int PAGE_SIGN = 0;                                 //累计签到

        public const int PAGE_GIFT = 1;                                 //福利礼包

        public const int PAGE_EXCHANGE_CODE = 2;                        //兑换码

        public const int PAGE_NOTICE = 3;                               //游戏公告

        public const int PAGE_ONE_YUAN = 4;                             //1元好礼

        public const int PAGE_MONTH_CARD = 5;                           //月卡

        public const int PAGE_GROWTH_FUND = 6;                          //成长基金

        public const int PAGE_INVEST_PLANE = 7;                         //投资计划

        #endregion



        /// <summary>
        /// Holds one row per welfare type; each row's user data is an int welfareTypeID.
        /// </summary>
        UIListCtrl _typeList;



        //签到礼包页面

        SignGiftPage _signPage;



        //福利礼包页面

        GiftBasePage _welfarePage;



        //兑换页面

        ExchangeGiftPage _exchangePage;



        //登录礼包页面

        LivenessPage _loginPage;



        //游戏公告

        public GameNoticePage _noticePage;



        //1元优惠

        OneYuanGiftPage _oneYuanPage;



        //月卡

        MonthCardPage _monthPage;



        // 成长基金

        GiftBasePage _growthPage;



        // 投资计划

        GiftBasePage _planePage;



        public WelfareDialog() : base()

        {



        }

        protected override void Awake()

        {

            base.Awake();



            // 关键不要漏了这个 AddComponentToChild

            _signPage = AddComponentToChild<SignGiftPage>("SignGiftPage");

            // GiftBasePage serves three pages, each bound to its own child object.
            _welfarePage = AddComponentToChild<GiftBasePage>("WelfareGiftPage");

            _exchangePage = AddComponentToChild<ExchangeGiftPage>("ExchangeGiftPage");

            _noticePage = AddComponentToChild<GameNoticePage>("NoticePage");

            _oneYuanPage = AddComponentToChild<OneYuanGiftPage>("OneYuanGiftPage");

            _monthPage = AddComponentToChild<MonthCardPage>("MonthCardPage");

            _growthPage = AddComponentToChild<GiftBasePage>("GrowthFundPage");

            _planePage = AddComponentToChild<GiftBasePage>("InvestPlanPage");



            //领取类型

            {

                _typeList = AddComponentToChild<UIListCtrl>("WelfareTypePanel/Grid");

                GameObject itemRes = GetChildObject("WelfareTypePanel/Grid/ListItem");

                // Uses UnityEngine.Object's bool conversion, which is false for null or a
                // destroyed component.
                if (_typeList)

                {

                    _typeList.SetListener(new ListCtrlListener<WelfareItem, WelfareItemData>(itemRes, _typeList.gameObject));

                }

            }



            //选择UI

            if (_typeList != null)

            {

                _typeList.onChange.Add(new EventDelegate((OnChangePage)));

            }



            //添加所有分页

            AddPage(_signPage);

            AddPage(_welfarePage);

            AddPage(_exchangePage);

            AddPage(_noticePage);

            AddPage(_oneYuanPage);

            AddPage(_monthPage);

            AddPage(_growthPage);

            AddPage(_planePage);

        }





        public SignGiftPage signPage

        {

            get

            {

                return _signPage;

            }

        }



        public GiftBasePage gift

        {

            get

            {

                return _welfarePage;

            }

        }



        public ExchangeGiftPage exchange

        {

            get

            {

                return _exchangePage;

            }

        }



        public GameNoticePage notice

        {

            get

            {

                return _noticePage;

            }

        }



        public OneYuanGiftPage oneYuan

        {

            get

            {

                return _oneYuanPage;

            }

        }



        public MonthCardPage monthCard

        {

            get

            {

                return _monthPage;

            }

        }



        public GiftBasePage growthFund

        {

            get

            {

                return _growthPage;

            }

        }



        public GiftBasePage investPlane

        {

            get

            {

                return _planePage;

            }

        }



        //当分页被改变

        void OnChangePage()

        {

            UIListCtrl uiListCtrl = UIListCtrl.current;

            if (uiListCtrl == null)

            {

                return;

            }



            // The user data is the row's welfareTypeID, so type ids and page indexes must be the
            // same numbers. For example, a row with id 2 selects PAGE_EXCHANGE_CODE.
            object userData = uiListCtrl.GetSelItemUserData();

            if (userData == null)

            {

                return;

            }



            int pageIndex = Convert.ToInt32(userData);



            WelfareLogic.Instance().SetCurWelfarePage(pageIndex);

        }



        public void AddWelfareType(WelfareItemData _data)

        {

            if (_typeList != null)

            {

                // welfareTypeID is boxed as int, which is the type WelfareItemData.IsUserDataEqual
                // unboxes.
                _typeList.AddItem(_data, _data.welfareTypeID);

            }

        }



        //设置当前选中的页签

        public void SetCurWelfarePage(int pageIndex)

        {

            if (_typeList != null)

            {

                // Finds the row whose welfareTypeID equals pageIndex, then selects it by its list
                // position.
                int index = _typeList.GetItemIndexByUserData(pageIndex);

                _typeList.SetSelItem(index);

            }

        }



        //清除所有福利

        public void RemoveAllWelfareType()

        {

            if (_typeList != null)

            {

                _typeList.RemoveAllItem();

            }

        }



        public void UpdateWelfareItem(WelfareItemData _data)

        {

            // Replaces the row with the same welfareTypeID in place. When no row matches, the
            // index is negative and a new row is appended.
            int index = _typeList.GetItemIndexByUserData(_data.welfareTypeID);

            if (index < 0)

            {

                AddWelfareType(_data);

            }

            else if (_typeList != null)

            {

                _typeList.UpdateItemAt(index, _data);

            }

        }



        /// <summary>
        /// Left empty, so tab-bar changes from PageDialog cause no action here. Page changes arrive
        /// through the type list instead.
        /// </summary>
        protected override void OnTabBarChange(int tabIndex)

        {

        }

    }

    /// <summary>
    /// One welfare type row showing a label, an optional red point and a status sprite switch.
    /// </summary>
    public class WelfareItem : global::Engine.UI.UIListItem, global::Engine.UI.IListItemListener<WelfareItemData>

    {

        UILabel _labelText;

        UISprite _redPoint;

        NGUIExtension.UISpriteSwitch _status;



        public WelfareItem() : base()

        {

        }



        protected override void Awake()

        {

            base.Awake();





            { _labelText = GetChild<UILabel>("WelfareType"); }



            { _redPoint = GetChild<UISprite>("RedPoint"); }



            { _status = GetChild<NGUIExtension.UISpriteSwitch>("Status"); }

        }



        public void Assign(WelfareItemData _data)

        {

            SetTypeText(_data.welfareType);

            // The row's user data is welfareTypeID, the same key that rows are added and matched
            // by.
            SetUserData(_data.welfareTypeID);

            SetRedPoint(_data.redPoint);



            if (_status != null)

            {

                // The ushort status is passed to the sprite switch unchanged.
                _status.SetActive(_data.status);

            }

        }



        void SetTypeText(string str)

        {

            if (_labelText != null)

            {

                _labelText.text = str;

            }

        }



        void SetRedPoint(bool val)

        {

            if (_redPoint != null)

            {

                _redPoint.isVisible = val;

            }

        }

    }

    /// <summary>
    /// Pooled row data. welfareTypeID is both the list key and the page index that OnChangePage
    /// sends on.
    /// </summary>
    public class WelfareItemData : Engine.Pool.SimplePool<WelfareItemData>, global::Engine.UI.IListItemDataListener, Engine.Pool.IPool<WelfareItemData>

    {

        public string welfareType;

        public int welfareTypeID;

        public bool redPoint;

        public ushort status;





        public WelfareItemData() : base()

        {



        }



        /// <summary>
        /// Returns this so the reset can be chained.
        /// </summary>
        public new WelfareItemData Reset()

        {

            welfareType = string.Empty;

            welfareTypeID = 0;

            redPoint = false;



            return this;

        }



        public bool IsUserDataEqual(object userData)

        {

            // Expects a boxed int; any other boxed type throws InvalidCastException.
            return welfareTypeID == (int)userData;

        }



        public new void ToPool()

        {

            Engine.Pool.SimplePool<WelfareItemData>.ToPool(this);

        }

    }

}
