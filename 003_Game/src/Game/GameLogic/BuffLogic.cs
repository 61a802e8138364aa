/*
 * Connects server buff messages with buff icons in the UI. OnNetNotifyBuffModifier applies each
 * add, update or remove sent by the server to the affected Unit. The IUnitBuffListener callbacks
 * route buff changes on a unit to the main player's role data, the selected target's main-UI list
 * and the BuffListLogic panel. They also handle side effects for exam and PK-punishment buffs.
 * BuffListHelper holds static routines that turn a BuffInstEx into a BuffListItemData entry for
 * any IBuffListHelper list.
 */
using Engine;
using PKit;
using Data;
using UnityEngine;
using Game.UI;
using World;
using World.AoI;
using Module;
using TELNERIO.Proto.SS2C_Buff;
using TELNERIO.Common.BuffDef;
using BuffTemplate = Data.BuffTemplate;
using World.BuffSystem;

namespace Game.GameLogic
{
    public class BuffListHelper
    {
        public static void AddBuff(
            IBuffListHelper iBuffList, 
            BuffInstEx buffInst, 
            bool isMainPlayer = false)
        {
            if (null == iBuffList)
            {
                return;
            }

            // A list shows at most six buffs and further adds are dropped; UpdateBuff then finds
            // no item for them.
            if (iBuffList.GetBuffItemCount() >= 6)
            {
                return;
            }

            BuffTemplate buffTpl = BuffTemplateData.Instance().GetBuffTemplate(buffInst.buff_id);
            if (null == buffTpl)
            {
                return;
            }

            // Templates marked not visible never get an icon.
            if (!buffTpl.IsVisible)
            {
                return;
            }

            BuffListItemData data = Engine.Pool.SimplePool<BuffListItemData>.FromPool();
            data.buffId = buffInst.buff_id;
            data.buffIcon = buffTpl.BUFFIcon;
            data.overlieCount = buffInst.buff_overlie_count;
            data.isMainPlayer = isMainPlayer;

            // Permanent buffs get zero for both timer values.
            if (buffInst.IsPermanent())
            {
                data.overTime = 0.0f;
                data.from = 0.0f;
            }
            else
            {
                // overTime is buff_last_time divided by 1000. from is buff_last_time over the
                // template's BUFFOverTime, so 5000 against 10000 gives 0.5.
                data.overTime = (float)(buffInst.buff_last_time / 1000);
                data.from = buffInst.buff_last_time / (float)buffTpl.BUFFOverTime;
            }

            iBuffList.AddBuff(data);
        }

        public static void UpdateBuff(
            IBuffListHelper iBuffList, 
            BuffInstEx buffInst)
        {
            if (null == iBuffList)
            {
                return;
            }

            // Only buffs already shown are updated; one that AddBuff dropped is ignored here.
            BuffListItem buffItem = iBuffList.GetBuffItem(buffInst.buff_id);
            if (null == buffItem)
            {
                return;
            }

            buffItem.SetBuffCount(buffInst.buff_overlie_count);
            // Uses the same division by 1000 as AddBuff, with a fraction of 1.0.
            buffItem.SetMask((float)(buffInst.buff_last_time / 1000), 1.0f);
        }

        public static void RemoveBuff(
            IBuffListHelper iBuffList, 
            BuffInstEx buffInst)
        {
            if (null == iBuffList)
            {
                return;
            }

            iBuffList.RemoveBuff(buffInst.buff_id);
        }
    }

    /// <summary>
    /// Singleton reached through Instance(); it registers its two network handlers in the
    /// constructor.
    /// </summary>
    public class BuffLogic : LogicBase, IUnitBuffListener
    {
        private static BuffLogic m_Instance;

        public BuffLogic()
        {
            MessageCenter.Instance().Register<NotifyBuffModifier>(
                new MessageHandler<NotifyBuffModifier>(OnNetNotifyBuffModifier));
            MessageCenter.Instance().Register<NotifyBuffAddResult>(
                new MessageHandler<NotifyBuffAddResult>(OnNetNotifyBuffAddResult));
        }

        public static BuffLogic Instance()
        {
            if (null == m_Instance)
            {
                m_Instance = new BuffLogic();
            }
            return m_Instance;
        }
  
        #region Net

        private void OnNetNotifyBuffModifier(NotifyBuffModifier msg)
        {
            AoIObject aoiObject = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(msg.aoi_id);
            if (null == aoiObject)
            {
                Log.Error("BuffLogic.OnNetNotifyBuffModifier can't find the aoiObject:" + msg.aoi_id);
                return;
            }

            // Objects that are not units are skipped without logging.
            if (!aoiObject.IsUnit())
            {
                return;
            }

            Unit unit = aoiObject as Unit;
            if (null == unit)
            {
                 return;
            }

            // Modifiers are applied in array order. An unknown op logs and returns, so later
            // entries in the same message are not applied.
            for (int i = 0; i < msg.buff_array.Count; ++i)
            {
                BuffModifier buff = msg.buff_array[i];
                switch (buff.op)
                {
                    case BuffInstDef.BuffOperator.ADD:
                        unit.AddBuffInst(buff.buff);

                        if (unit.IsMainPlayer())
                        {
                            // The tutorial is told about buff adds only for the main player.
                            TutorialLogic.Instance().OnTriggerBuffAdd(buff.buff.buff_id);
                        }

                        break;
                    case BuffInstDef.BuffOperator.UPDATE_BUFF:
                        unit.UpdateBuffInst(buff.buff);
                        break;
                    case BuffInstDef.BuffOperator.REMOVE:
                        // Removal is keyed by buff_obj_id, not buff_id.
                        unit.RemoveBuffByObjID(buff.buff.buff_obj_id);
                        break;
                    default:
                        Log.Error("BuffLogic.OnNetNotifyBuffModifier invalid op:" + buff.op);
                        return;
                }
            }
        }

        private void OnNetNotifyBuffAddResult(NotifyBuffAddResult msg)
        {
            // Every known result falls through without action; only an unknown value logs an
            // error.
            switch(msg.result)
            {
                case BuffOPResult.REPEL:
                    break;
                case BuffOPResult.FULL:
                    break;
                case BuffOPResult.BAD:
                    break;
                case BuffOPResult.SUCCESS:
                    break;
                default:
                    Log.Error("BuffLogic.OnNetNotifyBuffAddResult unknown result");
                    break;
            }
        }

        #endregion

        #region IUnitBuffListener

        public void OnBuffAdd(Unit unit, BuffInstEx buffInst)
        {
            // The main-player and current-target branches exclude each other. The BuffListLogic
            // check below runs independently, so one unit can update two places.
            if (unit.IsMainPlayer())
            {
                RoleDataLogic.Instance().AddBuff(buffInst);
                SendPKDebuffTip(buffInst);
                // The exam buff also updates the exam answer count.
                if (buffInst.buff_id == Data.GlobalValueData.EXAM_BUFF_ID)
                {
                    ExamCoreLogic.Instance().UpdateAnswerCount();
                }
            }
            else if (IsTargetUnit(unit))
            {
                MainUILogic.Instance().AddBuff(buffInst);
            }

            if (unit.GetAoIID() == BuffListLogic.Instance().GetTargetID())
            {
                BuffListLogic.Instance().AddOrUpdateBuff(buffInst, false);
            }
        }

        private void SendPKDebuffTip(BuffInstEx buffInst)
        {
            if (null == buffInst)
                return;

            // Scans PK_PUNISH_BUFFID from the last index down, skipping entries of 0. The index of
            // the first match is passed to ShowPKPunishSystemInfo.
            int dictLen = GlobalValueData.PK_PUNISH_BUFFID.Length;
            int pkBuffId = 0;
            for (int j = dictLen - 1; j >= 0; j--)
            {
                pkBuffId = GlobalValueData.PK_PUNISH_BUFFID[j];
                if (pkBuffId == 0)
                    continue;

                if (buffInst.buff_id == pkBuffId)
                {
                    PvPLogic.Instance().ShowPKPunishSystemInfo(j);

                    break;
                }
            }
        }

        public void OnBuffUpdate(Unit unit, BuffInstEx buffInst)
        {
            if (unit.IsMainPlayer())
            {
                RoleDataLogic.Instance().UpdateBuff(buffInst);
            }
            else if (IsTargetUnit(unit))
            {
                MainUILogic.Instance().UpdateBuff(buffInst);
            }

            if (unit.GetAoIID() == BuffListLogic.Instance().GetTargetID())
            {
                BuffListLogic.Instance().AddOrUpdateBuff(buffInst, true);
            }
        }

        public void OnBuffRemove(Unit unit, BuffInstEx buffInst)
        {
            if (unit.IsMainPlayer())
            {
                // Losing the exam buff ends the exam state before the buff is removed from role
                // data.
                if (buffInst.buff_id == Data.GlobalValueData.EXAM_BUFF_ID)
                {
                    WorldSingleton<ExamManager>.Instance().SetIsExamming(false);
                    ExamCoreLogic.Instance().OnCancelExam();
                }
                RoleDataLogic.Instance().RemoveBuff(buffInst);
            }
            else if (IsTargetUnit(unit))
            {
                MainUILogic.Instance().RemoveBuff(buffInst);
            }

            if (BuffListLogic.Instance().GetTargetID() == unit.GetAoIID())
            {
                BuffListLogic.Instance().RemoveBuff(buffInst.buff_id);
            }
        }

        public void OnBuffRemoveAll(Unit unit)
        {
        }

        #endregion

        #region Help

        private bool IsTargetUnit(Unit unit)
        {
            ulong tID = AoILogic.Instance().GetTarget();
            // A target id of 0 means nothing is targeted.
            if (0 == tID)
            {
                return false;
            }

            AoIObject tAoIObject = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(tID);
            Unit tarUnit = tAoIObject as Unit;
            // Compares references with the given unit; the result is false if the object is
            // missing or is not a Unit.
            return null != tarUnit && tarUnit == unit;
        }

        #endregion
    }
}
