/*
 * Sort-choice dialog. It collects up to six buttons named SortButton1/Button to
 * SortButton6/Button, stopping at the first missing one, and sends the clicked button's position
 * to AuctionLogic as the sort index.
 */
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class AuctionSortDialog : Dialog
    {
        private System.Collections.Generic.List<UIButton> m_sortButtons;
        public AuctionSortDialog() : base()
        {
        }

        override protected void Awake()
        {
            base.Awake();

            // buttongroup
            m_sortButtons = new System.Collections.Generic.List<UIButton>();

            UIButton sb;
            for (int i = 0; i < 6; ++i)
            {
                
                sb = GetChild<UIButton>("SortButton" + (i + 1) + "/Button", false);
                if (sb == null)
                {
                    break;
                }

                EventDelegate.Add(sb.onClick, OnClickSortButton);
                m_sortButtons.Add(sb);
            }
        }

        private void OnClickSortButton()
        {
            UIButton btn = UIButton.current;
            // The position in m_sortButtons is the sort index. A click on SortButton3/Button gives
            // index 2, and a button not in the list gives -1 and is ignored.
            int index = m_sortButtons.IndexOf(btn);
            if (index == -1)
                return;

            Game.GameLogic.AuctionLogic.Instance().OnTriggerSort(index);
        }
    }
}
