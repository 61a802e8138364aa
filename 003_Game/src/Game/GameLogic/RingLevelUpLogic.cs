/*
 * Star level-up page for the ring. It reuses RingRemakeLogic's avatar, consume and property code
 * but reads every level from RingManager's mallItemNum instead of itemNum. It uses the level-up
 * product and combat IDs, sends a RAISE_STAR request, and shows its own success and failure tips.
 */
using Data;
using World;

namespace Game.GameLogic
{
    class RingLevelUpLogic : RingRemakeLogic
    {
        private UI.RingLevelUpPage _levelUpPage;

        public RingLevelUpLogic()
            : base()
        {
            _productID = PRODUCT_LEVEL_UP;
            _combatID = COMBAT_LEVEL_UP;
        }

        /// <summary>
        /// The base class casts the page to RingRemakePage and this line casts it to
        /// RingLevelUpPage, so the page passed in must be both types, or a cast throws.
        /// </summary>
        public override void SetPage(UI.RingBasePage basePage)
        {
            base.SetPage(basePage);
            _levelUpPage = (UI.RingLevelUpPage)basePage;
        }

        /// <summary>
        /// Same steps as RingRemakeLogic.OnEnter, but SetStar and UpdateProperty also run when no
        /// level-up page is set; both check for a page themselves.
        /// </summary>
        public override void OnEnter()
        {
            if (null != _levelUpPage)
            {
                RingDisplay tpl = RingBaseCore.GetRingDisplay(RingManager.Instance().currentRingIndex);
                this.UpdateRingDisplay(tpl);

				// The consume area is shown only when a craft template exists for the current star
				// value.
				CraftProductTemplate craftTpl = GetProductTemplate(RingManager.Instance().mallItemNum);
				if(null != craftTpl)
				{
					if(null != _remakePage)
					{
						_remakePage.SetConsumeVisible(true);
					}
					UpdateConsumeItem(RingManager.Instance().mallItemNum);
				}
				else
				{
					if(null != _remakePage)
					{
						_remakePage.SetConsumeVisible(false);
					}
				}
            }

            this.SetStar();
            UpdateProperty();
        }

        protected void UpdateRingInfo(RingDisplay tpl)
        {
            this.UpdateRingDisplay(tpl);
        }

        public void SetStar()
        {
            if (null != _levelUpPage)
            {
                _levelUpPage.SetStar(RingManager.Instance().mallItemNum);
            }
        }

        protected override void UpdateProperty()
        {
            this.UpdateProperty(RingManager.Instance().mallItemNum);
            SetRemakeLevel(string.Empty + RingManager.Instance().mallItemNum);
        }

        /// <summary>
        /// The request is sent only when IsShowRedPoint(true) passes. With the hint on, the first
        /// blocking cause is shown as a tip instead.
        /// </summary>
        public override void OnTriggerRemake()
        {
            if (IsShowRedPoint(true))
            {
                TELNERIO.Proto.C2SS_Common.RequestHandleRing request = new TELNERIO.Proto.C2SS_Common.RequestHandleRing();
                request.op_type = (ushort)TELNERIO.Common.RingDef.RingOpType.RAISE_STAR;
                CommManager.Instance().Send(request);
            }
        }
        public override bool IsShowRedPoint(bool bHint = false)
        {
            // Cause flags come from CantStarLevelUp and are checked by the inherited CantLevelUp,
            // which returns true only when none of its six causes is set.
            uint flags = RingRemakeHelper.CantStarLevelUp(RingManager.Instance().mallItemNum);
            return CantLevelUp(flags, bHint);
        }

        public override void OnBagChange()
        {
            this.UpdateConsumeItem(RingManager.Instance().mallItemNum);
        }

		public override void ShowConsumeItemDetail (int index)
		{
			CraftProductTemplate tpl = GetProductTemplate (RingManager.Instance().mallItemNum);
			if (tpl == null)
				return;

			CraftProductHelper.ShowConsumeItemDetail(tpl, index);
		}

        public override void ShowSuccessTip()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9264);
        }

        public override void ShowFailedTip()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9265);
        }

    }
}
