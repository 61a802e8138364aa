/*
 * Adapts the pet skill page to rides. Its pet list holds only ride pets that pass
 * CheckRidePetState, ordered by RideRemakeCoreBase.CollectRidePet, and each row shows a ride
 * status text and a training red point. The preselected pet ID and the current-page check both
 * come from RideRemakeLogic, so the choice of pet survives page switches. Only items whose
 * template is a ride book count as skill books here.
 */
using UnityEngine;
using Engine.Utility;
using World;
using Game.UI;
using TELNERIO.Proto;
using Data;
using System.Collections.Generic;
using Engine.Json;

namespace Game.GameLogic
{
    public class RideRemakeSkill : PetRemakeSkill
    {
        /// <summary>
        /// Scratch list filled by InitPetList and emptied at its end, so it holds data only during
        /// one rebuild.
        /// </summary>
        protected List<RideRemakeCoreBase.PetSortHelper> _petSortHelper = new List<RideRemakeCoreBase.PetSortHelper>();

        public RideRemakeSkill()
            : base()
        {
        }

        public override bool IsCurLogic()
        {
            return RideRemakeLogic.Instance().IsCurLogic(this);
        }

        protected override ulong GetPreSelPetID()
        {
            return RideRemakeLogic.Instance().GetSelPetID();
        }

        protected override bool IsNeedShowPet(PetInst petInst)
        {
            // 这个地方必须保证战斗时候的坐骑无法重铸
            return PetLogic.CheckRidePetState(petInst);
        }

        protected override bool CheckBookType(ItemTemplate template)
        {
            if (template == null)
            {
                return false;
            }
            return template.IsRideBook();
        }

        #region PetList
        protected override void InitPetList()
        {
            if (_basePage == null)
            {
                return;
            }

            _basePage.RemoveAllPet();

            // 首先收集并整理坐骑顺序
            RideRemakeCoreBase.CollectRidePet(_petSortHelper, IsNeedShowPet);
            foreach (RideRemakeCoreBase.PetSortHelper helper in _petSortHelper)
            {
                PetInst petInst = helper.petInst;
                if (petInst == null)
                {
                    continue;
                }

                UpdateOnePet(petInst, false);
            }

            // Must run before the list is cleared, because TryGetSelectPet finds the preselected
            // pet and its row index in _petSortHelper, whose order matches the rows just added.
            SelectFirstPet();

            // 清空
            _petSortHelper.Clear();
        }

        protected override void SelectFirstPet()
        {
            ulong nPreSelPetID = GetPreSelPetID();
            int index = -1;
            ulong nSelPetID = 0;
            // When TryGetSelectPet fails, no row is selected and the selection is left unchanged.
            if (RideRemakeCoreBase.TryGetSelectPet(_petSortHelper, nPreSelPetID, out nSelPetID, out index))
            {
                _basePage.SelectPet(index);

                SetSelectPet(nSelPetID);
            }
        }

        public override void UpdateOnePet(PetInst petInst, bool bRefresh)
        {
            if (petInst == null)
            {
                return;
            }

            PetListItemData itemData = Engine.Pool.SimplePool<PetListItemData>.FromPool();
            itemData.petInstID = petInst.PetInstID;
            itemData.petTemplateID = petInst.PetTemplateID;

            ushort nSkillStatus = RideRemakeCoreBase.GetRidePetStatus(petInst.GetPetTemplate());
            // The status from the pet template indexes RIDE_STATUS, so GetRidePetStatus must
            // return a valid index into that array.
            itemData.petLevel = GlobalStringData.RIDE_STATUS[nSkillStatus];
            itemData.showRedPoint = petInst.GetCanRideTrain();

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
    }
}
