/*
 * Drives the first-pay reward dialog as a lazily created singleton. OpenFirstPayDialog loads
 * "PayPanel.dat" if needed, then creates the dialog and hooks its open, close and dispose events.
 * Each opening refreshes the gift contents, the pay and gain buttons, and a pet avatar built from
 * the gift's pet entry. The pay button hands off to PayLogic with its payByMall flag set. The gain
 * button sends a once-flag request to the server. mDialog and m_PetDisplaying are both reset on
 * dispose, so the next opening reloads the panel and rebuilds the avatar.
 */
using System;
using TELNERIO.Proto;
using Engine;
using Engine.Utility;

namespace Game.GameLogic
{
    using C2SS_Common = TELNERIO.Proto.C2SS_Common;
    public class FirstPayLogic : LogicBase
    {
        /// <summary>
        /// Created on the first Instance() call and never reset in this class.
        /// </summary>
        static FirstPayLogic mInstance = null;

        /// <summary>
        /// Non-null while the dialog exists. OnDialogDispose clears it, so the next
        /// OpenFirstPayDialog goes back through panel loading.
        /// </summary>
        Game.UI.FirstPayDialog mDialog = null;
        /// <summary>
        /// Set once UpdatePetDisplay has begun building the avatar. Later openings only re-show the
        /// avatar, and the flag is cleared again on dispose.
        /// </summary>
        private bool m_PetDisplaying = false;

        /// <summary>
        /// A single avatar object reused across openings. Closing the dialog hides it rather than
        /// destroying it.
        /// </summary>
        private World.AvatarShow m_HitAvatar = new World.AvatarShow();

        public FirstPayLogic()
        {

        }
        public static FirstPayLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new FirstPayLogic();
            }
            return mInstance;
        }

        private void GainFirstPayGift()
        {
            // Fire-and-forget request with once_flag 1. This method does not wait for or handle
            // any reply.
            C2SS_Common.RequestOnceFlagAction msg = new C2SS_Common.RequestOnceFlagAction();
            msg.once_flag = 1u;
            World.CommManager.Instance().Send((PKit.Message)msg);
        }

        public void OpenFirstPayDialog()
        {
            if(mDialog == null)
            {
                // Panel loading reports progress through the callback, and the dialog is only
                // built from there. Returning here keeps the dialog from being created before the
                // panel is ready.
                Game.UI.UIAssets.LoadUIPanel( "PayPanel.dat", LoadFirstPayDialogPanelProgress); 
                return;
            }
            OnOpenFirstPayDialogPanelCompleted();
        }
        void LoadFirstPayDialogPanelProgress( float progress )
        {
            // Partial progress values are ignored, so completion runs only once loading reports
            // 1.0 or more.
            if (progress < 1.0f)
                return;
            OnOpenFirstPayDialogPanelCompleted();
        }

        void OnOpenFirstPayDialogPanelCompleted()
        {

            if (mDialog == null)
            {
                // Handlers are attached only when the dialog is created, so reopening an existing
                // dialog does not subscribe them twice.
                mDialog = Game.UI.UIAssets.CreateDialog<Game.UI.FirstPayDialog>("PayPanel.dat", "FirstPayDialog");
                if (mDialog == null)
                {
                    // If creation fails, nothing is shown and mDialog stays null, so the next call
                    // tries loading again.
                    return;
                }
                AddDialog(mDialog);
                mDialog.openDialogHandle += OnDialogOpen;
                mDialog.closeDialogHandle += OnDialogClosed;
                mDialog.disposeHandle += OnDialogDispose;
            }
            // The dialog is registered with the manager on every opening, before Show.
            // OnDialogOpen registers it a second time.
            Game.UI.GUIDialogManager.Instance().AddDialog(mDialog, true);
            mDialog.Show();
        }

        void OnDialogClosed()
        {
            if( m_HitAvatar != null)
            {
                m_HitAvatar.HideAvatar();
            }
        }

        void OnDialogDispose( )
        {
            mDialog = null;
            m_PetDisplaying = false;
        }

        private void OnDialogOpen()
        {
            if (mDialog == null)
            {
                return;
            }
            Game.UI.GUIDialogManager.Instance().AddDialog(mDialog, true);
            // The refresh runs from the open event rather than from the completion path, so it
            // runs after the dialog reports it is open.
            UpdateFirstPayAllItem();
        }

        public void CloseFirstPayDialog()
        {
            if (mDialog != null)
            {
                mDialog.Close();
            }
        }

        /// <summary>
        /// Order of refresh: gift contents first, then the gain button, the pay button and the pet
        /// avatar. Each step returns early if the dialog is not showing.
        /// </summary>
        public void UpdateFirstPayAllItem()
        {
            SetFirstPayWeaponItem();
            SwitchGainGiftButton();
            SwitchPayButton();
            UpdatePetDisplay();
        }

        private void UpdatePetDisplay()
        {
            if (!IsShowFirstPayDaliog())
                return;

            // Once the avatar has been set up, later refreshes skip the lookups and only show it
            // again.
            if (m_PetDisplaying)
                m_HitAvatar.ShowAvatar();
            else
            {
                m_PetDisplaying = true;

                Data.ItemGiftTemplate firstPayGift = GetFirstPayGiftInst();
                if (firstPayGift == null)
                    return;


                // The gift's pet-type entry. Zero means the gift has no pet, so any existing
                // avatar model is destroyed.
                UInt32 petid = firstPayGift.GetGiftID( (int)Data.GiftTemplate.TEMPLATE_ITEM_TYPE.OBJ_PET  );
                if (petid == 0)
                {
                    m_HitAvatar.DestroyAvatar();
                    return;
                }

                Data.PetDisplay petdisplay = Data.PetDisplayData.Instance().GetPetDisplay((ushort)petid, 0);
                if (petdisplay == null)
                    return;

                // The avatar is placed in the dialog's AvatarArea before its model is created and
                // shown.
                m_HitAvatar.SetTransformByUI(mDialog.AvatarArea, 1f);
                m_HitAvatar.CreateAvatar(petdisplay.PetModel_male);
                m_HitAvatar.ShowAvatar();



            }


        }

        private bool IsFirstPayTimeCoolDown()
        {
            // Returns true exactly when the main player reports that the first-pay gift can be
            // claimed, whatever the method name suggests.
            if (World.AoI.MainPlayer.Instance().CanGetFirstPayGift())
                return true;
            return false;
        }

        //判断是否已经领取大礼包
        private bool IsGetFirstPayGift()
        {
            if (World.AoI.MainPlayer.Instance().HasGetFirstPayGift())
                return true;
            return false;
        }


        //设置充值按钮状态
        private void SwitchPayButton()
        {
            // Button cases: if the gift cannot be claimed, the pay button shows. If it can be
            // claimed and has not been taken, the gain button shows. If it can be claimed but was
            // already taken, neither method changes the buttons.
            if (IsShowFirstPayDaliog() && !IsFirstPayTimeCoolDown())
            {
                mDialog.ShowPayButton();
                mDialog.HideGainGiftButton();
            }
        }

        //设置一元领取按钮状态
        private void SwitchGainGiftButton()
        {
            if (IsShowFirstPayDaliog() && IsFirstPayTimeCoolDown() && !IsGetFirstPayGift())
            {
                mDialog.HidePayButton();
                mDialog.ShowGainGiftButton();
            }
        }

        public void OnFirstPayButton()
        {
            if (IsShowFirstPayDaliog())
            {
                // PayLogic reads this flag once when it shows its dialog, then resets it to false.
                PayLogic.Instance().payByMall = true;
                PayLogic.Instance().OpenPayDialog();
            }
        }

        public void OnGainGiftButton()
        {
            if (IsShowFirstPayDaliog())
            {
                GainFirstPayGift();
            }
        }

        private bool IsShowFirstPayDaliog()
        {
            if (mDialog != null && mDialog.IsShow())
            {
                return true;
            }
            return false;
        }

        private Data.ItemGiftTemplate GetFirstPayGiftInst()
        {
            // The gift template is selected by the global first-pay gift id together with the main
            // player's job.
            UInt32 giftID = (UInt32)Data.GlobalValueData.FIRST_PAY_GIFT;
            Data.ItemGiftTemplate data = Data.ItemGiftTemplateData.Instance().GetItemGiftTemplate(giftID, World.AoI.MainPlayer.Instance().GetJob());
            return data;
        }

        private void SetFirstPayWeaponItem()
        {
            Data.ItemGiftTemplate data = GetFirstPayGiftInst();
            if (data != null)
            {
                // Fills the dialog with the gift's contents. Nothing is filled when no template
                // matches.
                GiftLogic.GetItemGiftContent(data, mDialog);
            }
        }
    }
}
