/*
 * Shared base for ride remake pages. It builds a page's list from owned pets that pass a filter,
 * sorts them, and selects the previously selected pet or else the first one. The current page and
 * the previous selection come from RideRemakeLogic. GetRidePetStatus maps a template to not
 * activated, active or riding, and PetSortHelper orders rows by that status and then by template
 * ID. The static CollectRidePet and TryGetSelectPet expose the same collection and selection rules
 * to other code.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Engine;
using Engine.Utility;
using Engine.Pool;
using TELNERIO.Proto;
using Data;
using World;
using Game.UI;
using Module;

namespace Game.GameLogic
{
    public class RideRemakeCoreBase : PetRemakeCoreBase
    {
        #region 状态
        /// <summary>
        /// Numeric order matters for sorting: higher values sort first, so riding comes before
        /// active, which comes before not activated.
        /// </summary>
        protected const ushort RIDE_STATUS_DEACTIVE = 0;
        protected const ushort RIDE_STATUS_ACTIVE = 1;
        protected const ushort RIDE_STATUS_RIDING = 2;
        #endregion


        /// <summary>
        /// Scratch list filled during InitPetList and emptied at its end.
        /// </summary>
        protected List<PetSortHelper> _petSortHelper = new List<PetSortHelper>();


        /**
         * 检测页面是否当前逻辑页面
         */
        public override bool IsCurLogic()
        {
            return RideRemakeLogic.Instance().IsCurLogic(this);
        }

        protected override ulong GetPreSelPetID()
        {
            return RideRemakeLogic.Instance().GetSelPetID();
        }

        public override void OnTriggerPreview()
        {
            PetInst petInst = GetSelectPetInst();
            if (petInst != null)
            {
                RidePreviewLogic.Instance().OpenRidePreviewDialog(petInst.PetTemplateID);
            }
        }

        /// <summary>
        /// Only pets that PetLogic reports as rides are listed.
        /// </summary>
        protected override bool IsNeedShowPet(PetInst petInst)
        {
            return PetLogic.IsRide(petInst);
        }

        /**
         * 计算腾云的状态
         */
        public static ushort GetRidePetStatus(PetTemplate petTemplate)
        {
            ushort status = 0;
            // The status depends only on whether an instance of this template is owned and whether
            // it is the current ride. petTemplate must not be null.
            PetInst petInst = PetManager.Instance().GetPetInstByTemplateID(petTemplate.PetTemplateID);
            if (petInst != null)
            {
                status = petInst.IsRide() ? RIDE_STATUS_RIDING : RIDE_STATUS_ACTIVE;
            }
            else
            {
                status = RIDE_STATUS_DEACTIVE;
            }
            return status;
        }

        protected override void InitPetList()
        {
            if (_basePage == null)
            {
                return;
            }
            _basePage.RemoveAllPet();

            // Fills and sorts the helper list. Rows are added in sorted order, so row indices
            // match list positions.
            CollectRidePet(_petSortHelper, IsNeedShowPet);

            foreach (PetSortHelper helper in _petSortHelper)
            {
                PetInst petInst = helper.petInst;
                if (petInst == null)
                {
                    continue;
                }
                UpdateOnePet(petInst, false);
            }

            // Must run before the list is cleared, because it searches the sorted rows for the
            // selected row's index.
            SelectFirstPet();

            _petSortHelper.Clear();
        }


        public delegate TOut Function<TIn, TOut>(TIn input);
        public static bool CollectRidePet(List<PetSortHelper> petSortHelper, Function<PetInst, bool>IsNeedShowPet)
        {
            // Without a filter nothing is collected, false is returned and the list is left
            // unchanged.
            if (IsNeedShowPet == null)
            {
                Log.Error("RideRemakeCoreBase.CollectRidePet no filter");
                return false;
            }
            PetSortHelper helper = null;
            List<PetInst> petInstList = PetManager.Instance().pet_inst_list;
            foreach (PetInst petInst in petInstList)
            {
                if (petInst == null)
                {
                    continue;
                }
                if (!IsNeedShowPet(petInst))
                {
                    continue;
                }

                helper = SimplePool<PetSortHelper>.FromPool();
                helper.petInst= petInst;
                helper.petTemplate = petInst.GetPetTemplate();
                // Every collected pet is owned, so all get the active status and the sort falls
                // back to template ID.
                helper.petStatus = RIDE_STATUS_ACTIVE;

                petSortHelper.Add(helper);
            }
            // The sort covers the whole list, including entries added before this call.
            petSortHelper.Sort();
            return true;
        }

        protected override void SelectFirstPet()
        {
            ulong preSelPetID = GetPreSelPetID();
            int selIndex = -1;
            ulong selPetID = 0;
            if (TryGetSelectPet(_petSortHelper, preSelPetID, out selPetID, out selIndex))
            {
                _basePage.SelectPet(selIndex);
                SetSelectPet(selPetID);
            }
        }
        /// <summary>
        /// Counts only rows that have an instance. With a previous ID, it starts from the first
        /// row's ID but keeps the index at -1 until the previous ID is found. With no previous ID,
        /// it takes the first row at index 0. An index still at -1 becomes 0. E.g. rows 7, 9, 4
        /// with previous 4 give (4, 2), and with previous 5 give (7, 0). Returns false when no row
        /// produced a non-zero ID.
        /// </summary>
        public static bool TryGetSelectPet(List<PetSortHelper> petSortHelper, ulong preSelPetID, out ulong selPetID, out int selIndex)
        {
            selPetID = 0;
            selIndex = -1;

            int index = -1;
            foreach (PetSortHelper helper in petSortHelper)
            {
                PetInst petInst = helper.petInst;
                if (petInst == null)
                {
                    continue;
                }

                index++;

                if (preSelPetID != 0)
                {
                    if (selPetID == 0)
                    {
                        selPetID = petInst.PetInstID;
                    }
                    if (petInst.PetInstID == preSelPetID)
                    {
                        selPetID = preSelPetID;
                        selIndex = index;

                        break;
                    }
                }
                else
                {
                    selPetID = petInst.PetInstID;
                    selIndex = 0;

                    break;
                }
            }

            if (selIndex == -1)
            {
                selIndex = 0;
            }

            if (selPetID > 0)
            {
                return true;
            }

            return false;
        }


        public class PetSortHelper : SimplePool<PetSortHelper>, IPool<PetSortHelper>, IComparable<PetSortHelper>
        {
            public PetInst petInst;
            public PetTemplate petTemplate;
            public ushort petStatus;

            /// <summary>
            /// Clears the references and status before pool reuse, and returns the helper itself.
            /// </summary>
            public PetSortHelper Reset()
            {
                petInst = null;
                petTemplate = null;
                petStatus = 0;

                return this;
            }

            /// <summary>
            /// Higher status sorts first, and equal status sorts by ascending template ID. Rows
            /// missing a template compare equal. E.g. this row at status 2 against status 1 returns
            /// 1 − 2 = −1, so this row comes first.
            /// </summary>
            public int CompareTo(PetSortHelper other)
            {
                if (other.petStatus == petStatus)
                {
                    if (petTemplate == null || other.petTemplate == null)
                    {
                        return 0;
                    }

                    return petTemplate.PetTemplateID - other.petTemplate.PetTemplateID;
                }

                return other.petStatus - petStatus;
            }
        }
    }
}
