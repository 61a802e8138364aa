/*
 * Holds the per-frame and lifecycle behaviour that battlefield modes share, and leaves
 * mode-specific scoring to subclasses through empty virtual hooks. Update runs two timers. The
 * first is a position refresh that hands each AoI object to UpdateAoIMemberPosImpl. The second is
 * a leave countdown, armed by SetLeaving, that asks AoILogic to leave the scene; Update then calls
 * UpdateCore. UpdateScoreDialog and UpdateResultDialog call a fixed sequence of hooks, and the
 * dialog fields those hooks use are set from outside through the Set*Dialog methods. OnLeave
 * closes all three dialogs through BattleFieldLogic and clears faction NPC state.
 */
using System.Collections.Generic;
using Engine;
using World.AoI;
using World.BattleField;
using Game.UI;
using Engine.Pool;
using Data;
using Module;
using World;


namespace Game.GameLogic
{
    public class BattleFieldCoreBase
    {
        private const float LEAVE_TIME = 2; //2s更新一次位置数据

        protected int _battleFieldType;

        protected BattleFieldScoreDialog _scoreDialog;
        protected BattleFieldResultDialog _resultDialog;
        protected BattleFieldProfileScoreDialog _profileScoreDialog;

        /// <summary>
        /// Arms the leave countdown in Update; OnEnter and OnLeave clear the flag but leave
        /// _leavingCD untouched.
        /// </summary>
        private bool IsLeaveing = false;
        /// <summary>
        /// Starts at 0, so the first Update with a positive elapsed time drops it below zero and
        /// refreshes positions at once.
        /// </summary>
        private float _refreshPosCD;
        /// <summary>
        /// Seconds left before the scene exit is requested; once it has gone negative, the &gt;= 0
        /// guard in Update stops counting it down.
        /// </summary>
        private float _leavingCD = 100;

        public BattleFieldCoreBase(int type)
        {
            _battleFieldType = type;
        }


        //共用
        public virtual void OnEnter()
        {
            IsLeaveing = false;
        }

        //共用
        public virtual void OnLeave()
        {
            IsLeaveing = false;

            BattleFieldLogic.Instance().CloseBattleFieldScoreDialog();
            BattleFieldLogic.Instance().CloseBattleFieldResultDialog();
            BattleFieldLogic.Instance().CloseProfileScoreDialog();

            MapLogic.Instance().OnBattleFieldLeave();

            FactionBattleFieldManager.Instance().ClearAllNpcInfo();
            MapLogic.Instance().ClearAllFactionNpc();
        }

        //共用
        public virtual void OnReceiveResult()
        {
            BattleFieldLogic.Instance().OpenBattleFieldResultDialog();
        }


        //共用
        public virtual void OnGetRewardSuccess()
        {
            BattleFieldLogic.Instance().CloseBattleFieldResultDialog();
            // The result dialog is closed first, then the countdown is armed, so Update requests
            // the scene exit after the configured delay.
            SetLeaving(true, GlobalValueData.BATTLEFIELD_LEAVE_TIME);
        }

        //共用
        public void SetScoreDialog(BattleFieldScoreDialog dialog)
        {
            _scoreDialog = dialog;
        }

        //共用
        public void SetResultDialog(BattleFieldResultDialog dialog)
        {
            _resultDialog = dialog;
        }


        public void SetProfileScoreDialog(BattleFieldProfileScoreDialog dialog)
        {
            _profileScoreDialog = dialog;
        }

        //共用
        public virtual bool IsInBattleField()
        {
            return false;
        }

        //共用
        public void RemoveAllScore()
        {
            if(_scoreDialog != null)
                _scoreDialog.RemoveAllScore();
        }
        //共用
        public virtual void Update(float elapsedTime)
        {
            _refreshPosCD -= elapsedTime;
            if (_refreshPosCD < 0)
            {
                _refreshPosCD = LEAVE_TIME;
                UpdateAoIMemberPosition();
            }

            //离开倒计时
            if(IsLeaveing && _leavingCD >= 0)
            {
                // Example: SetLeaving(true, 3) with 1 s frames gives 2, 1, 0, then -1, so the exit
                // request goes out on the fourth frame; after that _leavingCD < 0 fails the guard
                // and the request is not sent again until the countdown is re-armed.
                _leavingCD -= elapsedTime;
                if(_leavingCD < 0)
                {
                    AoILogic.Instance().RequestLeaveCurScene();
                }
            }

            // Subclass work runs every frame, after both timers.
            UpdateCore(elapsedTime);
        }

        //共用
        public void SetLeaving(bool isOrNot, float cd = 100)
        {
            IsLeaveing = isOrNot;
            // Passing false only clears the flag; the old countdown value stays until the next
            // call that arms it.
            if(IsLeaveing)
            {
                _leavingCD = cd;
            }
        }

        //共用
        private void UpdateAoIMemberPosition()
        {
            Dictionary<ulong, AoIObject> objs = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;
            foreach(var kv in objs)
            {
                AoIObject obj = kv.Value;
                UpdateAoIMemberPosImpl(obj);
            }
        }

        protected virtual void UpdateAoIMemberPosImpl(AoIObject obj)
        {
            
        }


        public virtual void OnPlayerLeaveAoI(ulong roleId)
        {

        }

        public virtual void UpdateScoreDialog()
        {
            // Fixed order: team totals, then the rank list, then the player's own rank and score.
            UpdateTotalScore();
            UpdateScoreList();
            UpdateMyScore();
        }


        protected virtual void UpdateTotalScore()
        {

        }

        protected virtual void UpdateScoreList()
        {
                
        }

        protected virtual void UpdateMyScore()
        {

        }

        protected virtual void UpdateCore(float elapsedTime)
        {

        }

        public virtual void UpdateResultDialog()
        {
            // The result hooks below run only after this check, so subclasses reach them with a
            // dialog that exists and is shown.
            if (_resultDialog == null || !_resultDialog.IsShow())
                return;

            UpdateResultSprite();

            UpdateResultScore();

            UpdateResultReward();

            UpdateRewardConsume();
        }

        protected virtual void UpdateRewardConsume()
        {

        }

        protected virtual void UpdateResultScore()
        {
            
        }

        protected void UpdateResultSprite()
        {
            // The code from GetBattleFieldResult is used directly as an index into the sprite
            // table, so it must be a valid index; the base class returns Draw.
            string sprite = GlobalStringData.PVP_RESULT_SPRITE[GetBattleFieldResult()];

            if (_resultDialog != null)
                _resultDialog.SetResult(sprite);
        }

        protected virtual void UpdateResultReward()
        {
            
        }

        public virtual int GetBattleFieldResult()
        {
            return (int)EFactionBattleResult.Draw;
        }

        public virtual void RefreshBigMapAllRole()
        {
            
        }

        public virtual bool CanReward(int index)
        {
            return true;
        }
    }
}
