/*
 * Names the SystemInfoID codes shown after wing strengthening, level, soul, ghost and
 * spirit-kernel upgrades, and after skill creation. Each member takes the code's value directly,
 * so it can be cast to and from that code.
 */
namespace Game.GameLogic
{
    /// <summary>
    /// System messages of the wing upgrades and the skill creator, by their SystemInfoID codes.
    /// </summary>
    public enum EMSGID
    {
        MSGID_UpgradeStrength_Wing = SystemInfoID.ITEM_STRENGTHEN_SUCCESS,
        MSGID_UpgradeLvl_Wing = SystemInfoID.WING_LEVEL_UP_SUCCESS,
        MSGID_UpgradeSoul_Wing = SystemInfoID.WING_SOUL_SUCCESS,
        MSGID_UpgradeGhost_Wing = SystemInfoID.WING_GHOST_SUCCESS,
        MSGID_UpgradeStrength_Wing_SpiritKernel = SystemInfoID.WING_STONE_STRENGTHEN_SUCCESS,
        /// <summary>
        /// The failure members pair with the success members above under their own suffixes, such
        /// as CountLimit and DeficientQuantity.
        /// </summary>
        MSGID_UpgradeLvl_Wing_CountLimit = SystemInfoID.WING_LEVEL_UP_FAIL,
        MSGID_UpgradeStrength_Wing_DeficientQuantity = SystemInfoID.WING_STRENGTHEN_FAIL,
        MSGID_UpgradeStrength_Wing_SpiritKernel_Deficient = SystemInfoID.WING_STONE_STRENGTHEN_FAIL,
        MSGID_UpgradeSoul_Wing_CountLimit = SystemInfoID.WING_SOUL_FAIL,
        MSGID_UpgradeGhost_Wing_CountLimit = SystemInfoID.WING_GHOST_FAIL,
        MSGID_UpgradeSuccess_CreateSkill = SystemInfoID.SKILL_CREATOR_ACTIVE,
    }
}
