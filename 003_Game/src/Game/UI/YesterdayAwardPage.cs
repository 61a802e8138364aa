/*
 * Page that lists yesterday-award rows in a UIListCtrl keyed by each row's id, and shows an info
 * label. Add, update and remove calls all find rows through that id.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	public class YesterdayAwardPage: UIPage
	{
		private UILabel _infoLabel;
		private UIListCtrl _listCtrl;

		public YesterdayAwardPage()
		{
		}

		protected override void Awake()
		{
			base.Awake();
			_infoLabel = GetChild<UILabel>("Info");

			_listCtrl = AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList");
			// This lookup does not pass false, unlike the god-weapon page's optional lists, so the
			// template row is expected in the layout.
			GameObject itemTemplate = GetChildObject("ItemListPanel/ItemList/ListItem");
			if (null != _listCtrl)
			{
				_listCtrl.SetListener(new ListCtrlListener<YesterdayAwardItem, YesterdayAwardItemData>(itemTemplate, _listCtrl.gameObject));
			}
		}

		public void AddItem(YesterdayAwardItemData data)
		{
			if (null != _listCtrl)
			{
				_listCtrl.AddItem(data, data.id);
			}
		}

		public void UpdateItem(YesterdayAwardItemData info)
		{
			if (null != _listCtrl)
			{
				// The row is located by the same id used as its key in AddItem, and then its
				// contents are replaced in place.
				int index = _listCtrl.GetItemIndexByUserData(info.id);
				_listCtrl.UpdateItemAt(index, info);
			}
		}

		public void RemoveItem(ushort id)
		{
			if (null != _listCtrl)
			{
				_listCtrl.RemoveItemByUserData(id);
			}
		}

		public void RemoveAllItem()
		{
			if (null != _listCtrl)
			{
				_listCtrl.RemoveAllItem();
			}
		}

		public void SetInfo(string info)
		{
			if (null != _infoLabel)
			{
				_infoLabel.text = info;
			}
		}
	}
}
