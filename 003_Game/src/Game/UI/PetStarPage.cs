/*
 * Compares a pet's current and next star levels side by side. Each side has a star strip, a star
 * name, a growth rate and a pet icon with quality sprite and effect. Callers set each side
 * separately, and ClearSelPetInfo resets both sides to empty.
 */
namespace Game.UI
{
    using Game.GameLogic;
    using Data;

    public class PetStarPage : PetPropertyPage
    {
        private Engine.UI.UIStarCtrl mCurStarCtrl;
        private Engine.UI.UIStarCtrl mNextStarCtrl;
        private UILabel mCurStarName;
        private UILabel mNextStarName;
        private UILabel mCurGrowthRate;
        private UILabel mNextGrowthRate;
        private Engine.UI.UIItemSlot mCurPetIcon;
        private Engine.UI.UIItemSlot mNextPetIcon;

        public PetStarPage()
        {
        }

        /// <summary>
        /// The star strips and icon slots are added as components to their child objects, while the
        /// labels are only looked up. Any of them may end up null, and each setter checks for that.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            this.mCurStarCtrl = this.AddComponentToChild<Engine.UI.UIStarCtrl>("CurStar");
            this.mNextStarCtrl = this.AddComponentToChild<Engine.UI.UIStarCtrl>("NextStar");

            this.mCurStarName = this.GetChild<UILabel>("CurStarName");
            this.mNextStarName = this.GetChild<UILabel>("NextStarName");

            this.mCurGrowthRate = this.GetChild<UILabel>("CurGrowthRate");
            this.mNextGrowthRate = this.GetChild<UILabel>("NextGrowthRate");

            this.mCurPetIcon = this.AddComponentToChild<Engine.UI.UIItemSlot>("CurPetIcon");
            this.mNextPetIcon = this.AddComponentToChild<Engine.UI.UIItemSlot>("NextPetIcon");

        }


        public void SetCurStarName(string name)
        {
            if( mCurStarName != null)
            {
                mCurStarName.text = name;
            }
        }

        public void SetNextStarName(string name)
        {
            if (mNextStarName != null)
            {
                mNextStarName.text = name;
            }
        }

        /// <summary>
        /// ShowStar receives the star count as given. ClearSelPetInfo passes 0 to show no stars.
        /// </summary>
        public void SetCurStar(int star)
        {
            if (this.mCurStarCtrl != null)
            {
                this.mCurStarCtrl.ShowStar(star);
            }
        }

        public void SetNextStar(int star)
        {
            if (this.mNextStarCtrl != null)
            {
                this.mNextStarCtrl.ShowStar(star);
            }
        }

        public void SetCurGrowthRate(string num)
        {
            if(this.mCurGrowthRate != null)
            {
                this.mCurGrowthRate.text = num;
            }
        }

        public void SetNextGrowthRate(string num)
        {
            if (this.mNextGrowthRate != null)
            {
                this.mNextGrowthRate.text = num;
            }
        }

        /// <summary>
        /// Sets the icon, quality sprite and quality effect together, so they always come from one
        /// call. Passing three empty strings clears the slot's visuals.
        /// </summary>
        public void SetCurPetIcon(string icon, string quality, string fxName)
        {
            if (this.mCurPetIcon != null)
            {
                this.mCurPetIcon.SetIcon(icon);
                this.mCurPetIcon.SetQuality(quality);
                this.mCurPetIcon.SetQualityFX(fxName);
            }
        }

        public void SetNextPetIcon(string icon, string quality, string fxName)
        {
            if (this.mNextPetIcon != null)
            {
                this.mNextPetIcon.SetIcon(icon);
                this.mNextPetIcon.SetQuality(quality);
                this.mNextPetIcon.SetQualityFX(fxName);
            }
        }

        /// <summary>
        /// The base class is reset first, then both sides: no stars, blank labels and empty icons.
        /// </summary>
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();

            this.SetCurStar(0);
            this.SetNextStar(0);
            this.SetCurStarName(string.Empty);
            this.SetNextStarName(string.Empty);
            this.SetCurGrowthRate(string.Empty);
            this.SetNextGrowthRate(string.Empty);
            this.SetCurPetIcon(string.Empty, string.Empty, string.Empty);
            this.SetNextPetIcon(string.Empty, string.Empty, string.Empty);
        }

        
    }

   


}
