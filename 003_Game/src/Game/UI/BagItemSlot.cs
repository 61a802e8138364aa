/*
 * Extends the engine item slot with four optional overlay sprites: a lock, a small lock, a
 * selection highlight and a binding lock. Awake finds each one once by child name. Each public
 * setter toggles the visibility of one sprite and does nothing when that sprite's field is null.
 * DeleteItem also hides the selection, small lock and binding lock, so an emptied slot shows none
 * of those overlays.
 */
namespace Game.UI
{
    using UnityEngine;
    using Module;

    public class BagItemSlot : Engine.UI.UIItemSlot
    {
        private UISprite lockSprite;
        private UISprite smallLockSprite;
        private UISprite selectSprite;
        private UISprite bindingLockSprite;

        public BagItemSlot()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            lockSprite = this.GetChild<UISprite>("Lock", false);
            smallLockSprite = this.GetChild<UISprite>("SmallLock", false);
            selectSprite = this.GetChild<UISprite>("Select", false);
            bindingLockSprite = this.GetChild<UISprite>("BindingLock", false);
        }

        public override void DeleteItem()
        {
            // The lock overlay is not touched here, so an emptied slot keeps whatever open or
            // locked state SetOpen last gave it.
            base.DeleteItem();
            SetSelect(false);
            ShowSmallLock(false);
            ShowBindingLock(false);
        }

        public void SetSelect(bool active)
        {
            if (this.selectSprite != null)
            {
                this.selectSprite.isVisible = active;
            }
        }

        public void SetOpen(bool open)
        {
            if (this.lockSprite != null)
            {
                // The flag is inverted: passing true hides the lock sprite and passing false shows
                // it.
                this.lockSprite.isVisible = !open;
            }
        }

        public void ShowSmallLock(bool visible)
        {
            if (this.smallLockSprite != null)
            {
                this.smallLockSprite.isVisible = visible;
            }
        }

        public void ShowBindingLock(bool visible)
        {
            if (this.bindingLockSprite != null)
            {
                this.bindingLockSprite.isVisible = visible;
            }
        }
    }
}
