/*
 * Guild pray page with a label showing the pray count and a list of prayer options. Each option
 * shows its type, personal reward, an icon, a cost and up to four guild gains. Rows are keyed by
 * prayIndex, and UpdatePray refreshes a matching row or adds it when it is missing. Clicking a row
 * sends its prayIndex to GuildLogic.OnTriggerPray.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;

namespace Game.UI
{
    public class GuildPrayPage : GuildBasePage {

        private ListCtrlListener<GuildPrayListItem, GuildPrayListItemData> m_prayListener;
        private UIListCtrl m_prayList;
        private UILabel m_prayCount;

        public GuildPrayPage() {  }

        protected override void Awake() {
            base.Awake();

            m_prayList = AddComponentToChild<UIListCtrl>("PrayListPanel/PrayList", true);
            var listItemObject = GetChildObject("PrayListPanel/PrayList/ListItem", true);
            m_prayListener = new ListCtrlListener<GuildPrayListItem, GuildPrayListItemData>(listItemObject, m_prayList.gameObject);
            m_prayList.SetListener(m_prayListener);

            m_prayCount = GetChild<UILabel>("PrayCount", true);
        }

        public void SetPrayCount(string value) {
            if (m_prayCount != null)
                m_prayCount.text = value;
        }

        public void RemoveAllPray() {
            if (m_prayList != null)
                m_prayList.RemoveAllItem();
        }

        public void AddPray(GuildPrayListItemData data) {
            if (m_prayList != null)
                m_prayList.AddItem(data, data.prayIndex, false);
        }

        public void UpdatePray(GuildPrayListItemData data) {
            if (m_prayList != null) {
                var index = m_prayList.GetItemIndexByUserData(data.prayIndex);
                // A missing row is added instead of ignored, so UpdatePray alone can build the
                // list.
                if (index == -1) {
                    AddPray(data);
                    return;
                }

                m_prayList.UpdateItemAt(index, data);
            }
        }
    }

    public class GuildPrayListItem : UIListItem, IListItemListener<GuildPrayListItemData> {

        private ushort m_prayType;
        private UILabel m_prayTypeText;
        private UILabel m_personalReward;
        private UISprite m_typeIcon;
        private Engine.UI.UIMoneyCtrl m_consume;
        /// <summary>
        /// Four fixed slots that match the four guildGain entries of the data; Awake fills them
        /// from the children GuildGain1 to GuildGain4.
        /// </summary>
        private Engine.UI.UIMoneyCtrl[] m_guildGain = new Engine.UI.UIMoneyCtrl[4];

        public GuildPrayListItem() {  }

        protected override void Awake() {
            base.Awake();

            m_prayTypeText = GetChild<UILabel>("PrayType", true);
            m_personalReward = GetChild<UILabel>("PersonalReward", true);
            m_typeIcon = GetChild<UISprite>("TypeIcon", true);
            // Child names are 1-based while the array is 0-based. Index 1 finds GuildGain1 and
            // stores it in slot 0, and index 4 finds GuildGain4 and stores it in slot 3.
            for (int index = 1; index <= 4; index++) {
                m_guildGain[index - 1] = AddComponentToChild<Engine.UI.UIMoneyCtrl>("GuildGain" + index, true);
            }
            m_consume = AddComponentToChild<Engine.UI.UIMoneyCtrl>("Consume", true);
        }

        /// <summary>
        /// Sends the index remembered by the last Assign; m_prayType holds prayIndex, not the
        /// prayType text.
        /// </summary>
        protected override void OnTriggerButton() {
            base.OnTriggerButton();

            global::Game.GameLogic.GuildLogic.Instance().OnTriggerPray(m_prayType);
        }

        public void Assign(GuildPrayListItemData data) {
            m_prayType = data.prayIndex;
            if (m_prayTypeText != null)
                m_prayTypeText.text = data.prayType;
            if (m_personalReward != null)
                m_personalReward.text = data.personalReward;
            if (m_typeIcon != null)
                m_typeIcon.spriteName = data.typeIcon;
            if (m_consume != null) {
                // consume is read without a check. The data constructor creates it and Reset keeps
                // the same object, so it is non-null unless other code replaces it.
                m_consume.SetAnyConsume(data.consume.type, data.consume.info);
            }
            // Slots whose widget or data entry is missing are skipped, and that widget keeps
            // whatever it showed before.
            for ( int index = 0; index < 4; index++ ) {
                if (m_guildGain[index] == null)
                    continue;
                if (data.guildGain[index] == null)
                    continue;

                m_guildGain[index].SetAnyConsume(data.guildGain[index].type, data.guildGain[index].info);
            }
        }

    }

    public class GuildPrayListItemData : Engine.Pool.SimplePool<GuildPrayListItemData>, IListItemDataListener, Engine.Pool.IPool<GuildPrayListItemData> {
        public ushort prayIndex = 0;
        public string prayType;
        public string personalReward;
        public string typeIcon;
        public string consumeIcon;
        public GameLogic.MoneyInfo consume = new GameLogic.MoneyInfo();
        /// <summary>
        /// Always four entries, all created in the constructor; Reset clears them in place instead
        /// of replacing them.
        /// </summary>
        public GameLogic.MoneyInfo[] guildGain = new GameLogic.MoneyInfo[4];

        public GuildPrayListItemData() {
            for ( int index = 0; index < 4; index++ ) {
                guildGain[index] = new GameLogic.MoneyInfo();
            }
        }

        #region GuildPrayListItemData

        public bool IsUserDataEqual(object userData) {
            // Convert.ToUInt16 accepts any convertible numeric user data, such as a boxed ushort
            // or int. It throws OverflowException for values outside 0 to 65535.
            return prayIndex == System.Convert.ToUInt16(userData);
        }

        public GuildPrayListItemData Reset() {
            prayIndex = 0;
            prayType = string.Empty;
            personalReward = string.Empty;
            if (consume != null)
                consume.Reset();
            foreach ( var gain in guildGain ) {
                if (gain != null)
                    gain.Reset();
            }

            return this;
        }

        public void ToPool() {
            Engine.Pool.SimplePool<GuildPrayListItemData>.ToPool(this);
        }

        #endregion

    }
}

//this is file end
