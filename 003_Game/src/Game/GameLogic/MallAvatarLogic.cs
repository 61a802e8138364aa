/*
 * Previews a mall item as a model inside a dialog. A request stores the item id, loads the panel
 * asset if no dialog exists yet, and creates and shows the dialog once loading completes. The
 * model is built when the dialog's open event fires: items naming a pet show that pet's model, and
 * other items are equipped onto the main player's model. Closing the mall dialog closes the
 * preview, closing the preview destroys the models, and disposal clears the dialog reference so
 * the next request reloads the panel.
 */
using Game.UI;
using Data;
using VFS;
using UnityEngine;
using World;

namespace Game.GameLogic
{
    public class MallAvatarLogic
    {
        /// <summary>
        /// Created on the first Instance() call; the constructor is public, so further instances
        /// can still be made.
        /// </summary>
        private static MallAvatarLogic instance = null;

        /// <summary>
        /// A value of 0 means no item, and RefreshAvatar then builds nothing.
        /// </summary>
        private ushort itemId = 0;
        private MainPlayerAvatarShow playerAvatarShow = new MainPlayerAvatarShow();

        private AvatarShow petAvatarShow = new AvatarShow();
        private AvatarDialog avatarDialog = null;

        public MallAvatarLogic()
        {
            playerAvatarShow.SetShowDress(true);
        }

        public static MallAvatarLogic Instance()
        {
            if (instance == null)
            {
                instance = new MallAvatarLogic();
            }

            return instance;
        }

        public void ShowItemAvatar(ushort itemId)
        {
            // Stored first because the model is built later, from the dialog's open event, using
            // this field.
            this.itemId = itemId;
            OpenAvatarDialog();
        }
        public void SetMallDialog(MallDialog mallDialog)
        {
            if (mallDialog != null)
            {
                mallDialog.closeDialogHandle += OnMallDialogClosed;
                mallDialog.disposeHandle += OnMallDialogDisposed;
            }
        }

        private void OnMallDialogDisposed()
        {
        }

        private void OnMallDialogClosed()
        {
            CloseAvatarDialog();
        }
        private void OpenAvatarDialog()
        {
            if (avatarDialog == null)
            {
                // Loading is asynchronous; the dialog is created only from the progress callback.
                UIAssets.LoadUIPanel("MallPanel.dat", OnPanelLoadProgress);
            }
            else
            {
                ShowAvatarDialog();
            }
        }

        private void CloseAvatarDialog()
        {
            if (avatarDialog != null)
            {
                avatarDialog.Close();
            }
        }

        private void DestroyAvatars()
        {
            if (playerAvatarShow != null)
            {
                playerAvatarShow.DestroyAvatar();
            }
            if (petAvatarShow != null)
            {
                petAvatarShow.DestroyAvatar();
            }
        }

        private void OnPanelLoadProgress(float progress)
        {
            // Partial progress values are ignored, so the dialog appears only when progress
            // reaches 1.0 or more.
            if (progress >= 1.0f)
            {
                ShowAvatarDialog();
            }
        }

        private void ShowAvatarDialog()
        {
            if (avatarDialog == null)
            {
                avatarDialog = UIAssets.CreateDialog<AvatarDialog>("MallPanel.dat", "MallAvatarDialog");
                // If creation fails, avatarDialog stays null, so the next request loads the panel
                // again.
                if (avatarDialog == null)
                {
                    return;
                }
                // Models are built on open rather than here, because RefreshAvatar requires
                // IsShow() to be true.
                avatarDialog.openDialogHandle += OnAvatarDialogOpened;

                avatarDialog.disposeHandle += OnAvatarDialogDisposed;
                avatarDialog.closeDialogHandle += OnAvatarDialogClosed;
            }
            avatarDialog.Show();
        }

        private bool IsAvatarDialogShown()
        {
            return avatarDialog != null && avatarDialog.IsShow();
        }
        private void RefreshAvatar()
        {
            if(!IsAvatarDialogShown())
            {
                return;
            }
            if (itemId == 0)
            {
                return;
            }
            ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemId, true);
            if(itemTemplate == null)
            {
                return;
            }
            uint petId = itemTemplate.GetPetID();
            // A nonzero pet id takes the pet path; a pet id of 0 equips the item on the player at
            // its GetEquipPos slot.
            if (petId != 0)
            {
                // The cast keeps only the low 16 bits of the pet id.
                PetDisplay petDisplay = PetDisplayData.Instance().GetPetDisplay((ushort)petId,0);//0:暂时为公
                if (petDisplay != null)
                {
                    petAvatarShow.SetTransformByUI(avatarDialog.AvatarPos, 1f);
                    petAvatarShow.CreateAvatar(petDisplay.PetModel_male);//先默认显示一种宠物模型
                }
            }
            else
            {
                playerAvatarShow.SetAvatarContainer(avatarDialog.AvatarPos, true);
                playerAvatarShow.InitMainPlayer();
                int equipPos = itemTemplate.GetEquipPos();
                playerAvatarShow.ChangeAvatar(equipPos, itemId);
                playerAvatarShow.ShowMainPlayer();
            }
        }
        private void OnAvatarDialogOpened()
        {
            RefreshAvatar();    
        }
        private void OnAvatarDialogClosed()
        {
            DestroyAvatars();
        }
        private void OnAvatarDialogDisposed()
        {
            // Cleared so the next OpenAvatarDialog reloads the panel and recreates the dialog with
            // its handlers attached.
            avatarDialog = null;
        }
    }
}
