/*
 * Shows a dialog listing where an item can be obtained and jumps to the chosen source screen.
 * ShowItemSource stores the item id and loads the panel asset when no dialog exists; once loading
 * completes, the dialog is created and shown. Its open event fills in the icon, level and job,
 * plus the source entries whose panels are open. Choosing an entry opens the matching mall tab or
 * dialog and closes this one.
 */
using UnityEngine;
using PKit;
using System.Collections.Generic;
using Engine.Utility;
using TELNERIO.Proto.Packet;
using Net;
using Engine;
using TELNERIO.Common.GdDef;

using Engine.Pool;
using World;
using World.AoI;
using World.Item;
using Data;
using Game.UI;

namespace Game.GameLogic
{
	public class ItemSourceLogic : LogicBase
	{
		private static ItemSourceLogic	mInstance = null;
		/// <summary>
		/// Null until the panel is created and again after the dialog is disposed, so the next
		/// ShowItemSource reloads the panel.
		/// </summary>
		private ItemSourceDialog		mDialog = null;

		/// <summary>
		/// Item whose sources are shown; it is read when the dialog opens and when a source is
		/// chosen.
		/// </summary>
		private ushort mItemID;

		public ItemSourceLogic()
		{

		}

		public static ItemSourceLogic Instance()
		{
			if (mInstance == null)
			{
				mInstance = new ItemSourceLogic();
			}
			return mInstance;
		}

		public void ShowItemSource(ushort itemID)
		{
			mItemID = itemID;
			_CreateDialog();
		}

		private void _CreateDialog()
		{
			if (mDialog == null)
			{
                UIAssets.LoadUIPanel("ItemDetailPanel.dat", _OnLoadProgress);
			}
			else
			{
				_ShowDialog();
			}
		}
		/// <summary>
		/// Progress below 1 is ignored; the dialog is built only when loading is complete.
		/// </summary>
		private void _OnLoadProgress(float fProgress)
		{
			if (fProgress >= 1.0f)
			{
				_ShowDialog();
			}
		}
		private void _ShowDialog()
		{
			// Handlers are attached only when the dialog is created, so showing an existing dialog
			// again adds no new ones.
			if (mDialog == null)
			{
				mDialog = UIAssets.CreateDialog<ItemSourceDialog>("ItemDetailPanel.dat", "ItemSourceDialog");
				if (mDialog == null) return;
				mDialog.NeedTweenAnim = true;
				AddDialog(mDialog);
				mDialog.disposeHandle += _OnDisposeDialog;
				mDialog.openDialogHandle += _OnOpenDialog;
			}
			mDialog.Show();
		}
		private void _OnDisposeDialog()
		{
			mDialog = null;
		}

		private void _OnOpenDialog()
		{
			_UpdateDialogInfo();
		}

		private void _CloseDialog()
		{
			if (mDialog != null)
			{
				mDialog.Close();
			}
		}

		private void _UpdateDialogInfo()
		{
			// A missing source or item template closes the dialog instead of showing partial data.
			Data.ItemSourceTemplate stemplate = Data.ItemSourceData.Instance().GetSourceTemplate(mItemID);
			if (stemplate == null)
			{
				_CloseDialog();
				return;
			}
			Data.ItemTemplate itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(mItemID);
			if (itemTemplate == null)
			{
				_CloseDialog();
				return;
			}
			UIAtlas itemAtlas = UIAssets.GetItemAtlas(itemTemplate);
			mDialog.SetItemInfo(itemAtlas, itemTemplate.Icon, Data.GlobalStringData.ITEM_QUALITY_SPRITE[itemTemplate.Quality], Data.GlobalStringData.ITEM_QUALITY_FX[itemTemplate.Quality]);
			mDialog.SetTitle(itemTemplate.Name);
			string str;
			if (itemTemplate.IsEquip())
			{
				str = string.Format(Data.GlobalStringData.EQUIP_ITEM_LEVEL_FORMAT, itemTemplate.ItemLevel);
			}
			else
			{
				string level = RoleDataLogic.GetLevelText(itemTemplate.RequiredLevel);
				str = string.Format(Data.GlobalStringData.ITEM_LEVEL, level);
			}
			mDialog.SetItemLevel(str);
			// Job 0 shows the common label; other values index the job name table.
			if (itemTemplate.RequiredJob == 0)
			{
				str = string.Format(Data.GlobalStringData.REQUIRE_JOB, Data.GlobalStringData.COMMON);
			}
			else
			{
				str = string.Format(Data.GlobalStringData.REQUIRE_JOB, Data.GlobalStringData.JOB[itemTemplate.RequiredJob]);
			}
			mDialog.SetItemJob(str);

			List<Data.ItemSourceTemplate.SourceItem> SourceList = stemplate.data;
			mDialog.RemoveAllSource();
			foreach (var item in SourceList)
			{
				// Entries whose panel is locked are left out of the list.
				if (!IsSourceItemOpen(item.PanelID)) continue;
				var data = SimplePool<ItemSourceListItemData>.FromPool();
				data.sourceIndex = item.itemIndex;
				data.sourceName = item.Desc;
				mDialog.AddSourceItem(data);
			}
		}

		public static bool IsSourceItemOpen(ushort panelID)
		{
			if (panelID == 0) return true;
			Data.UILimitTemplate template = Data.UILimitData.Instance().GetLimitTemplate(panelID);
			if (template == null) return true;
			return template.IsOpen();
		}

		/// <summary>
		/// index counts positions in the template's full source list, including entries hidden
		/// because their panel is closed.
		/// </summary>
		public void OnTriggerItemSource(int index)
		{
			Data.ItemSourceTemplate stemplate = Data.ItemSourceData.Instance().GetSourceTemplate(mItemID);
			if (stemplate == null)
			{
				return;
			}
			List<Data.ItemSourceTemplate.SourceItem> SourceList = stemplate.data;
			if(index >= SourceList.Count)
            {
				Module.Log.Error("ItemSourceLogic.OnTriggerItemSource index out of range:" + index);
				return;
            }
			_JumpToUI(SourceList[index]);
		}

		private void _JumpToUI(ItemSourceTemplate.SourceItem sourceItem)
		{
			if (sourceItem == null) return;
			GUIDialogManager.Instance().SetForceSavePreWindow(true);
			// Mall panels open as a mall tab numbered from DIALOG_MALL_START, with the item id
			// passed along; other panels open as normal dialogs.
			if (MainUILogic.Instance().IsMallDialog(sourceItem.PanelID))
            {
				MallLogic.Instance().OpenMallDialog(sourceItem.PanelID - MainUILogic.DIALOG_MALL_START, mItemID);
			}
			else
            {
				MainUILogic.Instance().OpenDialog(sourceItem.PanelID, false);
			}

			_CloseDialog();
		}
	}
}
