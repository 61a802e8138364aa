/*
 * Runs the special push offer: its dialog, its pay button and the notice-strip slot it owns in
 * PushNoticeLogic. The constructor registers the instance as the special listener of
 * AccuratePushManager. The listener callbacks either redraw the open dialog directly or raise
 * dirty flags, and Update turns those flags into button and red-point refreshes of slot
 * SPECIAL_PUSH. The current offer is read through GetSpecialPush and counts as absent when
 * invalid. Opening the dialog marks the offer as shown, which turns its red point off, and records
 * its picture for the texture listener.
 */
using System.Collections.Generic;
using Game.UI;
using Data;
using TELNERIO.Proto;
using World;

namespace Game.GameLogic
{
    public class SpecialPushLogic : LogicBase, Engine.UI.IUsingTextureListener, ISpecialPushListener
    {
        private static SpecialPushLogic instance;
        private SpecialPushDialog dialog;
        /// <summary>
        /// Registration happens here, so listener callbacks reach this class only after Instance()
        /// has been called once.
        /// </summary>
        private SpecialPushLogic()
        {
            WorldSingleton<AccuratePushManager>.Instance().SetSpecialListener(this);
        }
        public static SpecialPushLogic Instance()
        {
            if(instance == null)
            {
                instance = new SpecialPushLogic();
            }
            return instance;
        }

        /// <summary>
        /// Both flags start true, so the first Update pushes the initial state into
        /// PushNoticeLogic.
        /// </summary>
        private bool _isNeedUpdateBtn = true;
        private bool _isNeedUpdateRedPoint = true;
        /// <summary>
        /// Each flag is cleared before its refresh call, so one refresh runs per tick however many
        /// callbacks set it.
        /// </summary>
        public override void Update(float time)
        {
            base.Update(time);
            if (_isNeedUpdateBtn)
            {
                _isNeedUpdateBtn = false;
                PushNoticeLogic.Instance().UpdateOneNoticeButton(PushNoticeLogic.SPECIAL_PUSH);
            }
            if (_isNeedUpdateRedPoint)
            {
                _isNeedUpdateRedPoint = false;
                PushNoticeLogic.Instance().UpdateOneRedPoint(PushNoticeLogic.SPECIAL_PUSH);
            }
        }

        public void OpenSpecialPushDialog()
        {
            if (dialog == null)
            {
                // The first open loads AccuratePushPanel.dat and builds the dialog in the load
                // callback; later opens reuse the existing dialog.
                UIAssets.LoadUIPanel("AccuratePushPanel.dat", _OnAccuratePushPanelLoaded);
            }
            else
            {
                _UpdateImageUI();
            }
        }
        void _OnAccuratePushPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                _UpdateImageUI();
            }
        }
        void _UpdateImageUI()
        {
            if (dialog == null)
	        {
                dialog = UIAssets.CreateDialog<SpecialPushDialog>("AccuratePushPanel.dat", "SpecialPushDialog");
                if(dialog == null)
                {
                    return;
                }
                AddDialog(dialog);

                // Handlers are attached once, at creation. _OnDisposeDialog drops the reference,
                // so the next open reloads the panel and subscribes again.
                dialog.openDialogHandle += _OnOpenDialog;
                dialog.disposeHandle += _OnDisposeDialog;
	        }
            // Registered with GUIDialogManager on every open, not only at creation.
            GUIDialogManager.Instance().AddDialog(dialog, true);
            dialog.Show();            
        }
        void _OnDisposeDialog()
        {
            // The texture list is cleared together with the dialog reference, and
            // AppendUsingTexture reports nothing while there is no dialog.
            _imageList.Clear();
            dialog = null;
        }
        void _OnOpenDialog()
        {
            // Fresh role push data is requested on every open, before the local offer is read.
            AccuratePushLogic.Instance().RequestRefreshRoleAccuratePushData();
            //判断弹窗推送是否可以在打开界面的时候刷新
            AccuratePushInst inst = GetSpecialPush();
            if(inst == null)
            {
                Module.Log.Error("SpecialPushLogic.OnPushDialogShow no special push");
                return;
            }
            // Rule details are requested on first open, after a close or after a purchase ends;
            // _UpdateConditionData itself skips offers that already have details.
            if (dialog.IsFirstOpen || dialog.HasClose || dialog.isPurchaseEnd)
            {
                _UpdateConditionData();
            }
            // IsShowRedPoint reads this shown mark, so the red-point flag is raised to redraw slot
            // SPECIAL_PUSH.
            inst.SetHasShow(true);
            _isNeedUpdateRedPoint = true;
            UpdateSpecialPush();
        }

        public void CloseAccuratePushDialog()
        {
            if (dialog != null)
            {
                dialog.Close();
            }
        }

        /// <summary>
        /// The red point stays on until the offer has been shown once; with no valid offer it is
        /// off and an error is logged.
        /// </summary>
        public bool IsShowRedPoint()
        {
            AccuratePushInst inst = GetSpecialPush();
            if(inst == null)
            {
                Module.Log.Error("SpecialPushLogic.OnPushDialogShow no special push");
                return false;
            }
            return !inst.hasShow;
        }

        /// <summary>
        /// Does nothing without a dialog, and leaves the dialog unchanged when the offer's display
        /// template is missing.
        /// </summary>
        void UpdateSpecialPush()
        {
            if (dialog != null)
	        {
                AccuratePushInst data = GetSpecialPush();
                if (data == null)
                {
                    Module.Log.Error("SpecialPushLogic.UpdateSpecialPush no special");
                    return;
    	        }
	            PushDisplayTemplate temp = AccuratePushDisplayData.Instance().GetPushDisplayByID(data.displayID);
                if (temp == null)
                {
                    return;
                }
                dialog.SetImagePath(temp.Picture);
                _UpdatePayButtonStatus();
                // Each picture is listed once, however often the dialog is redrawn.
                if (!_imageList.Contains(temp.Picture))
                {
                    _imageList.Add(temp.Picture);
                }
	        }
        }

        bool _IsDialogOpen()
        {
            return (dialog != null && dialog.IsShow());
        }

        /// <summary>
        /// While the offer's CD is above zero, the button is disabled and the price hidden. At
        /// zero, the price from payMoney is shown through PUSH_PAY_VALUE.
        /// </summary>
        void _UpdatePayButtonStatus()
        {
            if (!_IsDialogOpen())
            {
                return;
            }

            AccuratePushInst inst = GetSpecialPush();
            if (inst == null)
            {
                return;
            }
            bool hasCDTime = inst.CDTime > 0;
            dialog.SetCDCountDown((int)inst.CDTime);
            dialog.SetPayButtonEnabled(!hasCDTime);
            string vaule = hasCDTime ? string.Empty : string.Format(GlobalStringData.PUSH_PAY_VALUE, inst.payMoney);
            dialog.SetPaySprice(vaule);
        }

        List<string> _imageList = new List<string>();
        #region IUsingTextureListener
        /// <summary>
        /// While the dialog exists, adds the pictures it has shown to the caller's set, so they are
        /// reported as in use.
        /// </summary>
        public void AppendUsingTexture(HashSet<string> textureSet)
        {
            if(dialog == null)
            {
                return;   
            }
            foreach(string image in _imageList)
            {
                if(!textureSet.Contains(image))
                {
                    textureSet.Add(image);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sends the buy request, then starts a local CD of PUSH_PAY_CD on the offer, so the button
        /// is disabled at once. With client pre-check on, an offer that fails the limit-count check
        /// sends nothing.
        /// </summary>
        public void OnTriggerSpecialPayButton()
        {
            AccuratePushInst inst = GetSpecialPush();
            if(inst == null)
            {
                Module.Log.Error("SpecialPushLogic.OnTriggerSpecialPayButton no special push");
                return;
            }
            if (DebugLogic.Instance().GetClientPreCheck() &&
                !AccuratePushLogic.Instance().CanPayOfLimitCount(inst))
            {
                return;   
            }
            AccuratePushLogic.Instance().RequestAccuratePushBuy(inst);
            inst.SetCD(GlobalValueData.PUSH_PAY_CD);
            _UpdatePayButtonStatus();
        }

        /// <summary>
        /// Returns null for both a missing and an invalid offer, so callers handle the two cases
        /// alike.
        /// </summary>
        AccuratePushInst GetSpecialPush()
        {
            AccuratePushInst inst = World.WorldSingleton<AccuratePushManager>.Instance().specialPushInst;
            if (null == inst || false == inst.IsValid())
                return null;

            return inst;
        }

        #region 进入界面判断是否需要刷新购买
        List<uint> requestList = new List<uint>();
        /// <summary>
        /// Requests rule details for the current offer's single rule ID, unless the offer already
        /// has them.
        /// </summary>
        void _UpdateConditionData()
        {
            AccuratePushInst inst = GetSpecialPush();
            if (inst == null)
            {   return; }
            if(inst.hasDetail)
            {   return; }
            requestList.Clear();
            requestList.Add(inst.ruleID);
            C2S_AccuratePush.RequestAccuratePushRule req = new C2S_AccuratePush.RequestAccuratePushRule();
            req.rule_ids = requestList;
            CommManager.Instance().Send(req);
        }
        #endregion
        #region ISpecialPushListener
        /// <summary>
        /// Slot SPECIAL_PUSH shows its button exactly when a valid offer exists.
        /// </summary>
        public bool IsShowButton()
        {
            AccuratePushInst inst = GetSpecialPush();
            return inst != null;
        }

        /// <summary>
        /// A new offer gets its slot button and red point refreshed on the next Update, and its
        /// rule details are fetched if missing.
        /// </summary>
        public void OnSpecialPushAdd(AccuratePushInst inst)
        {
            _isNeedUpdateBtn = true;
            _isNeedUpdateRedPoint = true;
            if (!inst.hasDetail)
            {
                _UpdateConditionData();
            }
        }

        public void OnSpecialPushUpdate(AccuratePushInst inst)
        {
            UpdateSpecialPush();
        }

        /// <summary>
        /// Removal refreshes the slot on the next Update and closes the dialog if one exists.
        /// </summary>
        public void OnSpecialPushRemove(uint remove)
        {
            _isNeedUpdateBtn = true;
            _isNeedUpdateRedPoint = true;
            CloseAccuratePushDialog();
        }

        public void OnSpecialPushReset(AccuratePushInst inst)
        {
            UpdateSpecialPush();
        }

        public void OnSpecialPushCountChange(AccuratePushInst inst)
        {
        }

        /// <summary>
        /// Redraws the pay button once the offer's CD is cleared; this has no effect unless the
        /// dialog is shown.
        /// </summary>
        public void OnSpeicalPushClearCD(AccuratePushInst inst)
        {
            _UpdatePayButtonStatus();
        }

        public void OnSpecialExprieTimeChange(uint instID)
        {
        }
        #endregion
    }
}
