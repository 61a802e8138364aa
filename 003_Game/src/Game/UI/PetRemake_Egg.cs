/*
 * Builds the pet egg page: up to three avatar anchors and a list with one row per egg type. Each
 * row shows its type, background, cooldown or free-draw state and cost. PetEggItemData is keyed by
 * type, so UpdatePetEggItem refreshes the row for a type, or adds a row if none exists. Pressing a
 * row's extraction button sends the row's type to PetRemakeLogic.OnClickExtractionPetEgg.
 */
namespace Game.UI
{
    using System.Collections.Generic;
    using Engine.UI;
    using Engine.Utility;
    using Game.GameLogic;
    using UnityEngine;

    public class PetEggPage : PetRemakeBasePage
    {
        private List<GameObject> m_AvatarContainer;
        private UIListCtrl m_TypeContainer;

        public PetEggPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            m_AvatarContainer = new List<GameObject>();
            // Looks up TargetPos1 to TargetPos3 and skips any that are missing, so later positions
            // shift down. For example, if TargetPos2 is absent, position 1 returns TargetPos3 and
            // position 2 returns null.
            for (int i = 0; i < 3; i++)
            {
                GameObject container = GetChildObject(string.Format("AvatarContainer/TargetPos{0}", i + 1), true);
                if (container == null)
                {
                    continue;
                }
                m_AvatarContainer.Add(container);
            }
            m_TypeContainer = AddComponentToChild<UIListCtrl>("SubPanel/Grid", true);
            GameObject itemTempl = GetChildObject("SubPanel/Grid/ListItem", true);
            if (m_TypeContainer != null)
            {
                m_TypeContainer.SetListener(new ListCtrlListener<PetEggItem, PetEggItemData>(itemTempl, m_TypeContainer.gameObject));
            }
        }

        /// <summary>
        /// Returns null for a position outside 0 to Count-1 instead of throwing.
        /// </summary>
        public GameObject GetAvatarContainer(int pos)
        {
            if (m_AvatarContainer == null)
            {
                return null;
            }
            if (pos < 0 || pos >= m_AvatarContainer.Count)
            {
                return null;
            }
            return m_AvatarContainer[pos];
        }

        public void AddPetEggItem(PetEggItemData data)
        {
            if (m_TypeContainer != null)
            {
                // The egg type is the row's key. IsUserDataEqual and the extraction click both
                // read this value back.
                m_TypeContainer.AddItem(data, data.type, false);
            }
        }

        public void UpdatePetEggItem(PetEggItemData data)
        {
            if (m_TypeContainer != null)
            {
                // GetItemIndexByUserData returns -1 when no row has this type, and that turns the
                // update into an add.
                int index = m_TypeContainer.GetItemIndexByUserData(data.type, true);
                if (index == -1)
                {
                    m_TypeContainer.AddItem(data, data.type, false);
                }
                else
                {
                    m_TypeContainer.UpdateItemAt(index, data);
                }
            }
        }

        public void RemoveAllPetEggItem()
        {
            if (m_TypeContainer != null)
            {
                m_TypeContainer.RemoveAllItem();
            }
        }
    }

    /// <summary>
    /// One egg type row. Its fixed look is applied on the first Assign only, while the free state,
    /// cooldown and cost are refreshed on every Assign.
    /// </summary>
    public class PetEggItem : UIListItem, IListItemListener<PetEggItemData>
    {
        private UILabel m_TypeLabel;
        private UISprite m_BgSprite;
        private UIDigitCountDown m_CountDown;
        private UILabel m_FreeExtractionLabel;
        private UIWidget m_ConsumeContainer;
        private UISprite m_ConsumeIconSprite;
        private UILabel m_ConsumeValueLabel;
        private UIButton m_ExtractionButton;
        private UISprite m_RedPoint;
        private bool m_HasInit;

        public PetEggItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            m_TypeLabel = GetChild<UILabel>("Type", true);
            m_BgSprite = GetChild<UISprite>("Bg", true);
            m_CountDown = AddComponentToChild<UIDigitCountDown>("CDTime", true);
            m_FreeExtractionLabel = GetChild<UILabel>("FreeExtraction", true);
            m_ConsumeContainer = GetChild<UIWidget>("ConsumeContainer", true);
            m_ConsumeIconSprite = GetChild<UISprite>("ConsumeContainer/ConsumeIcon", true);
            m_ConsumeValueLabel = GetChild<UILabel>("ConsumeContainer/ConsumeValue", true);
            m_ExtractionButton = GetChild<UIButton>("ExtractionButton", true);
            m_RedPoint = GetChild<UISprite>("RedPoint", true);
            if (m_CountDown != null)
            {
                // Countdown display mode 2 and the PET_EGG_CD_FORMAT text format are set once here
                // for each row.
                m_CountDown.SetShowType(2);
                m_CountDown.SetTextFormat(Data.GlobalStringData.PET_EGG_CD_FORMAT);
            }

            if (m_ExtractionButton != null)
            {
                EventDelegate.Add(m_ExtractionButton.onClick, OnClickExtractionButton);
            }
        }

        private void OnClickExtractionButton()
        {
            // Assign stored the type as a boxed int, so this cast matches. The logic receives the
            // egg type, not a list position.
            Game.GameLogic.PetRemakeLogic.Instance().OnClickExtractionPetEgg((int)GetUserData());
        }

        public void Assign(PetEggItemData data)
        {
            SetUserData(data.type);
            // m_HasInit makes the type text, consume icon, background and button images keep the
            // values from the first data assigned. A later Assign with different values leaves
            // them unchanged.
            if (!m_HasInit)
            {
                m_HasInit = true;
                SetType(data.typeText);
                SetConsumeIcon(data.consumeIcon);
                SetBg(data.background);
                SetButtonImg(data.buttonImg);
            }
            // Only a cdTime of exactly 0 counts as cooldown over. A negative value is treated as
            // still cooling down.
            SetFreeAndCDState(data.cdTime == 0, data.noFree);
            SetExtractionCD(data.cdTime);
            SetConsumeValue(data.consumeValue);
        }

        private void SetType(string type)
        {
            if (m_TypeLabel != null)
            {
                m_TypeLabel.text = type;
            }
        }

        private void SetBg(string bg)
        {
            if (m_BgSprite != null)
            {
                m_BgSprite.spriteName = bg;
            }
        }

        private void SetExtractionCD(int cdTime)
        {
            if (m_CountDown != null)
            {
                // Integer division by 1000 drops the remainder: 2500 gives 2 and 999 gives 0.
                m_CountDown.SetRemainTime(cdTime / 1000);
            }
        }

        /// <summary>
        /// Picks what the row shows. With noFree false and the cooldown over, the red point and
        /// free label show. With noFree false and the cooldown running, the countdown and cost
        /// show. With noFree true, only the cost shows.
        /// </summary>
        private void SetFreeAndCDState(bool cdOver, bool noFree)
        {
            if (m_CountDown != null)
            {
                m_CountDown.isVisible = !noFree && !cdOver;
            }
            if (m_RedPoint != null)
            {
                m_RedPoint.isVisible = !noFree && cdOver;
            }
            if (m_FreeExtractionLabel != null)
            {
                m_FreeExtractionLabel.isVisible = !noFree && cdOver;
            }
            if (m_ConsumeContainer != null)
            {
                // The cost container is the exact complement of the free label, so exactly one of
                // the two is visible.
                m_ConsumeContainer.isVisible = noFree || !cdOver;
            }
        }

        private void SetConsumeIcon(string icon)
        {
            if (m_ConsumeIconSprite != null)
            {
                m_ConsumeIconSprite.spriteName = icon;
            }
        }

        private void SetConsumeValue(int value)
        {
            if (m_ConsumeValueLabel != null)
            {
                // Printed as plain decimal, so 300 shows as "300".
                m_ConsumeValueLabel.text = string.Format("{0}", value);
            }
        }

        private void SetButtonImg(string simgID)
        {
            if (m_ExtractionButton != null)
            {
                // The normal and pressed sprite names come from the same format string, filled
                // with the image id and the suffix "normal" or "select".
                m_ExtractionButton.normalSprite = string.Format(Data.GlobalStringData.PULSE_CONNECT_URL, simgID, "normal");
                m_ExtractionButton.pressedSprite = string.Format(Data.GlobalStringData.PULSE_CONNECT_URL, simgID, "select");
            }
        }
    }

    /// <summary>
    /// Pooled data for one egg type row. type is both the lookup key and the value sent on an
    /// extraction click.
    /// </summary>
    public class PetEggItemData : Engine.Pool.SimplePool<PetEggItemData>, IListItemDataListener
    {
        public int type;
        public string typeText;
        public string consumeIcon;
        public bool noFree;
        public int cdTime;
        public int consumeValue;
        public string background;
        public string buttonImg;

        public PetEggItemData()
        {
        }

        public PetEggItemData Reset()
        {
            type = 0;
            typeText = string.Empty;
            // With noFree false and cdTime 0, a reset entry shows as a ready free draw, with the
            // red point and the free label.
            noFree = false;
            cdTime = 0;
            consumeIcon = string.Empty;
            consumeValue = 0;
            background = string.Empty;
            buttonImg = string.Empty;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // Unboxes as int, matching the int type passed to AddItem. A boxed value of any other
            // type throws InvalidCastException.
            return type == (int)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<PetEggItemData>.ToPool(this);
        }
    }
}
