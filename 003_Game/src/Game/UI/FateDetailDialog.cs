/*
 * A detail dialog for one fate: an icon with a quality background, level, quality text, sale price
 * and a multi-line description, plus sale and show buttons. Button clicks go to the
 * FateDetailLogic singleton: sale to OnTriggerSaleFate, show to AddCurFateToChat. The description
 * is built line by line: clear it with DeleteFateDesc, then call AddFateDesc once per line. Each
 * setter skips a widget that was not found.
 */
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
    public class FateDetailDialog : Dialog
    {
        UIItemSlot fate_icon;
        UILabel fate_level;
        UILabel fate_quality;
        UIButton SaleButton;
        UIButton FateShowButton;
        UITextList FateDesc;
        UILabel sale_price;

        protected override void Awake()
        {
            base.Awake();

            fate_icon = AddComponentToChild<UIItemSlot>("FateIcon");
            fate_level = this.GetChild<UILabel>("FateLevel");
            fate_quality = this.GetChild<UILabel>("FateQuality");
            this.SaleButton = this.GetChild<UIButton>("SaleButton");
            this.FateDesc = this.GetChild<UITextList>("FateDesc");
            this.FateShowButton = this.GetChild<UIButton>("FateShowButton");
            this.sale_price = this.GetChild<UILabel>("SalePrice");

            if (this.SaleButton != null)
            {
                EventDelegate.Add(this.SaleButton.onClick, this.OnSaleFate);
            }
            if (this.FateShowButton != null)
            {
                EventDelegate.Add(this.FateShowButton.onClick, this.OnAddCurFate);
            }
        }

        void OnAddCurFate()
        {
            GameLogic.FateDetailLogic.Instance().AddCurFateToChat();
        }

        void OnSaleFate()
        {
            GameLogic.FateDetailLogic.Instance().OnTriggerSaleFate();
        }

        public void SetSalePrice(string str)
        {
            if (this.sale_price != null)
                this.sale_price.text = str;
        }

        /// <summary>
        /// The show and sale buttons are always toggled together.
        /// </summary>
        public void ShowOpButton(bool isShow)
        {
            if (this.FateShowButton != null)
                this.FateShowButton.isVisible = isShow;

            if (this.SaleButton != null)
                this.SaleButton.isVisible = isShow;
        }

        public void SetFateLevel(string lv)
        {
            if (this.fate_level != null)
                this.fate_level.text = lv;
        }

        public void SetFateQuality(string qlt)
        {
            if (this.fate_quality != null)
                this.fate_quality.text = qlt;
        }

        /// <summary>
        /// Empties the text list so that later AddFateDesc calls start from a blank description.
        /// </summary>
        public void DeleteFateDesc()
        {
            if (this.FateDesc != null)
                this.FateDesc.Clear();
        }

        /// <summary>
        /// Appends one entry after the ones already in the list.
        /// </summary>
        public void AddFateDesc(string des)
        {
            if (this.FateDesc != null)
                this.FateDesc.Add(des);
        }

        /// <summary>
        /// resName is the icon sprite and bgName the quality background sprite of the item slot.
        /// </summary>
        public void SetFateInfo(string resName, string bgName)
        {
            if (this.fate_icon != null)
            {
                this.fate_icon.SetIcon(resName);
                this.fate_icon.SetQuality(bgName);
            }
        }

    }
}
