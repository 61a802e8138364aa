/*
 * Manages the push-notice button strip on the main UI and routes each button to its own push
 * logic. Each slot index holds a PushNoticeCore: slot 1 delegates to AccuratePushLogic, slot 2 to
 * SpecialPushLogic, and slot 0 aliases slot 1. Init fills the slots and opens the dialog, loading
 * MainUIPanel.dat first when the dialog does not exist yet. Each time the dialog opens, item IDs
 * are assigned if needed and button visibility and red points are refreshed by asking the cores.
 */
using UnityEngine;
using Game.UI;
using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Per-slot strategy for button visibility, red point and click action; the base defaults show
    /// both the button and the red point.
    /// </summary>
    abstract class PushNoticeCore
    {
        protected ushort _noticeID;
        public PushNoticeCore(ushort noticeID)
        {
            _noticeID = noticeID;
        }

        public virtual bool IsShowButon()
        {
            return true;
        }

        public virtual bool IsShowRedPoint()
        {
            return true;
        }

        public abstract void OnTriggerClick();
    }

    class PushNotice_Normal : PushNoticeCore
    {
        public PushNotice_Normal(ushort noticeID) : base(noticeID)
        {

        }
        public override bool IsShowButon()
        {
            return AccuratePushLogic.Instance().IsShowButton();
        }

        public override void OnTriggerClick()
        {
            AccuratePushLogic.Instance().OpenAccuratePushDialog();
        }

        public override bool IsShowRedPoint()
        {
            return AccuratePushLogic.Instance().IsShowRedPoint();
        }
    }

    class PushNotice_Special : PushNoticeCore
    {
        public PushNotice_Special(ushort noticeID) : base(noticeID)
        {

        }
        public override bool IsShowButon()
        {
            return SpecialPushLogic.Instance().IsShowButton();
        }

        public override void OnTriggerClick()
        {
            SpecialPushLogic.Instance().OpenSpecialPushDialog();
        }

        public override bool IsShowRedPoint()
        {
            return SpecialPushLogic.Instance().IsShowRedPoint();
        }
    }

    public class PushNoticeLogic : LogicBase
    {
        public const ushort NORMAL_PUSH = 1;
        public const ushort SPECIAL_PUSH = 2;
        public const ushort NOTICE_COUNT = 3;

        private PushNoticeLogic()
        {
            
        }

        private static PushNoticeLogic instance;
        private PushNoticeDialog dialog;

        /// <summary>
        /// Indexed directly by notice ID. NOTICE_COUNT is one more than the highest ID, so the real
        /// IDs are 1 and 2, and index 0 only holds an alias.
        /// </summary>
        private PushNoticeCore[] _logicArray = new PushNoticeCore[NOTICE_COUNT];

        public static PushNoticeLogic Instance()
        {
            if(instance == null)
            {
                instance = new PushNoticeLogic();
            }
            return instance;
        }

        public override void Init()
        {
            base.Init();

            // Checking slot 1 means repeated Init calls keep the existing cores; slot 0 refers to
            // the same normal core object.
            if(_logicArray[NORMAL_PUSH] == null)
            {
                _logicArray[NORMAL_PUSH] = new PushNotice_Normal(NORMAL_PUSH);
                _logicArray[SPECIAL_PUSH] = new PushNotice_Special(SPECIAL_PUSH);
                _logicArray[0] = _logicArray[NORMAL_PUSH];
            }
            OpenPushNoticeDialog();
        }

        public void OpenPushNoticeDialog()
        {
            if (dialog == null)
            {
                // The dialog comes from MainUIPanel.dat, so the asset is loaded first and creation
                // waits for the load callback.
                UIAssets.LoadUIPanel("MainUIPanel.dat", _OnMainUIPanelLoaded);
            }
            else
            {
                _ShowOrCreatePushNoticeDialog();
            }
        }

        void _OnMainUIPanelLoaded(float progress)
        {
            // The callback can report partial progress; only a finished load (progress of 1 or
            // more) creates and shows the dialog.
            if (progress >= 1.0f)
            {
                _ShowOrCreatePushNoticeDialog();
            }
        }

        void _ShowOrCreatePushNoticeDialog()
        {
            if (dialog == null)
            {
                dialog = UIAssets.CreateDialog<PushNoticeDialog>("MainUIPanel.dat", "PushNoticeDialog");
                if(dialog == null)
                {
                    return;
                }
                AddDialog(dialog);

                // The open handler is attached only when the dialog is created, so repeated shows
                // do not subscribe it twice.
                dialog.openDialogHandle += _OnOpenDialog;
            }
            dialog.Show();       
        }

        public void OnTriggerPushNotice(ushort index)
        {
            PushNoticeCore logic = GetCoreLogic(index);
            if(logic == null)
            {
                return;
            }
            logic.OnTriggerClick();
        }

        void _OnOpenDialog()
        {
            // Item IDs are assigned on first open or after a close: UI item 0 gets notice ID 1 and
            // UI item 1 gets notice ID 2.
            if (dialog.IsFirstOpen || dialog.HasClose)
            {
                for (ushort index = PushNoticeLogic.NORMAL_PUSH; 
                    index < PushNoticeLogic.NOTICE_COUNT; 
                    ++index)
                {
                    dialog.SetNoticeItemID(index - 1, index);
                }
            }
            UpdateAllNoticeButton();
        }

        /// <summary>
        /// Rebuilds the strip: removes every item, then, for each slot from 1 upward whose core
        /// wants a button, shows it and updates its red point. Slot 0 is skipped, so the aliased
        /// normal core is not shown twice.
        /// </summary>
        public void UpdateAllNoticeButton()
        {
            if (dialog == null)
            {
                return;
            }
            dialog.RemoveAllItem();
            PushNoticeCore core = null;
            for(ushort i=1; i<NOTICE_COUNT; ++i)
            {
                core = _logicArray[i];
                if(core == null)
                {
                    continue;
                }
                if(!core.IsShowButon())
                {
                    continue;
                }
                dialog.ShowNoticeItem(i, true);
                UpdateOneRedPoint(i);
            }
        }

        /// <summary>
        /// Shows or hides a single button without clearing the others; GetCoreLogic rejects indexes
        /// that are too large.
        /// </summary>
        public void UpdateOneNoticeButton(ushort index)
        {
            if (dialog == null)
            {
                return;
            }
            PushNoticeCore core = GetCoreLogic(index);
            if(core == null)
            {
                return;
            }
            dialog.ShowNoticeItem(index, core.IsShowButon());
        }

        /// <summary>
        /// The red point and the effect are driven by the same flag from the core.
        /// </summary>
        public void UpdateOneRedPoint(ushort index)
        {
            if (dialog == null)
            {
                return;
            }
            PushNoticeCore core = GetCoreLogic(index);
            if(core == null)
            {
                return;
            }
            dialog.ShowRedPoint(index, core.IsShowRedPoint());
            dialog.ShowFX(index, core.IsShowRedPoint());
        }

        /// <summary>
        /// Index 0 is accepted and returns the normal core through the alias. Indexes of
        /// NOTICE_COUNT or more log an error and return null.
        /// </summary>
        PushNoticeCore GetCoreLogic(ushort index)
        {
            if(index >= NOTICE_COUNT)
            {
                Module.Log.Error("PushNoticeLogic.GetCoreLogic index out of range:" + index);
                return null;
            }
            return _logicArray[index];
        }
    }
}
