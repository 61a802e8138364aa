/*
 * Lazily loads the pet panel asset, creates the tutorial dialog once, and shows it with three
 * avatar previews taken from GlobalStringData.PET_EGG_AVATAR_URL. When no dialog exists,
 * OpenPetPayTutorialDialog requests the panel asynchronously, and ShowDialog runs once loading
 * completes. The dialog's close handler hides the avatars, while its dispose handler clears
 * m_Dialog so the next open loads the panel again. Button index 1 opens the VIP info dialog and
 * index 2 opens the pet egg page.
 */
using UnityEngine;
using Data;
using Game.UI;
using Games.LogicObj;
using World;
using Engine;
using Engine.Utility;
using VFS;

namespace Game.GameLogic
{
    public class PetPayTutorialLogic: LogicBase
    {
		const int PET_COUNT = 3;

        private static PetPayTutorialLogic instance = null;
        /// <summary>
        /// Created on the first call and reused afterwards.
        /// </summary>
        public static PetPayTutorialLogic Instance()
        {
            if(instance == null)
            {
                instance = new PetPayTutorialLogic();
            }
            return instance;
        }

		private PetPayTutorialDialog m_Dialog;
		/// <summary>
		/// One preview per slot; the entries stay null until the dialog is first created, and later
		/// shows reuse them.
		/// </summary>
		private AvatarShow[] mPetAvatar = new AvatarShow[PET_COUNT];

		public void OpenPetPayTutorialDialog()
		{
			// A null dialog means it was never created or has been disposed, so the panel asset is
			// requested again; an existing dialog is only shown again.
			if(m_Dialog == null)
			{
				UIAssets.LoadUIPanel("PetPanel.dat", OnLoadUIPanelCompleted);
			}
			else
			{
				ShowDialog();
			}
		}

		private void OnLoadUIPanelCompleted(float progress)
		{
			// The load callback can report partial progress; only a value of 1 or more builds and
			// shows the dialog.
			if (progress >= 1f)
			{
				ShowDialog();
			}
		}

        private void ShowDialog()
		{
			if(m_Dialog == null)
			{
				m_Dialog = UIAssets.CreateDialog<PetPayTutorialDialog>("PetPanel.dat", "PetPayTutorialDialog");
				// If creation fails, nothing is registered and no avatars are made, so a later
				// open tries the load again.
				if(m_Dialog == null)
				{
					return;
				}
				AddDialog(m_Dialog);
				// Closing only hides the avatars; the reference is dropped on dispose, so a closed
				// but undisposed dialog is shown again without reloading.
				m_Dialog.closeDialogHandle += this.OnDialogClose;
				m_Dialog.disposeHandle += this.OnDialogClosed;

				mPetAvatar[0] = new AvatarShow();
				mPetAvatar[1] = new AvatarShow();
				mPetAvatar[2] = new AvatarShow();
			}

			m_Dialog.Show();
			GUIDialogManager.Instance().AddDialog(m_Dialog , true);
			// This must follow Show, because ShowPetAvatar returns early unless IsShowDialog is
			// already true.
			ShowPetAvatar();
		}

		private void OnDialogClosed()
		{
			m_Dialog = null;
		}

		public void ClosePetPayTutorialDialog()
		{
			if(m_Dialog != null)
			{
				m_Dialog.Close();
			}	
		}

		private bool IsShowDialog()
		{
			return m_Dialog != null && m_Dialog.IsShow();
		}

        private void OnDialogClose()
		{
			foreach(var avatar in mPetAvatar)
			{
				if(avatar == null)
				{
					continue;
				}
				avatar.HideAvatar();
			}
		}

		private void ShowPetAvatar()
		{
			if(!IsShowDialog())
			{
				return;
			}
			for(int i = 0 ; i < mPetAvatar.Length ; ++i)
			{
				AvatarShow show = mPetAvatar[i];
				if(show == null)
				{
					continue;
				}

				// Slot i uses container i and URL entry i; a missing container skips just that
				// slot.
				GameObject container = m_Dialog.GetAvatarContainer(i);
				if(container == null)
				{
					continue;
				}
				show.SetTransformByUI(container , 1f);
				show.CreateAvatar(GlobalStringData.PET_EGG_AVATAR_URL[i]);
			}
		}
		
		public void OnClickButton(int index)
		{
			switch(index)
			{
			// Any other index does nothing.
			case 1:
				VIPLogic.Instance().OpenVIPInfoDialog();
				break;
			case 2:
				PetRemakeLogic.Instance().OpenPetEggDialog();
				break;
			}
		}
    }
}
