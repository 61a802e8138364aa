/*
 * Dialog for the first-payment gift. Awake looks up the info label, the pay and gain-gift buttons
 * and an avatar container, then wires each button to GameLogic.FirstPayLogic. Callers choose which
 * button shows through the Show/Hide pairs, and can reach the avatar container through AvatarArea.
 */
using Game.Gfx;
using Engine;
using Engine.Utility;
using Engine.Ext;
using Engine.Network;
using EData;
using EGame;
using UnityEngine;
using EGmAttr;
using ENet;

namespace Game.UI
{
    public class FirstPayDialog : GiftIconDialog
    {
        private UILabel InfoLabel;
        private UIButton PayButton;//充值按钮
        private UIButton GainGiftButton;
        private GameObject AvatarContainer;
  
        public FirstPayDialog()
        { 
        }
 
        protected override void Awake()
        {
            base.Awake();
            InfoLabel = this.GetChild<UILabel>("Info", true);
            PayButton = this.GetChild<UIButton>("PayButton", true);
            GainGiftButton = this.GetChild<UIButton>("GainGiftButton", true);
            AvatarContainer = GetChildObject("AvatarContainer", true);
        
            if (this.PayButton != null)
            {
                EventDelegate.Add(this.PayButton.onClick, new EventDelegate.Callback(this.OnPayButtonClick));
            }

            if (this.GainGiftButton != null)
            {
                EventDelegate.Add(this.GainGiftButton.onClick, new EventDelegate.Callback(this.OnGainGiftButton));
            }
        }
      
      #region btn click
      /// <summary>
      /// Returns whatever Awake found, so it holds nothing before Awake has run.
      /// </summary>
      public GameObject AvatarArea { get { return AvatarContainer; } }
      private void OnPayButtonClick()
      {
        // Neither click passes any data from the dialog to the logic.
        GameLogic.FirstPayLogic.Instance().OnFirstPayButton(); 
      }
      
      private void OnGainGiftButton()
      {
        GameLogic.FirstPayLogic.Instance().OnGainGiftButton(); 
      }

      public void ShowPayButton()
      {
          // The Show and Hide methods only change isVisible, and each does nothing when its button
          // was not found.
          if (null != PayButton)
              PayButton.isVisible = true;
      }

      public void HidePayButton()
      {
          if (null != PayButton)
              PayButton.isVisible = false;
      }

      public void ShowGainGiftButton()
      {
          if (null != GainGiftButton)
              GainGiftButton.isVisible = true;
      }

      public void HideGainGiftButton()
      {
          if (null != GainGiftButton)
              GainGiftButton.isVisible = false;
          
      }
      #endregion
    } 
}
