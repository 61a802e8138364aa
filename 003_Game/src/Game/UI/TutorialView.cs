/*
 * A pooled tutorial hint that shows text and keeps references set by callers: the button or toggle
 * it is attached to, and a source object. Reset blanks the text and hides the view before it goes
 * back to the pool.
 */
using Engine.Pool;
using Engine.UI;
using UnityEngine;

namespace Game.UI 
{
	public class TutorialView : UIComponent , IPool
    {
		UILabel _tutorialText = null;
        GameObject _cloneView = null;             //源挂件
        UIButton _attachButton;
        UIToggle _attachToggle;

        /// <summary>
        /// Set when the hint is placed on a control.
        /// </summary>
        public bool mouseCapture;

		protected override void Awake() 
		{
			base.Awake();

			_tutorialText = GetChild<UILabel>("Container/Label", true);
		}

        public void SetAttachButton(UIButton button)
        {
            _attachButton = button;
        }

        public void SetAttachToggle(UIToggle toggle)
        {
            _attachToggle = toggle;
        }

        public UIToggle GetAttachToggle()
        {
            return _attachToggle;
        }

        public UIButton GetAttachButton()
        {
            return _attachButton;
        }

		public void SetText(string text)
        {
             // Looks the label up again when Awake has not set it, so text can be set on a view
             // whose Awake has not run yet.
             if(null == _tutorialText)
            {
                _tutorialText = GetChild<UILabel>("Container/Label", true);
            }
            if (null != _tutorialText)
            {
                _tutorialText.text = text;
            }
        }

        public void SetCloneComponent(GameObject obj)
        {
            _cloneView = obj;
        }

        public GameObject GetCloneComponent()
        {
            return _cloneView;
        }

        public IPool Reset()
        {
            SetText(string.Empty);

            // Only the text and visibility are reset; the attached button, toggle, clone object
            // and mouseCapture keep their values.
            this.isVisible = false;

            return this;
        }
    }

}
