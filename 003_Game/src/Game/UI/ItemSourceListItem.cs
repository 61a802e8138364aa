/*
 * A row of the item source list. Assign copies the source name into a label and keeps the source
 * index, and clicking the go button sends that index to ItemSourceLogic.OnTriggerItemSource.
 */
namespace Game.UI
{
    using Engine;
    using Engine.UI;
    using Game.GameLogic;
    using UnityEngine;

    public class ItemSourceListItem : UIListItem, 
IListItemListener<ItemSourceListItemData>
    {
        private UILabel m_sourceName;
        private UIButton m_goButton;
        private int m_sourceIndex;

        public ItemSourceListItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this.m_sourceName = this.GetChild<UILabel>("SourceName", true);
            this.m_goButton = this.GetChild<UIButton>("GoButton", true);
            if (this.m_goButton != null)
            {
                EventDelegate.Add(this.m_goButton.onClick, 
                new EventDelegate.Callback(this.OnTriggerItemSource));
            }
        }

        private void OnTriggerItemSource()
        {
            ItemSourceLogic.Instance().OnTriggerItemSource(this.m_sourceIndex);
        }

        public void Assign(ItemSourceListItemData data)
        {
            // The index is stored before the label check, so the go button still reports the right
            // source even when the name label is missing.
            this.m_sourceIndex = data.sourceIndex;
            if (this.m_sourceName != null)
            {
                this.m_sourceName.text = data.sourceName;
            }
        }
    }
}
