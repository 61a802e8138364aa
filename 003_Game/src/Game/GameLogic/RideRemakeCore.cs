/*
 * Two controllers built on RideRemakeProperty fill the pet list and detail panel for ride
 * strengthening and ride training, and turn button presses into server requests. Each one must be
 * bound to its UI page through its Set...Page method before any refresh runs, because the refresh
 * methods use the page fields directly. Pet-change callbacks first refresh that pet's list row in
 * place and then the selected pet's panel. A remake request can pass a client-side check, which
 * runs only when DebugLogic enables it, and is then sent through CommManager. When an auto-buy
 * finishes, OnBuyFinish starts the same request again.
 */
using Data;
using UnityEngine;
using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Strengthen controller. It shows the selected pet's strengthen level, the stat change to the
    /// next level and the success rate, and it sends the strengthen request.
    /// </summary>
    public class RideRemakeStrengthen : RideRemakeProperty, IAutoBuyListener, ICantProductHandleListener
    {
        /// <summary>
        /// This is the same object that is handed to the base class as the property page and as the
        /// list page. It is kept here with its own type so the strengthen-specific setters can be
        /// called on it.
        /// </summary>
        private UI.RideStrengthenPage _strengthenPage;

        public RideRemakeStrengthen()
            : base()
        { }

        public void SetStrengthenPage(Game.UI.RideStrengthenPage strengthenPage)
        {
            _strengthenPage = strengthenPage;
            // The page is registered with the base class twice: once as the property page and once
            // as the list page (_basePage) that UpdateOnePet writes rows into.
            SetPropertyPage(strengthenPage);
            SetPage(_strengthenPage);
        }

        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            // Zero means no pet is selected, so only the base refresh runs.
            if (_selPetID != 0)
            {
                PetInst inst = PetManager.Instance().GetPetInst(_selPetID);
                if (null != inst)
                {
                    string text = string.Format(GlobalStringData.REMAKE_STRENGTHEN_LEVEL, inst.GetRideStrengthenLevel());
                    _strengthenPage.SetStrengthenLevel(text);

                    PetTemplate tpl = inst.GetPetTemplate();
                    if (null != tpl)
                    {
                        _strengthenPage.SetRideName(tpl.PetName);
                    }

                    UpdateDeltaPetProperty(inst);
                }
            }
        }

        /// <summary>
        /// Builds one list row for the pet. When bUpdate is true the row replaces an existing one;
        /// when false it is appended. The row object comes from a pool, so every field the row
        /// shows is set here.
        /// </summary>
        public override void UpdateOnePet(PetInst pet, bool bUpdate)
        {
            if (null == pet)
            {
                return;
            }

            UI.PetListItemData petItemData = Engine.Pool.SimplePool<UI.PetListItemData>.FromPool();
            petItemData.petInstID = pet.PetInstID;
            petItemData.petTemplateID = pet.PetTemplateID;
            // The row's level label shows the strengthen level, not the pet level. The red dot
            // follows whether the pet can strengthen right now.
            petItemData.petLevel = string.Format(GlobalStringData.STRENGTHEN_LEVEL, pet.GetRideStrengthenLevel());
            petItemData.showRedPoint = pet.GetCanRideStrengthen();

            if (bUpdate)
            {
                _basePage.UpdatePet(petItemData);
            }
            else
            {
                _basePage.AddPet(petItemData);
            }
        }

        /// <summary>
        /// The changed pet may not be the selected one. Its row is always refreshed, while
        /// UpdateSelPetInfo redraws the panel for whichever pet is selected.
        /// </summary>
        public override void OnPetStrengthenLevelChange(PetInst pet)
        {
            base.OnPetStrengthenLevelChange(pet);

            UpdateOnePet(pet, true);
            UpdateSelPetInfo();
        }

        /// <summary>
        /// Combat stats for the current strengthen level, looked up by the pet template's CombatID
        /// and that level. Returns null when no pet is selected.
        /// </summary>
        protected override CombatTemplate GetCurCombatTemplate()
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return null;
            }

            return CombatTemplateData.Instance().GetCombatTemplate(17, pet.GetPetTemplate().CombatID, pet.GetRideStrengthenLevel(), true);
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return null;
            }

            // At max level there is no next template, so callers get null and have nothing to
            // compare against.
            if (PetLogic.IsMaxStrengthenLevel(pet))
            {
                return null;
            }

            // Example: level 7 looks up level 8. The sum is cast back to ushort for the lookup.
            ushort level = (ushort)(pet.GetRideStrengthenLevel() + 1);
            return CombatTemplateData.Instance().GetCombatTemplate(17, pet.GetPetTemplate().CombatID, level, true);
        }

        protected override IProductTemplateListener GetProductTemplate()
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return null;
            }

            return RideRemakeLogic.Instance().GetStrengthenProductTemplate(pet);
        }

        /// <summary>
        /// Sends the strengthen request for the selected pet. The local CanStrengthen check runs
        /// only when DebugLogic's client pre-check is on; it receives true and this object, and a
        /// false result stops the request. With the pre-check off, the request goes out without any
        /// local check.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (_selPetID == 0)
            {
                Module.Log.Error("RideRemakeStrengthen.OnTriggerRemake no pet");
                return;
            }

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                PetInst pet = PetManager.Instance().GetPetInst(_selPetID);
                if (null == pet)
                {
                    return;
                }

                if (!RideRemakeLogic.Instance().CanStrengthen(pet, true, this))
                {
                    return;
                }
            }

            TELNERIO.Proto.C2SS_Pet.RequestRideStrengthen req = new TELNERIO.Proto.C2SS_Pet.RequestRideStrengthen();
            req.ride_id = _selPetID;
            CommManager.Instance().Send(req);
        }

        public void OnBuyFinish()
        {
            // Runs the whole trigger again after an auto-buy finishes, so the pre-check, when
            // enabled, is evaluated again.
            this.OnTriggerRemake();
        }

        /// <summary>
        /// Returns true for every flag value without looking at it.
        /// </summary>
        public bool HandleCantProductCause(uint flag)
        {
            return true;
        }

        /// <summary>
        /// The fail count is part of GetSuccessRate, so the shown rate is refreshed whenever the
        /// count changes.
        /// </summary>
        public override void OnStrengthenFailCountChange(PetInst pet)
        {
            base.OnStrengthenFailCountChange(pet);
            UpdateSuccessRate();
        }

        /// <summary>
        /// The rate is the product template's base rate plus the pet's recorded fail count, capped
        /// at 100. It is 0 without a selected pet.
        /// </summary>
        protected override int GetSuccessRate()
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return 0;
            }

            IProductTemplateListener listener = GetProductTemplate();
            // Only a RideProductTemplate carries SuccessRate; any other listener type, or null,
            // gives 0.
            RideProductTemplate tpl = listener as RideProductTemplate;
            if (null == tpl)
            {
                return 0;
            }

            // Example: base 30 with 5 fails gives 35. Base 90 with 15 fails gives 105, which is
            // clamped to 100.
            int rate = tpl.SuccessRate + pet.GetStrengthenFailCount();
            if (rate > 100)
            {
                rate = 100;
            }

            return rate;
        }
    }

    /// <summary>
    /// Training controller. It shows the selected pet's five trainable properties with their
    /// pending train changes. Its main button switches between starting a train and accepting a
    /// pending train result.
    /// </summary>
    public class RideRemakeTrain : RideRemakeProperty, IAutoBuyListener
    {
        /// <summary>
        /// Every constructor call sets this field, so it refers to the most recently created
        /// instance.
        /// </summary>
        private static RideRemakeTrain s_trainRemake;

        private UI.RideTrainPage _trainPage;

        public RideRemakeTrain()
            : base()
        {
            s_trainRemake = this;
        }

        /// <summary>
        /// If no instance exists yet, this logs an error and then creates one, so callers still get
        /// an object.
        /// </summary>
        public static RideRemakeTrain Instance()
        {
            if (null == s_trainRemake)
            {
                Module.Log.Error("RideRemakeTrain.Instance fatal error");
            }

            return s_trainRemake ?? (s_trainRemake = new RideRemakeTrain());
        }

        public void SetTrainPage(Game.UI.RideTrainPage trainPage)
        {
            _trainPage = trainPage;
            SetPropertyPage(trainPage);
            SetPage(_trainPage);
        }

        /// <summary>
        /// The order is: pet name, then the five property rows, then the button text, which depends
        /// on whether a train result is pending.
        /// </summary>
        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            UpdatePetName();

            UpdateFreePetPropertyList();

            UpdateButtonText();
        }

        private void UpdatePetName()
        {
            if (null == _trainPage)
            {
                return;
            }

            PetInst pet = GetSelectPetInst();
            if (null != pet)
            {
                PetTemplate tpl = pet.GetPetTemplate();
                if (null != tpl)
                {
                    _trainPage.SetRideName(tpl.PetName);
                }
            }
        }

        /// <summary>
        /// For the selected pet, only the changed property row is updated in place; other pets get
        /// the base handling alone.
        /// </summary>
        public override void OnPetPropertyChange(PetInst pet, ushort index, int value)
        {
            base.OnPetPropertyChange(pet, index, value);

            if (pet.PetInstID == _selPetID)
            {
                AddFreePetProperty(pet, index, true);
                UpdateButtonText();
            }
        }

        /// <summary>
        /// Same row refresh as OnPetPropertyChange, but triggered when a pending train delta
        /// changes. The button text is refreshed too because it follows IsTraining.
        /// </summary>
        public override void OnPetTrainPropertyChange(PetInst pet, ushort index, int value)
        {
            base.OnPetTrainPropertyChange(pet, index, value);

            if (pet.PetInstID == _selPetID)
            {
                AddFreePetProperty(pet, index, true);
                UpdateButtonText();
            }
        }

        public override void UpdateOnePet(PetInst pet, bool bUpdate)
        {
            if (null == pet)
            {
                return;
            }

            UI.PetListItemData petItemData = Engine.Pool.SimplePool<UI.PetListItemData>.FromPool();
            petItemData.petInstID = pet.PetInstID;
            petItemData.petTemplateID = pet.PetTemplateID;
            // The row's level label shows a ride status text, using the status value as an index
            // into RIDE_STATUS.
            ushort status = GetRidePetStatus(pet.GetPetTemplate());
            petItemData.petLevel = GlobalStringData.RIDE_STATUS[(int)status];
            petItemData.showRedPoint = pet.GetCanRideTrain();

            if (bUpdate)
            {
                _basePage.UpdatePet(petItemData);
            }
            else
            {
                _basePage.AddPet(petItemData);
            }
        }

        /// <summary>
        /// Rebuilds the property list from scratch. It does nothing unless this logic is the
        /// current one and a pet is selected; otherwise it clears the page and adds rows for
        /// indexes 0 to 4.
        /// </summary>
        private void UpdateFreePetPropertyList()
        {
            if (!IsCurLogic())
            {
                return;
            }

            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return;
            }

            _trainPage.RemoveAllTrainProperty();

            for (ushort index = 0; index < 5; ++index)
            {
                AddFreePetProperty(pet, index, false);
            }
        }

        /// <summary>
        /// With no pet or no pending train result, the button starts a train and the refuse button
        /// is hidden. A pending result turns it into the accept button and shows refuse.
        /// </summary>
        private void UpdateButtonText()
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet || !pet.IsTraining())
            {
                _trainPage.SetRemakeButtonText(GlobalStringData.TRAIN_TEXT);
                _trainPage.ShowRefuseButton(false);
            }
            else
            {
                _trainPage.SetRemakeButtonText(GlobalStringData.TRAIN_ACCEPT);
                _trainPage.ShowRefuseButton(true);
            }
        }

        /// <summary>
        /// Fills one property row with the current value, the pending train delta with an up or
        /// down arrow, and progress toward the RideTrainTemplate limit. bUpdate chooses between
        /// updating in place and appending.
        /// </summary>
        private void AddFreePetProperty(PetInst pet, ushort index, bool bUpdate)
        {
            if (null == pet)
            {
                return;
            }

            PetTemplate tpl = pet.GetPetTemplate();
            if (null == tpl)
            {
                return;
            }

            int value = pet.GetPetProperty(index);

            UI.RideTrainListItemData itemData = Engine.Pool.SimplePool<UI.RideTrainListItemData>.FromPool();
            itemData.propertyIndex = index;
            itemData.propertyName = GlobalStringData.RIDE_PROPERTY[index];
            itemData.propertyValue = pet.GetPetProperty(index).ToString();

            // Reset because pooled items can still hold an arrow or change text from an earlier
            // use.
            itemData.arrowSprite = string.Empty;
            itemData.trainValue = string.Empty;
            int changeValue = pet.GetTrainProperty(index);
            // A zero delta leaves the arrow and change text empty. Otherwise the change is shown
            // as an absolute value, the arrow gives the sign, and a drop is also coloured red; for
            // example, -12 shows a down arrow and a red 12.
            if (0 != changeValue)
            {
                itemData.arrowSprite =  changeValue > 0 ? GlobalStringData.PROPERTY_UP_ARROW : GlobalStringData.PROPERTY_DOWN_ARROW;
                itemData.trainValue = Mathf.Abs(changeValue).ToString();

                if (changeValue < 0)
                {
                    itemData.trainValue = GlobalStringData.FormatColorText(itemData.trainValue, GlobalStringData.COLOR_RED);
                }
            }

            // The train template is keyed by the pet template and by the unit property this train
            // index maps to for the main player's job. Without a template, the row is neither
            // added nor updated.
            RideTrainTemplate trainTpl = RideTrainData.Instance().GetTrainTemplate(tpl.PetTemplateID, PetInst.TrainProperty2UnitProperty(index, World.AoI.MainPlayer.Instance().GetJob()));
            if (null == trainTpl)
            {
                return;
            }

            // Example: a value of 120 with a LimitValue of 400 gives progress 0.3, and the two
            // values are formatted with TWO_VALUE_FORMAT.
            itemData.propertyProgress = (float)value / trainTpl.LimitValue;
            itemData.propertyProgressText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, value, trainTpl.LimitValue);

            if (bUpdate)
            {
                _trainPage.UpdateTrainProperty(itemData);
            }
            else
            {
                _trainPage.AddTrainProperty(itemData);
            }
        }

        protected override IProductTemplateListener GetProductTemplate()
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return null;
            }

            return RideRemakeLogic.Instance().GetTrainProductTemplate(pet);
        }

        /// <summary>
        /// While a train result is pending, the main button means accept: it sends the result with
        /// agree set to true and skips the train checks. Otherwise it runs CanRideTrain only when
        /// DebugLogic's pre-check is on, then sends a new train request.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (_selPetID == 0)
            {
                Module.Log.Error("RideRemakeStrengthen.OnTriggerRemake no pet");
                return;
            }

            PetInst pet = PetManager.Instance().GetPetInst(_selPetID);
            if (pet == null)
            {
                return;
            }

            if (pet.IsTraining())
            {
                DoProcessTrain(true);
                return;
            }

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!RideRemakeLogic.Instance().CanRideTrain(pet, true, this))
                {
                    return;
                }
            }

            TELNERIO.Proto.C2SS_Pet.RequestTrainRide req = new TELNERIO.Proto.C2SS_Pet.RequestTrainRide();
            req.ride_id = _selPetID;
            CommManager.Instance().Send(req);
        }

        public void OnBuyFinish()
        {
            this.OnTriggerRemake();
        }

        /// <summary>
        /// Refuse only acts while this logic is the current one; DoProcessTrain then sends agree as
        /// false.
        /// </summary>
        public void OnTriggerRefuseTrain()
        {
            if (!IsCurLogic())
            {
                return;
            }

            DoProcessTrain(false);
        }

        /// <summary>
        /// Sends the accept or refuse answer for the selected pet's pending train result. If no
        /// result is pending, it logs an error and sends nothing.
        /// </summary>
        private void DoProcessTrain(bool agree)
        {
            PetInst pet = GetSelectPetInst();
            if (null == pet)
            {
                return;
            }

            if (!pet.IsTraining())
            {
                Module.Log.Error("RideRemakeTrain.OnTriggerRefuseTrain not training");
                return;
            }

            TELNERIO.Proto.C2SS_Pet.RequestRideTrainResult req = new TELNERIO.Proto.C2SS_Pet.RequestRideTrainResult();
            req.pet_id = pet.PetInstID;
            req.is_agree = agree;
            CommManager.Instance().Send(req);
        }
    }
}
