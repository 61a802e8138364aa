/*
 * Shows the damage ranking for the player's current target. Opening the panel stores the target's
 * AoI id in FieldBossDamageManager. While the panel is shown, Update requests the server's damage
 * list once per second, and each reply for the stored id rewrites the manager's ranks and redraws
 * the panel. The class is also the manager's rank listener: first-place changes go to the main UI,
 * and removals go to the panel.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Proto;
using World;
using Game.UI;
using UnityEngine;
using PKit;
using Engine;
using Engine.Pool;
using Data;

namespace Game.GameLogic
{
    /// <summary>
    /// 目标伤害排名
    /// </summary>
    public class TargetDamageRankLogic : LogicBase, IDamageRankListener
    {
        /// <summary>
        /// Seconds between damage-list requests while the panel is shown.
        /// </summary>
        private const float MSG_FREQUENCY_TIME  = 1.0f; //1s

        private static TargetDamageRankLogic mInstance;

        // 组队排名面板
        private TargetDamageRankDialog mDamageRankDialog = null;

        // 面板刚打开时置位，忽略本次点击
        private bool mOpenOnTrigger = false;

        // 计时器
        private float mElapseTime = -1f;

        public TargetDamageRankLogic()
        {
            // Both registrations happen on the first Instance call, and no unregister appears in
            // this class.
            FieldBossDamageManager.Instance().SetListener(this);
            MessageCenter.Instance().Register<SS2C_Common.ReplyNpcDamageList>(_onReplyDamageList);
        }

        public static TargetDamageRankLogic Instance()
        {
            if (null == mInstance)
            {
                mInstance = new TargetDamageRankLogic();
            }
            return mInstance;
        }

        private void _onReplyDamageList(SS2C_Common.ReplyNpcDamageList protocol)
        {
            // Replies for any NPC other than the one being tracked are dropped.
            if (protocol.npc_aoi_id != FieldBossDamageManager.Instance().GetAoIID())
                return;
            // The reply's count goes to RemoveAfterCount before the ranks are written, and each
            // entry is written at its position i.
            FieldBossDamageManager.Instance().RemoveAfterCount(protocol.damage_list.Count);
            int count = protocol.damage_list.Count;
            for (int i = 0; i < count; ++i)
            {
                SS2C_Common.NpcDamageData data = protocol.damage_list[i];
                if (null == data)
                    continue;

                FieldBossDamageManager.Instance().SetDamageRank(i, data.damage_name.name, data.damage_name.is_team, data.score);
            }

            _onRankChangeListener();
        }

        public override void Update(float delta)
        {
            base.Update(delta);

            // A negative mElapseTime means no request is pending. Example: 0.1 minus a delta of
            // 0.15 gives -0.05, a request is sent, and _sendRequestMsg resets the timer to 1 s, so
            // requests repeat every second while the panel is shown.
            if (!_isRankDialogShow())
                return;
            if (mElapseTime < 0)
                return;
            mElapseTime -= delta;
            if(mElapseTime < 0)
            {
                _sendRequestMsg();
            }
        }

        private void _sendRequestMsg()
        {
            ulong npcAoid = FieldBossDamageManager.Instance().GetAoIID();
            // With no target id the request is skipped but the timer is rearmed, so polling
            // retries every second.
            if (npcAoid == 0)
            {
                mElapseTime = TargetDamageRankLogic.MSG_FREQUENCY_TIME;
                return;
            }

            C2SS_Common.RequestNpcDamageList msg = new C2SS_Common.RequestNpcDamageList();
            msg.npc_aoi_id = npcAoid;
            CommManager.Instance().Send(msg);

            mElapseTime = TargetDamageRankLogic.MSG_FREQUENCY_TIME;
        }

        public void OnTriggerOpenRank()
        {
            if (_isRankDialogShow())
            {
                CloseRankDialog();
            }
            else
            {
                OpenDamageRankDialog();
            }
        }

        public void OpenDamageRankDialog()
        {
            // The first timed request comes one second after opening; _onRankDialogOpen also sends
            // one right away when the open event fires.
            mElapseTime = 1.0f;
            // The target is captured when the panel opens; changing target while it is open has no
            // effect until the panel is reopened.
            ulong ownerAoid = AoILogic.Instance().GetTarget();
            FieldBossDamageManager.Instance().SetAoIID(ownerAoid);
            if (null == mDamageRankDialog)
            {
                UIAssets.LoadUIPanel("MainUIPanel.dat", _onDymaicLoadFinish);
            }
            else
            {
                _openRankDialog();
            }
        }

        private void _onDymaicLoadFinish(float process)
        {
            if (process >= 1)
            {
                _openRankDialog();
            }
        }

        // 打开排行面板
        private void _openRankDialog()
        {
            if (null == mDamageRankDialog)
            {
                mDamageRankDialog = UIAssets.CreateDialog<TargetDamageRankDialog>("MainUIPanel.dat", "TargetDamageRankDialog");
                if (null == mDamageRankDialog)
                    return;
                AddDialog(mDamageRankDialog);
                mDamageRankDialog.openDialogHandle += _onRankDialogOpen;
                mDamageRankDialog.closeDialogHandle += _onRankDialogClose;
                mDamageRankDialog.disposeHandle += _onRankDialogDispose;
            }
            mDamageRankDialog.Show();
        }

        void _onRankDialogOpen()
        {
            // Makes the next CheckClick leave the panel open, and fetches data at once instead of
            // waiting for the timer.
            mOpenOnTrigger = true;
            _sendRequestMsg();
        }

        void _onRankDialogClose()
        {
            // Rows are cleared on close; Update stops counting while the panel is hidden.
            if (null != mDamageRankDialog)
            {
                mDamageRankDialog.RemoveAllRank();
            }
        }

        // 是否显示排行面板 (只有先执行 OpenDamageRankDialog 才会创建成功这个面板)
        private bool _isRankDialogShow()
        {
            return (null != mDamageRankDialog && mDamageRankDialog.IsShow());
        }

        // 关闭排名面板
        public void CloseRankDialog()
        {
            if (null != mDamageRankDialog)
            {
                mDamageRankDialog.Close();
            }        
        }

        void _onRankDialogDispose()
        {
            // Dropping the reference makes the next open load and create a new panel, with its
            // handlers attached again.
            mDamageRankDialog = null;
        }

        // 刷新排名( 变化点：1.创建伤害 2.被别人超过 3.某个人伤害值发生变化 )
        private void _onRankChangeListener()
        {
            // Checks only that the panel exists, not that it is shown, so a hidden panel still has
            // its rows rebuilt.
            if (null == mDamageRankDialog)
                return;

            List<DamageRankInst> dataList = FieldBossDamageManager.Instance().RankList;
            mDamageRankDialog.RemoveAllRank();
            DamageRankInst data = null;
            for (int i = 0; i < dataList.Count; ++i)
            {
                data = dataList[i];
                if (null == data)
                    continue;
                _addDamageRankItem(i, data, false);
            }
        }

        private void _addDamageRankItem(int index, DamageRankInst data, bool change)
        {
            DamageRankListItemData itemData = SimplePool<DamageRankListItemData>.FromPool();
            itemData.rankIndex = index;
            itemData.roleName  = FormatRankRoleName(data.roleName, data.isTeam);
            // The sprite name comes from data.rankIndex + 1. Example: rankIndex 0 gives "no1".
            itemData.rank       = GetRankSprite(data.rankIndex + 1);
            itemData.score      = data.commonParam.ToString();
            itemData.isTeam     = data.isTeam;
            itemData.isBelong   = data.rankIndex == 0;  // 注意不是index
            if (change)
            {
                mDamageRankDialog.UpdateDamageRank(itemData);
            }
            else
            {
                mDamageRankDialog.AddDamageRank(itemData);
            }
        }

        #region IDamageRankListener回调

        public void OnDamageRankAdd(DamageRankInst data) { }// 伤害总伤害已经排序，所以只关心首位变化

        public void OnDamageRankChange(DamageRankInst data)
        {
            // Only a change at first place updates the main UI.
            if (data.rankIndex == 0)
            {
                MainUILogic.Instance().UpdateTargetDamageRank();
            }
        }

        public void OnDamageRankRemove(int rankIndex)
        {
            if (_isRankDialogShow())
            {
                mDamageRankDialog.RemoveRank(rankIndex);
            }
        }

        public void OnRemoveAllRank()
        {
            if (_isRankDialogShow())
            {
                mDamageRankDialog.RemoveAllRank();
            }
        }

        public void OnMyRankChange(int rank) { }// 主玩家排名变化

        public void OnMyScoreChange(int score) { }// 主玩家伤害变化

        #endregion


        /// <summary>
        /// Team entries are wrapped in the SOMEONE_TEAM format string; single players show the raw
        /// name.
        /// </summary>
        public static string FormatRankRoleName(string roleName, bool isTeam)
        {
            string retStr;
            if(isTeam)
            {
                retStr = string.Format(GlobalStringData.SOMEONE_TEAM, roleName);
            }
            else
            {
                retStr = roleName;
            }
            return retStr;
        }

        public static string FormatRankTitle(int rank)
        {
            // Rank 0 shows the NO_RANK text; any other value shows the number.
            if (rank == 0)
            {
                return GlobalStringData.NO_RANK;
            }
            return rank.ToString();
        }

        public static string GetRankSprite(int rank)
        {
            return string.Format("no{0}", rank);
        }

        public void CheckClick()
        {
            if (null == mDamageRankDialog || !mDamageRankDialog.IsShow())
                return;
            // The first call after opening only clears the flag. After that, any call closes the
            // panel, since both branches of the pointer-over-UI test call CloseRankDialog.
            if (mOpenOnTrigger)
            {
                mOpenOnTrigger = false;
                return;
            }              
            if (!Engine.UI.UIManager.Instance().IsMouseOnUI())
            {
                CloseRankDialog();
            }
            else
            {
                CloseRankDialog();
            }
        }
    }
}
