/*
 * Drives one skill button: the icon, a cooldown mask with a digit countdown, the unlock text, and
 * a shine sprite with color and scale tweens. Awake finds the children, hides the cooldown mask
 * and the shine, and hooks the button's state changes to OnButtonStateChange. When the button
 * leaves the pressed state, it reports its user data through clickHandle. Only if
 * SetHasSkill(true) was called does it also play the shine tweens and a two-step press scale on
 * the icon. Every state change is also forwarded to stateChangeHandle.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class SkillItem : UIComponent
    {
        /// <summary>
        /// Receives the item's user data from GetUserData when a press ends.
        /// </summary>
        public delegate void ClickHandle(object data);

        private bool lockState = false;
        /// <summary>
        /// Controls only the click animations; clickHandle is called whether or not this is set.
        /// </summary>
        private bool hasSkill = false;

        /// <summary>
        /// 装饰特效
        /// </summary>
        private UISprite m_shineSprite = null;

        /// <summary>
        /// 技能图片，var - Sprite
        /// </summary>
        private UISprite m_skillIcon = null;

        /// <summary>
        /// 技能图片：图片遮盖技能
        /// </summary>
        private UISprite m_skillCD = null;

        /// <summary>
        /// 技能CD倒计时：Label - CDTime
        /// </summary>
        private UIDigitCountDown m_digitCountDown = null;

        /// <summary>
        /// 解锁条件字样
        /// </summary>
        private UILabel m_unlockInfo = null;

        /// <summary>
        /// 技能图片按钮：Var - button
        /// </summary>
        private UIButton m_skillButton = null;

        //技能激活动画组件
        private TweenColor m_ChangeTweenColor = null;
        private TweenScale m_ChangeTweenScale = null;

        /// <summary>
        /// The icon's TweenScale components, in component order. The first two form a chain in
        /// which the end of the first starts the second. With fewer than two, the press animation
        /// is skipped.
        /// </summary>
        private TweenScale[] m_PressTweenScales = null;

        public ClickHandle clickHandle = null;
        /// <summary>
        /// Receives every button state change, after the item's own click handling has run.
        /// </summary>
        public UIButtonColor.OnStateChange stateChangeHandle = null;

        protected override void Awake()
        {
            base.Awake();
            
            //m_shineSprite
            m_shineSprite = this.GetChild<UISprite>("BigLight", true);

            //m_skillIcon
            m_skillIcon = this.GetChild<UISprite>("SkillIcon", true);

            //m_skillCD and m_digitCountDown
            m_skillCD = this.GetChild<UISprite>("CDMask", true);
            m_digitCountDown = this.AddComponentToChild<UIDigitCountDown>("CountDown", true);

            //m_unlockInfo
            m_unlockInfo = this.GetChild<UILabel>("UnlockInfo", false);

            //m_skillButton
            m_skillButton = this.GetChild<UIButton>("Button", true);

            //加载的时候，装饰商画亮度渐变组件
            if (m_shineSprite != null)
            {
                // Both tweens are optional components on the shine sprite's object. When the color
                // tween finishes, it later hides the sprite.
                m_ChangeTweenColor = m_shineSprite.gameObject.GetComponent<TweenColor>();
                m_ChangeTweenScale = m_shineSprite.gameObject.GetComponent<TweenScale>();
            }

            if (m_skillIcon != null)
            {
                m_PressTweenScales = m_skillIcon.GetComponents<TweenScale>();
            }
            

            // The cooldown mask, its countdown and the shine start hidden until the owner sets the
            // lock or cooldown state.
            SetCDMaskVisible(false);
            SetEffectVisible(false);


            //绑定装饰图亮度渐变的回调事件
            if (m_ChangeTweenColor != null)
            {
                EventDelegate.Add(m_ChangeTweenColor.onFinished, ChangeTweenColorOnFinished);
            }

            //绑定回调事件
            if (m_PressTweenScales != null && m_PressTweenScales.Length >= 2)
            {
                // Only the first tween's finish is hooked, and it starts the second, so
                // PlayPressTweenScale needs to start only index 0.
                EventDelegate.Add(m_PressTweenScales[0].onFinished, PressTweenScale0OnFinished);
                EventDelegate.Add(m_PressTweenScales[1].onFinished, PressTweenScale1OnFinished);
            }

            if (m_skillButton != null)
            {
                m_skillButton.stateChangeHandle = OnButtonStateChange;
            }
        }

        private void ChangeTweenColorOnFinished()
        {
            //m_shineSprite
            if (m_shineSprite != null)
            {
                m_shineSprite.isVisible = false;
            }
        }

        private void PressTweenScale0OnFinished()
        {
            if (m_PressTweenScales != null && m_PressTweenScales.Length >= 2)
            {
                m_PressTweenScales[1].PlayForward();
            }
        }

        private void PressTweenScale1OnFinished()
        {
        }

        /// <summary>
        /// 按钮按下回调处理
        /// </summary>
        /// <param name="state"></param>
        /// <param name="preState"></param>
        private void OnButtonStateChange(UIButtonColor.State state, UIButtonColor.State preState)
        {
            // Checking preState rather than state makes the click fire on the change out of
            // Pressed, whatever the new state is.
            if (preState == UIButtonColor.State.Pressed)
            {
                if (clickHandle != null)
                {
                    clickHandle(this.GetUserData());
                }

                // The callback runs before the animations, so a handler that calls SetHasSkill can
                // change whether this press animates.
                if (hasSkill)
                {
                    PlayChangeTweenColor();
                    PlayPressTweenScale();
                }
            }

            if (stateChangeHandle != null)
            {
                stateChangeHandle(state, preState);
            }
        }

        /// <summary>
        /// 重置动画
        /// </summary>
        private void ResetTweenAnimation()
        {
            if (m_ChangeTweenColor != null)
            {
                m_ChangeTweenColor.ResetToBeginning();
            }

            if (m_ChangeTweenScale != null)
            {
                m_ChangeTweenScale.ResetToBeginning();
            }

            if (m_PressTweenScales != null && m_PressTweenScales.Length >= 2)
            {
                m_PressTweenScales[0].ResetToBeginning();
                m_PressTweenScales[1].ResetToBeginning();
            }
        }

        private void PlayChangeTweenColor()
        {
            //m_shineSprite
            if (m_shineSprite != null)
            {
                // The sprite is shown here and, when a color tween exists, hidden again by
                // ChangeTweenColorOnFinished. So the shine lasts for one color tween run.
                m_shineSprite.isVisible = true;
            }

            if (m_ChangeTweenColor != null)
            {
                m_ChangeTweenColor.ResetToBeginning();
                m_ChangeTweenColor.PlayForward();
            }

            if (m_ChangeTweenScale != null)
            {
                m_ChangeTweenScale.ResetToBeginning();
                m_ChangeTweenScale.PlayForward();
            }
        }

        private void PlayPressTweenScale()
        {
            if (m_PressTweenScales != null && m_PressTweenScales.Length >= 2)
            {
                // Both tweens are rewound first, so the second starts from its beginning when the
                // first one's finish triggers it.
                m_PressTweenScales[0].ResetToBeginning();
                m_PressTweenScales[1].ResetToBeginning();

                m_PressTweenScales[0].PlayForward();
            }
        }

        /// <summary>
        /// 设置是否拥有该技能
        /// </summary>
        /// <param name="state"></param>
        public void SetHasSkill(bool state)
        {
            this.hasSkill = state;
        }

        /// <summary>
        /// 置入技能图片
        /// </summary>
        /// <param name="name">资源名</param>
        public void SetSkillIcon(string name)
        {
            if (m_skillIcon != null)
            {
                m_skillIcon.spriteName = name;
            }
        }

        /// <summary>
        /// 设置技能CD倒数
        /// </summary>
        /// <param name="timeRemain"></param>
        public void SetCountDown(int timeRemain)
        {
            if (m_digitCountDown != null)
            {
                // Passes the remaining time unchanged to the countdown. Showing it is a separate
                // call to SetCDMaskVisible or SetLockState.
                m_digitCountDown.SetRemainTime(timeRemain);
            }
            
        }

        /// <summary>
        /// 设置技能图标的进度条百分比
        /// </summary>
        /// <param name="remain"></param>
        /// <param name="duration"></param>
        public void SetCountDownMask(int remain, int duration)
        {
        }

        /// <summary>
        /// 设置技能图标的进度条是否显示
        /// </summary>
        /// <param name="show"></param>
        public void SetCDMaskVisible(bool show)
        {
            //set mask sprite visible
            if (m_skillCD != null)
            {
                // The mask and the digit countdown always toggle together.
                m_skillCD.isVisible = show;
            }

            //set digit count down visible

            if (m_digitCountDown != null)
            {
                m_digitCountDown.isVisible = show;
            }
        }

        public void SetButtonDisable(bool disable)
        {
            if (m_skillButton != null)
            {
                // The value is inverted because the parameter means disabled, while isEnabled
                // means enabled.
                m_skillButton.isEnabled = !disable;
            }
        }

        /// <summary>
        /// 设置解锁条件字样
        /// </summary>
        /// <param name="info">内容</param>
        public void SetUnlockInfo(string info)
        {
            if (m_unlockInfo != null)
            {
                m_unlockInfo.text = info;
            }
        }

        /// <summary>
        /// Lock state and cooldown mask are opposites. SetLockState(true) shows the unlock text and
        /// hides the mask and countdown; SetLockState(false) hides the text and shows the mask and
        /// countdown.
        /// </summary>
        public void SetLockState(bool state)
        {
            //设置技能状态
            lockState = state;

            //设置解锁条件字样
            if (m_unlockInfo != null)
            {
                m_unlockInfo.isVisible = state;
            }

            //设置CD遮罩显示
            SetCDMaskVisible(!state);
        }

        public void SetEffectVisible(bool visible)
        {
            if (m_shineSprite != null)
            {
                m_shineSprite.isVisible = visible;
            }
        }

        /// <summary>
        /// Returns null when the SkillIcon child was not found, so callers must check the result
        /// before using the atlas.
        /// </summary>
        public UIAtlas GetSkillAtlas()
        {
            if (null != m_skillIcon)
            {
                return m_skillIcon.atlas;
            }

            return null;
        }

        public void Reset()
        {
        }

    }
}
