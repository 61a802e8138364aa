using World;
using World.AoI;

namespace Data
{
    public partial class PulseCombatTemplate
    {
        public const uint CANT_PUNCH_LEVEL = 1;
        public const uint CANT_PUNCH_PUBLIC_SPELL_EXP = 4;
        public const uint CANT_PUNCH_MONEY = 8;

        /// <summary>
        /// The CANT_PUNCH_* causes that keep the main player from opening this acupoint level: a
        /// role level below RequiredLevel, too little public spell experience, too little money;
        /// 0 when it can be opened.
        /// </summary>
        public uint CantPunchAcupointCause()
        {
            uint cause = 0;
            MainPlayer player = MainPlayer.Instance();
            if (player.GetLevel() < RequiredLevel)
            {
                cause |= CANT_PUNCH_LEVEL;
            }
            if (WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp() < ConsumePublicSpellExp)
            {
                cause |= CANT_PUNCH_PUBLIC_SPELL_EXP;
            }
            if (player.GetTotalMoney() < ConsumeMoney)
            {
                cause |= CANT_PUNCH_MONEY;
            }
            return cause;
        }
    }
}
