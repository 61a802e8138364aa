/*
 * Keeps the equipment screen and the item-remake red points in step with the equip container.
 * Listener callbacks and role or bag change notices mostly just raise flags or mark per-tab dirty
 * entries. Update then does the work once per frame: it sums gem levels, recomputes the
 * material-based improve state, refreshes each equipped item's remake state with a bit flag and
 * re-tests gem compose. For each dirty tab it then reruns that tab's test, stores the visibility
 * and pushes a red point to ItemRemakeLogic. The bag dialog's equip slots and avatar are built on
 * its first open and are then patched slot by slot from the add, remove and update callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.UI;
using Data;
using TELNERIO.Proto;
using World;
using World.Item;
using World.AoI;

namespace Game.GameLogic
{
  /// <summary>
  /// Singleton reached through Instance(); its constructor registers this object with EquipManager
  /// as the item, item-manager and remake listener.
  /// </summary>
  public class EquipLogic : LogicBase, IItemInstListener, IItemRemakeListener, IItemManagerListener
  {
    /// <summary>
    /// Fixed size of the per-tab arrays below. Each ItemRemakeLogic.PAGE_ value used as an index must stay
    /// below it; out-of-range indexes are ignored by the accessors.
    /// </summary>
    private const int TAB_COUNT = 7;
    /// <summary>
    /// Equip slot index of the dress; it drives the dress-visibility button and is skipped by the
    /// material level-up scan.
    /// </summary>
    private const int SLOT_DRESS = 11;
    /// <summary>
    /// TestLevelUpAll walks the equip slots below this value and ignores bag moulds whose equip
    /// position is above it.
    /// </summary>
    private const int SLOT_EQUIP_END = 12;
    private const int ITEM_SUBCLASS_GEM = 11;
    /// <summary>
    /// Id passed to SystemButtonLogic whenever any tab was re-evaluated in a frame.
    /// </summary>
    private const int SYS_ITEM_REMAKE = 3;
    /// <summary>
    /// Bits OR-ed into the flag given to ItemInst.RefreshAllRemake, one per kind of change; with
    /// money and gem both changed the flag is 1 | 128 = 129.
    /// </summary>
    private const uint REMAKE_FLAG_MONEY = 1u;
    private const uint REMAKE_FLAG_MATERIAL = 2u;
    private const uint REMAKE_FLAG_LEVEL = 16u;
    private const uint REMAKE_FLAG_GEM = 128u;
    private static EquipLogic _Instance;

    private BagDialog _mBagDialog = null;
    private MainPlayerAvatarShow _AvatarShow = new MainPlayerAvatarShow();

    /// <summary>
    /// Set on the first bag dialog open so slot icons and the avatar are built once; Clear resets
    /// it so the next open rebuilds them.
    /// </summary>
    private bool _bInitialized = false;
    /// <summary>
    /// Change flags set by callbacks and consumed in Update, so many notices within one frame cost
    /// a single pass.
    /// </summary>
    private bool _bMaterialChanged = false;
    private bool _bMoneyChanged = false;
    private bool _bLevelChange = false;
    private bool _bGemChanged = false;
    private bool _bLevelUpCheck = false;
    private bool _bAvatarChanged = false;
    private bool _bGemComposeCheck = false;

    /// <summary>
    /// Last computed can-remake result per tab, read back by the GetCan accessors.
    /// </summary>
    private bool[] _arrRefreshVisible = new bool[TAB_COUNT];
    /// <summary>
    /// Tabs to recompute on the next Update; they start false and are set by Clear, OnTabEnable,
    /// CheckGemCompose and the OnItemCan callbacks.
    /// </summary>
    private bool[] _arrDirty = new bool[TAB_COUNT];

    public EquipLogic()
    {
      EquipManager.Instance().SetItemInstListener(this);
      EquipManager.Instance().SetItemManagerListener(this);
      EquipManager.Instance().SetRemakeListener(this);
    }

    public static EquipLogic Instance()
    {
      if (null == _Instance)
      {
        _Instance = new EquipLogic();
      }
      return _Instance;
    }

    /// <summary>
    /// Sets every change flag except the avatar one and marks all tabs dirty, so the first Update
    /// after a reset recomputes all remake state.
    /// </summary>
    public override void Clear()
    {
      base.Clear();
      EquipManager.Instance().Clear();

      _bInitialized = false;
      _bMaterialChanged = true;
      _bMoneyChanged = true;
      _bLevelChange = true;
      _bGemChanged = true;
      _bLevelUpCheck = true;
      _bGemComposeCheck = true;
      for (int i = 0; i < TAB_COUNT; ++i)
      {
        _arrRefreshVisible[i] = false;
        _arrDirty[i] = true;
      }
    }

    /// <summary>
    /// Each call adds the three handlers again, so it should be made once per dialog.
    /// </summary>
    public void SetBagDialog(BagDialog dialog)
    {
      _mBagDialog = dialog;
      _mBagDialog.openDialogHandle += OnBagDialogOpen;
      _mBagDialog.closeDialogHandle += OnBagDialogClose;
      _mBagDialog.layerVisibleHandle += _AvatarShow.OnDialogLayerHandle;
    }

    private void OnBagDialogClose()
    {
      _AvatarShow.HideAvatar();
    }

    /// <summary>
    /// Later opens only show the avatar and rely on the per-slot callbacks having kept the slots
    /// current.
    /// </summary>
    public void OnBagDialogOpen()
    {
      if (!_bInitialized)
      {
        _bInitialized = true;
        InitItemInfo();
        _AvatarShow.SetAvatarContainer(_mBagDialog.ItemAvatarContainer, true);
        _AvatarShow.InitMainPlayer();
      }
      _AvatarShow.ShowMainPlayer();
    }

    public override void OnScreenSizeChange()
    {
      base.OnScreenSizeChange();
      UpdateAvatarShowPos();
    }

    /// <summary>
    /// The local player is updated only when valid, but the server notice is sent either way.
    /// </summary>
    public void RequestShowDress(bool visible)
    {
      if (MainPlayer.isValid)
      {
        MainPlayer.Instance().SetShowDress(visible);
      }

      C2WS_Common.NotifyDressVisible protocol = new C2WS_Common.NotifyDressVisible();
      protocol.is_visible = visible;
      CommManager.Instance().Send(protocol);
    }

    /// <summary>
    /// The avatar position matters only while the dialog is visible, so an unset or hidden dialog
    /// is skipped.
    /// </summary>
    private void UpdateAvatarShowPos()
    {
      if (null == _mBagDialog || !_mBagDialog.IsShow())
      {
        return;
      }
      _AvatarShow.UpdateAvatarShowPos();
    }

    public void OnTriggerEquip(int slot)
    {
      ItemInst inst = EquipManager.Instance().GetItemInstBySlot((ushort)slot);
      if (null == inst)
      {
        return;
      }
      ItemDetailLogic.Instance().ShowItemDetail(inst, 0, 0u);
    }

    /// <summary>
    /// The position in the container list is used directly as the dialog slot index, and null
    /// entries reset that slot.
    /// </summary>
    private void InitItemInfo()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      int count = listInst.Count;
      for (int i = 0; i < count; ++i)
      {
        ProcessItemAdd(i, listInst[i]);
      }
    }

    /// <summary>
    /// A null inst writes template 0, empty names and the default item atlas, which resets the
    /// slot. Quality indexes both the sprite and the effect name tables.
    /// </summary>
    private void ProcessItemAdd(int index, ItemInst inst)
    {
      if (null == _mBagDialog)
      {
        return;
      }
      uint templateID = 0;
      string strIconName = string.Empty;
      string strQualityName = string.Empty;
      string strFxName = string.Empty;
      UIAtlas atlasItem = UIAssets.GetItemAtlas();
      // The dress-visibility toggle shows only while something is equipped in the dress slot. Only
      // a refresh of the dress slot changes it.
      bool bDress = (index == SLOT_DRESS && null != inst);
      if (index == SLOT_DRESS)
      {
        BagLogic.Instance().SetDressIsShowButtonVisible(bDress);
      }
      if (null != inst)
      {
        templateID = inst.itemTemplate.ItemTypeID;
        strIconName = inst.itemTemplate.Icon;
        strQualityName = GlobalStringData.ITEM_QUALITY_SPRITE[(int)inst.itemTemplate.Quality];
        strFxName = GlobalStringData.ITEM_QUALITY_FX[(int)inst.itemTemplate.Quality];
        atlasItem = UIAssets.GetItemAtlas(inst.itemTemplate);
      }
      _mBagDialog.SetEquipInfo(index, templateID, atlasItem, strIconName, strQualityName, strFxName);
    }

    //--------------------------
    // IItemInstListener
    //--------------------------
    public void OnItemAdd(ItemInst inst)
    {
      // Flags are raised before the null check, so gem totals and material level-up state are
      // rechecked even on a null notice. The global index is reduced to a slot index that updates
      // the dialog avatar, the shared avatar equipment and the dialog slot.
      _bAvatarChanged = true;
      _bLevelUpCheck = true;
      if (null == inst)
      {
        return;
      }
      ushort slot = ContainerHelper.GetSlotIndex(inst.global_index);
      if (null != _AvatarShow)
      {
        _AvatarShow.ChangeAvatar(slot, inst.template_id);
      }
      MainPlayerAvatarShow.SetAllAvatarEquip(slot, inst.template_id);
      if (null != _mBagDialog)
      {
        int pos = ContainerHelper.GetSlotIndex(inst.global_index);
        ProcessItemAdd(pos, inst);
      }
    }

    /// <summary>
    /// Removal is also forwarded to ItemRemakeLogic, then the slot's avatar part is set to template
    /// 0 and the dialog slot is reset with a null inst.
    /// </summary>
    public void OnItemRemove(ushort global_index, ushort templateID)
    {
      _bAvatarChanged = true;
      _bLevelUpCheck = true;
      ItemRemakeLogic.Instance().OnItemRemove(global_index, templateID);
      ushort slot = ContainerHelper.GetSlotIndex(global_index);
      if (null != _AvatarShow)
      {
        _AvatarShow.ChangeAvatar(slot, 0);
      }
      MainPlayerAvatarShow.SetAllAvatarEquip(slot, 0);
      if (null == _mBagDialog)
      {
        return;
      }
      int pos = ContainerHelper.GetSlotIndex(global_index);
      ProcessItemAdd(pos, null);
    }

    /// <summary>
    /// Same path as OnItemAdd, redrawing the slot with the updated template.
    /// </summary>
    public void OnItemUpdate(ItemInst inst)
    {
      _bAvatarChanged = true;
      _bLevelUpCheck = true;
      if (null == inst)
      {
        return;
      }
      ushort slot = ContainerHelper.GetSlotIndex(inst.global_index);
      if (null != _AvatarShow)
      {
        _AvatarShow.ChangeAvatar(slot, inst.template_id);
      }
      MainPlayerAvatarShow.SetAllAvatarEquip(slot, inst.template_id);
      if (null != _mBagDialog)
      {
        int pos = ContainerHelper.GetSlotIndex(inst.global_index);
        ProcessItemAdd(pos, inst);
      }
    }

    /// <summary>
    /// The listener interfaces require these members; the equip screen takes no action on these
    /// events.
    /// </summary>
    public void OItemCombatValueChange(ItemInst inst)
    {
    }

    public void OnItemCountChange(ushort global_index, int factCount, ushort oldContainer, ushort oldPos)
    {
    }

    public void OnOpenSlotCountChange(int pos, int count)
    {

    }

    public void OnItemCDChange(ItemInst inst)
    {
    }

    public void OnItemCDEnd(ItemInst inst)
    {

    }

    /// <summary>
    /// The slot comes from the template's subclass, not the global index. A negative slot means no
    /// equip slot matches and is logged. Only the avatar parts are reset and the dialog slot is
    /// left as it is.
    /// </summary>
    public void OnItemExpired(ItemInst inst)
    {
      if (null == inst)
      {
        return;
      }
      ItemTemplate itemTemp = inst.itemTemplate;
      if (null == itemTemp)
      {
        return;
      }
      int slot = EquipSlotHelper.GetEquipSlot(itemTemp.ItemSubclass);
      if (slot < 0)
      {
        Module.Log.Error("EquipLogic.OnItemExpired invalid subclass:" + itemTemp.ItemTypeID);
        return;
      }
      uint templateID = 0;
      MainPlayer.Instance().ChangeAvatar(slot, templateID);
      MainPlayerAvatarShow.SetAllAvatarEquip(slot, 0);
    }

    public void OnItemLockChange(ItemInst inst)
    {
      

    }

    /// <summary>
    /// Raises the level flag for the per-item remake refresh and queues a gem compose retest; both
    /// run in the next Update.
    /// </summary>
    public void OnRoleLevelChange()
    {
      _bLevelChange = true;
      TestEquipRemake();
    }

    /// <summary>
    /// Update uses this to decide whether to re-evaluate the tabs and refresh the system button.
    /// </summary>
    private bool IsAnyDirty()
    {
      for (int i = 0; i < TAB_COUNT; ++i)
      {
        if (_arrDirty[i])
        {
          return true;
        }
      }
      return false;
    }

    private void ClearAnyDirty()
    {
      for (int i = 0; i < TAB_COUNT; ++i)
      {
        _arrDirty[i] = false;
      }
    }

    private void SetRefreshVisible(int type, bool visible)
    {
      if (type < 0 || type >= TAB_COUNT)
      {
        return;
      }
      _arrRefreshVisible[type] = visible;
    }

    private bool GetRefreshVisible(int type)
    {
      if (type < 0 || type >= TAB_COUNT)
      {
        return false;
      }
      return _arrRefreshVisible[type];
    }

    private void SetCanRefreshDirty(int type, bool dirty)
    {
      if (type < 0 || type >= TAB_COUNT)
      {
        return;
      }
      _arrDirty[type] = dirty;
    }

    private bool GetCanRefreshDirty(int type)
    {
      if (type < 0 || type >= TAB_COUNT)
      {
        return false;
      }
      return _arrDirty[type];
    }

    /// <summary>
    /// Both signatures are identical; CheckRemakeTab calls the first to recompute the stored
    /// visibility and the second after that store to decide the red point.
    /// </summary>
    private delegate bool RefreshDelegate();
    private delegate bool RedPointDelegate();

    /// <summary>
    /// A tab counts only if its stored result is true and ItemRemakeLogic reports it enabled, so a
    /// disabled tab reads false even when its stored value is true.
    /// </summary>
    private bool GetCanRemakeWithVisible(int type)
    {
      return GetRefreshVisible(type) && ItemRemakeLogic.Instance().IsTabEnable(type);
    }

    public bool GetCanStrengthen()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_STRENGTHEN);
    }

    public bool GetCanLevelUp()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_LEVELUP);
    }

    public bool GetCanGemMount()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_GEM_MOUNT);
    }

    public bool GetCanLegencyRemake()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_LEGENCY);
    }

    public bool GetCanImprove()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_IMPROVE);
    }

    public bool GetCanGemCompose()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_GEM_COMPOSE);
    }

    public bool GetCanOrangeRemake()
    {
      return GetCanRemakeWithVisible(ItemRemakeLogic.PAGE_ORANGE_REMAKE);
    }

    /// <summary>
    /// Only queues the gem compose check; the per-item refresh is driven by the flags its callers
    /// set.
    /// </summary>
    private void TestEquipRemake()
    {
      _bGemComposeCheck = true;
    }
    
    /// <summary>
    /// Marks the tab dirty only when the result flips: stored false and a true test stores true and
    /// dirties the tab, while true then true does nothing.
    /// </summary>
    private void CheckGemCompose()
    {
      bool can = TestGemCompose();
      if (can == GetRefreshVisible(ItemRemakeLogic.PAGE_GEM_COMPOSE))
      {
        return;
      }

      SetRefreshVisible(ItemRemakeLogic.PAGE_GEM_COMPOSE, can);
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_GEM_COMPOSE, true);
    }

    /// <summary>
    /// Returns true for the first bag gem stack of at least three items whose craft product exists
    /// and reports no consume error. It returns false when the system parameter check or the tab
    /// enable check fails, or when no stack matches.
    /// </summary>
    private bool TestGemCompose()
    {
      if (!SystemParamLogic.Instance().IsGemSameTemplate())
      {
        return false;
      }
      if (!ItemRemakeLogic.Instance().IsTabEnable(ItemRemakeLogic.PAGE_GEM_COMPOSE))
      {
        return false;
      }
      Dictionary<ushort, ItemCountHelper> mapItem = BagManager.Instance().ItemCountInfo;
      foreach(KeyValuePair<ushort, ItemCountHelper> kv in mapItem)
      {
        ItemCountHelper helper = kv.Value;
        if (null == helper)
        {
          continue;
        }
        ItemTemplate temp = helper.itemTemplate;
        if (null == temp)
        {
          continue;
        }
        if (!temp.IsGem())
        {
          continue;
        }
        if (helper.itemCount < 3)
        {
          continue;
        }
        // The product is looked up by the gem subclass and the gem's required level, not by the
        // gem template itself.
        CraftProductTemplate product = CraftProductData.Instance().GetCraftProductTemplate(
          ITEM_SUBCLASS_GEM, temp.RequiredLevel, false);
        if (null == product)
        {
          continue;
        }
        uint error = CraftProductHelper.CantRemakeConsumeCause(product);
        if (error != 0)
        {
          continue;
        }

        return true;
      }
      return false;
    }

    /// <summary>
    /// Sums the gem levels of all equipped items and stores the total on the main player; the
    /// ushort cast wraps totals above 65535.
    /// </summary>
    private void AddEquipCombatValue()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      int nAllInstCombatValue = 0;
      foreach(ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        nAllInstCombatValue += inst.GetTotalGemLevel();
      }
      MainPlayer.Instance().SetTotalGemLevel((ushort)nAllInstCombatValue);
    }

    /// <summary>
    /// CheckGemCompose runs before the dirty scan so a flip it detects is shown in the same frame.
    /// Most flags are cleared before their work; the four remake flags are passed in first and
    /// cleared afterwards.
    /// </summary>
    public override void Update(float deltaTime)
    {
      base.Update(deltaTime);
      if (_bAvatarChanged)
      {
        _bAvatarChanged = false;
        AddEquipCombatValue();
      }
      if (_bLevelUpCheck)
      {
        _bLevelUpCheck = false;
        TestLevelUpAll();
      }
      // All four flags go into one pass over the equipped items; if only money changed, the flag
      // is 1.
      if (_bMaterialChanged || _bMoneyChanged || _bLevelChange || _bGemChanged)
      {
        TestFastRemakeForEveryEquip(_bMaterialChanged, _bMoneyChanged, _bLevelChange, _bGemChanged);
        _bMoneyChanged = false;
        _bMaterialChanged = false;
        _bLevelChange = false;
        _bGemChanged = false;
      }
      if (_bGemComposeCheck)
      {
        _bGemComposeCheck = false;
        CheckGemCompose();
      }
      bool bAnyDirty = IsAnyDirty();
      if (bAnyDirty)
      {
        CheckRemakeTab(ItemRemakeLogic.PAGE_STRENGTHEN, TestEquipCanStrengthen, GetCanStrengthen);
        CheckRemakeTab(ItemRemakeLogic.PAGE_LEVELUP, TestEquipCanLevelUp, GetCanLevelUp);
        CheckRemakeTab(ItemRemakeLogic.PAGE_GEM_MOUNT, TestEquipCanGemMount, GetCanGemMount);
        CheckRemakeTab(ItemRemakeLogic.PAGE_LEGENCY, TestEquipCanLegencyRemake, GetCanLegencyRemake);
        CheckRemakeTab(ItemRemakeLogic.PAGE_IMPROVE, TestEquipCanImprove, GetCanImprove);
        CheckRemakeTab(ItemRemakeLogic.PAGE_ORANGE_REMAKE, TestEquipCanOrangeRemake, GetCanOrangeRemake);
        // Gem compose has no per-item test; CheckGemCompose already set its visibility, so the
        // refresh delegate returns the stored value unchanged.
        CheckRemakeTab(ItemRemakeLogic.PAGE_GEM_COMPOSE, () => GetRefreshVisible(ItemRemakeLogic.PAGE_GEM_COMPOSE), GetCanGemCompose);
        // Clears every tab, including ones CheckRemakeTab already cleared.
        ClearAnyDirty();
      }
      if (bAnyDirty)
      {
        SystemButtonLogic.Instance().UpdateOneSystemButton(SYS_ITEM_REMAKE);
      }
    }

    /// <summary>
    /// Clean tabs are skipped. For a dirty tab it clears the mark first and stores the fresh
    /// result, then calls test. For the GetCan accessors, test reads that stored value back
    /// combined with the tab enable and sends it as the red point.
    /// </summary>
    private void CheckRemakeTab(int type, RefreshDelegate refreshDelegate, RedPointDelegate test)
    {
      if (GetCanRefreshDirty(type))
      {
        SetCanRefreshDirty(type, false);
        
        bool newVisible = refreshDelegate();
        SetRefreshVisible(type, newVisible);
        bool needShowRed = test();
        ItemRemakeLogic.Instance().ShowRedPoint(type, needShowRed);
      }
    }

    /// <summary>
    /// Enable changes alter GetCanRemakeWithVisible, so the tab is re-evaluated on the next Update.
    /// </summary>
    public void OnTabEnable(int type, bool enable)
    {
      SetCanRefreshDirty(type, true);
    }

    public bool CanItemRemake()
    {
      return GetCanStrengthen() || GetCanLevelUp() || GetCanGemMount() || GetCanLegencyRemake() || GetCanImprove() || GetCanGemCompose();
    }

    /// <summary>
    /// These scans stop at the first equipped item that reports the ability; an empty container
    /// gives false.
    /// </summary>
    private bool TestEquipCanStrengthen()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        if (inst.GetCanStrengthen())
        {
          return true;
        }
      }
      return false;
    }

    private bool TestEquipCanGemMount()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        if (inst.GetCanMount())
        {
          return true;
        }
      }
      return false;
    }

    private bool TestEquipCanLevelUp()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        if (inst.GetCanLevelUp())
        {
          return true;
        }
      }
      return false;
    }

    private bool TestEquipCanOrangeRemake()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        if (inst.GetCanOrangeRemake())
        {
          return true;
        }
      }
      return false;
    }

    private bool TestEquipCanLegencyRemake()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        if (inst.GetCanLegencyRemake())
        {
          return true;
        }
      }
      return false;
    }

    private bool TestEquipCanImprove()
    {
      List<ItemInst> listInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listInst)
      {
        if (null == inst)
        {
          continue;
        }
        if (inst.GetCanImprove())
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Raises the money flag and queues a gem compose retest.
    /// </summary>
    public void OnRoleMoneyChange()
    {
      _bMoneyChanged = true;
      TestEquipRemake();
    }

    /// <summary>
    /// Material changes also rerun the mould-based level-up scan, but do not queue a gem compose
    /// retest.
    /// </summary>
    public void OnBagItemMaterialChange()
    {
      _bMaterialChanged = true;
      _bLevelUpCheck = true;
    }

    public void OnBagGemChange()
    {
      _bGemChanged = true;
      TestEquipRemake();
    }

    /// <summary>
    /// The flag does not depend on the item, so every item gets the same value; material and level
    /// together give 2 | 16 = 18.
    /// </summary>
    private void TestFastRemakeForEveryEquip(bool material, bool money, bool level, bool gem)
    {
      List<ItemInst> listItemInst = EquipManager.Instance().Container;
      foreach (ItemInst inst in listItemInst)
      {
        if (null == inst)
        {
          continue;
        }
        uint flag = 0;
        if (gem)
        {
          BitHelper.SetBit(ref flag, REMAKE_FLAG_GEM);
        }
        if (money)
        {
          BitHelper.SetBit(ref flag, REMAKE_FLAG_MONEY);
        }
        if (material)
        {
          BitHelper.SetBit(ref flag, REMAKE_FLAG_MATERIAL);
        }
        if (level)
        {
          BitHelper.SetBit(ref flag, REMAKE_FLAG_LEVEL);
        }

        inst.RefreshAllRemake(flag);
      }
    }

    /// <summary>
    /// Looks for any bag mould that survives the filters below, skipping moulds for which
    /// IsNeedForLevelUp is true. The single result is applied to every equipped non-dress item in
    /// slots below SLOT_EQUIP_END, so the flag is shared rather than computed per item.
    /// </summary>
    private void TestLevelUpAll()
    {
      Dictionary<ushort, ItemCountHelper> mapItem = BagManager.Instance().ItemCountInfo;
      bool bCanImproveByMaterial = false;
      foreach (KeyValuePair<ushort, ItemCountHelper> kv in mapItem)
      {
        ItemCountHelper helper = kv.Value;
        if (null == helper.itemTemplate)
        {
          continue;
        }
        if (!helper.itemTemplate.IsMould())
        {
          continue;
        }
        if (IsNeedForLevelUp(helper.itemTemplate))
        {
          continue;
        }
        int slot = helper.itemTemplate.GetEquipPos();
        if (slot > SLOT_EQUIP_END)
        {
          continue;
        }
        else if (slot == SLOT_DRESS)
        {
          continue;
        }
        bCanImproveByMaterial = true;
        break;
      }

      for (int i = 0; i < SLOT_EQUIP_END; ++i)
      {
        ItemInst inst = EquipManager.Instance().GetItemInstBySlot((ushort)i);
        if (null == inst)
        {
          continue;
        }
        if (inst.IsDress())
        {
          continue;
        }
        inst.SetCanImproveByMaterial(bCanImproveByMaterial);
      }
    }

    public bool IsNeedForLevelUp(ItemInst inst)
    {
      if (null == inst)
      {
        return false;
      }
      return IsNeedForLevelUp(inst.itemTemplate);
    }

    /// <summary>
    /// A mould counts when its RequiredJob is 0 or matches the player's job, and its slot is empty
    /// or holds an item of lower ItemLevel. For example, equipped level 40 against mould level 45
    /// gives true, and equal levels give false.
    /// </summary>
    public bool IsNeedForLevelUp(ItemTemplate mould)
    {
      if (null == mould)
      {
        return false;
      }
      if (!mould.IsMould())
      {
        return false;
      }
      if ((mould.RequiredJob != 0) && (mould.RequiredJob != MainPlayer.Instance().GetJob()))
      {
        return false;
      }
      int slot = mould.GetEquipPos();
      ItemInst instEquiped = EquipManager.Instance().GetItemInstBySlot((ushort)slot);
      if (null == instEquiped)
      {
        return true;
      }
      return instEquiped.itemTemplate.ItemLevel < mould.ItemLevel;
    }

    /// <summary>
    /// Each remake callback marks its tab dirty for the next Update and forwards the per-item
    /// change to ItemRemakeLogic by global index.
    /// </summary>
    public void OnItemCanStrengthen(ItemInst inst, bool can)
    {
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_STRENGTHEN, true);
      ItemRemakeLogic.Instance().OnEquipCanStrengthenChange(inst.global_index, can);

    }

    public void OnItemCanLevelUp(ItemInst inst, bool can)
    {
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_LEVELUP, true);
      ItemRemakeLogic.Instance().OnEquipCanLevelUpChange(inst.global_index, can);
    }

    public void OnItemCanOrangeRemake(ItemInst inst, bool can)
    {
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_ORANGE_REMAKE, true);
      ItemRemakeLogic.Instance().OnEquipCanOrangeRemakeChange(inst.global_index, can);
    }

    public void OnItemCanMount(ItemInst inst, bool can)
    {
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_GEM_MOUNT, true);
      ItemRemakeLogic.Instance().OnEquipCanGemMountChange(inst.global_index, can);
    }

    public void OnItemCanLegencyRemake(ItemInst inst, bool can)
    {
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_LEGENCY, true);
      ItemRemakeLogic.Instance().OnEquipCanLegencyRemakeChange(inst.global_index, can);
    }

    public void OnItemCanImprove(ItemInst inst, bool can)
    {
      SetCanRefreshDirty(ItemRemakeLogic.PAGE_IMPROVE, true);
      ItemRemakeLogic.Instance().OnEquipCanImproveChange(inst.global_index, can);
    }
  }
}
