/*
 * Holds the scores and kills of one guild war for the player, the player's guild and the target
 * guild. domainID also encodes the state: INVALID_DOMAIN_ID (ushort.MaxValue) means no war,
 * TYPE_MANOR_ID means a manor war, and any other value means a domain war.
 */
namespace Game.GameLogic
{
    /// <summary>
    /// 帮派战数据实例
    /// </summary>
    public class GuildWarInst
    {
        private const ushort INVALID_DOMAIN_ID = 65535;

        public ulong targetGuildID;
        public string targetGuildName;
        public int targetGuildScore;
        public int targetGuildKill;
        public int guildScore;
        public int guildKill;
        public int selfScore;
        public int selfKill;
        /// <summary>
        /// 领地id
        ///     为0时为帮派领地
        /// </summary>
        public ushort domainID = INVALID_DOMAIN_ID;

        public GuildWarInst()
        {
        }

        public bool IsValid()
        {
            return (domainID != INVALID_DOMAIN_ID);
        }

        public bool IsManor()
        {
            return (domainID == GuildScoreLogic.TYPE_MANOR_ID);
        }

        public bool IsDomain()
        {
            return (domainID != GuildScoreLogic.TYPE_MANOR_ID) && (domainID != INVALID_DOMAIN_ID);
        }

        public void Reset()
        {
            // Returns to the no-war state and zeroes every count.
            domainID = INVALID_DOMAIN_ID;

            targetGuildID = 0;
            targetGuildName = string.Empty;
            targetGuildScore = 0;
            targetGuildKill = 0;

            guildScore = 0;
            guildKill = 0;

            selfScore = 0;
            selfKill = 0;
        }
    }
}
