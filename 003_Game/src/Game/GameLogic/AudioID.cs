namespace Game.GameLogic
{
    /// <summary>
    ///  音效表
    /// </summary>
    public class AudioID
    {
        /// <summary>
        /// IDs in the sound table; the values are not in one continuous range.
        /// </summary>
        public const int QUEST_ACCEPT = 0x93; // 接任务
		public const int DIALOG_OPEN = 0x94; // 打开UI窗口
		public const int DIALOG_CLOSE = 0x95; // 关闭UI窗口


		public const int REMAKE_STRENGTHEN_SUCCESS = 0x3B; // 强化成功
		public const int QUEST_SUBMIT = 0x3C; // 提交任务
		public const int LEVEL_UP = 0x3D; // 升级提示
		public const int SKILL_LEVEL_UP = 0x3E; // 升级提示
		public const int ITEM_LEVEL_UP = 0x3F; // 升级提示
		public const int REMAKE_MOUNT = 0x40; // 镶嵌宝石
		public const int REMAKE_COMPOSE_SUCCESS = 0x41; // 合成成功
		public const int REMAKE_ATTACH_STAR = 0x42; // 升星贴花
		public const int REMAKE_LEGENCY_SUCCESS = 0x43; // 传承成功
		public const int REMAKE_STRENGTHEN_FAILED = 0x44; // 强化失败
		public const int REMAKE_COMPOSE_FAILED = 0x45; // 合成失败
		public const int REMAKE_LEGENCY_FAILED = 0x46; // 装备传承失败
    }
}
