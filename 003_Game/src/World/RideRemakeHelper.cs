/*
 * Works out why a ride cannot be activated, strengthened, starred, trained or improved, and
 * returns the reasons as a bit mask where 0 means every checked condition passes. Each public
 * check maps to a product type (1 activate, 2 strengthen, 3 star, 4 train) and finds the matching
 * ride product template. CalcVal then tests only the conditions selected by the mask. The money,
 * material and role level checks come from RemakeHelperBase, bit 32 marks a missing template, and
 * the constants here add the ownership and full-training checks.
 */
using TELNERIO.Common.Equip;
using TELNERIO.Common.Pet;

namespace World
{
    public class RideRemakeHelper : RemakeHelperBase
    {
        
        public const uint CANT_REMAKE_TRAIN_FULL = 0x00000100;
        public const uint CANT_REMAKE_OWN = 0x00001000;
        public const uint BASE_MASK = 1|2|16|32;
        public const uint DEFAULT_ACTIVATE_MASK = BASE_MASK|CANT_REMAKE_OWN;
        public const uint DEFAULT_STRENGTHEN_MASK = BASE_MASK;
        public const uint DEFAULT_RIDE_STAR_MASK = BASE_MASK;
        public const uint DEFAULT_TRAIN_MASK = BASE_MASK | CANT_REMAKE_TRAIN_FULL;
        public const uint DEFAULT_IMPROVE_MASK = BASE_MASK;


        public static uint CantStrengthen(PetInst inst, uint mask = DEFAULT_STRENGTHEN_MASK)
        {
            return CalcVal((ushort) 2, inst, mask);
        }

        public static uint CantRideStar(PetInst inst, uint mask = DEFAULT_RIDE_STAR_MASK)
        {
            return CalcVal((ushort)3, inst, mask);
        }

        public static uint CantTrain(PetInst inst, uint mask = DEFAULT_TRAIN_MASK)
        {
            return CalcVal((ushort)4, inst, mask);
        }

        /// <summary>
        /// Reads the ride improve table instead of a product template. Apart from bit 32 for a
        /// missing entry, it checks only the required role level against the main player.
        /// </summary>
        public static  uint CantRideImprove(PetInst petInst, uint mask = DEFAULT_IMPROVE_MASK)
        {
            uint ret = 0;

            var t = Data.RideImproveData.Instance().GetRideImprove(petInst.PetTemplateID, petInst.GetRideImproveLevel(), false);

            if (t == null)
            {
                BitHelper.SetBit(ref ret, 32u);
            }
            else
            {
                uint tmp = 0;

                tmp = 0;
                //文武等级
                if ((mask & 16u) != 0)
                {
                    if (t.ReqLevel > AoI.MainPlayer.Instance().GetLevel())
                    {
                        BitHelper.SetBit(ref tmp, 16u);
                        BitHelper.SetBit(ref ret, tmp);
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// A null template is logged and returns the whole default activation mask, which is
        /// nonzero and so reads as not activatable. Activation looks up level 0 of product type 1
        /// and passes no pet instance.
        /// </summary>
        public static uint CantActivate(Data.PetTemplate template,uint mask = DEFAULT_ACTIVATE_MASK)
        {
            if (template == null)
            {
                Module.Log.Error("RideRemakeHelper.CantActivate null template");
                return DEFAULT_ACTIVATE_MASK;
            }

            ushort productType = 1;

            var productTemplate = Data.RideProductData.Instance().GetProductTemplate(productType, template.PetTemplateID, 0, true);

            return CalcVal(productType,productTemplate, template, null,mask);
        }


        /// <summary>
        /// A null pet returns the mask itself, so every requested check counts as failed.
        /// </summary>
        static uint CalcVal(ushort productType, PetInst inst, uint mask)
        {
            if (inst == null)
            {
                return mask;
            }


            var product = GetProductTemplate(productType, inst);

            return CalcVal(productType,product,inst.GetPetTemplate(), inst, mask);
        }

        static uint CalcVal(ushort productType, Data.IProductTemplateListener product, Data.PetTemplate template,PetInst inst, uint mask )
        {

            if (template == null)
            {
                return mask;
            }

            uint ret = 0;

            // A missing product template reports only bit 32, whatever the mask.
            if (product == null)
            {
                BitHelper.SetBit(ref ret, 32u);
                return ret;
            }

            uint tmp = 0;
            //消耗灵石
            if ((mask & 1u) != 0)
            {
                tmp = CantProductByMoney(productType, product);
                BitHelper.SetBit(ref ret, tmp);
            }

            //消耗筹码
            if ((mask & 2u) != 0)
            {
                tmp = CantProductByMaterial(productType, product);
                BitHelper.SetBit(ref ret, tmp);
            }

            //文武等级限制
            if ((mask & 16u) != 0)
            {
                tmp = CantProductByRoleLevel(productType, product);
                BitHelper.SetBit(ref ret, tmp);
            }

            //已拥有
            if ((mask & CANT_REMAKE_OWN) != 0)
            {

                // Owning any pet with this template blocks activation.
                tmp = 0;

                var ownInst = PetManager.Instance().GetPetInstByTemplateID(template.PetTemplateID);
                if (ownInst != null)
                {
                    tmp = RideRemakeHelper.CANT_REMAKE_OWN;
                    BitHelper.SetBit(ref ret, tmp);
                }
            }

            //训练记录
            if ((mask & CANT_REMAKE_TRAIN_FULL) != 0)
            {
                tmp = 0;

                // This check needs a real pet; without one, the whole mask is returned. Activation
                // passes a null pet, but its default mask leaves out CANT_REMAKE_TRAIN_FULL, so
                // the default path never reaches this branch.
                if (inst == null)
                {
                    return mask;
                }

                if (inst.IsTrainFull())
                {
                    tmp = CANT_REMAKE_TRAIN_FULL;
                    BitHelper.SetBit(ref ret, tmp);
                }
                  
            }



            return ret;
        }


        public static Data.IProductTemplateListener GetProductTemplate(ushort productType, PetInst inst)
        {

            if (inst == null || inst.GetPetTemplate() == null)
            {
                return null;
            }


            // The level argument depends on the product type: the strengthen level for type 2, the
            // star level for type 3, and 0 for every other type, including 4.
            switch (productType)
            {
                case 2:
                    return  Data.RideProductData.Instance().GetProductTemplate(productType, inst.PetTemplateID, inst.GetRideStrengthenLevel(), true);
                case 3:
                    return Data.RideProductData.Instance().GetProductTemplate(productType, inst.PetTemplateID, inst.GetStarLevel(), true);
                default:
                    {
                        return Data.RideProductData.Instance().GetProductTemplate(productType, inst.PetTemplateID, 0,true);
                    }
            }
        }

    }
}
