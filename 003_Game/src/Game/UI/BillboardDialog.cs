/*
 * Builds a leaderboard window from child widgets found by path and sends its button events to
 * BillboardLogic.Instance(). That logic pushes text back through the public Set*, item and type
 * methods here. Ranked rows live in a BillboardInfoContainer that holds up to five
 * BillboardInfoItem rows. Category entries live in a UIListCtrl whose views are BillboardTypeItem
 * objects filled from pooled BillboardTypeItemData. Each category entry is keyed in the list by
 * its ushort type, so lookup, update and the click on an entry all travel through that value. The
 * setters check their widget for null, so a missing child turns a call into a no-op.
 */
using UnityEngine;
using Game.GameLogic;
using System.Collections.Generic;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class BillboardDialog : Dialog
    {
        UILabel m_myRank;
        UILabel m_billboardTimeType;
        UILabel m_pageCount;
        UILabel m_refreshState;
        UIButton m_introduceButton;
        UIButton m_leftButton;
        UIButton m_rightButton;
        UIButton m_refreshStateButton;

        /// <summary>
        /// Wraps the ranked rows; the SetTitle*, SetItem and ClearBillboardData calls below forward
        /// to it.
        /// </summary>
        BillboardInfoContainer m_billboardList;
        /// <summary>
        /// Holds one entry per leaderboard category, keyed by BillboardTypeItemData.type.
        /// </summary>
        Engine.UI.UIListCtrl m_billboardTypePanel;

        protected override void Awake()
        {
            base.Awake();

            // get my rank text
            m_myRank = GetChild<UILabel>("MyRank", true);

            // get billboard page count
            m_pageCount = GetChild<UILabel>("PageCount", true);

            // get billboard time type
            m_billboardTimeType = GetChild<UILabel>("BillboardTimeType", true);

            // billboard refresh state text
            m_refreshState = GetChild<UILabel>("RefreshState", true);

            // introduce button
            m_introduceButton = GetChild<UIButton>("IntroduceButton", true);

            // left button
            m_leftButton = GetChild<UIButton>("LeftButton", true);

            // right button
            m_rightButton = GetChild<UIButton>("RightButton", true);

            // refresh button
            m_refreshStateButton = GetChild<UIButton>("RefreshStateButton", true);

            // get billboard
            m_billboardList = AddComponentToChild<BillboardInfoContainer>("BillboardList", true);

            // get billboard type panel
            m_billboardTypePanel = AddComponentToChild<Engine.UI.UIListCtrl>("BillboardTypePanel/Grid", true);
            // The template object from which the listener builds each category entry.
            UnityEngine.GameObject listItemPre = GetChildObject("BillboardTypePanel/Grid/ListItem", true);
            if (m_billboardTypePanel != null)
            {
                // The listener pairs each BillboardTypeItemData added to the panel with a
                // BillboardTypeItem view made from listItemPre.
                m_billboardTypePanel.SetListener(new ListCtrlListener<BillboardTypeItem, BillboardTypeItemData>(listItemPre, m_billboardTypePanel.gameObject));
            }

            if (m_introduceButton != null)
            {
                // The introduce button is wired to a tooltip handler rather than onClick, so
                // BillboardLogic hears about it through the tooltip path.
                m_introduceButton.toolTipHandle += IntroduceButtonToolTip;
            }
            if (m_leftButton != null)
            {
                EventDelegate.Add(m_leftButton.onClick, OnLeftButtonClicked);
            }
            if (m_rightButton != null)
            {
                EventDelegate.Add(m_rightButton.onClick, OnRightButtonClicked);
            }
            if (m_refreshStateButton != null)
            {
                EventDelegate.Add(m_refreshStateButton.onClick, OnRefreshStateButtonClicked);
            }
        }

        void IntroduceButtonToolTip()
        {
            BillboardLogic.Instance().OnIntroduceButtonToolTips();
        }

        void OnLeftButtonClicked()
        {
            BillboardLogic.Instance().OnLeftButtonClicked();
        }

        void OnRightButtonClicked()
        {
            BillboardLogic.Instance().OnRightButtonClicked();
        }

        void OnRefreshStateButtonClicked()
        {
            BillboardLogic.Instance().OnBillboardRefreshStateChange();
        }

        public void SetBillboardTimeType(string text)
        {
            if (m_billboardTimeType != null)
            {
                m_billboardTimeType.text = text;
            }
        }

        public void SetBillboardState(string text)
        {
            if (m_refreshState != null)
            {
                m_refreshState.text = text;
            }
        }

        public void SetBillboardPage(string text)
        {
            if (m_pageCount != null)
            {
                m_pageCount.text = text;
            }
        }

        public void SetMyRank(string text)
        {
            if (m_myRank != null)
            {
                m_myRank.text = text;
            }
        }

        public void SetTitle1(string text)
        {
            if (m_billboardList != null)
            {
                m_billboardList.SetTitle1(text);
            }
        }

        public void SetTitle2(string text)
        {
            if (m_billboardList != null)
            {
                m_billboardList.SetTitle2(text);
            }
        }

        public void SetTitle3(string text)
        {
            if (m_billboardList != null)
            {
                m_billboardList.SetTitle3(text);
            }
        }

        public void SetItem(int itemIndex, string rank_img, string rank, string param1, string param2, string param3)
        {
            if (m_billboardList != null)
            {
                m_billboardList.SetItem(itemIndex, rank_img, rank, param1, param2, param3);
            }
        }

        public void ClearBillboardData()
        {
            if (m_billboardList != null)
            {
                m_billboardList.ClearBillbooardData();
            }
        }

        // billboard type
        public void AddBillboardType(BillboardTypeItemData typeData)
        {
            if (m_billboardTypePanel != null)
            {
                // typeData.type becomes the entry's user-data key. GetItemIndexByUserData and
                // BillboardTypeItemData.IsUserDataEqual later match against it, so it must stay a
                // boxed ushort.
                m_billboardTypePanel.AddItem(typeData, typeData.type, false);
            }
        }

        public void UpdateBillboardType(int index, BillboardTypeItemData typeData)
        {
            if (m_billboardTypePanel != null)
            {
                m_billboardTypePanel.UpdateItemAt(index, typeData);
            }
        }

        /// <summary>
        /// Finds the entry by type instead of by position. For example, if type 3 sits at index 1,
        /// the entry at index 1 is redrawn. An unknown type makes the call return without changing
        /// anything.
        /// </summary>
        public void UpdateBillboardType(BillboardTypeItemData typeData)
        {
            if (m_billboardTypePanel != null)
            {
                int index = m_billboardTypePanel.GetItemIndexByUserData(typeData.type);
                if (index == -1)
                {
                    return;
                }
                m_billboardTypePanel.UpdateItemAt(index, typeData);
            }
        }

        public void RemoveBillboardType(int index)
        {
            if (m_billboardTypePanel != null)
            {
                m_billboardTypePanel.RemoveItem(index);
            }
        }

        public void RemoveAllBillboardType()
        {
            if (m_billboardTypePanel != null)
            {
                m_billboardTypePanel.RemoveAllItem();
            }
        }

        public void SetSelectBillboardType(int index)
        {
            if (m_billboardTypePanel != null)
            {
                m_billboardTypePanel.SetSelItem(index);
            }
        }

        /// <summary>
        /// Returns the type of the entry at index 0. It returns 0 when the panel is missing or
        /// empty, which matches the value BillboardTypeItemData.Reset gives type.
        /// </summary>
        public ushort GetBillboardTypeOfFirstItem()
        {
            if (m_billboardTypePanel != null)
            {
                UIListItem item = m_billboardTypePanel.GetItem(0);
                if (item != null)
                {
                    // The user data was stored as a ushort, by AddItem and by
                    // BillboardTypeItem.Assign, so this unboxing cast matches.
                    return (ushort)item.userData;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// One category entry: it shows the type name, keeps the type as its user data and reports a
    /// tap to BillboardLogic.
    /// </summary>
    public class BillboardTypeItem : UIListItem, IListItemListener<BillboardTypeItemData>
    {
        UILabel m_labelTypeName;

        protected override void Awake()
        {
            base.Awake();

            m_labelTypeName = GetChild<UILabel>("TypeName", true);
        }

        public void Assign(BillboardTypeItemData data)
        {
            // The type is stored first because OnTriggerButton reads it back to tell
            // BillboardLogic which category was chosen.
            SetUserData(data.type);
            SetTypeName(data.typeName);
        }

        private void SetTypeName(string text)
        {
            if (m_labelTypeName != null)
            {
                m_labelTypeName.text = text;
            }
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // The base handling runs before the logic call, and the stored user data is unboxed to
            // the same ushort that Assign put there.
            BillboardLogic.Instance().OnBillboardTypeChange((ushort)GetUserData());
        }
    }

    /// <summary>
    /// Pooled data for one category entry; callers fill type and typeName before adding or updating
    /// the entry.
    /// </summary>
    public class BillboardTypeItemData : SimplePool<BillboardTypeItemData>, IListItemDataListener
    {
        public ushort type;
        public string typeName;

        public BillboardTypeItemData()
        {
        }

        /// <summary>
        /// Returns this so a pooled object can be cleared and used in one expression.
        /// </summary>
        public BillboardTypeItemData Reset()
        {
            type = 0;
            typeName = string.Empty;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed ushort, since unboxing a boxed int to ushort throws
            // InvalidCastException.
            return type == (ushort)userData;
        }

        public void ToPool()
        {
            SimplePool<BillboardTypeItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// Manages three column titles and a fixed set of ranked rows named BillboardItem1 to
    /// BillboardItem5.
    /// </summary>
    public class BillboardInfoContainer : UIComponent
    {
        UILabel m_title1; 
        UILabel m_title2;
        UILabel m_title3;
        List<BillboardInfoItem> m_billboardList;

        protected override void Awake()
        {
            base.Awake();

            m_title1 = GetChild<UILabel>("Name", true);
            m_title2 = GetChild<UILabel>("Job", true);
            m_title3 = GetChild<UILabel>("Other", true);

            m_billboardList = new List<BillboardInfoItem>();
            // Rows start hidden and become visible only once SetItem gives them a non-empty rank.
            for (int i = 0; i < 5; ++i)
            {
                BillboardInfoItem item = AddComponentToChild<BillboardInfoItem>("BillboardItem" + (i + 1), true);
                if (item == null)
                {
                    // A missing child is skipped and is not added to the list, so later rows move
                    // down one index. For example, without BillboardItem2, index 1 refers to
                    // BillboardItem3.
                    continue;
                }

                item.visible = false;
                m_billboardList.Add(item);
            }
        }

        public void SetTitle1(string text)
        {
            if (m_title1 != null)
            {
                m_title1.text = text;
            }
        }

        public void SetTitle2(string text)
        {
            if (m_title2 != null)
            {
                m_title2.text = text;
            }
        }

        public void SetTitle3(string text)
        {
            if (m_title3 != null)
            {
                m_title3.text = text;
            }
        }

        /// <summary>
        /// Writes one row by its position in m_billboardList. An index outside the list is ignored.
        /// </summary>
        public void SetItem(int itemIndex, string rank_img, string rank, string param1, string param2, string param3)
        {
            if (itemIndex < 0 || itemIndex >= m_billboardList.Count)
            {
                return;
            }
            BillboardInfoItem item = m_billboardList[itemIndex];
            if (item == null)
            {
                return;
            }

            // An empty or null rank hides the row, although the other fields are still written.
            // For example, SetItem(2, img, "", a, b, c) hides the third row.
            item.visible = !string.IsNullOrEmpty(rank);
            item.SetRankImg(rank_img);
            item.SetRank(rank);
            item.SetName(param1);
            item.SetJob(param2);
            item.SetOther(param3);
        }

        /// <summary>
        /// Blanks every row's fields through BillboardInfoItem.Reset and then hides the row. The
        /// titles are left as they are.
        /// </summary>
        public void ClearBillbooardData()
        {
            for (int i = 0; i < m_billboardList.Count; ++i)
            {
                BillboardInfoItem item = m_billboardList[i];
                if (item == null)
                {
                    continue;
                }
                item.Reset();
                item.visible = false;
            }
        }

        /// <summary>
        /// Clears the titles as well as every row.
        /// </summary>
        public void Reset()
        {
            SetTitle1(string.Empty);
            SetTitle2(string.Empty);
            SetTitle3(string.Empty);
            ClearBillbooardData();
        }
    }

    /// <summary>
    /// One ranked row: a rank sprite plus rank, name, job and other text.
    /// </summary>
    public class BillboardInfoItem : UIComponent
    {
        UISprite m_rankImg;
        UILabel m_rank;
        UILabel m_name;
        UILabel m_job;
        UILabel m_other;

        protected override void Awake()
        {
            base.Awake();

            m_rankImg = GetChild<UISprite>("RankImg", true);
            m_rank = GetChild<UILabel>("Rank", true);
            m_name = GetChild<UILabel>("Name", true);
            m_job = GetChild<UILabel>("Job", true);
            m_other = GetChild<UILabel>("Other", true);
        }

        public void SetRank(string text)
        {
            if (m_rank != null)
            {
                m_rank.text = text;
            }
        }

        public void SetRankImg(string text)
        {
            if (m_rankImg != null)
            {
                // The string is used as a sprite name, not as a text label.
                m_rankImg.spriteName = text;
            }
        }

        public void SetName(string text)
        {
            if (m_name != null)
            {
                m_name.text = text;
            }
        }

        public void SetJob(string text)
        {
            if (m_job != null)
            {
                m_job.text = text;
            }
        }

        public void SetOther(string text)
        {
            if (m_other != null)
            {
                m_other.text = text;
            }
        }

        /// <summary>
        /// Empties all five fields, including the sprite name, so a reused row shows no stale data.
        /// </summary>
        public void Reset()
        {
            SetRankImg(string.Empty);
            SetRank(string.Empty);
            SetName(string.Empty);
            SetJob(string.Empty);
            SetOther(string.Empty);
        }
    }
}
