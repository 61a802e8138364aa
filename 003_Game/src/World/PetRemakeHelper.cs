/*
 * Works out why a pet soul cannot be leveled up and returns the reasons as a bit mask, where 0
 * means every checked condition passes. The product type is 33 plus the soul index, and it selects
 * a craft product template at the soul's current level. Each requirement named in the mask is
 * checked through the RemakeHelperBase helpers, and the failure bits are combined into the result.
 */
using TELNERIO.Common.Equip;
using TELNERIO.Common.Pet;
using TELNERIO.Common.Pet.PetSoul;

namespace World
{
    public class PetRemakeHelper : RemakeHelperBase
    {

        public const uint CANT_REMAKE_PET_LEVEL = 0x00000100;
        /// <summary>
        /// The default checks are bits 1, 2, 32 and 256 (CANT_REMAKE_PET_LEVEL). The role level
        /// check on bit 16 runs only when a caller includes it in the mask.
        /// </summary>
        public const uint BASE_MASK = 1 | 2 | 32 | 256;
        public const uint DEFAULT_SOUL_MASK = BASE_MASK;

        public static uint CantSoulLevelUp(PetSoulInst inst, uint mask = DEFAULT_SOUL_MASK)
        {

            var template = GetPetSoulProductTemplate(inst);

            // For example, soulIndex 2 gives product type 35, the same formula
            // GetPetSoulProductTemplate uses.
            ushort productType = (ushort)(33 + inst.soulIndex);

            return CalcVal(inst.petInst, template, productType, mask);
        }


        private static uint CalcVal(PetInst petInst, Data.IProductTemplateListener template, ushort productType, uint mask = BASE_MASK)
        {
            uint ret = 0;

            // A missing template reports only bit 32 and skips every other check.
            if (template == null)
            {
                BitHelper.SetBit(ref ret, 32u);
                return ret;
            }

            uint tmp = 0;
            //灵石
            if ((mask & 1u) != 0)
            {

                tmp = CantProductByMoney(productType, template);
                BitHelper.SetBit(ref ret, tmp);
            }

            //所需材料
            if ((mask & 2u) != 0)
            {
                tmp = CantProductByMaterial(productType, template);
                BitHelper.SetBit(ref ret, tmp);
            }

            //文武升级所需等级
            if ((mask & 16u) != 0)
            {
                tmp = CantProductByRoleLevel(productType, template);
                BitHelper.SetBit(ref ret, tmp);
            }

            //宠物等级
            if ((mask & CANT_REMAKE_PET_LEVEL) != 0)
            {
                tmp = CantProductByPetLevel(productType, template, petInst);
                BitHelper.SetBit(ref ret, tmp);
            }

            return ret;
        }


        /// <summary>
        /// A null pet always fails this check. Otherwise the flag is set when the template's
        /// required level exceeds the pet's level.
        /// </summary>
        protected static uint CantProductByPetLevel(int productType, Data.IProductTemplateListener t, PetInst r)
        {
            uint ret = 0;

            if (r != null)
            {
                if (t.GetReqLevel() > r.Level)
                {
                    BitHelper.SetBit(ref ret, PetRemakeHelper.CANT_REMAKE_PET_LEVEL);
                }
            }
            else
            {
                BitHelper.SetBit(ref ret, PetRemakeHelper.CANT_REMAKE_PET_LEVEL);
            }

            return ret;
        }

        public static Data.IProductTemplateListener GetPetSoulProductTemplate(PetSoulInst inst)
        {
            if (inst == null)
            {
                return null;
            }

            ushort productType = (ushort)(33 + inst.soulIndex);

            var template = Data.CraftProductData.Instance().GetCraftProductTemplate(productType, inst.level, false);

            return template;
        }


    }
}
