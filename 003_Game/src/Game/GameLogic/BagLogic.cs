/*
 * Mirrors the main player's bag into the bag dialog and passes bag changes on to the other game
 * logic singletons. BagLogic registers itself with BagManager as both item listener and manager
 * listener, so BagManager's callbacks drive OnItemAdd, OnItemRemove, OnItemUpdate,
 * OnOpenSlotCountChange and OnItemCountChange. The dialog is loaded lazily from ItemPanel.dat and
 * built on its first show: 150 rows are created, then filled from BagManager's container, and
 * later changes patch single rows through UpdateBagItem. Tapping a slot past the open count starts
 * the extend flow: a price prompt, then a confirm callback that checks funds and sends the
 * request, then OnExtendBagSuccess updating the counts.
 */
namespace Game.GameLogic {
	public class BagLogic : LogicBase, World.Item.IItemInstListener, World.Item.IItemManagerListener {
		/// <summary>
		/// VIP privilege ID checked by OnOpenRepositoryDialog before the carry repository opening
		/// is requested from the server.
		/// </summary>
		private const ushort VIP_PRIVILEGE_ID_OPEN_CANGKU = 38;
		private static Game.GameLogic.BagLogic m_pkInstance;
		private Game.UI.BagDialog m_pkBagDialog;
		/// <summary>
		/// Set on the first ShowBagDialog and cleared by Clear, so the 150 rows are rebuilt and
		/// refilled on the next show after a reset.
		/// </summary>
		private bool m_bInited;
		/// <summary>
		/// Slot count chosen in ExtendBag and read back by OnExtendBagOKConfirm, since the confirm
		/// callback receives no arguments.
		/// </summary>
		private int m_iExtendContainerToOpenSlotCount;
		/// <summary>
		/// Registers this instance as BagManager's item and manager listener, so its callbacks
		/// arrive here as soon as Instance first creates it.
		/// </summary>
		public BagLogic() : base() {
			World.Item.BagManager.Instance().SetItemManagerListener(this);
			World.Item.BagManager.Instance().SetItemInstListener(this);
		}
		/// <summary>
		/// Lazily creates the single shared instance on the first call, and that creation also
		/// performs the listener registration.
		/// </summary>
		public static Game.GameLogic.BagLogic Instance() {
			if (m_pkInstance == null) {
				m_pkInstance = new Game.GameLogic.BagLogic();
			}
			return m_pkInstance;
		}
		/// <summary>
		/// Empties BagManager and makes the next ShowBagDialog rebuild the rows; the dialog
		/// reference itself is kept.
		/// </summary>
		public override void Clear() {
			base.Clear();
			World.Item.BagManager.Instance().Clear();
			this.m_bInited = false;
		}
		/// <summary>
		/// The first call loads the ItemPanel.dat panel asynchronously and shows the dialog from
		/// the progress callback; later calls show the existing dialog directly.
		/// </summary>
		public void OpenBagDialog() {
			if (this.m_pkBagDialog == null) {
				Game.UI.UIAssets.LoadUIPanel("ItemPanel.dat", new VFS.AssetBundleManager.LoadProgress(this.OnBagUIPanelLoaded));
			} else {
				this.ShowBagDialog();
			}
		}
		public void CloseBagDialog() {
			if (this.m_pkBagDialog != null) {
				this.m_pkBagDialog.Close();
			}
		}
		/// <summary>
		/// Progress callback: only a value of 1 or more triggers the show, and smaller progress
		/// reports are ignored.
		/// </summary>
		private void OnBagUIPanelLoaded(float value) {
			if (value >= 1f) {
				this.ShowBagDialog();
			}
		}
		public void OnRoleMoneyChange() {
			this.UpdateRoleMoney();
		}
		/// <summary>
		/// Each money updater does nothing until the dialog exists; ShowBagDialog calls all three
		/// when it creates or reopens the dialog.
		/// </summary>
		private void UpdateRoleMoney() {
			if (this.m_pkBagDialog == null) {
				return;
			}
			// Money goes through TextParser.FormatMoney, while SMoney and BindSMoney below are
			// shown as plain numbers.
			string text = string.Format("{0}", World.TextParser.FormatMoney(World.AoI.MainPlayer.Instance().GetRoleData().money));
			this.m_pkBagDialog.SetMoney(text);
		}
		public void UpdateRoleSMoney() {
			if (this.m_pkBagDialog == null) {
				return;
			}
			string text = string.Format("{0}", World.AoI.MainPlayer.Instance().GetRoleData().smoney);
			this.m_pkBagDialog.SetSMoney(text);
		}
		public void UpdateRoleBindSMoney() {
			if (this.m_pkBagDialog == null) {
				return;
			}
			string text = string.Format("{0}", World.AoI.MainPlayer.Instance().GetRoleData().bind_smoney);
			this.m_pkBagDialog.SetBindSMoney(text);
		}
		/// <summary>
		/// Creates the dialog on first use and hands it to EquipLogic and RoleDataLogic, then shows
		/// it on page 0 and registers it with GUIDialogManager. Money labels are refreshed only
		/// when the dialog is new or HasClose reports it had been closed; item rows are built once
		/// per m_bInited cycle.
		/// </summary>
		private void ShowBagDialog() {
			var justCreate = false;
			var needChangeSelPage = false;
			if (this.m_pkBagDialog == null) {
				this.m_pkBagDialog = Game.UI.UIAssets.CreateDialog<Game.UI.BagDialog>("ItemPanel.dat", "BagDialog");
				Game.GameLogic.EquipLogic.Instance().SetBagDialog(this.m_pkBagDialog);
				this.AddDialog(this.m_pkBagDialog);
				justCreate = true;
				Game.GameLogic.RoleDataLogic.Instance().SetBagDialog(this.m_pkBagDialog);
			} else {
				// HasClose is read before Show, so it reflects the state before this reopening.
				needChangeSelPage = this.m_pkBagDialog.HasClose;
			}
			this.m_pkBagDialog.Show();
			this.m_pkBagDialog.SetCurSelPage(0);
			Game.UI.GUIDialogManager.Instance().AddDialog(this.m_pkBagDialog, true);
			this.m_pkBagDialog.RestartEquipQualityFX();
			if (justCreate || needChangeSelPage) {
				this.UpdateRoleMoney();
				this.UpdateRoleSMoney();
				this.UpdateRoleBindSMoney();
			}
			if (!this.m_bInited) {
				this.m_bInited = true;
				// ResetBagItems must run before ResetBagItemInfos, because it adds the 150 row
				// entries that UpdateItemAt then updates slot by slot.
				this.ResetBagItems();
				this.ResetBagItemInfos();
			}
		}
		/// <summary>
		/// A slot at or past the open count triggers an extend prompt covering every slot up to the
		/// tapped one: with 40 open slots, tapping slot 42 asks to open 42-40+1 = 3 slots. An open
		/// slot shows item details, and an empty one does nothing.
		/// </summary>
		public void OnTriggerItem(ushort index) {
			var bagSlotOpenCount = World.Item.BagManager.Instance().GetOpenSlotCount();
			var slotIndex = World.Item.ContainerHelper.GetSlotIndex(index);
			if (slotIndex >= bagSlotOpenCount) {
				this.ExtendBag(slotIndex-bagSlotOpenCount+1);
				return;
			}
			var item = Game.GameLogic.ItemLogic.Instance().GetItemInstByGlobalIndex(index);
			if (item == null) {
				return;
			}
			Game.GameLogic.ItemDetailLogic.Instance().ShowItemDetail(item, 0);
		}
		/// <summary>
		/// Computes the price for opening newOpenCount more slots in container 5 on top of the
		/// already extended count, and shows prompt 7002 with the second returned amount as its
		/// argument; the purchase continues in OnExtendBagOKConfirm.
		/// </summary>
		public void ExtendBag(int newOpenCount) {
			this.m_iExtendContainerToOpenSlotCount = newOpenCount;
			var openCount = World.Item.BagManager.Instance().GetExtendSlotCount();
			var moneyType = 0;
			var extendPrice = 0;
			Game.GameLogic.ItemLogic.Instance().GetExtendContainerConsume(5, openCount, newOpenCount, out moneyType, out extendPrice);
			var systemInfoArgs = new World.SystemInfoArgs(1);
			systemInfoArgs.SetValue(0, extendPrice);
			SystemInfoManager.Instance().ShowSystemInfo(7002, systemInfoArgs, new Callback(this.OnExtendBagOKConfirm));
		}
		/// <summary>
		/// Recomputes the cost from the current extended count and the stored slot count, then
		/// stops with message 1005 if the first amount exceeds total money, or with 1004 if the
		/// second exceeds total SMoney, before logging and sending the request.
		/// </summary>
		private void OnExtendBagOKConfirm() {
			var openCount = World.Item.BagManager.Instance().GetExtendSlotCount();
			var bindMoney = 0;
			var money = 0;
			Game.GameLogic.ItemLogic.Instance().GetExtendContainerConsume(5, openCount, this.m_iExtendContainerToOpenSlotCount, out bindMoney, out money);
			if (bindMoney > (long) World.AoI.MainPlayer.Instance().GetTotalMoney()) {
				SystemInfoManager.Instance().ShowSystemInfo(1005);
				return;
			}
			if (money > (long) World.AoI.MainPlayer.Instance().GetTotalSMoney()) {
				SystemInfoManager.Instance().ShowSystemInfo(1004);
				return;
			}
			// 是否消耗绑点
			var extendBagMoneyConsume = 3;
			var costMoney = 0;
			if (bindMoney > 0) {
				costMoney = bindMoney;
				extendBagMoneyConsume = 1;
			}
			if (money > 0) {
				costMoney = money;
				extendBagMoneyConsume = 3;
			}
			Game.GameLogic.CommercialLogic.Instance().LogConsumeEvent(65018,costMoney,extendBagMoneyConsume);
			Game.GameLogic.ItemLogic.Instance().RequestExtendContainer(5, this.m_iExtendContainerToOpenSlotCount);
		}
		/// <summary>
		/// slotCount is the new total extended count, and its difference from the stored count is
		/// added to the open count: stored 10 and slotCount 15 gives 5 new open slots. A zero or
		/// negative difference is logged and nothing changes.
		/// </summary>
		public void OnExtendBagSuccess(int slotCount) {
			var oldCount = World.Item.BagManager.Instance().GetExtendSlotCount();
			var openCount = slotCount-oldCount;
			if (openCount <= 0) {
				Module.Log.Error("BagLogic.OnExtendBagSuccess invalid add openCount:"+openCount);
				return;
			}
			World.Item.BagManager.Instance().SetExtendSlotCount(slotCount);
			World.Item.BagManager.Instance().AddOpenSlotCount(openCount);
		}
		/// <summary>
		/// Sets the dress toggle state and its button, then replaces all rows with 150 pooled
		/// entries that carry only their slot index.
		/// </summary>
		private void ResetBagItems() {
			this.m_pkBagDialog.SelectShowDress(World.AoI.MainPlayer.Instance().IsShowDress());
			this.m_pkBagDialog.ShowDressButton(World.AoI.MainPlayer.Instance().HasDress());
			this.m_pkBagDialog.RemoveAllItem();
			for (var i = 0; i < 150; ++i) {
				var bagListItemData = Game.UI.BagListItemData.FromPool();
				bagListItemData.slotIndex = (ushort) i;
				this.m_pkBagDialog.AddItem(bagListItemData);
			}
		}
		/// <summary>
		/// Fills rows from BagManager's container by position, so a container index equals a slot
		/// index, and null entries render as empty slots.
		/// </summary>
		private void ResetBagItemInfos() {
			var items = World.Item.BagManager.Instance().Container;
			var count = items.Count;
			for (var i = 0; i < count; i++) {
				this.UpdateBagItem(i, items[i]);
			}
		}
		/// <summary>
		/// Builds a pooled row for one slot, open when it is below the open slot count. An empty
		/// slot gets item ID 0 and a global index made from container 5 and the slot; a filled slot
		/// copies the template, ID, global index and binding. The count text is set only for stacks
		/// above 1.
		/// </summary>
		private void UpdateBagItem(int slotIndex, World.Item.ItemInst item) {
			if (this.m_pkBagDialog == null) {
				return;
			}
			var isOpen = slotIndex < World.Item.BagManager.Instance().GetOpenSlotCount();
			var bagListItemData = Game.UI.BagListItemData.FromPool();
			bagListItemData.slotOpen = isOpen;
			if (item == null) {
				bagListItemData.itemID = 0;
				bagListItemData.slotIndex = (ushort) slotIndex;
				bagListItemData.itemCount = string.Empty;
				bagListItemData.globalIndex = World.Item.ContainerHelper.MakeGlobalIndex(5, (ushort) slotIndex);
			} else {
				bagListItemData.itemTemplate = item.itemTemplate;
				bagListItemData.itemID = bagListItemData.itemTemplate.ItemTypeID;
				bagListItemData.slotIndex = (ushort) slotIndex;
				bagListItemData.globalIndex = item.global_index;
				bagListItemData.isBinding = item.IsBinding();
				if (item.stack_count > 1) {
					bagListItemData.itemCount = string.Format("{0}", item.stack_count);
				}
			}
			this.m_pkBagDialog.UpdateItemAt(slotIndex, bagListItemData);
		}
		// IItemInstListener接口
		public void OnItemAdd(World.Item.ItemInst item) {
			Game.GameLogic.AuctionLogic.Instance().OnBagItemAdd(item);
			Game.GameLogic.SpellLogic.Instance().OnItemAdd(item);
			Game.GameLogic.ItemRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.ItemRemakeLogic.Instance().OnBagItemAdd(item);
			Game.GameLogic.WingRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.ItemComposeLogic.Instance().OnBagItemChange();
			Game.GameLogic.PetRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.RideRemakeLogic.Instance().OnBagItemAdd(item);
			Game.GameLogic.SpellLogic.Instance().UpdateCopySkillConsume();
			Game.GameLogic.SpellLogic.Instance().UpdateBagChange();
			Game.GameLogic.SealLogic.Instance().UpdateLevelUpConsume();
			Game.GameLogic.RideRemakeCheckLogic.Instance().OnBagItemChange();
			Game.GameLogic.SealLogic.Instance().RefreshRedPoint();
			Game.GameLogic.GodWeaponLogic.Instance().UpdateShowRedPoint();
			Game.GameLogic.GodWeaponLogic.Instance().OnBagItemChange();
			if (item.itemTemplate.IsMaterial() || item.itemTemplate.IsConsumeAddition()) {
				Game.GameLogic.EquipLogic.Instance().OnBagItemMaterialChange();
				Game.GameLogic.ItemRemakeLogic.Instance().OnBagMaterialChange();
				Game.GameLogic.WingRemakeCheckLogic.Instance().OnBagItemMaterialChange();
				Game.GameLogic.PetRemakeLogic.Instance().OnBagItemMaterialChange();
			} else if (item.itemTemplate.IsGem()) {
				Game.GameLogic.EquipLogic.Instance().OnBagGemChange();
			} else if (item.itemTemplate.IsPetBook()) {
				Game.GameLogic.PetRemakeLogic.Instance().OnPetBookAdd(item);
			} else if (item.itemTemplate.IsRideBook()) {
				Game.GameLogic.RideRemakeLogic.Instance().OnPetBookAdd(item);
			}
			if (item.itemTemplate.IsPetExpItem()) {
				Game.GameLogic.PetRemakePetInfo.Instance().OnPetExpItemAdd(item);
			}
			// The global index is reduced to the bag slot, so the repository row and the bag row
			// address the same position.
			var slotIndex = World.Item.ContainerHelper.GetSlotIndex(item.global_index);
			Game.GameLogic.RepositoryLogic.Instance().UpdateOneBagItem(slotIndex, item);
			if (this.m_pkBagDialog == null) {
				return;
			}
			this.UpdateBagItem(slotIndex, item);
		}
		/// <summary>
		/// The item instance is already gone, so its template is looked up by ID. An unknown
		/// template skips the category notifications, but the slot is still cleared in both views.
		/// </summary>
		public void OnItemRemove(ushort itemGlobalIndex, ushort itemTemplateID) {
			Game.GameLogic.AuctionLogic.Instance().OnBagItemRemove(itemGlobalIndex);
			Game.GameLogic.SpellLogic.Instance().OnItemRemove(itemGlobalIndex, itemTemplateID);
			Game.GameLogic.ItemRemakeLogic.Instance().OnItemRemove(itemGlobalIndex, itemTemplateID);
			Game.GameLogic.RideRemakeLogic.Instance().OnBagItemRemove(itemGlobalIndex, itemTemplateID);
			Game.GameLogic.WingRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.ItemComposeLogic.Instance().OnBagItemChange();
			Game.GameLogic.PetRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.RideRemakeCheckLogic.Instance().OnBagItemChange();
			Game.GameLogic.GodWeaponLogic.Instance().UpdateShowRedPoint();
			Game.GameLogic.GodWeaponLogic.Instance().OnBagItemChange();
			Game.GameLogic.SpellLogic.Instance().UpdateBagChange();
			var itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(itemTemplateID);
			if (itemTemplate != null) {
				if (itemTemplate.IsMaterial() || itemTemplate.IsConsumeAddition()) {
					Game.GameLogic.EquipLogic.Instance().OnBagItemMaterialChange();
					Game.GameLogic.WingRemakeCheckLogic.Instance().OnBagItemMaterialChange();
					Game.GameLogic.PetRemakeLogic.Instance().OnBagItemMaterialChange();
				} else if (itemTemplate.IsGem()) {
					Game.GameLogic.EquipLogic.Instance().OnBagGemChange();
				} else if (itemTemplate.IsPetBook()) {
					Game.GameLogic.PetRemakeLogic.Instance().OnPetBookRemove(itemGlobalIndex);
				} else if (itemTemplate.IsRideBook()) {
					Game.GameLogic.RideRemakeLogic.Instance().OnPetBookRemove(itemGlobalIndex);
				}
				if (itemTemplate.IsPetExpItem()) {
					Game.GameLogic.PetRemakePetInfo.Instance().OnPetExpItemRemove(itemGlobalIndex);
				}
			}
			var slotIndex = World.Item.ContainerHelper.GetSlotIndex(itemGlobalIndex);
			Game.GameLogic.RepositoryLogic.Instance().UpdateOneBagItem(slotIndex, null);
			if (this.m_pkBagDialog == null) {
				return;
			}
			this.UpdateBagItem(slotIndex, null);
		}
		/// <summary>
		/// Same notifications as OnItemAdd, plus mould handling through
		/// ItemRemakeLogic.OnMouldItemChange; the slot row is rebuilt from the updated instance.
		/// </summary>
		public void OnItemUpdate(World.Item.ItemInst item) {
			Game.GameLogic.AuctionLogic.Instance().OnBagItemUpdate(item);
			Game.GameLogic.SpellLogic.Instance().OnItemUpdate(item);
			Game.GameLogic.ItemRemakeLogic.Instance().OnBagItemUpdate(item);
			Game.GameLogic.RideRemakeLogic.Instance().OnBagItemUpdate(item);
			Game.GameLogic.ItemRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.WingRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.ItemComposeLogic.Instance().OnBagItemChange();
			Game.GameLogic.PetRemakeLogic.Instance().OnBagItemChange();
			Game.GameLogic.SpellLogic.Instance().UpdateCopySkillConsume();
			Game.GameLogic.SealLogic.Instance().UpdateLevelUpConsume();
			Game.GameLogic.RideRemakeCheckLogic.Instance().OnBagItemChange();
			Game.GameLogic.SealLogic.Instance().RefreshRedPoint();
			Game.GameLogic.GodWeaponLogic.Instance().UpdateShowRedPoint();
			Game.GameLogic.GodWeaponLogic.Instance().OnBagItemChange();
			Game.GameLogic.SpellLogic.Instance().UpdateBagChange();
			if (item != null) {
				var itemTemplate = item.itemTemplate;
				if (itemTemplate.IsMould()) {
					Game.GameLogic.ItemRemakeLogic.Instance().OnMouldItemChange(item);
				}
				if (itemTemplate.IsMaterial() || item.itemTemplate.IsConsumeAddition()) {
					Game.GameLogic.EquipLogic.Instance().OnBagItemMaterialChange();
					Game.GameLogic.WingRemakeCheckLogic.Instance().OnBagItemMaterialChange();
					Game.GameLogic.PetRemakeLogic.Instance().OnBagItemMaterialChange();
				} else if (itemTemplate.IsGem()) {
					Game.GameLogic.EquipLogic.Instance().OnBagGemChange();
				} else if (itemTemplate.IsPetBook()) {
					Game.GameLogic.PetRemakeLogic.Instance().OnPetBookUpdate(item);
				} else if (itemTemplate.IsRideBook()) {
					Game.GameLogic.RideRemakeLogic.Instance().OnPetBookUpdate(item);
				}
				if (itemTemplate.IsPetExpItem()) {
					Game.GameLogic.PetRemakePetInfo.Instance().OnPetExpItemUpdate(item);
				}
			}
			var slotIndex = World.Item.ContainerHelper.GetSlotIndex(item.global_index);
			Game.GameLogic.RepositoryLogic.Instance().UpdateOneBagItem(slotIndex, item);
			if (this.m_pkBagDialog == null) {
				return;
			}
			this.UpdateBagItem(slotIndex, item);
		}
		public void OItemCombatValueChange(World.Item.ItemInst item) {
		}
		// IItemManagerListener接口
		public void OnOpenSlotCountChange(int oldOpenSlotCount, int newOpenSlotCount) {
			Game.GameLogic.RepositoryLogic.Instance().OnOpenBagSlotCountChange(oldOpenSlotCount, newOpenSlotCount);
			if (this.m_pkBagDialog == null) {
				return;
			}
			for (var slotIndex = oldOpenSlotCount; slotIndex < newOpenSlotCount; slotIndex++) {
				var bagListItemData = Game.UI.BagListItemData.FromPool();
				bagListItemData.itemID = 0;
				bagListItemData.slotIndex = (ushort) slotIndex;
				bagListItemData.itemCount = string.Empty;
				bagListItemData.globalIndex = World.Item.ContainerHelper.MakeGlobalIndex(5, (ushort) slotIndex);
				bagListItemData.slotOpen = true;
				this.m_pkBagDialog.UpdateItemAt(slotIndex, bagListItemData);
			}
		}
		/// <summary>
		/// itemCount is a signed change. A gain from a source other than 0, 1, 2, 3 and 15 shows a
		/// pick-up prompt unless ItemLogic suppresses it, and reports onReward except for
		/// sub-sources 23, 25 and 26. A loss reports onUse with the positive amount, so -3 reports
		/// 3. A zero change does nothing after the faction token check.
		/// </summary>
		public void OnItemCountChange(ushort itemTemplateID, int itemCount, ushort srcType, ushort subSrcType) {
			Game.GameLogic.ActivityGameLevelLogic.Instance().OnItemCountChange(itemTemplateID);
			Game.GameLogic.MallLogic.Instance().OnItemCountChange(itemTemplateID,itemCount);
			Game.GameLogic.RemakeCheckBaseLogic.NotifyBagItemChange();
			// 主人派系币变化 派系商店
			if (itemTemplateID == Data.GlobalValueData.FACTION_TOKEN_ID) {
				Game.GameLogic.MultiShopLogic.Instance().UpdateFactionToken();
			}
			// Independent of srcType: a loss with sub-source 357 shows message 6023 with the
			// template ID and the amount lost.
			if (itemCount < 0) {
				switch (subSrcType) {
				case 357:
					var systemInfoArgs = new World.SystemInfoArgs(2);
					systemInfoArgs.SetValue(0, itemTemplateID);
					systemInfoArgs.SetValue(1, -itemCount);
					SystemInfoManager.Instance().ShowSystemInfo(6023, systemInfoArgs);
					break;
				}
			}
			switch (srcType) {
			case 0:
			case 1:
			case 2:
			case 3:
			case 15:
				break;
			default:
				if (itemCount > 0 && !Game.GameLogic.ItemLogic.Instance().IsIgnoreItemAddNotice()) {
					this.PromptGetItem(itemTemplateID, itemCount);
				}
				if (itemCount > 0) {
					// Analytics needs the class and subclass from the template, so an unknown
					// template ID is not reported.
					var itemTemp = Data.ItemTemplateData.Instance().GetItemTemplate(itemTemplateID);
					if (itemTemp != null) {
						switch (subSrcType) {
						case 23:
						case 25:
						case 26:
							break;
						default:
							Game.External.ExtSDK.Analytics().onReward(itemTemplateID, itemTemp.ItemClass, itemTemp.ItemSubclass, itemCount, subSrcType);
							break;
						}
					}
				} else if (itemCount < 0) {
					var itemTemp = Data.ItemTemplateData.Instance().GetItemTemplate(itemTemplateID);
					if (itemTemp != null) {
						Game.External.ExtSDK.Analytics().onUse(itemTemplateID, itemTemp.ItemClass, itemTemp.ItemSubclass, -itemCount, subSrcType);
					}
				}
				break;
			}
		}
		// IItemInstListener接口
		public void OnItemCDChange(World.Item.ItemInst item) {
		}
		public void OnItemCDEnd(World.Item.ItemInst item) {
		}
		public void OnItemExpired(World.Item.ItemInst item) {
		}
		public void OnItemLockChange(World.Item.ItemInst item) {
		}
		/// <summary>
		/// Shows message 6009 with the item name, coloured by its quality, and the count; nothing
		/// is shown for an unknown template ID.
		/// </summary>
		public void PromptGetItem(ushort itemTemplateID, int count) {
			var itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(itemTemplateID);
			if (itemTemplate != null) {
				var itemName = Data.GlobalStringData.FormatColorText(itemTemplate.Name, Data.GlobalStringData.ITEM_QUALITY_COLOR[(int) itemTemplate.Quality]);
				var systemInfoArgs = new World.SystemInfoArgs(2);
				systemInfoArgs.SetValue(0, itemName);
				systemInfoArgs.SetValue(1, count);
				SystemInfoManager.Instance().ShowSystemInfo(6009, systemInfoArgs);
			}
		}
		/// <summary>
		/// Without VIP privilege 38, only message 6802 is shown; with it, the opening is requested
		/// from the server and nothing else happens here.
		/// </summary>
		public void OnOpenRepositoryDialog() {
			if (World.WorldSingleton<World.VIPDataManager>.Instance().HasPrivilege(Game.GameLogic.BagLogic.VIP_PRIVILEGE_ID_OPEN_CANGKU)) {
				this.RequestOpenRepositoryLock();
			} else {
				SystemInfoManager.Instance().ShowSystemInfo(6802);
			}
		}
		private void RequestOpenRepositoryLock() {
			var value = new TELNERIO.Proto.C2SS_Item.RequsetOpenCarryRepo();
			World.CommManager.Instance().Send(value);
		}
		/// <summary>
		/// Ignored until the dialog exists; ResetBagItems sets the button from HasDress when the
		/// rows are first built.
		/// </summary>
		public void SetDressIsShowButtonVisible(bool visible) {
			if (null != this.m_pkBagDialog) {
				this.m_pkBagDialog.ShowDressButton(visible);
			}
		}
	}
}
