/*
 * Shows a preview dialog for one ride template, with one list entry per star level and a 3D model
 * for the chosen level. OpenRidePreviewDialog stores the template ID. It then either loads the
 * panel asset and creates the dialog when loading completes, or shows the existing dialog again.
 * The dialog's open callback rebuilds the star list and selects level 0, and the close callback
 * hides the model. The dispose callback destroys the model and drops the dialog and mount point,
 * so the next open loads the panel again.
 */
using System.Collections.Generic;

using UnityEngine;

using Engine.Utility;
using Engine.Pool;
using TELNERIO.Proto;
using Data;
using World;
using Game.UI;

namespace Game.GameLogic
{
    public class RidePreviewLogic : LogicBase
    {
        #region 单例
        // 局部属性
        private static RidePreviewLogic s_dialogLogic = null;
        /// <summary>
        /// Lazily creates the shared instance on the first call and returns that same object
        /// afterwards.
        /// </summary>
        public static RidePreviewLogic Instance()
        {
            if (s_dialogLogic == null)
            {
                s_dialogLogic = new RidePreviewLogic();
            }

            return s_dialogLogic;
        }
        #endregion


        private RidePreviewDialog _ridePreviewDialog = null;

        private GameObject _rideAvatarMountPoint = null;
        /// <summary>
        /// Ride being previewed. It is set on every open and read by both the star list and the
        /// model lookup.
        /// </summary>
        private ushort _rideTemplateID = 0;
        /// <summary>
        /// One avatar object is reused across opens. Each open destroys its previous model before a
        /// new one is created.
        /// </summary>
        private RoleAvatarShow _rideAvatar = new RoleAvatarShow();

        public RidePreviewLogic()
        { }

        public void OpenRidePreviewDialog(ushort rideTemplateID)
        {
            // Stored before either branch runs, because the dialog's open callback reads this ID
            // when it fills the list.
            _rideTemplateID = rideTemplateID;
            if (_ridePreviewDialog == null)
            {
                // No dialog yet, so load the panel asset first. OnLoadProgress creates the dialog
                // once progress reaches 1.0.
                UIAssets.LoadUIPanel("RidePanel.dat", OnLoadProgress);
            }
            else
            {
                OnCreateDialog();
            }
        }
        private void OnLoadProgress(float progress)
        {
            // Intermediate progress values are ignored. Only completion creates the dialog.
            if (progress >= 1.0f)
            {
                OnCreateDialog();
            }
        }
        private void OnCreateDialog()
        {
            // Handlers are attached only when the dialog is first created, so showing an existing
            // dialog again does not subscribe them twice.
            if (_ridePreviewDialog == null)
            {
                _ridePreviewDialog = UIAssets.CreateDialog<RidePreviewDialog>("RidePanel.dat", "RidePreviewDialog");

                AddDialog(_ridePreviewDialog);

                _ridePreviewDialog.openDialogHandle += OnOpenDialogHandle;
                _ridePreviewDialog.closeDialogHandle += OnCloseDialogHandle;
                _ridePreviewDialog.disposeHandle += OnDisposeHandle;
            }

            _ridePreviewDialog.Show();
        }

        private void OnOpenDialogHandle()
        {
            GUIDialogManager.Instance().AddDialog(_ridePreviewDialog, false);

            if (_rideAvatarMountPoint == null)
            {
                // The mount point is taken from the dialog's container once and kept until dispose
                // clears it.
                _rideAvatarMountPoint = _ridePreviewDialog.container;
            }

            // Clears any model left from a previous preview before the list is rebuilt.
            _rideAvatar.DestroyAvatar();
            AddRideStars();

            // Selects the first star entry in the UI and shows the level-0 model to match. The
            // lookup matches by Level, so a group without a level-0 entry shows no model.
            _ridePreviewDialog.SetSelectStar(0);
            OnSelectStarLevel(0);
        }
        private void OnDisposeHandle()
        {
            _rideAvatar.DestroyAvatar();

            // Dropping both references makes the next OpenRidePreviewDialog reload the panel and
            // attach the handlers again.
            _rideAvatarMountPoint = null;
            _ridePreviewDialog = null;
        }


        /// <summary>
        /// starLevel is matched against PetDisplay.Level, not used as a list index.
        /// </summary>
        public void OnSelectPreviewRide(ushort starLevel)
        {
            OnSelectStarLevel(starLevel);
        }
        private void OnSelectStarLevel(ushort rideStarLevel)
        {
            // All work is skipped unless the dialog exists and is showing.
            if (!IsCurLogic())
            {
                return;
            }

            List<PetDisplay> petDisplayGroup = PetDisplayData.Instance().GetPetGroup(_rideTemplateID);
            if (petDisplayGroup == null || petDisplayGroup.Count == 0)
            {
                return;
            }

            // Find returns null when no display entry has this level, and then neither the model
            // nor the labels change.
            PetDisplay petDisplay = petDisplayGroup.Find((PetDisplay petDis) =>
            {
                return petDis.Level == rideStarLevel;
            });
            if (petDisplay == null)
            {
                return;
            }

            _rideAvatar.CreateAvatar(petDisplay.PetModel_male);
            // Animation ID is 2010 plus the display's RidePose, e.g. RidePose 3 plays 2013.
            _rideAvatar.PlayAnimation((ushort)(2010 + petDisplay.RidePose));
            // The model is placed under the dialog and shown only once a mount point exists.
            if (_rideAvatarMountPoint != null && _rideAvatar != null)
            {
                _rideAvatar.SetTransformByUI(_rideAvatarMountPoint, petDisplay.UIModelScale);
                _rideAvatar.ShowAvatar();
            }

            // The header name comes from _rideTemplateID, not from the selected display entry.
            PetTemplate rideTemplate = PetTemplateData.Instance().GetPetTemplate(_rideTemplateID, 0);
            if (rideTemplate != null)
            {
                _ridePreviewDialog.SetRideName(rideTemplate.PetName);
            }

            string rideLevelStr = string.Format(GlobalStringData.RIDE_STAR_FORMAT, petDisplay.Level);
            _ridePreviewDialog.SetRideStarLevel(rideLevelStr);
        }
        private void OnCloseDialogHandle()
        {
            if (_rideAvatar != null)
            {
                _rideAvatar.HideAvatar();
            }
        }


        /// <summary>
        /// Rebuilds the star list from scratch, adding one pooled item per display entry in group
        /// order. It does nothing while the dialog is hidden.
        /// </summary>
        private void AddRideStars()
        {
            if (_ridePreviewDialog == null || !_ridePreviewDialog.IsShow())
            {
                return;
            }

            _ridePreviewDialog.RemoveAllRideStar();

            List<PetDisplay> petDisplayGroup = PetDisplayData.Instance().GetPetGroup(_rideTemplateID);
            if (petDisplayGroup == null || petDisplayGroup.Count == 0)
            {
                return;
            }

            foreach (PetDisplay petDisplay in petDisplayGroup)
            {
                RidePreviewListItemData rideData = SimplePool<RidePreviewListItemData>.FromPool();
                rideData.rideStarLevel = petDisplay.Level;

                // Each entry's name uses that entry's own PetTemplateID, unlike the header name.
                PetTemplate rideTemplate = PetTemplateData.Instance().GetPetTemplate(petDisplay.PetTemplateID, 0);
                if (rideTemplate != null)
                {
                    // The name is set only when the template is found. Otherwise the item is added
                    // without assigning it.
                    rideData.rideStarName = string.Format(GlobalStringData.RIDE_STAR_NAME_FORMAT, rideTemplate.PetName, petDisplay.Level);
                }

                _ridePreviewDialog.AddRideStar(rideData);
            }
        }


        /// <summary>
        /// True only while the dialog exists and is showing. It gates every update that writes to
        /// the dialog.
        /// </summary>
        private bool IsCurLogic()
        {
            return _ridePreviewDialog != null && _ridePreviewDialog.IsShow();
        }
    }
}
