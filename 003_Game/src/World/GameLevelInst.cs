/*
 * Pooled count record for one level, identified by type, id and mode. Assign looks up the level's
 * template, and for material levels RefreshMaxCount reads the maximum use and buy counts from
 * role-limit data. The current counts are written from outside.
 */
using TELNERIO.Common;
using Data;
using Engine.Pool;

namespace World
{
    public class GameLevelInst : SimplePool<GameLevelInst>, IPool<GameLevelInst>
    {
        public ushort type;    // 主类型
        public ushort id;      // 副本
        public ushort mode;    // 等级
        public GameLevelTemplate template;

        public int useCount;   // 使用次数
        public int maxUseCount;// 最大使用次数
        public int buyCount;   // 可购买次数
        public int maxBuyCount;// 最大购买次数

        //6+ 副本扩展字段
        public int param1;

        public GameLevelInst()
            : base()
        {
        }

        public void Assign(ushort type, ushort id, ushort mode)
        {
            this.type = type;
            this.id = id;
            this.mode = mode;
            // The template may be null, in which case the maximum counts keep their reset value of
            // 0.
            this.template = GameLevelTemplateData.Instance().GetGameLevelTemplate(type, id, mode, true);
            if (template != null && template.IsMaterialGameLevel())
            {
                RefreshMaxCount();
            }
        }

        /// <summary>
        /// Public so the limits can be read again later. It does nothing without a template or for
        /// levels that are not material levels.
        /// </summary>
        public void RefreshMaxCount() 
        {
            if (this.template == null)
                return ;
            if (template.IsMaterialGameLevel())
            {
                RoleLimitTemplate roleLimit = RoleLimitData.Instance().GetRoleLimitProperty(template.GameLevelCount);
                // A missing limit entry gives 0 rather than failing.
                this.maxUseCount = roleLimit != null ? roleLimit.GetUpperLimitValue() : 0;
                roleLimit = RoleLimitData.Instance().GetRoleLimitProperty(template.LimitPropertyID);
                this.maxBuyCount = roleLimit != null ? roleLimit.GetUpperLimitValue() : 0;
            }
            return;
        }

        public GameLevelInst Reset()
        {
            this.type = 0;
            this.id = 0;
            this.mode = 0;
            this.template = null;
            this.useCount = 0;
            this.maxUseCount = 0;
            this.buyCount = 0;
            this.maxBuyCount = 0;
            return this;
        }
    }
}
