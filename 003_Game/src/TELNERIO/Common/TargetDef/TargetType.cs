using PKit;

namespace TELNERIO.Common.TargetDef
{
public class TargetType
{
		public const int INVALID = 0;
		public const int SELF = 1;                     // 自身
		public const int FRIENDPLAYER = 2;             // 友好玩家
		public const int FRIENDNPC = 3;                // 友好NPC
		/// <summary>
		/// The combined values are separate codes, not OR-ed bits: 4 is not 2 | 3.
		/// </summary>
		public const int FRIENDPLAYER_FRIENDNPC = 4;   // 友好
		public const int SELF_FRIENDPLAYER = 5;        // 自己和友好玩家
		public const int SELF_TEAM = 6;                // 自己和我的队伍
		public const int SELF_FRIENDPLAYER_FRIENDNPC = 7; // 自己和友好
		public const int ENEMYPLAYER = 8;              // 敌对玩家
		public const int ENEMYNPC = 9;                 // 敌对NPC
		public const int ENEMYPLAYER_ENEMYNPC = 10;    // 敌人
		public const int FRIENDPLAYERCORPSE = 11;       // 友好玩家的尸体
		public const int TEAM = 12;                     // 队友
		public const int TEAM_TARGET = 13;             // 队友的target
		/// <summary>
		/// Covers both friendly and enemy players and NPCs.
		/// </summary>
		public const int FRIENDPLAYERNPC_ENEMYPLAYERNPC = 14;
};
}
