/*
 * FateEquipLogic is a singleton registered with FateEquipManager as both its fate listener and its
 * equip listener, and it drives the equip page of FateDialog. The page has five equip rows, each
 * with three UI positions: a main position that is always drawn empty, and two sub-slots that hold
 * fates. A container slot maps to an equip slot and a sub-slot through FateEquipManager, and the
 * UI position is the sub-slot plus one. Taps on a filled sub-slot request an unequip, while taps
 * on an empty one go to FateLogic to pick a fate. Manager callbacks notify FateLogic and
 * RoleImprove_Fate, then repaint the affected cell.
 */
using System.Collections.Generic;
using World;
using World.Item;
using Logic;
using UnityEngine;
using Data;
using Module;
using Game.UI;

namespace Game.GameLogic
{
//////////////////////////////////////////////////
public class FateEquipLogic : LogicBase, IFateEquipListener, IFateListener
{
//////////////////////////////////////////////////
public const int UI_INDEX_MAIN = 0;
/// <summary>
/// UI positions inside one equip row. MAIN is never tied to a fate; EQUIP1 and EQUIP2 map to
/// sub-slots 0 and 1.
/// </summary>
public const int UI_INDEX_EQUIP1 = 1;
public const int UI_INDEX_EQUIP2 = 2;
private const int TOTAL_UI_INDEX = 3;

//////////////////////////////////////////////////
// static op
private static FateEquipLogic instance;
public static FateEquipLogic Instance()
{
    if (instance == null)
    {
        instance = new FateEquipLogic();
    }
    return instance;
}

// construct/destruct
public FateEquipLogic()
{
    World.FateEquipManager.Instance().SetListener(this);
    World.FateEquipManager.Instance().SetFateEquipListener(this);
}

public override void Clear()
{
    base.Clear();
    World.FateEquipManager.Instance().Clear();
}

// view
private FateDialog m_pFateDialog;
private FateEquipPage m_pFatePage;

public void SetFateDialog(FateDialog pDialog)
{
    m_pFateDialog = pDialog;
    if (m_pFateDialog != null)
    {
        m_pFatePage = m_pFateDialog.equip;
    }
    else
    {
        m_pFatePage = null;
    }
}

public void InitFateDialog()
{
    OnInitFateData();
}

/// <summary>
/// True only when a dialog is attached and currently shown.
/// </summary>
private bool IsFateDialogShow()
{
    if (m_pFateDialog == null || !m_pFateDialog.IsShow())
    {
        return false;
    }
    return true;
}

/// <summary>
/// Acts only on open equip slots. Position 0 is the main cell and does nothing. Positions 1 and 2
/// become sub-slots 0 and 1.
/// </summary>
public void OnTriggerFateEquipSlot(ushort ownerEquipSlot, int itemSlotIndex)
{
    if (World.FateEquipManager.Instance().IsEquipSlotOpen(ownerEquipSlot))
    {
        if (itemSlotIndex != 0)
        {
            FateInst pFateInst = World.FateEquipManager.Instance().GetFateInstByEquipSlot(ownerEquipSlot, itemSlotIndex - 1);
            if (pFateInst != null)
            {
                // prepare unequip
                RequestUnEquipFate(pFateInst.globalIndex);
            }
            else
            {
                // goto select equip
                FateLogic.Instance().OnTriggerFateEquipItem(ownerEquipSlot, itemSlotIndex - 1);
            }
        }
    }
}

/// <summary>
/// Refuses with message 8602 when the bag has no empty slot, which GetFirstEmptyFateSlot signals
/// with -1. Otherwise it sends RequestEquipFate with is_put_in false.
/// </summary>
private void RequestUnEquipFate(ushort frGlobalIndex)
{
    FateInst pFateInst = World.FateEquipManager.Instance().GetFateInstByGlobalIndex(frGlobalIndex);
    if (pFateInst == null)
    {
        Module.Log.Error("FateEquipLogic.RequestUnEquip no equip:"+frGlobalIndex);
        return;
    }

    int firstEmpty = World.FateBagManager.Instance().GetFirstEmptyFateSlot();
    if (firstEmpty == -1)
    {
        SystemInfoManager.Instance().ShowSystemInfo(8602);
        return;
    }

    TELNERIO.Proto.C2SS_Fate.RequestEquipFate pMsgData = new TELNERIO.Proto.C2SS_Fate.RequestEquipFate();
    pMsgData.is_put_in = false;
    pMsgData.src_global_idx = frGlobalIndex;
    CommManager.Instance().Send(pMsgData);
}

/// <summary>
/// The fate must be found in the bag. The client-side checks run only when DebugLogic enables them;
/// otherwise the request is sent straight away.
/// </summary>
public void RequestEquipFate(ushort frGlobalIndex)
{
    // debug pre-check
    FateInst pFateInst = World.FateBagManager.Instance().GetFateInstByGlobalIndex(frGlobalIndex);
    if (pFateInst == null)
    {
        Module.Log.Error("FateEquipLogic.RequestEquipFate no bag:"+frGlobalIndex);
        return;
    }

    // client equip pre check
    if (DebugLogic.Instance().GetClientPreCheck())
    {
        int firstEmpty = World.FateEquipManager.Instance().GetFirstEmptyFateSlot();
        if (firstEmpty == -1)
        {
            SystemInfoManager.Instance().ShowSystemInfo(8603);
            return;
        }
        // The first empty container slot is turned into its owning equip slot, which must also be
        // open.
        ushort equipSlot = FateEquipManager.GetEquipSlot((ushort)firstEmpty);
        if (!World.FateEquipManager.Instance().IsEquipSlotOpen(equipSlot))
        {
            SystemInfoManager.Instance().ShowSystemInfo(8603);
            return;
        }

        List<FateInst> lstEquipInst = World.FateEquipManager.Instance().FateInstList;
        foreach (FateInst pEquipInst in lstEquipInst)
        {
            if (pEquipInst == null)
            {
                continue;
            }
            if (pEquipInst.fateTemplate == null)
            {
                continue;
            }
            // Only one fate of each FateClass may be equipped. Any equipped fate of the same class
            // rejects the request with 8601.
            if (pEquipInst.fateTemplate.FateClass == pFateInst.fateTemplate.FateClass)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8601);
                return;
            }
        }
    }
    TELNERIO.Proto.C2SS_Fate.RequestEquipFate pMsgData = new TELNERIO.Proto.C2SS_Fate.RequestEquipFate();
    pMsgData.is_put_in = true;
    pMsgData.src_global_idx = frGlobalIndex;
    CommManager.Instance().Send(pMsgData);
}

private void OnInitFateData()
{
    if (m_pFatePage == null)
    {
        return;
    }
    ushort slot = 0;
    bool slotOpen = false;
    // Walks equip slots 0 to 4. An open slot's two fates are read from GetSlotByEquipSlot(i, 0)
    // and the container slot right after it, so a row's sub-slots are adjacent container slots.
    for (ushort i = 0; i < 5; ++i)
    {
        slotOpen = World.FateEquipManager.Instance().IsEquipSlotOpen(i);
        if (slotOpen)
        {
            slot = World.FateEquipManager.GetSlotByEquipSlot(i, 0);
            UpdateFateInfo(i, true
                , World.FateEquipManager.Instance().GetFateInstBySlot(slot)
                , World.FateEquipManager.Instance().GetFateInstBySlot((ushort)(slot + 1)));
        }
        else
        {
            UpdateFateInfo(i, false, null, null);
        }
    }
}

/// <summary>
/// Sets the visibility of all three lines first. A closed row then has all three cells cleared and
/// stops there.
/// </summary>
private void UpdateFateInfo(int equipLabel, bool open, FateInst pFateInst1, FateInst pFateInst2)
{
    // label line
    if (m_pFatePage == null)
    {
        return;
    }
    // 更新label状态
    for (int i = 0; i < TOTAL_UI_INDEX; ++i)
    {
        m_pFatePage.ShowFateLine(equipLabel, i, open);
    }

    if (!open)
    {
        // not open
        for (int i = 0; i < TOTAL_UI_INDEX; ++i)
        {
            m_pFatePage.SetFateInfo(equipLabel, i, false, string.Empty, string.Empty);
        }
        return;
    }
    UpdateFateInfo(equipLabel, UI_INDEX_MAIN, null);
    UpdateFateInfo(equipLabel, UI_INDEX_EQUIP1, pFateInst1);
    UpdateFateInfo(equipLabel, UI_INDEX_EQUIP2, pFateInst2);
}

/// <summary>
/// A null fate draws an open, empty cell.
/// </summary>
private void UpdateFateInfo(int equipLabel, int subIndex, FateInst pFateInst)
{
    if (pFateInst == null)
    {
        m_pFatePage.SetFateInfo(equipLabel, subIndex, true, string.Empty, string.Empty);
        return;
    }
    m_pFatePage.SetFateInfo(equipLabel, subIndex, true, pFateInst.fateTemplate.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int)pFateInst.fateTemplate.Quality]);
}

private void OnFateInstUpdateToUI(FateInst pFateInst)
{
    if (pFateInst == null)
    {
        return;
    }
    if (m_pFatePage == null)
    {
        return;
    }
    ushort globalIndex = pFateInst.globalIndex;
    ushort containerSlot = ContainerHelper.GetSlotIndex(globalIndex);
    ushort ownerEquipSlot = FateEquipManager.GetEquipSlot(containerSlot);
    ushort itemSlotIndex = FateEquipManager.GetEquipSubSlot(containerSlot);
    // For example, a container slot whose sub-slot is 1 is drawn at UI position 2 of its owning
    // equip row.
    UpdateFateInfo(ownerEquipSlot, itemSlotIndex + 1, pFateInst);
}

/// <summary>
/// Order: FateLogic is told first, then RoleImprove_Fate, then the UI is repainted.
/// </summary>
public void OnFateInstAdd(FateInst pFateInst)
{
    FateLogic.Instance().OnFateInstAdd(pFateInst);
    RoleImprove_Fate.Instance().OnFateChange();
    // update ui
    if (m_pFatePage != null)
    {
        OnFateInstUpdateToUI(pFateInst);
    }
}

public void OnFateInstRemove(ushort globalIndex, ushort templateID)
{
    FateLogic.Instance().OnFateInstRemove(globalIndex);
    RoleImprove_Fate.Instance().OnFateChange();
    if (m_pFatePage != null)
    {
        ushort containerSlot = ContainerHelper.GetSlotIndex(globalIndex);
        ushort ownerEquipSlot = FateEquipManager.GetEquipSlot(containerSlot);
        ushort itemSlotIndex = FateEquipManager.GetEquipSubSlot(containerSlot);
        // The removed fate's cell is redrawn empty, using the same slot mapping as
        // OnFateInstUpdateToUI.
        UpdateFateInfo(ownerEquipSlot, itemSlotIndex + 1, null);
    }
}

public void OnFateInstUpdate(FateInst pFateInst)
{
    RoleImprove_Fate.Instance().OnFateChange();
    // update ui
    if (m_pFatePage != null)
    {
        OnFateInstUpdateToUI(pFateInst);
    }
}

public void OnFateLevelChange(FateInst pFateInst)
{
    RoleImprove_Fate.Instance().OnFateChange();
    FateLogic.Instance().OnFateLevelChange(pFateInst);
    // update ui
    if (m_pFatePage != null)
    {
        OnFateInstUpdateToUI(pFateInst);
    }
}

public void OnFateExpChange(FateInst pFateInst)
{
    FateLogic.Instance().OnFateExpChange(pFateInst);
    // update ui
    if (m_pFatePage != null)
    {
        OnFateInstUpdateToUI(pFateInst);
    }
}

/// <summary>
/// Left empty: open counts do not affect this page, and equip-slot openness arrives through
/// OnEquipSlotOpenChange.
/// </summary>
public void OnOpenSlotCountChange(int oldOpenSlot, int newOpenSlot)
{
}

/// <summary>
/// Repaints the whole row as open or closed, with both sub-slots drawn empty.
/// </summary>
public void OnEquipSlotOpenChange(ushort slot, bool open)
{
    if (m_pFatePage != null)
    {
        UpdateFateInfo(slot, open, null, null);
    }
}
//////////////////////////////////////////////////
} // class FateEquipLogic
//////////////////////////////////////////////////
} // namespace Game.GameLogic
