/*
 * Six SystemButtonCore subclasses, each tying one main-menu button to a feature. A click opens
 * that feature's dialog through the feature's logic singleton, and the red-point query asks the
 * feature whether to flag the button. SystemButtonLogic creates one of each in Init, under the
 * matching button constant, and calls these overrides when a button is pressed or red points are
 * polled.
 */
namespace Game.GameLogic
{
    /// <summary>
    /// 战功
    /// </summary>
    public class SystemButton_Achievement : SystemButtonCore
    {
        /// <summary>
        /// SystemButtonLogic passes the ACHIEVEMENT constant here, which is also this object's slot
        /// in its core array.
        /// </summary>
        public SystemButton_Achievement(int buttonId) : base(buttonId)
        { }

        public override void OnTriggerClick()
        {
            AchievementLogic.Instance().OpenAchievementDialog();
        }

        public override bool IsShowRedPoint()
        {
            return AchievementLogic.Instance().IsShowRedPoint();
        }
    }

    /// <summary>
    /// 情侣系统
    /// </summary>
    public class SystemButton_Couple : SystemButtonCore
    {
        public SystemButton_Couple(int buttonId) : base(buttonId)
        { }

        /// <summary>
        /// The dialog depends on social state: with an existing relationship the profile dialog
        /// opens, otherwise the social guide dialog opens.
        /// </summary>
        public override void OnTriggerClick()
        {
            if (World.Social.CoupleManager.Instance().HasSocial())
            {
                CoupleLogic.Instance().OpenProfileDialog();
            }
            else
            {
                CoupleLogic.Instance().OpenSocialGuideDialog();
            }
        }

        /// <summary>
        /// Returns a constant false, so this button never shows a red point and never makes
        /// IsShowAnyRedPoint true.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            return false;
        }
    }

    /// <summary>
    /// 兄弟系统
    /// </summary>
    public class SystemButton_Brotherhood : SystemButtonCore
    {
        public SystemButton_Brotherhood(int buttonId) : base(buttonId)
        { }

        /// <summary>
        /// Uses the same split as the couple button: the detail dialog when a brotherhood exists,
        /// the guide dialog otherwise.
        /// </summary>
        public override void OnTriggerClick()
        {
            if (World.Social.BrotherhoodManager.Instance().HasSocial())
            {
                BrotherhoodLogic.Instance().OpenDetailDialog();
            }
            else
            {
                BrotherhoodLogic.Instance().OpenSocialGuideDialog();
            }
        }

        public override bool IsShowRedPoint()
        {
            return false;
        }
    }

    /// <summary>
    /// 坐骑逆转
    /// </summary>
    public class SystemButton_Ride : SystemButtonCore
    {
        public SystemButton_Ride(int buttonId) : base(buttonId)
        { }

        public override void OnTriggerClick()
        {
            RideRemakeLogic.Instance().OpenRideRemakeDialog();
        }

        public override bool IsShowRedPoint()
        {
            // The red point comes from a separate check singleton, not from the RideRemakeLogic
            // that opens the dialog, and it is lit whenever CanRemake reports true.
            return RideRemakeCheckLogic.Instance().CanRemake();
        }
    }

    /// <summary>
    /// 印记
    /// </summary>
    public class SystemButton_Seal : SystemButtonCore
    {
        public SystemButton_Seal(int buttonId) : base(buttonId)
        { }

        public override void OnTriggerClick()
        {
            SealLogic.Instance().OpenSealDialog();
        }

        public override bool IsShowRedPoint()
        {
            return SealLogic.Instance().IsShowRedPoint();
        }
    }

    /// <summary>
    /// 神兵
    /// </summary>
    public class SystemButton_GodWeapon : SystemButtonCore
    {
        public SystemButton_GodWeapon(int buttonId) : base(buttonId)
        { }

        public override void OnTriggerClick()
        {
            GodWeaponLogic.Instance().OpenGodWeaponDialog();
        }

        public override bool IsShowRedPoint()
        {
            return GodWeaponLogic.Instance().IsShowRedPoint();
        }
    }
}
