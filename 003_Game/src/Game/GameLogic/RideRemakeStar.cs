/*
 * Drives the ride star page. For the selected pet it shows a 3D model, current and next star
 * combat stats, a star description and a success rate, and it sends the star request to the
 * server. SetStarPage supplies the UI page and model container and must run before the page is
 * used. Overrides return the combat template for the current and next star level and the product
 * template that gives the cost and base rate. When an auto-buy completes, OnBuyFinish sends the
 * request again.
 */
using Engine;
using TELNERIO.Proto;
using World;
using Data;
using UnityEngine;
using Engine.Json;
using Game.UI;
using Module;

namespace Game.GameLogic
{
    public class RideRemakeStar : RideRemakeProperty, IAutoBuyListener
    {
        #region 清零
        RideStarPage _ridePage = null;
        GameObject _modelNode = null;
        /// <summary>
        /// A single reusable avatar. It is created for the selected pet and destroyed when the page
        /// is left or no pet is selected.
        /// </summary>
        AvatarShow _avatarShow = new AvatarShow();
        #endregion

        public RideRemakeStar()
            : base()
        {
        }

        /// <summary>
        /// Hands the same page to the property base and the core base and caches its avatar
        /// container. A null page clears the container, so no model gets placed.
        /// </summary>
        public void SetStarPage(RideStarPage starPage)
        {
            _ridePage = starPage;
            SetPropertyPage(starPage);
            SetPage(starPage);

            if (_ridePage != null)
            {
                _modelNode = _ridePage.rideAvatarContainer;
            }
            else
            {
                _modelNode = null;
            }
        }

        public override void OnLeave()
        {
            base.OnLeave();

            if (_avatarShow != null)
            {
                _avatarShow.DestroyAvatar();
            }
        }

        /// <summary>
        /// Builds the pet's model and plays a pose animation offset by the display's RidePose. The
        /// model is positioned and shown only when a container exists, and nothing changes if the
        /// pet has no display data.
        /// </summary>
        void _ShowBodyModel(PetInst petInst)
        {
            if (petInst == null)
            {
                _avatarShow.DestroyAvatar();
                return;
            }

            PetDisplay modelInfo = petInst.GetPetDisplay();
            if (modelInfo == null)
                return;
            _avatarShow.CreateAvatar(modelInfo.PetModel_male);
            _avatarShow.PlayAnimation((ushort)(2010 + modelInfo.RidePose));

            if (_modelNode != null && _avatarShow != null)
            {
                _avatarShow.SetTransformByUI(_modelNode, modelInfo.UIModelScale);
                _avatarShow.ShowAvatar();
            }
        }

        /// <summary>
        /// Templates that cannot star get only the model and the fixed quality label. Templates
        /// that can star also get the stat difference, the name-and-level line and the preview
        /// button.
        /// </summary>
        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return;
            }

            // 更新模型
            _ShowBodyModel(petInst);

            //查看是否可以进阶
            if (petInst.GetPetTemplate().CanRideStar())
            {
                UpdateDeltaPetProperty(petInst);
                _UpdateStarLvDes(petInst);

                if (_ridePage != null)
                {
                    _ridePage.ShowPreviewButton(true);
                }
            }
            else
            {
                if (_ridePage != null)
                {
                    _ridePage.SetRideStarLevel(GlobalStringData.RIDE_STAR_QUALITY); //坐骑属性显示
                }
            }

        }

        //更新等级描述文字
        private void _UpdateStarLvDes(PetInst petInst)
        {
            if (_ridePage == null)
            {
                return;
            }

            PetTemplate petTemplate = petInst.GetPetTemplate();
            if (petTemplate == null)
            {
                return;
            }

            string content = string.Empty;

            if (petTemplate.CanRideStar())
            {
                content = string.Format(GlobalStringData.RIDE_STAR_NAME_FORMAT, petTemplate.PetName, petInst.GetRideStarLevel());
            }
            else
            {
                content = GlobalStringData.RIDE_STAR_QUALITY;
            }

            _ridePage.SetRideStarLevel(content);
        }

        protected override CombatTemplate GetCurCombatTemplate()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return null;
            }

            if (petInst.GetPetTemplate() == null)
            {
                return null;
            }

            return CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.RIDE_STAR, petInst.GetPetTemplate().CombatID, petInst.GetRideStarLevel(), true);
        }

        /// <summary>
        /// Returns null at max star level, since no next level exists. Otherwise it looks up level
        /// + 1, so a pet at star 3 reads the star 4 template.
        /// </summary>
        protected override CombatTemplate GetNextCombatTemplate()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return null;
            }

            if (PetLogic.IsMaxRideStarLevel(petInst))
            {
                return null;
            }

            if (petInst.GetPetTemplate() == null)
            {
                return null;
            }

            ushort nPetStarLevel = (ushort)(petInst.GetRideStarLevel() + 1);
            return CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.RIDE_STAR, petInst.GetPetTemplate().CombatID, nPetStarLevel, true);
        }

        protected override IProductTemplateListener GetProductTemplate()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return null;
            }

            if (!petInst.GetPetTemplate().CanRideStar())
            {
                return null;
            }

            return RideProductData.Instance().GetProductTemplate(TELNERIO.Common.PetDef.RideProductType.RIDE_STAR, petInst.PetTemplateID, petInst.GetRideStarLevel(), true);
        }

        #region 响应UI
        /// <summary>
        /// With no selected pet it logs and stops. When the client pre-check is on, CanRideStar
        /// runs with bConsume true, so a max-level pet gets a message and nothing is sent.
        /// Otherwise the request goes out without local checks. The request carries only the pet
        /// ID.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (_selPetID == 0)
            {
                Log.Error("RideRemakeStrengthen.OnTriggerRemake no pet");
                return;
            }

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);
                if (petInst == null)
                {
                    return;
                }

                if (!RideRemakeLogic.Instance().CanRideStar(petInst, true))
                {
                    return;
                }
            }

            TELNERIO.Proto.C2SS_Pet.RequestRideStar req = new TELNERIO.Proto.C2SS_Pet.RequestRideStar();
            req.ride_id = _selPetID;
            CommManager.Instance().Send(req);
        }
        #endregion

        /// <summary>
        /// Runs after an auto-buy completes and sends the star request again through the same
        /// checks.
        /// </summary>
        public void OnBuyFinish()
        {
            OnTriggerRemake();
        }

        #region 基础函数
        /// <summary>
        /// A list row shows the star level text for templates that can star and a fixed label
        /// otherwise. isFightPet marks the ridden pet, and the red point follows GetCanRideStar.
        /// bRefresh chooses between updating an existing row and appending a new one.
        /// </summary>
        public override void UpdateOnePet(PetInst petInst, bool bRefresh)
        {
            if (petInst == null)
            {
                return;
            }

            PetListItemData itemData = Engine.Pool.SimplePool<PetListItemData>.FromPool();
            itemData.petInstID = petInst.PetInstID;
            itemData.petTemplateID = petInst.PetTemplateID;
            PetTemplate petTemplate = petInst.GetPetTemplate();
            if (petTemplate != null)
            {
                if (petTemplate.CanRideStar())
                {
                    itemData.petLevel = string.Format(GlobalStringData.RIDE_STAR_FORMAT, petInst.GetRideStarLevel());
                }
                else
                {
                    itemData.petLevel = GlobalStringData.RIDE_CANT_STAR;
                }
            }
            itemData.isFightPet = petInst.IsRide();
            itemData.showRedPoint = petInst.GetCanRideStar();

            if (bRefresh)
            {
                _basePage.UpdatePet(itemData);
            }
            else
            {
                _basePage.AddPet(itemData);
            }
        }

        #endregion

        #region 进阶
        /// <summary>
        /// A star change affects both the detail panel and the list row, so both are refreshed.
        /// </summary>
        public override void OnPetStarLevelChange(PetInst petInst)
        {
            base.OnPetStarLevelChange(petInst);

            UpdateSelPetInfo();

            UpdateOnePet(petInst, true);
        }

        /// <summary>
        /// The success rate grows with each failure, so it is recomputed here.
        /// </summary>
        public override void OnStarFailCountChange(PetInst petInst)
        {
            base.OnStarFailCountChange(petInst);

            UpdateSuccessRate();
        }

        /// <summary>
        /// The rate is the base rate plus ExtraRate for each recorded failure, capped at 100. With
        /// base 30 and extra 10, 3 failures give 60, and 8 failures give 110, which is capped to
        /// 100. It returns 0 with no selected pet or no ride product template.
        /// </summary>
        protected override int GetSuccessRate()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst == null)
            {
                return 0;
            }

            RideProductTemplate productTemplate = GetProductTemplate() as RideProductTemplate;
            if (productTemplate == null)
            {
                return 0;
            }

            int nSuccessRate = productTemplate.SuccessRate + (int)petInst.GetStarFailCount() * productTemplate.ExtraRate;
            if (nSuccessRate > 100)
            {
                nSuccessRate = 100;
            }

            return nSuccessRate;
        }
        #endregion
    }
}
