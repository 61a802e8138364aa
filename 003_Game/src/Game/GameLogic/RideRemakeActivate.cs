/*
 * Drives the ride activation page. It lists every ride template with its status, shows the
 * selected ride's model, speed and preview button, and maps the main button to an activate,
 * set-ride or cancel-ride request. The inherited _selPetID holds a template ID on this page, not
 * an instance ID. TryGetSelPet resolves it to an owned instance when one exists, or else to the
 * bare template. SetActivagePage binds the page and its mount point, and list and avatar updates
 * need that binding. OnPetAdd and OnPetRideChange refresh the button text when ownership or riding
 * state changes.
 */
using System.Collections.Generic;

using UnityEngine;

using Engine.Utility;
using Engine.Pool;
using TELNERIO.Proto;
using Data;
using World;
using Game.UI;
using Module;

namespace Game.GameLogic
{
    public class RideRemakeActivate : RideRemakeProperty
    {
        /// <summary>
        /// Kept typed as RideActivatePage for page-specific calls such as ClearConsume and
        /// ShowPreviewButton. The same object is also handed to SetPage and SetPropertyPage.
        /// </summary>
        private RideActivatePage _rideActivatePage = null;

        private GameObject _petAvatarMountPoint = null;
        /// <summary>
        /// Reused for every selection. CreateAvatar is called again on each change.
        /// </summary>
        private AvatarShow _rideAvatar = new AvatarShow();

        // 构造
        public RideRemakeActivate()
        { }

        /// <summary>
        /// Passing null unbinds the page. The mount point follows the page, so avatar placement is
        /// skipped while no page is bound.
        /// </summary>
        public void SetActivagePage(RideActivatePage rideActivatePage)
        {
            _rideActivatePage = rideActivatePage;

            SetPage(rideActivatePage);
            SetPropertyPage(rideActivatePage);

            if (rideActivatePage != null)
            {
                _petAvatarMountPoint = _rideActivatePage.container;
            }
            else
            {
                _petAvatarMountPoint = null;
            }
        }


        public override void OnLeave()
        {
            base.OnLeave();

            // Destroys the model after the base cleanup. The next selection creates it again.
            if (_rideAvatar != null)
            {
                _rideAvatar.DestroyAvatar();
            }
        }
        public override void OnPetAdd(PetInst petInst)
        {
            base.OnPetAdd(petInst);

            // 腾云被激活
            if (petInst.PetTemplateID == (ushort)_selPetID)
            {
                UpdateRemakeButtonText();
                if (_rideActivatePage != null)
                {
                    _rideActivatePage.ClearConsume();
                }
            }
        }
        /// <summary>
        /// With neither an instance nor a template, the model is destroyed. Otherwise the display
        /// entry comes from the owned instance, or from the template's level-0 entry if the ride is
        /// not owned.
        /// </summary>
        private void UpdatePetAvatar(PetInst selPetInst, PetTemplate selPetTemplate)
        {
            if (selPetInst == null && selPetTemplate == null)
            {
                _rideAvatar.DestroyAvatar();
            }
            else
            {
                PetDisplay petDisplay = GetPetDisplay(selPetInst, selPetTemplate);
                if (petDisplay != null)
                {
                    _rideAvatar.CreateAvatar(petDisplay.PetModel_male);
                    // Same animation rule as the preview dialog: 2010 plus RidePose.
                    _rideAvatar.PlayAnimation((ushort)(2010 + petDisplay.RidePose));
                    if (_petAvatarMountPoint != null && _rideAvatar != null)
                    {
                        _rideAvatar.SetTransformByUI(_petAvatarMountPoint, petDisplay.UIModelScale);
                        _rideAvatar.ShowAvatar();
                    }
                }
            }
        }


        /// <summary>
        /// Unlike the base version, this lists every ride template, owned or not, so unowned rides
        /// appear with the not-activated status.
        /// </summary>
        protected override void InitPetList()
        {
            if (_basePage == null)
            {
                return;
            }
            _basePage.RemoveAllPet();
            _petSortHelper.Clear();

            List<PetTemplate> rideGroup = PetTemplateData.Instance().rideData;
            foreach (PetTemplate petTemplate in rideGroup)
            {
                PetSortHelper helper = SimplePool<PetSortHelper>.FromPool();
                helper.petTemplate = petTemplate;
                helper.petStatus = GetRidePetStatus(petTemplate);

                _petSortHelper.Add(helper);
            }
            // Uses PetSortHelper.CompareTo: higher status first, then ascending template ID. E.g.
            // riding 12, active 5 and inactive 8 and 3 sort as 12, 5, 3, 8.
            _petSortHelper.Sort();

            ushort selPetTemplateID = 0;
            if (_petSortHelper.Count > 0)
            {
                // The first sorted template is remembered before the helper list is emptied.
                selPetTemplateID = _petSortHelper[0].petTemplate.PetTemplateID;
            }

            foreach (PetSortHelper helper in _petSortHelper)
            {
                PetTemplate petTemplate = helper.petTemplate;
                UpdateOnePetTemplate(petTemplate, false);
            }

            _petSortHelper.Clear();

            // 0 remains only when no template was listed, or the first one has ID 0. In that case
            // nothing is selected. Otherwise row 0 is selected and its template ID becomes the
            // selection.
            if (selPetTemplateID > 0)
            {
                _basePage.SelectPet(0);
                SetSelectPet(selPetTemplateID);
            }
        }


        /// <summary>
        /// Status 0, 1 and 2 map to the activate, set-ride and cancel-ride labels. Any other value
        /// falls back to activate.
        /// </summary>
        private string GetButtonStr(ushort buttonStatus)
        {
            switch (buttonStatus)
            {
                case 0:
                    return GlobalStringData.RIDE_ACTIVATE;
                case 1:
                    return GlobalStringData.RIDE_SET_RIDE;
                case 2:
                    return GlobalStringData.RIDE_CANCEL_RIDE;
                default:
                    return GlobalStringData.RIDE_ACTIVATE;
            }
        }


        public override void UpdateOnePet(PetInst petInst, bool isUpdate)
        {
            // Owned instances are shown through their template, because rows on this page are
            // keyed by template ID.
            if (petInst != null)
            {
                UpdateOnePetTemplate(petInst.GetPetTemplate(), isUpdate);
            }
        }
        public void UpdateOnePetTemplate(PetTemplate petTemplate, bool isUpdate)
        {
            if (_rideActivatePage == null)
            {
                return;
            }

            if (petTemplate == null)
            {
                return;
            }

            PetListItemData data = SimplePool<PetListItemData>.FromPool();
            // The row ID carries the template ID, so OnTriggerPet receives a template ID and
            // stores it in _selPetID.
            data.petInstID = petTemplate.PetTemplateID; // 这里使用petTemplateID传递
            ushort status = GetRidePetStatus(petTemplate);
            // The status is used directly as an index, so RIDE_STATUS needs an entry for each
            // value 0–2 that GetRidePetStatus returns.
            data.petStatus = GlobalStringData.RIDE_STATUS[status];
            data.petTemplateID = petTemplate.PetTemplateID;
            // The red point comes from the activation manager's check for this template.
            data.showRedPoint = RideActivateManager.Instance().IsRideCanActivate(petTemplate.PetTemplateID);
            // isUpdate replaces the row for this template. Otherwise a new row is appended.
            if (isUpdate)
            {
                _basePage.UpdatePet(data);
            }
            else
            {
                _basePage.AddPet(data);
            }
        }
        /// <summary>
        /// The value received here is the row ID, which is a template ID.
        /// </summary>
        public override void OnTriggerPet(ulong petInstID)
        {
            SetSelectPet(petInstID);
        }

        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            PetInst selPetInst = null;
            PetTemplate selPetTemplate = null;
            // The button, model and speed are refreshed only when a template is resolved. An
            // unknown ID leaves them unchanged.
            if (TryGetSelPet(out selPetInst, out selPetTemplate))
            {
                UpdateRemakeButtonText();
                UpdatePetAvatar(selPetInst, selPetTemplate);
                UpdateSpeedValue(selPetTemplate);

                if (selPetTemplate != null && selPetTemplate.CanRideStar() && _rideActivatePage != null)
                {
                    _rideActivatePage.ShowPreviewButton(true);
                }

                // The selected ride is already owned, so the activation cost display is cleared.
                if (selPetInst != null)
                {
                    _rideActivatePage.ClearConsume();
                }
            }
        }

        private void UpdateSpeedValue(PetTemplate petTemplate)
        {
            if (!IsCurLogic())
            {
                return;
            }
            // Formats the template's RideSpeed into the speed label.
            string speedBuff = string.Format(GlobalStringData.RIDE_SPEED_ADD_FORMAT, petTemplate.RideSpeed);
            _rideActivatePage.SetRideSpeed(speedBuff);
        }

        /// <summary>
        /// Owned rides use their instance's own display entry. Unowned rides use the template's
        /// level-0 entry.
        /// </summary>
        private PetDisplay GetPetDisplay(PetInst petInst, PetTemplate petTemplate)
        {
            if (petInst == null && petTemplate == null)
            {
                return null;
            }

            if (petInst != null)
            {
                return petInst.GetPetDisplay();
            }
            else
            {
                return PetDisplayData.Instance().GetPetDisplay(petTemplate.PetTemplateID, 0);
            }
        }

        /// <summary>
        /// Tries the owned instance first, then falls back to the template lookup. Returns true
        /// whenever a template was found, so selPetInst may still be null on success.
        /// </summary>
        private bool TryGetSelPet(out PetInst selPetInst, out PetTemplate selPetTemplate)
        {
            selPetInst = null;
            selPetTemplate = null;

            // 0 means nothing is selected.
            if (_selPetID == 0)
            {
                return false;
            }

            selPetInst = PetManager.Instance().GetPetInstByTemplateID((ushort)_selPetID);
            if (selPetInst == null)
            {
                selPetTemplate = PetTemplateData.Instance().GetPetTemplate((ushort)_selPetID, 0);
            }
            else
            {
                selPetTemplate = selPetInst.GetPetTemplate();
            }

            return selPetTemplate != null;
        }

        private void UpdateRemakeButtonText()
        {
            if (!IsCurLogic())
            {
                return;
            }
            PetInst selPetInst = null;
            PetTemplate selPetTemplate = null;
            if (TryGetSelPet(out selPetInst, out selPetTemplate))
            {
                ushort status = GetRidePetStatus(selPetTemplate);
                _basePage.SetRemakeButtonText(GetButtonStr(status));
            }
            else
            {
                // With no resolvable selection, the button shows the activate label.
                _basePage.SetRemakeButtonText(GlobalStringData.RIDE_ACTIVATE);
            }
        }

        public override void OnTriggerPreview()
        {
            PetInst selPetInst = null;
            PetTemplate selPetTemplate = null;
            if (TryGetSelPet(out selPetInst, out selPetTemplate))
            {
                // Opens the preview for unowned rides as well, unlike the base version, which
                // needs an owned instance.
                RidePreviewLogic.Instance().OpenRidePreviewDialog(selPetTemplate.PetTemplateID);
            }
        }



        protected override IProductTemplateListener GetProductTemplate()
        {
            // Activation cost data is looked up by the selected template ID.
            return RideProductData.Instance().GetProductTemplate(1, (ushort)_selPetID, 0, true);
        }

        public override void OnTriggerRemake()
        {
            if (_selPetID == 0)
            {
                return;
            }

            PetInst selPetInst = null;
            PetTemplate selPetTemplate = null;
            if (TryGetSelPet(out selPetInst, out selPetTemplate))
            {
                ushort status = GetRidePetStatus(selPetTemplate);
                // The button action follows the status: not activated sends an activation request,
                // owned sets it as the ride, and riding cancels the ride.
                switch (status)
                {
                    case 0:
                        RequestActivateRide();
                        break;
                    case 1:
                        RequestSetRide(true);
                        break;
                    case 2:
                        RequestSetRide(false);
                        break;
                    default:
                        // Any status other than 0–2 is only logged.
                        Log.Error("RideRemakeActivate.OnTriggerRemake unhandle status:" + status);
                        break;
                }
            }
        }
        private void RequestActivateRide()
        {
            // Activation stops if there is no cost data or the cost check fails. Only then is the
            // request sent.
            IProductTemplateListener productTemplate = GetProductTemplate();
            if (productTemplate == null)
            {
                return;
            }
            if (!CraftProductHelper.CheckRemakeConsume(productTemplate, true))
            {
                return;
            }

            C2SS_Pet.RequestActivateRide request = new C2SS_Pet.RequestActivateRide();
            // The request carries the template ID, because the ride has no instance yet.
            request.ride_template_id = (ushort)_selPetID;
            CommManager.Instance().Send(request);
        }
        public override void OnTriggerRemakeConsume(int selConsumeIndex)
        {
            PetInst selPetInst = null;
            PetTemplate selPetTemplate = null;
            if (TryGetSelPet(out selPetInst, out selPetTemplate))
            {
                // For an owned ride the cost selection is ignored. Only unowned or unresolved
                // selections reach the base handler.
                if (selPetInst != null)
                {
                    return;
                }
            }

            base.OnTriggerRemakeConsume(selConsumeIndex);
        }

        protected override PetInst GetSelectPetInst()
        {
            // Looks up the owned instance by template, since _selPetID is a template ID here.
            return PetManager.Instance().GetPetInstByTemplateID((ushort)_selPetID);
        }
        private void RequestSetRide(bool isRide)
        {
            PetInst selPetInst = GetSelectPetInst();
            if (selPetInst == null)
            {
                return;
            }

            // 检查是否已经是腾云
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (isRide)
                {
                    if (selPetInst.IsRide())
                    {
                        Log.Error("RideRemakeActivate.RequestSetRide already ride");
                        return;
                    }
                }
                else
                {
                    if (!selPetInst.IsRide())
                    {
                        Log.Error("RideRemakeActivate.RequestSetRide not ride");
                        return;
                    }
                }
            }
            // The ride request uses the instance ID, not the template ID.
            PetLogic.Instance().RequestSetPetRide(selPetInst.PetInstID, isRide);
        }

        public override void OnPetRideChange(ulong oldInstID, ulong newInstID)
        {
            base.OnPetRideChange(oldInstID, newInstID);

            // A riding change alters the status, so the button label is recomputed.
            UpdateRemakeButtonText();
        }
    }
}
