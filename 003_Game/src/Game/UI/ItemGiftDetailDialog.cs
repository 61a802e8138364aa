/*
 * Reuses the gift icon dialog with eight slots named Container/ItemIcon1 to 8, set before
 * base.Awake reads them.
 */
namespace Game.UI
{
    public class ItemGiftDetailDialog : GiftIconDialog
    {
        public ItemGiftDetailDialog()
        {
        }

        protected override void Awake()
        {
            this.assetName = "Container/ItemIcon";
            this.maxCount = 8;
            base.Awake();
        }
    }
}
