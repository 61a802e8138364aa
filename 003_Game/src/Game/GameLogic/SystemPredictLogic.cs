/*
 * Drives the prediction box on the main UI. It keeps a list of prediction templates whose level or
 * quest condition the player has not met yet, sorted by level, and shows the first one in
 * SystemPredictDialog. Refresh requests only set a dirty flag; the next Update rebuilds the list,
 * picks the current entry and updates the red point. Finishing a quest removes matching entries at
 * once. A bit mask of blocking conditions decides visibility: with any bit set the box is closed,
 * and it is shown again once all bits are cleared.
 */
using System.Collections.Generic;
using Ark;
using World;
using Data;
using World.AoI;
using Game.UI;
using Module;

namespace Game.GameLogic
{
    /// <summary>
    /// 系统预测
    /// </summary>
    public class SystemPredictLogic : LogicBase
    {
        #region 预测条件

        /// <summary>
        /// These are bit indexes passed to BitHelper. _canRefreshDialog needs the whole mask to be
        /// zero, so any one set bit blocks the dialog.
        /// </summary>
        private const int ON_TRIGGERED_BIT = 1;//点击预测栏按钮时置位
        private const int ON_SYSTEM_BUTTON_SHOW_BIT = 2;//系统栏显示时置位
        private const int ON_ACTIVITY_BUTTON_SHOW_BIT = 3;//活动栏显示时置位
        private const int ON_SCENE_LEAVE_COUNT_DIALOG_SHOW_BIT = 4;//场景离开面板显示时置位

        #endregion

        /// <summary>
        /// Created on the first Instance call and reused afterwards.
        /// </summary>
        private static SystemPredictLogic mInstance = null;

        // 是否脏
        private bool mDirty;
        // 条件
        private int mPredictBit;

        // 当前预测
        private SystemPredictTemplate mCurrentPredict;
        // 所有预测模版
        private List<SystemPredictTemplate> mPredictTemplates = new List<SystemPredictTemplate>();
        // 预测框
        private SystemPredictDialog mPredictDialog;

        // 预测框是否显示红点
        private bool mPredictListFinish;

        public SystemPredictLogic()
        {
            
        }

        public static SystemPredictLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new SystemPredictLogic();
            }

            return mInstance;
        }

        public override void Init()
        {
            base.Init();

            // Only the triggered bit is cleared; the scene-leave bit keeps its state. The list is
            // emptied and stays empty until the next refresh rebuilds it.
            BitHelper.ClearBitIndex(ref mPredictBit, ON_TRIGGERED_BIT);
            mCurrentPredict = null;
            mPredictTemplates.Clear();
        }

        public override void Update(float delta)
        {
            base.Update(delta);
            // Deferred rebuild: any number of RefreshSystemPredict calls between two Updates cause
            // one rebuild.
            if (mDirty)
            {
                mDirty = false;
                _generatePredictList();
                _checkRedPointChangeState();
            }
        }

        public void OnInitQuestOver()
        {
            RefreshSystemPredict();
        }

        public void RefreshSystemPredict()
        {
            mDirty = true;
        }

        /// <summary>
        /// Rebuilds the list from all templates, leaving out 7-day gift entries and entries for
        /// other jobs, then sorts it so that index 0 holds the lowest level.
        /// </summary>
        private void _generatePredictList()
        {
            mPredictTemplates.Clear();
            List<SystemPredictTemplate> allTemplate = SystemPredictData.Instance().GetData();
            foreach (SystemPredictTemplate template in allTemplate)
            {
                if (null == template)
                    continue;

                // 7日礼物需特殊处理
                if (template.Is7DayGift())
                    continue;
                if (!template.IsMatchJob())
                    continue;
                // The test is inverted: a template joins the list only while its conditions still
                // fail.
                if (!_isMatchCondition(template))
                {
                    mPredictTemplates.Add(template);
                }
            }

            mPredictTemplates.Sort(_sortPredictTemplate);

            _setCurPredictTemplate();
        }

        private void _checkRedPointChangeState()
        {
            bool redPoint = _isShowRedPoint();
            // ShowRedPoint is called only when the new state differs from the cached one, so an
            // unchanged state leaves the dialog alone.
            if (mPredictListFinish != redPoint)
            {
                mPredictListFinish = redPoint;
                if (null != mPredictDialog)
                {
                    mPredictDialog.ShowRedPoint(mPredictListFinish);
                }
            }
        }

        private bool _isShowRedPoint()
        {
            // The red point can only be on while predictions remain and the level gift logic
            // reports one; with an empty list it is off.
            if (!_isPredictListOver())
            {
                LevelGiftLogic giftLogic = WelfareLogic.Instance().GetLevelGiftLogic();
                if (null == giftLogic)
                    return false;
                if (giftLogic.IsShowRedPoint())
                {
                    return true;
                }
            }
            return false;
        }

        private int _sortPredictTemplate(SystemPredictTemplate r, SystemPredictTemplate l)
        {
            // Ascending by Level. Example: levels 30 and 20 give 10, so the level-20 template
            // comes first.
            return r.Level - l.Level;
        }

        // 触发
        public void OnRoleLevelChange()
        {
            RefreshSystemPredict();
        }

        public void OnQuestFinish(ushort questId)
        {
            // Nothing to remove once the list is empty.
            if (_isPredictListOver())
                return;

            SystemPredictTemplate template;
            int count = mPredictTemplates.Count;
            // Runs backward so RemoveAt does not shift entries that are still unvisited. An entry
            // for this quest is removed only if the player has reached its level; others stay
            // until a later rebuild.
            for (int i = count - 1; i >= 0; --i)
            {
                template = mPredictTemplates[i];
                if (null != template && template.QuestID == questId && MainPlayer.Instance().GetLevel() >= template.Level)
                {
                    mPredictTemplates.RemoveAt(i);
                }
            }

            _setCurPredictTemplate();
        }

        private bool _isMatchCondition(SystemPredictTemplate template)
        {
            // A Level or QuestID of 0 counts as no requirement, and both checks must pass.
            // Example: Level 20 and QuestID 0 at player level 25 gives true, so the template stays
            // out of the list.
            bool levelOk = true;
            if (template.Level > 0)
                levelOk = MainPlayer.Instance().GetLevel() >= template.Level;
            bool queskOk = true;
            if (template.QuestID > 0)
                queskOk = WorldSingleton<QuestDataManager>.Instance().IsQuestFinish(template.QuestID);
            return levelOk && queskOk;
        }

        // 预测列表是否已经完成
        private bool _isPredictListOver()
        {
            return mPredictTemplates.Count == 0;
        }

        private bool _is7DayGiftOver()
        {
            // Only login day counts above 7 count as over; on day 7 the gift is still active.
            return MainPlayer.Instance().GetLoginDayCount() > 7;
        }

        // 设置当前预测
        private void _setCurPredictTemplate()
        {
            // An empty list clears the current entry and closes the dialog. Otherwise the dialog
            // is refreshed only when the head entry has changed and no blocking bit is set; an
            // unchanged head does nothing.
            if (_isPredictListOver())
            {
                mCurrentPredict = null;
                _closeDialog();
            }
            else if (mCurrentPredict != mPredictTemplates[0])
            {
                mCurrentPredict = mPredictTemplates[0];
                if (_canRefreshDialog())
                {
                    _updatePredictDialog();
                }
            }
        }

        // 是否可以刷新条目
        private bool _canRefreshDialog()
        {
            return mPredictBit == 0;
        }

        public void OnSystemButtonShow(bool show)
        {
        }

        public void OnActivityButtonShow(bool onScreen)
        {
        }

        /// <summary>
        /// Sets or clears the scene-leave bit, then shows or closes the dialog according to the
        /// whole mask, unless the list is empty.
        /// </summary>
        public void OnSceneLeaveDialogShow(bool show)
        {
            if (show)
            {
                BitHelper.SetBitIndex(ref mPredictBit, ON_SCENE_LEAVE_COUNT_DIALOG_SHOW_BIT);
            }
            else
            {
                BitHelper.ClearBitIndex(ref mPredictBit, ON_SCENE_LEAVE_COUNT_DIALOG_SHOW_BIT);
            }

            if (_isPredictListOver())
            {
                return;
            }
            _checkOpenDialog();
        }

        private void _checkOpenDialog()
        {
            if (_canRefreshDialog())
            {
                _updatePredictDialog();
            }
            else
            {
                _closeDialog();
            }
        }


        public void OpenSystemPredictOnTrigger()
        {
            // Clearing this bit lets the dialog show again, provided no other bit is set.
            BitHelper.ClearBitIndex(ref mPredictBit, ON_TRIGGERED_BIT);
            if (_isPredictListOver())
            {
                return;
            }
            _checkOpenDialog();
        }

        public void CloseSystemPredictOnTrigger()
        {
            // Setting this bit makes _checkOpenDialog close the dialog.
            BitHelper.SetBitIndex(ref mPredictBit, ON_TRIGGERED_BIT);
            if (_isPredictListOver())
            {
                return;
            }
            _checkOpenDialog();
        }


        // 打开对话框
        void _updatePredictDialog()
        {
            if (null == mPredictDialog)
            {
                // The dialog is created only after the MainUIPanel.dat load reports full progress.
                UIAssets.LoadUIPanel("MainUIPanel.dat", _onLoadPredictPanelFinish);
            }
            else
            {
                _showPredictDialog();
            }
        }

        private void _onLoadPredictPanelFinish(float process)
        {
            if (process >= 1)
            {
                _showPredictDialog();
            }
        }

        void _showPredictDialog()
        {
            if (null == mPredictDialog)
            {
                mPredictDialog = UIAssets.CreateDialog<SystemPredictDialog>("MainUIPanel.dat", "SystemPredictDialog");
                if (null == mPredictDialog)
                { 
                    return;
                }
                AddDialog(mPredictDialog);

                // The dialog's open event fills in text and icon from mCurrentPredict through
                // _onPredictDialogOpenHandle.
                mPredictDialog.openDialogHandle += _onPredictDialogOpenHandle;
            }
            mPredictDialog.Show();
        }

        private bool _isPredictDialogShowing()
        {
            return null != mPredictDialog && mPredictDialog.IsShow();
        }

        void _onPredictDialogOpenHandle()
        {
            _updateRedPointState();
            // With no current prediction the dialog closes right after opening.
            if (null != mCurrentPredict)
            {
                mPredictDialog.SetInfo(mCurrentPredict.Text);
                mPredictDialog.SetSystemIcon(mCurrentPredict.Picture, null);
            }
            else
            {
                _closeDialog();
            }
        }

        private void _updateRedPointState()
        {
            if (_isPredictDialogShowing())
            {
                mPredictDialog.ShowRedPoint(mPredictListFinish);
            }
        }

        // 只在7日礼包未过期时
        private void _update7DayGiftRewardDialog()
        {
            // mPredictDialog is used without a null check, so the dialog must already exist when
            // this runs.
            if (!_is7DayGiftOver())
            {
                int curDay = MainPlayer.Instance().GetLoginDayCount();
                SystemPredictTemplate template = SystemPredictData.Instance().Get7DayGift(curDay);
                if (null != template)
                {
                    mPredictDialog.SetInfo(template.Text);
                    mPredictDialog.SetSystemIcon(template.Picture, null);
                }
            }
        }

        // 关闭对话框
        private void _closeDialog()
        {
            if (null != mPredictDialog)
            {
                mPredictDialog.Close();
            }
        }

        public void OnTriggerPredictButton()
        {
            // With predictions remaining, the button opens the welfare page. When they are done,
            // it opens the week gift while the login day count is 7 or less. Otherwise it only
            // logs an error.
            if (!_isPredictListOver())
            {
                WelfareLogic.Instance().OpenWelfarePage(7); // 7 index页对应升级礼包
            }
            else if (!_is7DayGiftOver())
            {
                WeekGiftLogic.Instance().OpenWeekGiftDialog();
            }
            else
            {
                // 处理异常情况
                Log.Error("SystemPredictLogic.OnTriggerPredictButton error");
            }
        }
    }
}
