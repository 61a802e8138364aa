using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Condition bits passed to PetInst.RefreshPetRemake; each is the remake helpers' bit for the
    /// same check.
    /// </summary>
    public enum PetRemakeCondition : uint
    {
        MoneyLimit = (uint)NotCraftCantReason.NotEnoughMoney,
        MaterialLimit = (uint)NotCraftCantReason.NotEnoughMaterial,
        RoleLevelLimit = (uint)NotCraftCantReason.NotReachRoleLv,
    }
}
