/*
 * Singleton controller for the ring dialog. It owns three page logics (strengthen, remake,
 * level-up) in an array indexed by the page constants, routes button, tab, bag and frame events to
 * the active page, and keeps the tab red dots current. The constructor registers the instance as
 * RingManager's ring listener and subscribes to ring reply and ring data messages. The panel is
 * loaded on first open and the dialog is created once; its open, close and dispose events drive
 * each page's OnEnter and OnLeave. _curPage stays -1 until the first open, so events routed to a
 * page before then do nothing.
 */
using Data;
using Game.UI;
using VFS;
using World;

namespace Game.GameLogic
{
    public class RingLogic : LogicBase, IRingListener
    {
        private RingDialog _ringDialog = null;

        private RingStrengthenLogic _strengthenLogic = null;
        private RingRemakeLogic _remakeLogic = null;
        private RingLevelUpLogic _levelUpLogic = null;

        /// <summary>
        /// These give the array size and the indexes into _pageLogic. Tab indexes passed to
        /// OnTabChange and SetCurSelPage use the same numbering.
        /// </summary>
        public const int PAGE_COUNT = 3;
        public const int RING_STRENGTHEN = 0;
        public const int RING_REMAKE = 1;
        public const int RING_LEVEP_UP = 2;

        /// <summary>
        /// -1 means no page is active. Every use checks the range before indexing.
        /// </summary>
        private int _curPage = -1;

        private RingBaseCore[] _pageLogic = new RingBaseCore[PAGE_COUNT];

        /// <summary>
        /// The constructor is private, so the only instance comes from Instance().
        /// </summary>
        private RingLogic()
        {
            _strengthenLogic = new RingStrengthenLogic();
            _remakeLogic = new RingRemakeLogic();
            _levelUpLogic = new RingLevelUpLogic();
            _pageLogic[RING_STRENGTHEN] = _strengthenLogic;
            _pageLogic[RING_REMAKE] = _remakeLogic;
            _pageLogic[RING_LEVEP_UP] = _levelUpLogic;
			RingManager.Instance().ringListener = this;
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyHandleRing>(OnReplyHandleRing);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyRingData>(OnNotifyRingData);
        }

        private static RingLogic s_instance = null;

        public static RingLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new RingLogic();
            }
            return s_instance;
        }

        /// <summary>
        /// Forwards the main action button to the active page; it is ignored when no page is
        /// active.
        /// </summary>
        public void OnTringgerRemake()
        {
            if (_curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].OnTriggerRemake();
            }
        }

		public void OnTriggerConsumeItem(int index)
		{
			if(_curPage < 0 || _curPage >= _pageLogic.Length)
				return;

			_pageLogic[_curPage].ShowConsumeItemDetail(index);
		}

        /// <summary>
        /// The first open loads RingPanel.dat and opens the dialog from the OnLoad callback once
        /// progress reaches 1. Later opens reuse the dialog that was already created.
        /// </summary>
        public void OpenRingDialog()
        {
            if (null == _ringDialog)
            {
                UIAssets.LoadUIPanel("RingPanel.dat", OnLoad);
            }
            else
            {
                DoOpenRingDialog();
            }
        }

        /// <summary>
        /// Resets ring data and calls OnLeave on all three pages, not just the active one, then
        /// closes the dialog if it exists.
        /// </summary>
        public override void Clear()
        {
			base.Clear();
            RingManager.Instance().clear();

            for (int index = 0; index < _pageLogic.Length; ++index)
            {
                _pageLogic[index].OnLeave();
            }

            if (null != _ringDialog)
            {
                _ringDialog.Close();
            }
        }

        private void OnLoad(float progress)
        {
            if (progress >= 1.0f)
            {
                this.DoOpenRingDialog();
            }
        }

        private void DoOpenRingDialog()
        {
            // 界面
            if (null == _ringDialog)
            {
                // The dialog is created only once, and its event handlers are attached here, so
                // later opens do not add them again.
                _ringDialog = UIAssets.CreateDialog<RingDialog>("RingPanel.dat", "RingRemakeDialog");
				AddDialog(_ringDialog);
				
                _ringDialog.openDialogHandle += this.OnOpenRingDialog;
                _ringDialog.closeDialogHandle += this.OnCloseRingDialog;
                _ringDialog.disposeHandle += this.OnDisposeRingDialog;
            }

            // Registering with the dialog manager and showing the dialog happen on every open, not
            // only the first.
            GUIDialogManager.Instance().AddDialog(_ringDialog, true);
            _ringDialog.Show();
        }

        private void OnDisposeRingDialog()
        {
            if (_curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].OnLeave();
            }
        }

        /// <summary>
        /// Every open starts on the strengthen tab, enters that page and refreshes all red dots.
        /// </summary>
        private void OnOpenRingDialog()
        {
            // bSel works as a "pages bound" flag. It is reset on close, so the pages are
            // bound again on each open.
            if (!_ringDialog.bSel)
            {
                _strengthenLogic.SetPage(_ringDialog.RingPage);
                _remakeLogic.SetPage(_ringDialog.RemakePage);
                _levelUpLogic.SetPage(_ringDialog.LevelUpPage);
                _ringDialog.bSel = true;
            }

            _curPage = RING_STRENGTHEN;
            _ringDialog.SetCurSelPage(_curPage);

            if (_curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].OnEnter();
            }

            UpdateRedPoint();
        }

        public void UpdateRedPoint()
        {
            if (null == _ringDialog)
            {
                return;
            }

            // Red dots use IsShowRedPoint without the hint, so no tips appear while checking.
            for (int index = 0; index < _pageLogic.Length; ++index)
            {
                _ringDialog.ShowRedPoint(index, _pageLogic[index].IsShowRedPoint());
            }
        }

        /// <summary>
        /// Clearing bSel makes the next open bind the pages again. The active page then leaves;
        /// RingRemakeLogic and its subclass hide their avatar there.
        /// </summary>
        private void OnCloseRingDialog()
        {
            _ringDialog.bSel = false;
            if (_curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].OnLeave();
            }
        }

        /// <summary>
        /// Does nothing for the same tab, an out-of-range tab, or when no page is active yet.
        /// Otherwise the old page leaves before the new one enters.
        /// </summary>
        public void OnTabChange(int tabIndex)
        {
            if (tabIndex == _curPage)
            {
                return;
            }

            if (tabIndex >= 0 && tabIndex < _pageLogic.Length && _curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].OnLeave();
                _curPage = tabIndex;
                _pageLogic[_curPage].OnEnter();
            }
        }

        /// <summary>
        /// Only the active page gets frame updates; in RingBaseCore, this update is what spins the
        /// ring avatar.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (_curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].Update(deltaTime);
            }
        }

        /// <summary>
        /// Stores the pushed quality, level and star in RingManager; nothing on the page is
        /// refreshed here.
        /// </summary>
        private void OnNotifyRingData(TELNERIO.Proto.SS2C_Common.NotifyRingData tyMsg)
        {
			RingManager.Instance().SetRingInfo(tyMsg.data.quality, tyMsg.data.level, tyMsg.data.star);
        }

        private void OnReplyHandleRing(TELNERIO.Proto.SS2C_Common.ReplyHandleRing tyMsg)
        {
            Module.Log.Info(string.Format("Op: {0}, Result: {1}", tyMsg.op_type, tyMsg.result_code));

            // Only a failed reply shows the failure tip. Success shows up later through UpdatePage.
            if (tyMsg.result_code != TELNERIO.Common.RingDef.RingResultCode.SUCCESS && _curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].ShowFailedTip();
            }

            UpdateRedPoint();
        }

        /// <summary>
        /// While the dialog is visible, the active page is redrawn through OnEnter and shows its
        /// success tip. Red dots update in either case.
        /// </summary>
        public void UpdatePage()
        {
            if (null != _ringDialog && _ringDialog.IsShow())
            {
                if (_curPage >= 0 && _curPage < _pageLogic.Length)
                {
                    _pageLogic[_curPage].OnEnter();
                    _pageLogic[_curPage].ShowSuccessTip();
                }
            }

            UpdateRedPoint();
        }

        /// <summary>
        /// The active page redraws its consume items, and then all red dots are checked again.
        /// </summary>
        public void OnBagChange()
        {
            if (_curPage >= 0 && _curPage < _pageLogic.Length)
            {
                _pageLogic[_curPage].OnBagChange();
            }

            this.UpdateRedPoint();
        }
    }
}
