/*
 * Extends ItemRemakeBasePage with two labels, item property text and a remake description, both
 * looked up in Awake. Each setter writes only when its label was found, so a missing child is
 * skipped without error.
 */
using UnityEngine;
using Engine;
using Engine.UI;

using Data;

namespace Game.UI
{
    public class AttachStarPage : ItemRemakeBasePage
    {
        UILabel mItemProperty;
        UILabel mRemakeDesc;

        protected override void Awake()
        {
            base.Awake();

            mItemProperty = this.GetChild<UILabel>("ItemProperty", true);
            mRemakeDesc = this.GetChild<UILabel>("RemakeDesc", true);
        }

        public void SetItemProeprty(string strProp)
        {
            if (mItemProperty != null)
            {
                mItemProperty.text = strProp;
            }
        }

        public void SetRemakeDesc(string strDesc)
        {
            if (mRemakeDesc != null)
            {
                mRemakeDesc.text = strDesc;
            }
        }

        /// <summary>
        /// After the base reset, only the property label is emptied; the remake description keeps
        /// whatever text it last had.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetItemProeprty(string.Empty);
        }
    }
}
