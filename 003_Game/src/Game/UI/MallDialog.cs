/*
 * Drives the mall screen: a category list, a hot-item list and a paged item list, plus currency
 * labels, a recharge button and an avatar slot. MallDialog only displays data and forwards input.
 * Category selection, page changes, recharge and avatar reset go to MallLogic, which fills the
 * lists back through the Add, Update and Remove methods. Each list row is bound to a pooled data
 * object whose ushort key is stored as the row's user data: secondClassID for categories and
 * itemIndex for items. Updates and removals find rows by that key. MallItem rows read the key back
 * on each click and choose the hot or normal MallLogic call from the isHot flag stored when the
 * row was assigned.
 */
using Ark4;
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Game;
using Game.GameLogic;

namespace Game.UI
{
	// 对话框
	public class MallDialog : Dialog
	{
		// 成员变量
		private UIListCtrl m_MallCategoryPanelListCtrl;		// 商城分类面板
		private UIListCtrl m_HotMallCategoryPanelListCtrl;	// 热卖商品分类面板
		private UIListCtrl m_MallCategoryListCtrl;			// 商城分类列表
		private UILabel m_SmoneyLabel;						// 钻石
		private UILabel m_BindSmoneyLabel;					// 绑钻
		private UILabel m_ItemTokenLabel;					// 代币数量
		private UIButton m_RechargeButton;					// 充值按钮
		private UIButton m_ResetAvatarButton;				// 重置模型的按钮
		private UISpinButton m_PageCountSpinButton;			// 商品列表页的当前页数
		private GameObject m_AvatarContainer;				// 角色模型的Container对象

		// 构造函数
		public MallDialog()
		{}

		protected override void Awake()
		{
			// 调用父类方法
			base.Awake();
		
			// 初始化成员数据 ---------------------------------------
			m_MallCategoryPanelListCtrl = AddComponentToChild<UIListCtrl>("ClassPanel/Grid",true);
			// The ListItem child under each Grid is the template handed to the list listener,
			// which pairs a row type with its data type: MallClassItem with MallClassItemData
			// here, and MallItem with UIMallItemData for the two item lists.
			GameObject itemTemplate = GetChildObject("ClassPanel/Grid/ListItem", true);
			if (null != m_MallCategoryPanelListCtrl)
			{
				// 添加选中改变事件
				m_MallCategoryPanelListCtrl.SetListener(
					new ListCtrlListener<MallClassItem, MallClassItemData>(itemTemplate, m_MallCategoryPanelListCtrl.gameObject));
				// Only the category panel gets a change handler; rows in the two item lists handle
				// their own clicks.
				EventDelegate.Add(m_MallCategoryPanelListCtrl.onChange, OnChangeMallClassSelection);
			}

			m_HotMallCategoryPanelListCtrl = AddComponentToChild<UIListCtrl>("HotMallItemPanel/Grid", true);
			itemTemplate = GetChildObject("HotMallItemPanel/Grid/ListItem", true);
			if (null != m_HotMallCategoryPanelListCtrl)
			{
				m_HotMallCategoryPanelListCtrl.SetListener(
					new ListCtrlListener<MallItem, UIMallItemData>(itemTemplate, m_HotMallCategoryPanelListCtrl.gameObject));
			}

			m_MallCategoryListCtrl = AddComponentToChild<UIListCtrl>("MallItemPanel/Grid", true);
			itemTemplate = GetChildObject("MallItemPanel/Grid/ListItem", true);
			if (null != m_MallCategoryListCtrl)
			{
				m_MallCategoryListCtrl.SetListener(
					new ListCtrlListener<MallItem, UIMallItemData>(itemTemplate, m_MallCategoryListCtrl.gameObject));
			}

			m_SmoneyLabel = GetChild<UILabel>("Smoney", true);
			m_BindSmoneyLabel = GetChild<UILabel>("BindSmoney", true);
			m_ItemTokenLabel = GetChild<UILabel>("ItemToken", true);
			m_RechargeButton = GetChild<UIButton>("RechargeButton", true);
			m_ResetAvatarButton = GetChild<UIButton>("ResetAvatarButton", true);
			// Returned by GetAvatarContainer so the avatar preview can be placed under this
			// object.
			m_AvatarContainer = GetChildObject("AvatarContainer/AvatarPos", true);

			m_PageCountSpinButton = AddComponentToChild<UISpinButton>("PageCount", true);
			if (null != m_PageCountSpinButton)
			{
				// Both arrows forward the value the spinner reports to MallLogic.SetCurPage.
				// SetTotalPage and SetCurPage set its range and value from outside.
				m_PageCountSpinButton.SetShowType(1);
				m_PageCountSpinButton.decreaseHandle = DecreaseCurPage;
				m_PageCountSpinButton.increaseHandle = IncreaseCurPage;
			}

			// 添加充值按钮点击事件
			if (null != m_RechargeButton)
			{
				EventDelegate.Add(m_RechargeButton.onClick, OnClickedRechargeButton);
			}

			// 添加重置模型按钮点击事件
			if (null != m_ResetAvatarButton)
			{
				EventDelegate.Add(m_ResetAvatarButton.onClick, OnClickedResetAvatarButton);
			}

			// Only when GameConfig.REVIEW is set does the recharge button's visibility follow
			// SystemParamLogic; otherwise it is left as found.
			if (GameConfig.REVIEW)
			{
				bool showVIP = SystemParamLogic.Instance().IsShowVIPButton();
				SetShowChargeButton(showVIP);
			}
		}
		
		/// <summary>
		/// Called only from the review branch in Awake.
		/// </summary>
		private void SetShowChargeButton(bool visible)
		{
			if (m_RechargeButton != null)
			{
				m_RechargeButton.isVisible = visible;
			}
		}

		public void SetTotalPage(int iTotal)
		{
			if (m_PageCountSpinButton != null)
			{
				m_PageCountSpinButton.SetMaxCount(iTotal);
			}
		}

		public void SetCurPage(int iCur)
		{
			if (m_PageCountSpinButton != null)
			{
				m_PageCountSpinButton.SetCurCount(iCur);
			}
		}

		private void DecreaseCurPage(int value)
		{
			MallLogic.Instance().SetCurPage(value);
		}
		
		private void IncreaseCurPage(int value)
		{
			MallLogic.Instance().SetCurPage(value);
		}

		private void OnClickedRechargeButton()
		{
			MallLogic.Instance().OnClickedRechargeButton();
		}

		private void OnClickedResetAvatarButton()
		{
			MallLogic.Instance().OnTriggerResetAvatar();
		}

		private void OnChangeMallClassSelection()
		{
			// UIListCtrl.current is the list that raised the change event. Only the category panel
			// registers this handler.
			UIListCtrl listCtrl = UIListCtrl.current;
			if(listCtrl == null)
			{
				return;
			}

			int index = listCtrl.GetSelItem();
			// -1 means nothing is selected, so no category change is sent.
			if(index == -1)
			{
				return;
			}

			// The index is the row position in the category list, not its secondClassID.
			MallLogic.Instance().OnChangeMallClass(index);
		}

		public GameObject GetAvatarContainer()
		{
			return m_AvatarContainer;
		}

		public void SetSmoney(string smoney)
		{
			if (m_SmoneyLabel != null)
			{
				m_SmoneyLabel.text = smoney;
			}
		}

		public void SetBindSmoney(string bindSmoney)
		{
			if (m_BindSmoneyLabel != null)
			{
				m_BindSmoneyLabel.text = bindSmoney;
			}
		}

		public void SetItemToken(string itemToken)
		{
			if (m_ItemTokenLabel != null)
			{
				m_ItemTokenLabel.text = itemToken;
			}
		}

		public void SetSelectMallClass(int mallClassItemIndex)
		{
			if (m_MallCategoryPanelListCtrl != null)
			{
				// Takes a row position, the same kind of index OnChangeMallClassSelection reports.
				m_MallCategoryPanelListCtrl.SetSelItem(mallClassItemIndex);
			}
		}

		public void AddMallClassItem(MallClassItemData mallClassItemData)
		{
			if (m_MallCategoryPanelListCtrl != null)
			{
				// secondClassID becomes the row's user data, the key that UpdateMallClassItem
				// looks up.
				m_MallCategoryPanelListCtrl.AddItem(mallClassItemData, mallClassItemData.secondClassID);
			}
		}

		public void UpdateMallClassItem(MallClassItemData mallClassItemData)
		{
			if (m_MallCategoryPanelListCtrl != null)
			{
				// Add-or-update: a key not yet in the list (-1) appends a new row; otherwise the
				// existing row is reassigned in place. For example, updating secondClassID 5 twice
				// leaves one row, not two.
				int iItemIndex = m_MallCategoryPanelListCtrl.GetItemIndexByUserData(mallClassItemData.secondClassID);
				if (iItemIndex == -1)
				{
					m_MallCategoryPanelListCtrl.AddItem(mallClassItemData, mallClassItemData.secondClassID);
				}
				else
				{
					m_MallCategoryPanelListCtrl.UpdateItemAt(iItemIndex, mallClassItemData);
				}
			}
		}

		public void RemoveAllMallClassItem()
		{
			if (m_MallCategoryPanelListCtrl != null)
			{
				m_MallCategoryPanelListCtrl.RemoveAllItem();
			}
		}

		public void AddHotMallItem(UIMallItemData mallItemData)
		{
			if (m_HotMallCategoryPanelListCtrl != null)
			{
				// Keyed by itemIndex, like the normal item list; RemoveHotMallItem takes the same
				// key.
				m_HotMallCategoryPanelListCtrl.AddItem(mallItemData, mallItemData.itemIndex);
			}
		}

		public void UpdateHotMallItem(UIMallItemData mallItemData)
		{
			if (m_HotMallCategoryPanelListCtrl != null)
			{
				// Same add-or-update pattern as UpdateMallClassItem, keyed on itemIndex.
				int iItemIndex = m_HotMallCategoryPanelListCtrl.GetItemIndexByUserData(mallItemData.itemIndex);
				if (iItemIndex == -1)
				{
					m_HotMallCategoryPanelListCtrl.AddItem(mallItemData, mallItemData.itemIndex);
				}
				else
				{
					m_HotMallCategoryPanelListCtrl.UpdateItemAt(iItemIndex, mallItemData);
				}
			}
		}

		public void RemoveHotMallItem(ushort itemIndex)
		{
			if (m_HotMallCategoryPanelListCtrl != null)
			{
				// Removal is by the itemIndex key, not by row position.
				m_HotMallCategoryPanelListCtrl.RemoveItemByUserData(itemIndex);
			}
		}

		public void RemoveAllHotMallItem()
		{
			if (m_HotMallCategoryPanelListCtrl != null)
			{
				m_HotMallCategoryPanelListCtrl.RemoveAllItem();
			}
		}

		public void AddMallItem(UIMallItemData mallItemData)
		{
			if (m_MallCategoryListCtrl != null)
			{
				m_MallCategoryListCtrl.AddItem(mallItemData, mallItemData.itemIndex);
			}
		}

		public void UpdateMallItem(UIMallItemData mallItemData)
		{
			if (m_MallCategoryListCtrl != null)
			{
				// Same add-or-update by itemIndex as the hot list.
				int iItemIndex = m_MallCategoryListCtrl.GetItemIndexByUserData(mallItemData.itemIndex);
				if (iItemIndex == -1)
				{
					m_MallCategoryListCtrl.AddItem(mallItemData, mallItemData.itemIndex);
				}
				else
				{
					m_MallCategoryListCtrl.UpdateItemAt(iItemIndex, mallItemData);
				}
			}
		}

		public void RemoveMallItem(ushort itemIndex)
		{
			if (m_MallCategoryListCtrl != null)
			{
				m_MallCategoryListCtrl.RemoveItemByUserData(itemIndex);
			}
		}

		public void RemoveAllMallItem()
		{
			if (m_MallCategoryListCtrl != null)
			{
				m_MallCategoryListCtrl.RemoveAllItem();
			}
		}
	}	// class MallDialog
	
	// 商城分类的列表项
	public class MallClassItem : UIListItem, IListItemListener<MallClassItemData>
	{
		// 成员变量
		private UILabel m_CategoryNameLabel;		// 分类的名称
		
		public MallClassItem()
		{}
		
		protected override void Awake()
		{
			// 调用父类方法
			base.Awake();
			
			// 初始化变量 --------------------------
			m_CategoryNameLabel = GetChild<UILabel>("ClassName", true);
		}

		//--------------------------------------------
		// 功能：根据传入的商城分类信息更新控件数据
		//--------------------------------------------
		public void Assign(MallClassItemData mallClassItemData)
		{
			// Stores secondClassID as the row's user data, the same key the dialog uses for
			// lookups and removals.
			SetUserData(mallClassItemData.secondClassID);
			SetCategoryName(mallClassItemData.className);
		}

		private void SetCategoryName(string strName)
		{
			if (m_CategoryNameLabel != null)
			{
				m_CategoryNameLabel.text = strName;
			}
		}
	}

	/// <summary>
	/// Pooled row data for a category. Reset returns this so a pooled instance can be cleared and
	/// filled in one expression, and ToPool hands it back to the pool. Only secondClassID and
	/// className reach the row.
	/// </summary>
	public class MallClassItemData : Engine.Pool.SimplePool<MallClassItemData>, IListItemDataListener
	{
		// 成员变量
		public ushort firstClassID;		// 一级分类ID
		public ushort secondClassID;	// 二级分类ID
		public string className;		// 分类名称

		// 恢复到默认数值
		public MallClassItemData Reset()
		{
			firstClassID = 0;
			secondClassID = 0;
			className = string.Empty;
			return this;
		}

		//--------------------------------------------
		// 功能：判断传入的用户自定义数据是否和MallClassItemData对象的相同
		//--------------------------------------------
		public bool IsUserDataEqual(object userData)
		{
            // Unboxing requires userData to be a boxed ushort; a boxed int throws, and so does
            // null. Every key the dialog passes is a ushort field.
            return secondClassID == (ushort)userData;
		}

		//--------------------------------------------
		// 功能：扔进对象池
		//--------------------------------------------
		public void ToPool()
		{
			Engine.Pool.SimplePool<MallClassItemData>.ToPool(this);
        }
	}

	// 商城商品的列表项
	public class MallItem : UIListItem, IListItemListener<UIMallItemData>
	{
		// 成员数据
		private bool m_IsHotMallItem = false;					// 是否是热卖商品
		private UIItemSlot m_MallItemIcon;						// 商品图标
		private UILabel m_MallItemName;							// 商品名称
		private UILabel m_OriPriceInfo;							// 原价描述
		private UILabel m_OriPrice;								// 原价价格
		private UISprite m_OriPriceImg;							// 原价货币类型图片
		private UILabel m_PriceInfo;							// 现价描述
		private UILabel m_Price;								// 现价价格
		private UISprite m_PriceImg;							// 现价货币类型图片
		private UIButton m_TryEquipButton;						// 试装按钮
		private UIButton m_BuyButton;							// 购买按钮
		private UILabel m_DailyLimitCount;						// 商品的每天限购剩余数量
		private UILabel m_PeriodLimitCount;						// 商品的期间限购剩余数量
		private UIDigitCountDown m_Limittime;					// 商品的期间限购时间

		// 构造函数
		public MallItem()
		{}

		protected override void Awake()
		{
			// 调用父类方法
			base.Awake();

			// 初始化变量 ---------------------------------------------
			m_MallItemIcon = AddComponentToChild<UIItemSlot>("ItemSlot", true);
			m_MallItemName = GetChild<UILabel>("ItemName", true);
			m_OriPriceInfo = GetChild<UILabel>("OriPriceInfo", true);
			m_OriPrice = GetChild<UILabel>("OriPrice", true);
			m_OriPriceImg = GetChild<UISprite>("OriPriceImg", true);
			m_PriceInfo = GetChild<UILabel>("PriceInfo", true);
			m_Price = GetChild<UILabel>("Price", true);
			m_PriceImg = GetChild<UISprite>("PriceImg", true);
			// These four widgets use the one-argument lookup, and every later use of them is
			// null-checked, so the row still works when its template lacks them.
			m_TryEquipButton = GetChild<UIButton>("TryEquipButton");
			m_BuyButton = GetChild<UIButton>("BuyButton", true);

			m_DailyLimitCount = GetChild<UILabel>("DailyLimitCount");
			m_PeriodLimitCount = GetChild<UILabel>("PeriodLimitCount");
			m_Limittime = AddComponentToChild<UIDigitCountDown>("LimitTime");

			if (m_Limittime != null)
            {
				// The countdown format comes from GlobalStringData.MALL_LIMIT_END_TIME; Assign
				// then sets visibility and remaining time for each row.
				m_Limittime.SetTextFormat(GlobalStringData.MALL_LIMIT_END_TIME);
            }
			
			// 添加商品图标、购买按钮、试装按钮的点击事件
			if(m_MallItemIcon != null)
			{
				EventDelegate.Add(m_MallItemIcon.onClick, OnClickedMallItemIcon);
			}

			if (m_BuyButton != null)
			{
				EventDelegate.Add(m_BuyButton.onClick, OnClickedBuyButton);
			}

			if (m_TryEquipButton != null)
			{
				EventDelegate.Add(m_TryEquipButton.onClick, OnClickedTryEquip);
			}
		}

		//--------------------------------------------
		// 功能：根据传入的商城商品的信息更新控件数据
		//--------------------------------------------
		public void Assign(UIMallItemData itemData)
		{
			// The row key and hot flag stored here are read back by every click handler, so a
			// reused row reports the data it was last assigned.
			SetUserData(itemData.itemIndex);
			m_IsHotMallItem = itemData.isHot;
			// Quality indexes the global quality sprite and effect tables in SetItemSlot, so it
			// must be a valid index into both.
			SetItemSlot(UIAssets.GetItemAtlas(itemData.itemTemplate), itemData.itemTemplate.Icon, itemData.itemCount,
				itemData.itemTemplate.Quality, itemData.itemTemplate.GetLevelSpriteIndex());
			SetItemName(itemData.itemTemplate.Name);
			SetOriPrice(itemData.oriPrice);
			SetOriPriceImg(itemData.priceImg);
			SetOriPriceVisible(itemData.oriPriceVisible);
			SetPrice(itemData.price);
			SetPriceImg(itemData.priceImg);
			SetTryEquipVisible(itemData.isTryEquip);

			if (m_Limittime != null)
            {
				m_Limittime.isVisible = itemData.showLimitTime;
				// The remaining time is passed even when the countdown is hidden.
				m_Limittime.SetRemainTime(itemData.limitRemainTime);
			}

			if (m_DailyLimitCount != null)
            {
				m_DailyLimitCount.text = itemData.dailyLimitCount;
			}

			if (m_PeriodLimitCount != null)
			{
				m_PeriodLimitCount.text = itemData.periodLimitCount;
			}
		}

		// 点击商品的购买按钮的时候触发
		private void OnClickedBuyButton()
		{
			// Hot rows go to the hot buy path and normal rows to the regular one; both receive the
			// row's ushort key, which is its itemIndex.
			if (m_IsHotMallItem)
			{
				MallLogic.Instance().OnClickedHotBuyButton((ushort)GetUserData());
			}
			else
			{
				MallLogic.Instance().OnClickedBuyButton((ushort)GetUserData());
			}
		}

		// 点击商城商品的图标的时候触发
		private void OnClickedMallItemIcon()
		{
			if (m_IsHotMallItem)
			{
				MallLogic.Instance().OnClickedHotMallItemIcon((ushort)GetUserData());
			}
			else
			{
				MallLogic.Instance().OnClickedMallItemTemplateIcon((ushort)GetUserData());
			}
		}
		
		// 点击商品的试装按钮的时候触发
		private void OnClickedTryEquip()
		{
				// Unlike buy and icon clicks, one MallLogic method handles both kinds of row and
				// receives the hot flag as an argument.
				MallLogic.Instance().OnClickedTryEquipButton(m_IsHotMallItem, (ushort)GetUserData());
			}
		
		private void SetItemSlot(UIAtlas itemAtlas, string icon, string count, ushort quality, ushort level)
		{
			if (m_MallItemIcon != null)
			{
				m_MallItemIcon.SetAtlas(itemAtlas);
				m_MallItemIcon.SetIcon(icon);
				m_MallItemIcon.SetCount(count);
				// Quality is cast to int for indexing; a value beyond either table throws.
				m_MallItemIcon.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)quality]);
				m_MallItemIcon.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)quality]);
				m_MallItemIcon.SetLevel(level);
			}
		}
		
		private void SetItemName(string itemName)
		{
			if (m_MallItemName != null)
			{
				m_MallItemName.text = itemName;
			}
		}

		private void SetOriPrice(string oriPrice)
		{
			if (m_OriPrice != null)
			{
				m_OriPrice.text = oriPrice;
			}
		}

		private void SetOriPriceImg(string strPriceImg)
		{
			if (m_OriPriceImg != null)
			{
				m_OriPriceImg.spriteName = strPriceImg;
			}
		}

		private void SetOriPriceVisible(bool visible)
		{
			if (m_OriPriceInfo != null)
			{
				m_OriPriceInfo.isVisible = visible;
			}

			if (m_OriPrice != null)
			{
				m_OriPrice.isVisible = visible;
			}

			if (m_OriPriceImg != null)
			{
				m_OriPriceImg.isVisible = visible;
			}
		}

		private void SetPrice(string price)
		{
			if (m_Price != null)
			{
				m_Price.text = price;
			}
		}

		private void SetPriceImg(string priceImg)
		{
			if (m_PriceImg != null)
			{
				m_PriceImg.spriteName = priceImg;
			}
		}

		private void SetPriceVisible(bool visible)
		{
			if (m_PriceInfo != null)
			{
				m_PriceInfo.isVisible = visible;
			}

			if (m_Price != null)
			{
				m_Price.isVisible = visible;
			}

			if (m_PriceImg != null)
			{
				m_PriceImg.isVisible = visible;
			}
		}

		private void SetTryEquipVisible(bool visible)
		{
			if (m_TryEquipButton != null)
			{
				m_TryEquipButton.isVisible = visible;
			}
		}
	}

	//--------------------------------------------
	// 功能：MallItem的Data
	//--------------------------------------------
	public class UIMallItemData : Engine.Pool.SimplePool<UIMallItemData>, IListItemDataListener
	{
		// 成员变量
		public ushort itemIndex;				// 商城商品或者热卖商品的ID
		/// <summary>
		/// Copied into the row by Assign; it decides which MallLogic calls the row's clicks use.
		/// </summary>
		public bool isHot;						// 是否是热卖商品
		public string itemCount;				// 商品的数量
		public string oriPrice;					// 原价
		public string oriPriceImg;				// 原价前面显示的货币图片
		public bool oriPriceVisible;			// 是否显示原价
		public string price;					// 现价
		public string priceImg;					// 现价前面显示的货币图片
		public bool priceVisible;				// 是否显示现价
		public bool isTryEquip;					// 是否可以试换
		public ItemTemplate itemTemplate;		// 商品的ItemTemplate
		public bool showLimitTime;				// 是否显示商品的限时
		public int limitRemainTime;				// 商品的期限剩余时间
		public string limitTime;				// 限时
		public string dailyLimitCount;			// 每日限购数量
		public string periodLimitCount;			// 期间限购数量

		// 恢复到默认数值
		public UIMallItemData Reset()
		{
			// Both visibility flags reset to true and the rest to empty or zero, so a pooled
			// instance shows both prices unless the caller hides them.
			itemIndex = 0;
			isHot = false;
			oriPrice = string.Empty;
			oriPriceImg = string.Empty;
			oriPriceVisible = true;
			price = string.Empty;
			priceImg = string.Empty;
			priceVisible = true;
			isTryEquip = false;
			itemTemplate = null;
			showLimitTime = false;
			limitRemainTime = 0;
			dailyLimitCount = string.Empty;
			periodLimitCount = string.Empty;

			return this;
		}

		//--------------------------------------------
		// 功能：判断传入的用户自定义数据是否和UIMallItemData对象的相同
		//--------------------------------------------
		public bool IsUserDataEqual(object userData)
		{
            // Same boxed-ushort rule as MallClassItemData, keyed by itemIndex.
            return itemIndex == (ushort)userData;
		}

		//--------------------------------------------
		// 功能：扔进对象池
		//--------------------------------------------
		public void ToPool()
		{
			Engine.Pool.SimplePool<UIMallItemData>.ToPool(this);
        }
	}
}	// namespace Game.UI
