/*
 * Displays another player's equipment and a 3D preview of that player in an observation dialog
 * loaded from ItemPanel.dat. CostarObserveManager holds the observed container and role data, and
 * it reports item adds and removes to this class as its listener. The dialog is created once, and
 * each open fires OnOpenDialog, which sets the title from the current AoI target, fills the
 * equipment slots, positions the avatar and rebuilds the model; closing only hides the avatar.
 */
namespace Game.GameLogic {
	public class CostarObserveLogic : LogicBase, World.Item.IItemManagerListener {
		private static Game.GameLogic.CostarObserveLogic m_pkInstance;
		private Game.UI.CostarObserveDialog m_pkDialog;
		/// <summary>
		/// Avatar container taken from the dialog on the first open and reused afterwards.
		/// </summary>
		private UnityEngine.GameObject m_roleObj;
		private World.RoleAvatarShow m_voBaseAvatarObj = new World.RoleAvatarShow();
		public CostarObserveLogic() : base() {
			World.Item.CostarObserveManager.Instance().SetItemManagerListener(this);
		}
		public static Game.GameLogic.CostarObserveLogic Instance() {
			if (m_pkInstance == null) {
				m_pkInstance = new Game.GameLogic.CostarObserveLogic();
			}
			return m_pkInstance;
		}
		/// <summary>
		/// Clears the observed data but keeps the dialog and the avatar objects.
		/// </summary>
		public override void Clear() {
			base.Clear();
			World.Item.CostarObserveManager.Instance().Clear();
		}
		public void OpenCostarObserveDialog() {
			if (this.m_pkDialog == null) {
				Game.UI.UIAssets.LoadUIPanel("ItemPanel.dat", new VFS.AssetBundleManager.LoadProgress(this.OnObserveDialoadUIPanelLoaded));
			} else {
				this.ShowDialog();
			}
		}
		private void ResetPlayerItems() {
			var items = World.Item.CostarObserveManager.Instance().Container;
			var count = items.Count;
			for (var i = 0; i < count; i++) {
				this.UpdatePlayerItem(i, items[i]);
			}
		}
		/// <summary>
		/// An empty slot sends type ID 0, empty icon and quality strings, and the default item
		/// atlas; a filled slot indexes the quality sprite and effect tables by its template's
		/// quality.
		/// </summary>
		private void UpdatePlayerItem(int slotIndex, World.Item.ItemInst item) {
			if (this.m_pkDialog == null) {
				return;
			}
			var item_type_id = System.Convert.ToUInt32((float) (0));
			var icon = string.Empty;
			var qualitySprite = string.Empty;
			var qualityFX = string.Empty;
			var atlas = Game.UI.UIAssets.GetItemAtlas();
			if (item != null) {
				item_type_id = item.itemTemplate.ItemTypeID;
				icon = item.itemTemplate.Icon;
				qualitySprite = Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int) item.itemTemplate.Quality];
				qualityFX = Data.GlobalStringData.ITEM_QUALITY_FX[(int) item.itemTemplate.Quality];
				atlas = Game.UI.UIAssets.GetItemAtlas(item.itemTemplate);
			}
			this.m_pkDialog.SetEquipInfo(slotIndex, item_type_id, atlas, icon, qualitySprite, qualityFX);
		}
		private void OnObserveDialoadUIPanelLoaded(float value) {
			if (value >= 1f) {
				this.ShowDialog();
			}
		}
		/// <summary>
		/// Positions the model only while the dialog is showing and the avatar container is known.
		/// </summary>
		private void RefreshRolePlayShowModelPosition() {
			if (this.m_pkDialog == null || !this.m_pkDialog.IsShow()) {
				return;
			}
			if (this.m_roleObj != null && null != this.m_voBaseAvatarObj) {
				this.m_voBaseAvatarObj.SetTransformByUI(this.m_roleObj, 1f);
			}
		}
		/// <summary>
		/// Handlers are attached only when the dialog is created, so reopening does not subscribe
		/// them twice.
		/// </summary>
		private void ShowDialog() {
			if (this.m_pkDialog == null) {
				this.m_pkDialog = Game.UI.UIAssets.CreateDialog<Game.UI.CostarObserveDialog>("ItemPanel.dat", "CostarObserveDialog");
				this.AddDialog(this.m_pkDialog);
				this.m_pkDialog.closeDialogHandle += this.OnClickCloseDialog;
				this.m_pkDialog.openDialogHandle += this.OnOpenDialog;
			}
			this.m_pkDialog.Show();
		}
		/// <summary>
		/// The container must be captured before RefreshRolePlayShowModelPosition, which needs it
		/// to place the model.
		/// </summary>
		private void OnOpenDialog() {
			if (this.m_roleObj == null) {
				this.m_roleObj = this.m_pkDialog.AvatarContainer;
			}
			this.SetDialogTitle();
			this.ResetPlayerItems();
			this.RefreshRolePlayShowModelPosition();
			this.RefreshPreviewModel();
		}
		/// <summary>
		/// A target of 0, or a target that is not a player, leaves the current title unchanged.
		/// </summary>
		private void SetDialogTitle() {
			if (Game.GameLogic.AoILogic.Instance().GetTarget() == 0) {
				return;
			}
			var aoiObj = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetAoIObject(Game.GameLogic.AoILogic.Instance().GetTarget());
			if (null == aoiObj) {
				return;
			}
			if (!aoiObj.IsPlayer()) {
				return;
			}
			var player = aoiObj as World.AoI.Player;
			if (null == player) {
				return;
			}
			m_pkDialog.SetTitle(player.GetName());
		}
		/// <summary>
		/// Shows the item in the observed slot with argument 5, where the bag passes 0; an empty
		/// slot does nothing.
		/// </summary>
		public void OnTriggerEquip(int slotIndex) {
			var item = World.Item.CostarObserveManager.Instance().GetItemInstBySlot((ushort) slotIndex);
			if (item == null) {
				return;
			}
			Game.GameLogic.ItemDetailLogic.Instance().ShowItemDetail(item, 5);
		}
		/// <summary>
		/// The old avatar is destroyed first, so missing role data leaves no model. Equipment by
		/// container slot, dress, gem level and wing are applied before CreatePlayerAvatar builds
		/// the model from the role's job and sex.
		/// </summary>
		private void RefreshPreviewModel() {
			this.m_voBaseAvatarObj.DestroyAvatar();
			var role = World.Item.CostarObserveManager.Instance().GetRoleData();
			if (role == null) {
				return;
			}
			var items = World.Item.CostarObserveManager.Instance().Container;
			var count = items.Count;
			for (var i = 0; i < count; i++) {
				if (items[i] == null) {
					continue;
				}
				this.m_voBaseAvatarObj.ChangeAvatar(i, items[i].template_id);
			}
			this.m_voBaseAvatarObj.SetShowDress(World.Item.CostarObserveManager.Instance().GetShowDress());
			this.m_voBaseAvatarObj.ChangeGemLevel(World.Item.CostarObserveManager.Instance().GetTotalGemLevel());
			this.m_voBaseAvatarObj.ChangeWing(World.Item.CostarObserveManager.Instance().GetWingLevel());
			this.m_voBaseAvatarObj.CreatePlayerAvatar(role.job, role.sex);
		}
		private void OnClickCloseDialog() {
			this.m_voBaseAvatarObj.HideAvatar();
		}
		/// <summary>
		/// Adds and removes redraw one slot, and only while the dialog exists; the preview model is
		/// not rebuilt until the next open.
		/// </summary>
		public void OnItemAdd(World.Item.ItemInst item) {
			if (this.m_pkDialog != null) {
				var slotIndex = World.Item.ContainerHelper.GetSlotIndex(item.global_index);
				this.UpdatePlayerItem(slotIndex, item);
			}
		}
		public void OnItemRemove(ushort itemGlobalIndex, ushort itemTemplateID) {
			if (this.m_pkDialog != null) {
				var slotIndex = World.Item.ContainerHelper.GetSlotIndex(itemGlobalIndex);
				this.UpdatePlayerItem(slotIndex, null);
			}
		}
		/// <summary>
		/// Updates, open-count changes and count changes are ignored for observed players.
		/// </summary>
		public void OnItemUpdate(World.Item.ItemInst item) {
		}
		public void OnOpenSlotCountChange(int oldOpenCount, int newOpenCount) {
		}
		public void OnItemCountChange(ushort itemID, int itemNum, ushort srcType, ushort subSrcType) {
		}
	}
}
