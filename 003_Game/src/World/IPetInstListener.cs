/*
 * Pet instance callbacks, most of them passing the PetInst that changed: skills by index and ID,
 * lock, combat value, level, experience, star and strengthen levels, expiry and soul state.
 */
namespace World
{
    public interface IPetInstListener
    {
        void OnPetExpired(PetInst petInst);

        void OnPetSkillAdd(PetInst petInst, int skillIndex, ushort skillID);

        void OnPetSkillUpdate(PetInst petInst, int skillIndex, ushort skillID);

        void OnPetLockChange(PetInst petInst);

        void OnPetCombatValueChange(PetInst petInst);

        void OnPetLevelChange(PetInst petInst);

        void OnPetCanReincarnate(PetInst petInst);

        void OnPetExpChange(PetInst petInst);

        void OnPetStarLevelChange(PetInst petInst);

        void OnPetSkillExtendCountChange(PetInst petInst);

        void OnPetEmptySkillCountChange(PetInst petInst);

        void OnPetStrengthenLevelChange(PetInst petInst);

        void OnPetAdd(PetInst petInst);

        void OnPetUpdate(PetInst petInst);

        /// <summary>
        /// Removal passes only the instance and template IDs, so implementers locate their entry by
        /// these keys.
        /// </summary>
        void OnPetRemove(ulong petInstID, ushort petTemplateID);

        /// <summary>
        /// Base and trained property changes share one shape: a ushort property index and its int
        /// value.
        /// </summary>
        void OnPetPropertyChange(PetInst petInst, ushort propertyIndex, int value);

        void OnPetTrainPropertyChange(PetInst petInst, ushort propertyIndex, int value);

        /// <summary>
        /// Slot and pet counts concern the whole collection, so these two carry no PetInst.
        /// </summary>
        void OnOpenSlotCountChange(int maxSlot);

        void OnPetCountChange(int count);

        void OnStrengthenFailCountChange(PetInst petInst);

        void OnStarFailCountChange(PetInst petInst);

        /// <summary>
        /// Soul callbacks pass both the pet and the soul, and a level change also passes the soul's
        /// index.
        /// </summary>
        void OnSoulCanLevelUp(PetInst petInst, PetSoulInst soulInst, bool canLevelUp);

        void OnSoulLevelChange(PetInst petInst, int soulIndex, PetSoulInst soulInst);
    }
}
