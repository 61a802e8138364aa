/*
 * Queues newly added bag equipment that would raise combat value and offers each one in turn in a
 * dialog for one-click use. CheckItemAdd enqueues pooled entries, TestShow drops stale heads and
 * opens the dialog, and OnOpenHandle fills it and records the shown index. Closing the dialog pops
 * that entry and moves on to the next. A nonzero _TriggeredItemInstID means a prompt is active and
 * blocks any other.
 */
using Engine.Pool;
using Data;
using Game.UI;
using System.Collections.Generic;
using UnityEngine;
using World;
using World.AoI;
using World.Item;

namespace Game.GameLogic
{
  /// <summary>
  /// Pooled queue entry; the template ID lets OnOpenHandle tell whether the bag slot still holds
  /// the same item.
  /// </summary>
  class AutoUseInfo : SimplePool<AutoUseInfo>, IPool<AutoUseInfo>
  {
    public ushort globalIndex;
    public ushort templateID;
    public AutoUseInfo Reset()
    {
      globalIndex = 0;
      templateID = 0;
      return this;
    }
  }

  public class ItemAutoUseLogic : LogicBase
  {
    private const string ITEMDETAIL_PANEL_NAME = "ItemDetailPanel.dat";
    private static ItemAutoUseLogic _Inst = null;
    /// <summary>
    /// Global index of the item being shown; 0 means no prompt is showing.
    /// </summary>
    private ushort _TriggeredItemInstID = 0;
    private ItemAutoUseDialog _dNotice = null;
    private Queue<AutoUseInfo> _InWaiting = new Queue<AutoUseInfo>();
    public ItemAutoUseLogic()
      : base()
    {

    }
    public static ItemAutoUseLogic Instance()
    {
      return _Inst ?? (_Inst = new ItemAutoUseLogic());
    }
    /// <summary>
    /// Every queued entry is returned to the pool.
    /// </summary>
    public override void Clear()
    {
      base.Clear();
      _TriggeredItemInstID = 0;
      while (_InWaiting.Count > 0)
        Pop();
    }
    //当道具背包添加道具时，监听这条消息
    public void CheckItemAdd(ushort global_index)//传进进来的是背包的index
    {
      // Only a positive combat value gain is enqueued, but TestShow runs either way so an earlier
      // queued item can appear.
      if (CheckCanAutoEquip(global_index) > 0)
      {
        ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(global_index);
        if (null == inst)
          return;
        //将能够自动替换的道具放到队列中
        AutoUseInfo info = SimplePool<AutoUseInfo>.FromPool();
        info.globalIndex = global_index;
        info.templateID = inst.template_id;
        _InWaiting.Enqueue(info);
      }
      TestShow();
    }
    private void TestShow()
    {
      //如果有提示就返回
      if (_TriggeredItemInstID != 0)
        return;
      //如果队列为空，则返回
      if (_InWaiting.Count == 0)
        return;
      //如果队列中第一个为空，则弹出
      AutoUseInfo info = _InWaiting.Peek();
      if (null == info)
      {
        Pop();
        TestShow();
        return;
      }
      //如果经过计算之后发现差值小于等于0，则弹出
      if (CheckCanAutoEquip(info.globalIndex) <= 0)
      {
        Pop();
        TestShow();
        return;
      }
      LoadPanel();
      return;
    }

    /// <summary>
    /// Returns the bag item's combat value gain over what is equipped in its slot, or its full
    /// value when the slot is empty; new 1200 against equipped 1000 gives 200. Non-equipment and
    /// items with the checked unusable bit give 0.
    /// </summary>
    private int CheckCanAutoEquip(ushort global_index)//传入的是道具的全局索引
    {
      //根据索引拿到itemInst
      ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(global_index);
      if (null == inst || null == inst.itemTemplate)
        return 0;
      if (!inst.itemTemplate.IsEquip())
        return 0;
      //不能使用的道具
      uint cantUse = inst.itemTemplate.CantUseItem();
      if (cantUse != 0 && BitHelper.CheckBit(cantUse, 2u) != 0)
        return 0;
      //查看是否能够自动替换
      //计算战力差值
      int nNewEquipValue = (int)CombatValueManager.Instance().GetItemCombatValue(inst.itemTemplate, inst, 1);
      int pos = inst.itemTemplate.GetEquipPos();
      ItemInst instEquiped = EquipManager.Instance().GetItemInstBySlot((ushort)pos);
      if (null == instEquiped)
        return nNewEquipValue;
      int nOldValue = (int)CombatValueManager.Instance().GetItemCombatValue(instEquiped.itemTemplate, instEquiped, 1);
      return nNewEquipValue - nOldValue;
    }
    private int GetItemValue(ushort global_index)
    {
      ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(global_index);
      if (null == inst || null == inst.itemTemplate)
        return 0;
      return (int)CombatValueManager.Instance().GetItemCombatValue(inst.itemTemplate, inst, 1);
    }
    //加载提示框
    private void LoadPanel()
    {
      if (null == _dNotice)
      {
        // The panel loads asynchronously, and the dialog is created once progress reaches 1.
        UIAssets.LoadUIPanel(ITEMDETAIL_PANEL_NAME, delegate(float f)
        {
          if (f >= 1f)
            ShowPanel();
        });
        return;
      }
      else
        ShowPanel();
    }
    //隐藏提示框
    private void HidePanel()
    {
      if (null != _dNotice)
        _dNotice.Close();
    }
    //显示提示框
    private void ShowPanel()
    {
      // Created and subscribed on the first show; later shows reuse the same dialog.
      if (null == _dNotice)
      {
        _dNotice = UIAssets.CreateDialog<ItemAutoUseDialog>(ITEMDETAIL_PANEL_NAME, "ItemAutoUseDialog");
        if (null == _dNotice)
          return;
        AddDialog(_dNotice);
        _dNotice.openDialogHandle += OnOpenHandle;
        _dNotice.closeDialogHandle += OnCloseHandle;
        _dNotice.disposeHandle += OnDisposeHandle;
      }
      _dNotice.Show();
    }
    //尝试显示
    private void OnOpenHandle()
    {
      if (_InWaiting.Count == 0)
        return;
      AutoUseInfo info = _InWaiting.Peek();
      if (null == info)
        return;
      ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(info.globalIndex);
      // The bag slot may have changed since queuing; a missing item or a different template drops
      // the entry and tries the next one.
      if (null == inst || inst.template_id != info.templateID)
      {
        Pop();
        TestShow();
        return;
      }
      _TriggeredItemInstID = info.globalIndex;
      int fightvalue = GetItemValue(info.globalIndex);
      _dNotice.SetItemIcon(info.templateID);
      ItemTemplate temp = ItemTemplateData.Instance().GetItemTemplate(info.templateID, true);
      _dNotice.SetItemName(temp.Name);
      _dNotice.SetCombatValue(fightvalue.ToString());
    }
    //从队列中删除
    private void Pop()
    {
      AutoUseInfo info = _InWaiting.Dequeue();
      if (null != info)
        SimplePool<AutoUseInfo>.ToPool(info);
    }
    //尝试关闭
    private void OnCloseHandle()
    {
      // Pops only while the head is still the shown item, so an entry already dropped is not
      // removed twice.
      if (_TriggeredItemInstID != 0 && _InWaiting.Count > 0)
      {
        AutoUseInfo info = _InWaiting.Peek();
        if (info.globalIndex == _TriggeredItemInstID)
          Pop();
      }
      _TriggeredItemInstID = 0;
      TestShow();
    }
    //关闭
    private void OnDisposeHandle()
    {
      // Clearing the reference makes the next LoadPanel load and create the dialog again.
      RemoveDialog(_dNotice);
      _dNotice = null;
    }
    //点击事件 触发自动使用
    public void OnTriggerAutoUse()
    {
      // With no tracked item the click only closes the dialog; otherwise one unit is used, and the
      // close handler then advances the queue.
      if (_TriggeredItemInstID == 0)
      {
        HidePanel();
        return;
      }
      ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(_TriggeredItemInstID);
      if (null != inst)
        ItemLogic.Instance().UseItem(inst, 1);
      HidePanel();
    }
  }

}
