/*
 * Ring remake page. It shows the ring avatar, the craft cost and requirements for the current
 * remake level, and the combat properties at that level next to the following one. When the action
 * passes its checks, it sends a RAISE_LEVEL request. The level comes from RingManager's itemNum.
 * RingLevelUpLogic derives from this class and replaces the level source and the request, so
 * changes to the shared methods affect both pages.
 */
using Data;
using Game.UI;
using World;

namespace Game.GameLogic
{
    class RingRemakeLogic : RingBaseCore
    {
        /// <summary>
        /// Set by SetPage. Every method in this class that touches the page checks it for null
        /// first.
        /// </summary>
        protected RingRemakePage _remakePage;

        public RingRemakeLogic()
            : base()
        {
            _productID = PRODUCT_REMAKE;
            _combatID = COMBAT_REMAKE;
        }

        public override void SetPage(RingBasePage basePage)
        {
            base.SetPage(basePage);
            _remakePage = (RingRemakePage)basePage;
        }

        /// <summary>
        /// Does nothing until a page is set. The consume area is shown only if a craft template
        /// exists for the current level; a missing template is still logged as an error by
        /// GetProductTemplate.
        /// </summary>
        public override void OnEnter()
        {
            if (null != _remakePage)
            {
                RingDisplay tpl = RingBaseCore.GetRingDisplay(RingManager.Instance().currentRingIndex);
                this.UpdateRingDisplay(tpl);

				CraftProductTemplate craftTpl = GetProductTemplate(RingManager.Instance().itemNum);
				if(null != craftTpl)
				{
					if(null != _remakePage)
					{
						_remakePage.SetConsumeVisible(true);
					}
					UpdateConsumeItem(RingManager.Instance().itemNum);
				}
				else
				{
					if(null != _remakePage)
					{
						_remakePage.SetConsumeVisible(false);
					}
				}
                
				UpdateProperty();
            }
        }

        /// <summary>
        /// Leaving hides the spinning avatar, and OnEnter creates it again.
        /// </summary>
        public override void OnLeave()
        {
            HideRingAvatar();
        }

        /// <summary>
        /// After the base class fills the consume slots, this shows the required couple level and
        /// player level. Each is coloured with CONSUME_LESS_COLOR when it is above the player's
        /// current value; for example, ReqLevel 40 with a level 35 player colours the role level
        /// text.
        /// </summary>
        protected override void UpdateConsumeItem(ushort level)
        {
            base.UpdateConsumeItem(level);

			if (null != _remakePage)
            {
                // 星卡等级
                CraftProductTemplate tpl = this.GetProductTemplate(level);
                if (null == tpl)
                {
                    return;
                }

                string text = string.Empty + tpl.ReqStarLevel;
                if (tpl.ReqStarLevel > World.Social.CoupleManager.Instance().GetSocialLevel())
                {
                    text = GlobalStringData.FormatColorText(text, GlobalStringData.CONSUME_LESS_COLOR);
                }
                _remakePage.SetCoupleLevel(text);

                // 玩家等级
                text = World.TextParser.GetLevelText(tpl.ReqLevel);
                if (tpl.ReqLevel > World.AoI.MainPlayer.Instance().GetLevel())
                {
                    text = GlobalStringData.FormatColorText(text, GlobalStringData.CONSUME_LESS_COLOR);
                }
                _remakePage.SetRoleLevel(text);
            }
        }

        /// <summary>
        /// Places the avatar on the page's RingIcon object, taking that object's orientation as the
        /// start angle, then creates the avatar from the display's resource name.
        /// </summary>
        protected void UpdateRingDisplay(RingDisplay tpl)
        {
            if (null == tpl || null == _remakePage)
            {
                return;
            }

            this.SetRingAvatarPos(_remakePage.RingIcon);
            this.ShowRingAvatar(tpl.ResourceName);
        }

        protected virtual void UpdateProperty()
        {
            UpdateProperty(RingManager.Instance().itemNum);
            SetRemakeLevel(string.Empty + RingManager.Instance().itemNum);
        }

        protected void SetRemakeLevel(string value)
        {
            if (null != _remakePage)
            {
                _remakePage.SetRemakeLevel(value);
            }
        }

        /// <summary>
        /// Compares combat stats at the given level and the level after it, for example level 4
        /// against level 5. If the next level has no template, only the current stats are listed.
        /// If the current template is missing, the list is left unchanged.
        /// </summary>
        protected void UpdateProperty(ushort level)
        {
            if (null == _remakePage)
            {
                return;
            }

            CombatTemplate tplOld = GetCombatTemplate(level);
            if (null == tplOld)
            {
                return;
            }

            CombatTemplate tplNew = GetCombatTemplate((ushort)(level + 1));

            _remakePage.ClearProperty();
            if (null == tplNew)
            {
                CombatPropertyHelper.UpdateProperty(World.AoI.MainPlayer.Instance().GetJob(), _remakePage, tplOld);
            }
            else
            {
                CombatPropertyHelper.UpdatePropertyList(World.AoI.MainPlayer.Instance().GetJob(), _remakePage, tplOld, tplNew);
            }
        }

        /// <summary>
        /// RAISE_LEVEL is sent only when the checks pass. With the hint on, a failing check shows
        /// its tip instead.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (IsShowRedPoint(true))
            {
                TELNERIO.Proto.C2SS_Common.RequestHandleRing request = new TELNERIO.Proto.C2SS_Common.RequestHandleRing();
                request.op_type = (ushort)TELNERIO.Common.RingDef.RingOpType.RAISE_LEVEL;
                CommManager.Instance().Send(request);
            }
        }

  

        public override bool IsShowRedPoint(bool bHint = false)
        {
            uint flags = RingRemakeHelper.CantRemake(RingManager.Instance().itemNum);
            return CantLevelUp(flags, bHint);
        }

        /// <summary>
        /// Checks six causes in a fixed order: money, item, low level, couple level, max remake
        /// level, max star level. The first set bit stops the check and, when bShow is true, shows
        /// only that cause's tip. True means none of the checked bits is set.
        /// </summary>
        protected override bool CantLevelUp(uint ringFlags, bool bShow)
        {
            if (!CheckCause(ringFlags, CraftProductHelper.CANT_NO_MONEY, bShow, 1005)) return false;
            if (!CheckCause(ringFlags, CraftProductHelper.CANT_NO_ITEM, bShow, 1009)) return false;
            if (!CheckCause(ringFlags, CraftProductHelper.CANT_LOW_LEVEL, bShow, 9261)) return false;
            if (!CheckCause(ringFlags, RingRemakeHelper.CAN_NOT_COUPLE_LEVEL, bShow, 9271)) return false;
            if (!CheckCause(ringFlags, RingRemakeHelper.CAN_NOT_MAX_REMAKE_LEVEL, bShow, 9268)) return false;
            if (!CheckCause(ringFlags, RingRemakeHelper.CAN_NOT_MAX_STAR_LEVEL_UP, bShow, 9269)) return false;
            return true;
        }

        public override void OnBagChange()
        {
            this.UpdateConsumeItem(RingManager.Instance().itemNum);
        }

		public override void ShowConsumeItemDetail (int index)
		{
			CraftProductTemplate tpl = GetProductTemplate (RingManager.Instance().itemNum);
			if (tpl == null)
				return;

			CraftProductHelper.ShowConsumeItemDetail(tpl, index);
		}

        public override void ShowSuccessTip()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9262);
        }

        public override void ShowFailedTip()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9263);
        }
    }
}
