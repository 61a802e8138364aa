/*
 * Wing info page built on the shared wing page base. It shows level and name labels and exposes
 * the avatar container object. It also passes unequip and preview clicks to WingRemakeLogic.
 */
using UnityEngine;


using Engine.UI;



#region 炫武信息界面

namespace Game.UI

{
    public class WingInfoPage : WingRemakeBasePage

    {

        GameObject _avatarContainer;        // 头像容器

        UILabel _wingLevel;           // 炫武等级

        UILabel _wingName;              // 炫武名称

        UIButton _unequipButton;        // 卸下按钮

        UIButton _previewButton;        // 预览按钮

        UILabel _unequipButtonText;  //卸下按钮文本



        public WingInfoPage() : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();

            {

                _wingLevel = GetChild<UILabel>("WingLevel");

            }



            { _wingName = GetChild<UILabel>("WingName"); }



            {

                _avatarContainer = GetChildObject("AvatarContainer");

            }

            {

                _unequipButton = GetChild<UIButton>("UnequipButton");

            }



            {

                _previewButton = GetChild<UIButton>("PreviewButton");

            }



            {

                _unequipButtonText = GetChild<UILabel>("UnequipButton/Label");

            }



            // Handlers are attached only to buttons that were found, so a missing button never
            // reports clicks.
            if (_unequipButton != null)

            {

                _unequipButton.onClick.Add(new EventDelegate(OnTriggerUnequipWing));

            }



            if (_previewButton != null)

            {

                _previewButton.onClick.Add(new EventDelegate(OnTriggerPreview));

            }

        }



        /// <summary>
        /// Returns null when no AvatarContainer child was found in Awake.
        /// </summary>
        public GameObject avatarContainer

        {

            get

            {

                return _avatarContainer;

            }

        }



        /// <summary>
        /// Despite the parameter name, the text goes to the level label.
        /// </summary>
        public void SetWingLevel(string name)

        {

            if (_wingLevel != null)

            {

                _wingLevel.text = name;

            }

        }



        public void SetUnequipButtonText(string str)

        {

            if (_unequipButtonText != null)

            {

                _unequipButtonText.text = str;

            }

        }



        public void SetWingName(string str)

        {

            if(_wingName!=null)

            {

                _wingName.text = str;

            }

        }



        void OnTriggerUnequipWing()

        {

            Game.GameLogic.WingRemakeLogic.Instance().OnTriggerUnequipWing();

        }





        void OnTriggerPreview()

        {

            Game.GameLogic.WingRemakeLogic.Instance().OnTriggerPreview();

        }



        /// <summary>
        /// After the base clear, only the level and name are emptied; the unequip button text stays
        /// as it was.
        /// </summary>
        public override void Clear()

        {

            base.Clear();



            SetWingLevel(string.Empty);

            SetWingName(string.Empty);

        }

    }

}

#endregion
