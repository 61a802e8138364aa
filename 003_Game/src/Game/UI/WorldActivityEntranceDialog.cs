/*
 * Extends the level-entry dialog for world activities with a name, a picture, a description, an
 * introduction, an entry count and a consumable item slot. The enter button goes to
 * ActivityGameLevelLogic instead of enterHandle. Clicking the consumable opens item details for
 * the template ID stored by SetConsumeItem, unless that ID is 0. Clear resets the extra fields and
 * gives the consumable ID 0 after the base reset.
 */
using Data;
using Engine.UI;
using Game.GameLogic;

using UnityEngine;

namespace Game.UI
{
    public class WorldActivityEntranceDialog : GameLevelBaseDialog
    {
        private UILabel _activityDesc = null;
        private UILabel _introduce = null;
        private UILabel _enterCount = null;
        private UIItemSlot _consumeItem = null;
        private UILabel _activityName = null;
        private Engine.UI.UIImage _activityPic = null;

        protected override void Awake()
        {
            base.Awake();

            _activityDesc = GetChild<UILabel>("ActivityDesc", true);
            _introduce = GetChild<UILabel>("Introduce", true);
            _enterCount = GetChild<UILabel>("EnterCount", true);
            _consumeItem = AddComponentToChild<UIItemSlot>("ConsumeItem", true);
            _activityName = GetChild<UILabel>("ActivityName", true);
            _activityPic = AddComponentToChild<Engine.UI.UIImage>("ActivityPic", true);

            if (_consumeItem != null)
            {
                EventDelegate.Add(_consumeItem.onClick, OnClickConsumeItem);
            }
        }

        /// <summary>
        /// Overrides the base handler, so enterHandle is not invoked.
        /// </summary>
        protected override void OnEnterButtonClicked()
        {
            ActivityGameLevelLogic.Instance().OnClickActivityEnterButton();
        }

        /// <summary>
        /// Returns the texture path now shown in the picture, or an empty string when the picture
        /// component is missing.
        /// </summary>
        public string GetUsingTexture()
        {
            if (_activityPic == null)
            {
                return string.Empty;
            }

            return _activityPic.GetTexturePath();
        }

        /// <summary>
        /// Reads the template ID stored by SetConsumeItem. It returns when the slot has no user
        /// data or when the ID is 0.
        /// </summary>
        private void OnClickConsumeItem()
        {
            UIItemSlot itemSlot = UIItemSlot.current;
            if (itemSlot == null || itemSlot.GetUserData() == null)
            {
                return;
            }

            ushort itemTempID = (ushort)itemSlot.GetUserData();
            // 0 is what Clear stores, so clicks on a cleared slot do nothing.
            if (itemTempID == 0)
            {
                return;
            }

            ItemDetailLogic.Instance().ShowItemDetail(itemTempID, 0);
        }

        public void SetActivityName(string name)
        {
            if (_activityName != null)
            {
                _activityName.text = name;
            }
        }

        /// <summary>
        /// Loads the picture texture from the icon path, with its second argument fixed as shown.
        /// </summary>
        public void SetActivityPicture(string icon)
        {
            if (_activityPic != null)
            {
                _activityPic.SetTexture(icon, 500);
            }
        }

        public void SetActivityDesc(string desc)
        {
            if (_activityDesc != null)
            {
                _activityDesc.text = desc;
            }
        }

        public void SetActivityIntroduce(string introduce)
        {
            if (_introduce != null)
            {
                _introduce.text = introduce;
            }
        }

        public void SetEnterCount(string count)
        {
            if (_enterCount != null)
            {
                _enterCount.text = count;
            }
        }

        /// <summary>
        /// Stores itemTempID as user data first, so a later click can open its details. The icon,
        /// quality, count and effect are then drawn. fxName defaults to an empty string.
        /// </summary>
        public void SetConsumeItem(ushort itemTempID, string icon, string quality, string number, string fxName = "")
        {
            if (_consumeItem != null)
            {
                // Stored as a boxed ushort, matching the cast in OnClickConsumeItem.
                _consumeItem.SetUserData(itemTempID);
                _consumeItem.SetIcon(icon);
                _consumeItem.SetQuality(quality);
                _consumeItem.SetCount(number);
                _consumeItem.SetQualityFX(fxName);
            }
        }

        public void SetConsumeItemVisible(bool visible)
        {
            if (_consumeItem != null)
            {
                _consumeItem.visible = visible;
            }
        }

        public override void Clear()
        {
            base.Clear();

            SetActivityName(string.Empty);
            SetActivityPicture(string.Empty);
            SetActivityIntroduce(string.Empty);
            SetEnterCount(string.Empty);
            // ID 0 marks the slot as empty for the click handler.
            SetConsumeItem(0, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    };
};
