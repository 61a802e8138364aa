/*
 * Drives the ring quality-raise page. On entry it shows the ring at RingManager's currentRingIndex
 * and the next ring at that index plus one, together with the cost and the power text. Update
 * spins the next-ring model every frame. OnTriggerRemake sends a raise-quality request only when
 * the money, item and max-quality checks all pass. The page must be set through SetPage before
 * OnEnter, because every page call is guarded by a null check on it.
 */
using Data;
using UnityEngine;
using World;
using TELNERIO.Proto;
using World.Item;
using Game.UI;
namespace Game.GameLogic
{
    class RingStrengthenLogic:RingBaseCore
    {
        private RingStrengthenPage mRingPage;
        private AvatarShow mAvatarShow = new AvatarShow();
        private Vector3 mEuler = Vector3.zero;
        public RingStrengthenLogic()
        {
            // Both IDs select the ring quality-raise entries, which the base class and the combat
            // template lookups in UpdatePageText use.
            _productID = (ushort)TELNERIO.Common.CraftProductDef.ProductType.RAISE_RING_QUALITY;
            _combatID = (ushort)TELNERIO.Common.CombatDataDef.CombatType.RAISE_RING_QUALITY;
        }
        public override void SetPage(RingBasePage page)
        {
            base.SetPage(page);
            // This is a direct cast, so a page of any other type throws InvalidCastException here.
            mRingPage = (RingStrengthenPage)page;
        }
        public override void  OnEnter()
        {
 	        if(null != mRingPage)
	        {
                //戒指处理
                RingDisplay template = RingBaseCore.GetRingDisplay(RingManager.Instance().currentRingIndex);
                SetCurrentRing(template);

                // A null result means the current ring is already at top quality. The cast to
                // ushort wraps an index of 65535 to 0.
                RingDisplay nextTemplate = RingBaseCore.GetRingDisplay((ushort)(RingManager.Instance().currentRingIndex +1));
                SetNextRing(template,nextTemplate);

                //消耗处理
                if (nextTemplate != null)
                {
                    if (null != mRingPage)
                    {
                        mRingPage.SetConsumeVisible(true);
                    }
                    UpdateConsumeItem(RingManager.Instance().currentRingIndex);
                    UpdatePageText();
                }
                else
                {
                    if (null != mRingPage)
                    {
                        // At max quality there is nothing to pay, so the cost area is hidden and
                        // neither the cost items nor the text are refreshed.
                        mRingPage.SetConsumeVisible(false);
                    }
                }

	        }
        }
        /// <summary>
        /// 更新Update
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // Adds RING_ROTATE_ANGLE degrees per second around Y. The modulo keeps y inside (-360,
            // 360); for example, 359 plus 3 gives 2.
            mEuler += new Vector3(0, GlobalValueData.RING_ROTATE_ANGLE * deltaTime, 0);
            mEuler.y = mEuler.y % 360;

            // Only the next-ring model held in mAvatarShow is turned here.
            mAvatarShow.SetRotation(ref mEuler);
        }

        public override void OnLeave()
        {
            HideRingAvatar();
            HideNextRingAvatar();
        }
        public override void OnTriggerRemake()
        {
            //检查红点
            if(IsShowRedPoint(true))
            {
                // IsShowRedPoint(true) lets the failing check show its tip. The packet carries
                // only the operation type.
                TELNERIO.Proto.C2SS_Common.RequestHandleRing packet = new TELNERIO.Proto.C2SS_Common.RequestHandleRing();
                packet.op_type = (ushort)TELNERIO.Common.RingDef.RingOpType.RAISE_QUALITY;

                CommManager.Instance().Send(packet);
            }
        }

        private void UpdatePageText()
        {
            if (null == mRingPage)
            {
                return;
            }

            string strDesc = string.Empty;

            CombatTemplate template = CombatTemplateData.Instance().GetCombatTemplate(_combatID, 1, RingManager.Instance().currentRingIndex, true);
            if (template != null)
            {
                // HP_Max is stored with the COMBAT_PERCENT_START offset that marks percentages, so
                // subtracting it leaves the percent shown through COUPLE_RING_POWER_UP.
                int value = template.HP_Max - GlobalValueData.COMBAT_PERCENT_START;
                strDesc = string.Format(GlobalStringData.COUPLE_RING_POWER_UP, value);
                mRingPage.SetCurrentRingDesc(strDesc);
            }
            // Cleared first so that at max quality, where no next template exists, the next
            // description stays empty.
            mRingPage.SetNextRingDesc(string.Empty);
            template = CombatTemplateData.Instance().GetCombatTemplate(_combatID, 1, (ushort)(RingManager.Instance().currentRingIndex + 1), true);
            if (template != null)
            {
                int value = template.HP_Max - GlobalValueData.COMBAT_PERCENT_START;
                strDesc = string.Format(GlobalStringData.COUPLE_RING_POWER_UP, value);
                mRingPage.SetNextRingDesc(strDesc); 
            }            
        }

        private void SetCurrentRing(RingDisplay template)
        {
            if (template == null || null == mRingPage)
            {
                return;
            }

            mRingPage.SetCurrentRingName(template.RingName);
            SetRingAvatarPos(mRingPage.CurrentRingIcon);
            ShowRingAvatar(template.ResourceName);
        }

        private void SetNextRing(RingDisplay template, RingDisplay nexttemplate)
        {
            if (template == null || null == mRingPage)
            {
                return;
            }

            // At max quality the next slot shows RING_IS_MAX_LEVEL and reuses the current ring's
            // model.
            string strRingName = GlobalStringData.RING_IS_MAX_LEVEL;
            string strResName = template.ResourceName;
            if (nexttemplate != null)
            {
                strRingName = nexttemplate.RingName;
                strResName = nexttemplate.ResourceName;
            }
            mRingPage.SetNextRingName(strRingName);
            SetNextRingAvatarPos(mRingPage.NextRingIcon);

            //设置3d对象
            ShowNextRingAvatar(strResName);
        }

        private void SetNextRingAvatarPos(GameObject posObj)
        {
            if (null != posObj && _avatarShow != null)
            {
                // Seeding mEuler from the UI anchor makes Update continue the spin from the
                // anchor's own rotation.
                mEuler = posObj.transform.eulerAngles;

                //根据UI更新指到的位置
                mAvatarShow.SetTransformByUI(posObj, 1);
            }
        }
        private void ShowNextRingAvatar(string strResName)
        {
            if (_avatarShow != null)
            {
                mAvatarShow.CreateAvatar(strResName);
                mAvatarShow.SetCanDrag(false);
            }
        }
        private void HideNextRingAvatar()
        {
            if (_avatarShow != null)
            {
                mAvatarShow.HideAvatar();
            }
        }

        public override bool IsShowRedPoint(bool tip = false)
        {
            // CantCraft returns a cause value that CantLevelUp tests against each flag in turn.
            uint cause = RingRemakeHelper.CantCraft(RingManager.Instance().currentRingIndex);
            return CantLevelUp(cause, tip);
        }
        protected override bool CantLevelUp(uint cause, bool tip)
        {
            // The checks run in the order money, item, max quality. The first one that fails
            // returns false, so with tip set only that check's number is passed on to CheckCause.
            if (!CheckCause(cause, CraftProductHelper.CANT_NO_MONEY, tip, 1005))
            {
                return false;
            }
            if (!CheckCause(cause, CraftProductHelper.CANT_NO_ITEM, tip, 1009))
            {
                return false;
            }
            if (!CheckCause(cause, RingRemakeHelper.CAN_NOT_MAX_QUALITY, tip, 9270))
            {
                return false;
            }
            return true;
        }

        public override void OnBagChange()
        {
            // A change in the bag can change what the cost shows, so the cost items are rebuilt
            // for the same ring index.
            UpdateConsumeItem(RingManager.Instance().currentRingIndex);
        }
        public override void ShowConsumeItemDetail(int index)
        {
            // Returns without showing anything when no product template exists for the current
            // index.
            CraftProductTemplate template = GetProductTemplate(RingManager.Instance().currentRingIndex);
            if (template == null)
            {
                return;
            }
            CraftProductHelper.ShowConsumeItemDetail(template, index);
        }
        public override void ShowSuccessTip()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9266, null);
            
        }
        public override void ShowFailedTip()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9265, null);
        }
    }
}
