/*
 * Base class for the ring upgrade pages. It keeps the product and combat IDs that a subclass
 * picks, looks up craft and combat templates by those IDs plus a level, and spins a ring avatar
 * each frame. Subclasses override the lifecycle, action, tip and red-dot hooks; by default these
 * do nothing, IsShowRedPoint returns false and CantLevelUp returns true. RingLogic calls Update
 * only on the active page.
 */
using UnityEngine;
using Data;
using World;

namespace Game.GameLogic
{
    public class RingBaseCore
    {
        /// <summary>
        /// Craft product IDs for the three ring operations. RingRemakeLogic and RingLevelUpLogic
        /// copy one of these into _productID in their constructors.
        /// </summary>
        public const ushort PRODUCT_STREANGTHEN = 38;
        public const ushort PRODUCT_REMAKE = 39;
        public const ushort PRODUCT_LEVEL_UP = 40;

        /// <summary>
        /// Combat template IDs matching the product IDs above; they are copied into _combatID the
        /// same way.
        /// </summary>
        public const ushort COMBAT_QUALITY = 24;
        public const ushort COMBAT_REMAKE = 25;
        public const ushort COMBAT_LEVEL_UP = 26;

        protected ushort _productID;
        protected ushort _combatID;

        protected AvatarShow _avatarShow = new AvatarShow();

        /// <summary>
        /// Euler angles applied to the avatar each frame. Only the Y angle advances.
        /// </summary>
        protected Vector3 _rotate = Vector3.zero;
        private UI.RingBasePage _basePage = null;

        public RingBaseCore()
        {

        }
        public virtual void OnTriggerRemake()
        {

        }

        public virtual void OnEnter()
        {

        }

        public virtual void OnLeave()
        {

        }

        /// <summary>
        /// Turns the avatar around Y by RING_ROTATE_ANGLE times deltatime and wraps Y with the %
        /// operator; for example, 350 plus 20 becomes 10.
        /// </summary>
        public virtual void Update(float deltatime)
        {
            _rotate += new Vector3(0.0f, GlobalValueData.RING_ROTATE_ANGLE * deltatime, 0.0f);
            _rotate.y = _rotate.y % 360.0f;
            _avatarShow.SetRotation(ref _rotate);
        }

        public virtual void SetPage(UI.RingBasePage basePage)
        {
            _basePage = basePage;
        }

        public void SetSuccessRatio(string ratio)
		{
			if(null != _basePage)
			{
				_basePage.SetSuccessRate(ratio);
			}
        }

        /// <summary>
        /// Looks up the craft template for the level and passes it, which may be null, to the
        /// helper that fills the consume slots on _basePage.
        /// </summary>
        protected virtual void UpdateConsumeItem(ushort level)
        {
            CraftProductTemplate tpl = this.GetProductTemplate(level);
            CraftProductHelper.UpdateRemakeConsume(_basePage, tpl);
        }

        /// <summary>
        /// Returns null when no template matches _productID and the level. An error is logged in
        /// that case, and callers handle the null.
        /// </summary>
        protected CraftProductTemplate GetProductTemplate(ushort level)
        {
            CraftProductTemplate tpl = CraftProductData.Instance().GetCraftProductTemplate(_productID, level, true);
            if (null == tpl)
            {
                Module.Log.Error(string.Format("RingBaseCore.GetStrengthenProduct Can't Find Template by {0}, {1}", _productID, level));
            }
            return tpl;
        }

        protected CombatTemplate GetCombatTemplate(ushort level)
        {
            CombatTemplate tpl = CombatTemplateData.Instance().GetCombatTemplate(_combatID, 1, level, true);
            if (null == tpl)
            {
                Module.Log.Error(string.Format("RingBaseCore.GetCombatTemplate Can't Find Template by {0}, {1}", _productID, level));
            }
            return tpl;
        }

        protected void SetRingAvatarPos(GameObject parent)
        {
            if (null != parent && null != _avatarShow)
            {
                // The spin angles are reset to the parent's orientation before the avatar is
                // placed under that UI object.
                _rotate = parent.transform.eulerAngles;
                _avatarShow.SetTransformByUI(parent);
            }
        }

        protected void ShowRingAvatar(string ressKey)
        {
            if (null != _avatarShow)
            {
                _avatarShow.CreateAvatar(ressKey);
                _avatarShow.SetCanDrag(false);
            }
        }

        protected void HideRingAvatar()
        {
            if (null != _avatarShow)
            {
                _avatarShow.HideAvatar();
            }
        }

        public static RingDisplay GetRingDisplay(ushort eShowLevel)
        {
            RingDisplay tpl = RingDisplayData.Instance().GetRingDisplay(eShowLevel);
            if (null == tpl)
            {
                Module.Log.Error(string.Format("RingBaseCore.GetRingDisplay Can't Find Display by {0}", eShowLevel));
            }
            return tpl;
        }

        /// <summary>
        /// Returns false when the cause bit is set in ringFlags, first showing the given system
        /// info tip if bShow is true. Returns true when the bit is clear.
        /// </summary>
        protected bool CheckCause(uint ringFlags, uint cause, bool bShow, int tip)
        {
            if (BitHelper.CheckBit(ringFlags, cause) != 0)
            {
                if (bShow)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(tip);
                }

                return false;
            }

            return true;
        }

        public virtual void ShowSuccessTip()
        {

        }

        public virtual void ShowFailedTip()
        {

        }

        public virtual bool IsShowRedPoint(bool bHint = false)
        {
            return false;
        }

        /// <summary>
        /// Defaults to allowed. RingRemakeLogic overrides this with its cause checks.
        /// </summary>
        protected virtual bool CantLevelUp(uint ringFlags, bool bShow)
        {
            return true;
        }

        public virtual void OnBagChange()
        {

        }

        public virtual void ShowConsumeItemDetail(int index)
        {

        }
    }
}
