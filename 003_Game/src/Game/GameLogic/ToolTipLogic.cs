using System.Text;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Shows the tooltip dialog at the mouse with the rows of one ToolTipData tip group.
    /// </summary>
    public class ToolTipLogic : LogicBase
    {
        private static ToolTipLogic s_instance = null;
        public static ToolTipLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new ToolTipLogic();
            }
            return s_instance;
        }

        private ToolTipDialog _dialog = null;

        public override void Clear()
        {
            base.Clear();
            _dialog = null;
        }

        // The rows are joined line by line in the order of the table; an unknown tip shows nothing.
        public void ShowToolTip(int tipID)
        {
            ToolTipGroup group = ToolTipData.Instance().GetTipGroup(tipID);
            if (group == null || group.tips.Count == 0)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (ToolTipTemplate tip in group.tips)
            {
                if (text.Length > 0)
                {
                    text.Append('\n');
                }
                text.Append(tip.ContentInfo);
            }
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<ToolTipDialog>(UIAssets.TOOLTIP, "ToolTipDialog");
                if (_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
            }
            _dialog.Show();
            _dialog.SetText(text.ToString());
        }

        public void HandleSpellToolTip(ushort spellID)
        {
            SpellTemplate spellTemplate = SpellTemplateData.Instance().GetSpellTemplate(spellID);
            if (spellTemplate != null)
            {
                ShowToolTip(spellTemplate.TipsID);
            }
        }

        // An activity's help tip is the tip group with the activity's ID.
        public void HandleActivityToolTip(uint activityID)
        {
            ShowToolTip((int)activityID);
        }
    }
}
