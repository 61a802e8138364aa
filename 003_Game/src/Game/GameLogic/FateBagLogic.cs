/*
 * FateBagLogic is a lazily created singleton that registers itself as FateBagManager's listener
 * and mirrors the manager's fate list into the hunt page of a FateDialog. SetFateDialog must
 * supply a dialog before InitFateDialog runs. InitFateDialog refreshes both currency labels on
 * every call, but builds the slot list only once; after that, only Clear or a null dialog lets it
 * build the list again. Manager callbacks turn a global index into a slot and rebuild that slot's
 * item from the pool. Tapping a slot past the open count starts a two-step expansion: a
 * confirmation box, then a cost check and an expand request, with the server's answer applied by
 * OnExtendBagSuccess.
 */
using System.Collections.Generic;
using World;
using World.AoI;
using World.Item;
using Logic;
using UnityEngine;
using Data;
using Module;
using Game.UI;
using Engine.Utility;
using TELNERIO.Proto.C2SS_Fate;

namespace Game.GameLogic
{
//////////////////////////////////////////////////
public class FateBagLogic : LogicBase, IFateListener
{
//////////////////////////////////////////////////
// static op
private static FateBagLogic instance;

/// <summary>
/// Creates the instance on first use. That first call is also what hooks this class into
/// FateBagManager, because the constructor registers the listener.
/// </summary>
public static FateBagLogic Instance()
{
    if (instance == null)
    {
        instance = new FateBagLogic();
    }
    return instance;
}

// construct/destruct
public FateBagLogic()
{
    World.FateBagManager.Instance().SetListener(this);
}

/// <summary>
/// Empties the manager and drops the init flag, so the next InitFateDialog rebuilds the whole list
/// instead of keeping stale slots.
/// </summary>
public override void Clear()
{
    base.Clear();
    World.FateBagManager.Instance().Clear();
    m_bInitDialog = false;
}

// view
private FateDialog m_pFateDialog;
private FateHuntPage m_pFatePage;
private bool m_bInitDialog;

/// <summary>
/// Passing null also clears the page and the init flag, so a dialog attached later is filled from
/// scratch.
/// </summary>
public void SetFateDialog(FateDialog pDialog)
{
    m_pFateDialog = pDialog;
    if (m_pFateDialog != null)
    {
        m_pFatePage = m_pFateDialog.hunt;
    }
    else
    {
        m_pFatePage = null;
        m_bInitDialog = false;
    }
}

/// <summary>
/// The currency labels are refreshed on every call. The list is built only the first time:
/// OnInitBagData creates the FATE_MAX_BAG placeholders, and OnInitFateData then overwrites them by
/// position, so this order matters.
/// </summary>
public void InitFateDialog()
{
    OnRoleMoneyChange();
    UpdateRoleSMoney();
    if (!m_bInitDialog)
    {
        m_bInitDialog = true;
        OnInitBagData();
        OnInitFateData();
    }
}

public void OnRoleMoneyChange()
{
    if (m_pFatePage == null)
    {
        return;
    }
    // Both money labels show the raw number formatted with "{0}", with no grouping or units.
    string sMoney = string.Format("{0}", MainPlayer.Instance().GetRoleData().money);
    m_pFatePage.SetMoney(sMoney);
}

public void UpdateRoleSMoney()
{
    if (m_pFatePage == null)
    {
        return;
    }
    string sMoney = string.Format("{0}", MainPlayer.Instance().GetRoleData().smoney);
    m_pFatePage.SetSMoney(sMoney);
}

/// <summary>
/// Clears the page and adds one pooled placeholder per slot up to FATE_MAX_BAG, with only
/// globalIndex set. It uses m_pFatePage without a null check, so a dialog must already be attached.
/// </summary>
private void OnInitBagData()
{
    m_pFatePage.RemoveAllFateBag();
    for (int i = 0; i < GlobalValueData.FATE_MAX_BAG; ++i)
    {
        FateBagListItemData pListItemData = Engine.Pool.SimplePool<FateBagListItemData>.FromPool();
        pListItemData.globalIndex = ContainerHelper.MakeGlobalIndex(15, (ushort)i);
        m_pFatePage.AddFateBag(pListItemData);
    }
}

private void OnInitFateData()
{
    List<FateInst> lstFate = World.FateBagManager.Instance().FateInstList;
    int nCount = lstFate.Count;
    for (int i = 0; i < nCount; ++i)
    {
        // The list position is used as the slot index, so FateInstList is expected to be ordered
        // by slot. Null entries are drawn as empty slots.
        OnFateInstUpdateToUI(i, lstFate[i]);
    }
}

private void OnFateInstUpdateToUI(int slotIndex, FateInst pFateInst)
{
    if (m_pFatePage == null)
    {
        return;
    }
    // Slots at or above the open count are drawn locked. For example, with 20 open slots, slot 19
    // is open and slot 20 is locked.
    bool slotOpen = (slotIndex < World.FateBagManager.Instance().GetOpenSlotCount());
    FateBagListItemData pFateBagListItemData = Engine.Pool.SimplePool<FateBagListItemData>.FromPool();
    pFateBagListItemData.slotOpen = slotOpen;
    // An empty slot keeps a valid globalIndex, built from the same value 15 that OnInitBagData
    // uses, so a tap on it can still be routed.
    if (pFateInst == null)
    {
        pFateBagListItemData.fateTemplateID = 0;
        pFateBagListItemData.itemCount = string.Empty;
        pFateBagListItemData.globalIndex = ContainerHelper.MakeGlobalIndex(15, (ushort)slotIndex);
    }
    else
    {
        pFateBagListItemData.fateTemplate = pFateInst.fateTemplate;
        pFateBagListItemData.fateTemplateID = pFateInst.fateTemplateID;
        pFateBagListItemData.globalIndex = pFateInst.globalIndex;
        // The level is shown in the item's count text through LEVEL_FORMAT.
        pFateBagListItemData.itemCount = string.Format(GlobalStringData.LEVEL_FORMAT, pFateInst.fateLevel);
    }
    m_pFatePage.UpdateFateBagAt(slotIndex, pFateBagListItemData);
}

/// <summary>
/// Stops at the first fate whose template reports IsLowLevelFate for FATE_SELL_QUALITY. If one is
/// found, it sends a single RequestSellFate with global_idx 0 instead of listing each fate; if none
/// is found, nothing is sent.
/// </summary>
public void RequestAutoSaleFate()
{
    bool autoSale = false;
    List<FateInst> lstFateInst = World.FateBagManager.Instance().FateInstList;
    foreach (FateInst pFateInst in lstFateInst)
    {
        if (pFateInst == null)
        {
            continue;
        }
        if (pFateInst.fateTemplate == null)
        {
            continue;
        }
        if (pFateInst.fateTemplate.IsLowLevelFate(GlobalValueData.FATE_SELL_QUALITY))
        {
            autoSale = true;
            break;
        }
    }
    if (autoSale)
    {
        RequestSellFate pMsgData = new RequestSellFate();
        pMsgData.global_idx = 0;
        CommManager.Instance().Send(pMsgData);
    }
}

/// <summary>
/// FateLogic is told first, then the slot given by the fate's global index is redrawn if a page is
/// attached.
/// </summary>
public void OnFateInstAdd(FateInst pFateInst)
{
    FateLogic.Instance().OnFateInstAdd(pFateInst);
    if (m_pFatePage != null)
    {
        int slotIndex = ContainerHelper.GetSlotIndex(pFateInst.globalIndex);
        OnFateInstUpdateToUI(slotIndex, pFateInst);
    }
}

public void OnFateInstRemove(ushort globalIndex, ushort templateID)
{
    FateLogic.Instance().OnFateInstRemove(globalIndex);
    if (m_pFatePage != null)
    {
        int slotIndex = ContainerHelper.GetSlotIndex(globalIndex);
        // Passing null redraws the slot as empty, keeping its open or locked state.
        OnFateInstUpdateToUI(slotIndex, null);
    }
}

public void OnFateInstUpdate(FateInst pFateInst)
{
    if (m_pFatePage != null)
    {
        int slotIndex = ContainerHelper.GetSlotIndex(pFateInst.globalIndex);
        OnFateInstUpdateToUI(slotIndex, pFateInst);
    }
}

public void OnFateLevelChange(FateInst pFateInst)
{
    if (m_pFatePage != null)
    {
        int slotIndex = ContainerHelper.GetSlotIndex(pFateInst.globalIndex);
        OnFateInstUpdateToUI(slotIndex, pFateInst);
    }
}

public void OnFateExpChange(FateInst pFateInst)
{
    if (m_pFatePage != null)
    {
        int slotIndex = ContainerHelper.GetSlotIndex(pFateInst.globalIndex);
        OnFateInstUpdateToUI(slotIndex, pFateInst);
    }
}

/// <summary>
/// Repaints slots from oldOpenSlot up to newOpenSlot - 1 as open and empty. For example, old 20 and
/// new 25 repaints slots 20 to 24. Nothing happens when the new count is not larger.
/// </summary>
public void OnOpenSlotCountChange(int oldOpenSlot, int newOpenSlot)
{
    if (m_pFatePage != null)
    {
        for (int i = oldOpenSlot; i < newOpenSlot; ++i)
        {
            FateBagListItemData pFateBagListItemData = Engine.Pool.SimplePool<FateBagListItemData>.FromPool();
            pFateBagListItemData.fateTemplateID = 0;
            pFateBagListItemData.globalIndex = ContainerHelper.MakeGlobalIndex(15, (ushort)i);
            pFateBagListItemData.slotOpen = true;
            m_pFatePage.UpdateFateBagAt(i, pFateBagListItemData);
        }
    }
}

public void OnTriggerBagItem(ushort globalIndex)
{
    int openSlotCount = World.FateBagManager.Instance().GetOpenSlotCount();
    ushort slotIndex = ContainerHelper.GetSlotIndex(globalIndex);
    // A locked slot asks for just enough expansion to reach it. For example, with 20 open slots,
    // tapping slot 22 asks for 22 - 20 + 1 = 3 slots.
    if (slotIndex >= openSlotCount)
    {
        OnTriggerExtendBag(slotIndex - openSlotCount + 1);
    }
    else
    {
        FateLogic.Instance().OnTriggerFateBagItem(globalIndex);
    }
}

/// <summary>
/// Holds the requested expansion count between the confirmation box and its callback. A newer tap
/// overwrites it before the callback reads it.
/// </summary>
private int mSetIndex = 0;
/// <summary>
/// Works out the cost from the current extend count and the requested count. It shows info 7002
/// with the smoney cost as its only argument and runs OnTriggerExpandBag if the player confirms.
/// </summary>
private void OnTriggerExtendBag(int index)
{
    mSetIndex = index;
    int lastIndex = World.FateBagManager.Instance().GetExtendSlotCount();
    int consumeMoney = 0;
    int consumeSMoney = 0;
    ItemLogic.Instance().GetExtendContainerConsume(15,
                                            lastIndex, (int)mSetIndex, out consumeMoney, out consumeSMoney);
    SystemInfoArgs args = new SystemInfoArgs(1);
    args.SetValue(0, consumeSMoney);
    SystemInfoManager.Instance().ShowSystemInfo(7002, args, new Callback(OnTriggerExpandBag), null);
}

private void OnTriggerExpandBag()
{
    // The cost is worked out again at confirm time from the current extend count, rather than
    // reusing the figure shown in the box.
    int lastIndex = World.FateBagManager.Instance().GetExtendSlotCount();
    int consumeMoney = 0;
    int consumeSMoney = 0;
    ItemLogic.Instance().GetExtendContainerConsume(15,
                                            lastIndex, (int)mSetIndex, out consumeMoney, out consumeSMoney);
    // Money is checked before smoney. Each failure shows its own message and sends no request.
    if (consumeMoney > MainPlayer.Instance().GetTotalMoney())
    {
        SystemInfoManager.Instance().ShowSystemInfo(1005);
        return;
    }
    else if (consumeSMoney > MainPlayer.Instance().GetTotalSMoney())
    {
        SystemInfoManager.Instance().ShowSystemInfo(1004);
        return;
    }

    // If both costs are positive, the smoney cost is the one logged (type 3), because its
    // assignment comes second. The money cost is logged (type 1) only when it is the only cost.
    int consume = 0;
    int moneyType = 0;
    if (consumeMoney > 0)
    {
        consume = (int)consumeMoney;
        moneyType = 1;
    }
    if (consumeSMoney > 0)
    {
        consume = (int)consumeSMoney;
        moneyType = 3;
    }
    if (consume > 0)
    {
        CommercialLogic.Instance().LogConsumeEvent(65032, consume, moneyType);
    }

    RequestExpandFateBag pMsgData = new RequestExpandFateBag();
    // The request carries the number of slots to add, cast to ushort.
    pMsgData.operation_num = (ushort)mSetIndex;
    CommManager.Instance().Send(pMsgData);
}

/// <summary>
/// totalIndex is the new extend total, and the difference is the number of newly opened slots. For
/// example, extend 5 and total 8 open 3 slots. A difference of zero or less is logged and ignored.
/// The extend count is stored before the open count grows.
/// </summary>
public void OnExtendBagSuccess(int totalIndex)
{
    int extendIndex = World.FateBagManager.Instance().GetExtendSlotCount();
    int addCount = totalIndex - extendIndex;
    if (addCount <= 0)
    {
        Module.Log.Error("FateBagLogic.OnExtendBagSuccess invalid add openCount:" + addCount);
        return;
    }

    World.FateBagManager.Instance().SetExtendSlotCount(totalIndex);
    World.FateBagManager.Instance().AddOpenSlotCount(addCount);
}
//////////////////////////////////////////////////
} // class FateBagLogic
//////////////////////////////////////////////////
} // namespace Game.GameLogic
