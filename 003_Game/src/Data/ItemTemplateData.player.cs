using World.AoI;

namespace Data
{
    public partial class ItemTemplate
    {
        /// <summary>
        /// The ItemDefine.CAN_NOT_USE_* causes that keep the main player from using the item; 0
        /// when it can be used. A requirement of 0 never blocks.
        /// </summary>
        public uint CantUseItem()
        {
            uint cause = 0;
            MainPlayer player = MainPlayer.Instance();
            if (RequiredLevel != 0 && player.GetLevel() < RequiredLevel)
            {
                cause |= ItemDefine.CAN_NOT_USE_LEVEL;
            }
            if (RequiredJob != 0 && player.GetJob() != RequiredJob)
            {
                cause |= ItemDefine.CAN_NOT_USE_PLAYER_JOB;
            }
            if (RequiredSex != 0 && player.GetSex() != RequiredSex)
            {
                cause |= ItemDefine.CAN_NOT_USE_SEX;
            }
            return cause;
        }
    }
}
