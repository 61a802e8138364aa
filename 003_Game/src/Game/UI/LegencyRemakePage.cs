/*
 * Remake page that adds one description label to ItemRemakeBasePage; the label is found in Awake,
 * and SetRemakeDesc skips the write if it is missing.
 */
using UnityEngine;

namespace Game.UI
{
    public class LegencyRemakePage : ItemRemakeBasePage
    {
        private UILabel mRemakeDesc;

        public LegencyRemakePage()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mRemakeDesc = this.GetChild<UILabel>("RemakeDesc", true);
        }

        public void SetRemakeDesc(string desc)
        {
            if (mRemakeDesc != null)
            {
                mRemakeDesc.text = desc;
            }
        }
    }
}
