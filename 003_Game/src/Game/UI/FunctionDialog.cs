/*
 * Builds the combat button bar and keeps its cooldown display running. Awake finds each slot's
 * widgets by child path and wires every click to a MainUILogic call. Game logic then pushes state
 * in through the Set methods. Update runs each slot's timers down by the frame time in
 * milliseconds and redraws them through ShowCD. Index-based setters go through GetSlot, so a bad
 * index is logged and ignored. The god weapon slot shares the countdown path but is reached only
 * through its own methods.
 */
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// Combat buttons of the main UI: the normal attack, three active skills and the special skill
    /// (slots indexed as MainUILogic.SKILL_*), the god weapon skill with its switch button and list,
    /// and the martial switch button. Skill cooldowns are in milliseconds and run down here.
    /// </summary>
    public class FunctionDialog : Dialog
    {
        /// <summary>
        /// Widgets of one button, with two separate millisecond timers: remainCD drives the digit
        /// text, and remainMask, measured against maxMask, drives the mask fill. Button and icon
        /// are used unchecked, while lockIcon, cdMask, cdText and info are checked for null first.
        /// </summary>
        class SkillSlot
        {
            public UIButton button;
            public UISprite icon;
            public UISprite lockIcon;
            public UISprite cdMask;
            public UILabel cdText;
            public UILabel info;
            public float remainCD;
            public float remainMask;
            public int maxMask;
        }

        /// <summary>
        /// Index i is filled in Awake from the child named Skill plus i; for example, index 2 comes
        /// from Skill2.
        /// </summary>
        private SkillSlot[] _skills = new SkillSlot[MainUILogic.SKILL_COUNT];
        private SkillSlot _godWeaponSkill;
        private UIButton _switchGodWeapon;
        private UIListCtrl _godWeaponList;
        private UIButton _martialSwitch;
        private UIDigitCountDown _martialSwitchCD;
        private UILabel _skillName;

        protected override void Awake()
        {
            base.Awake();

            for (int i = 0; i < _skills.Length; ++i)
            {
                _skills[i] = CreateSlot("Skill" + i);
            }
            EventDelegate.Add(_skills[MainUILogic.SKILL_NORMAL].button.onClick, () => MainUILogic.Instance().UseNormalAttack());
            for (int i = MainUILogic.SKILL_ACTIVE0; i < MainUILogic.SKILL_SPECIAL; ++i)
            {
                // Button Skill1 uses active slot 0, as the keyboard's first skill key does.
                int active = i - MainUILogic.SKILL_ACTIVE0;
                // The lambda captures the per-iteration local active, not i. A for loop's i is one
                // variable shared by all iterations, so capturing it would make every button pass
                // i's value after the loop.
                EventDelegate.Add(_skills[i].button.onClick, () => MainUILogic.Instance().UseActiveSkill(active));
            }
            EventDelegate.Add(_skills[MainUILogic.SKILL_SPECIAL].button.onClick, () => MainUILogic.Instance().UseSpecialSkill());

            // Built like the indexed slots and counted down in Update, but kept outside _skills,
            // so GetSlot never returns it.
            _godWeaponSkill = CreateSlot("GodWeaponSkill");
            EventDelegate.Add(_godWeaponSkill.button.onClick, () => MainUILogic.Instance().UseGodWeaponSkill());
            _switchGodWeapon = GetChild<UIButton>("SwitchGodWeapon", true);
            EventDelegate.Add(_switchGodWeapon.onClick, () => MainUILogic.Instance().OnClickSwitchGodWeapon());
            _godWeaponList = AddComponentToChild<UIListCtrl>("GodWeaponList", true);
            _godWeaponList.SetListener(new ListCtrlListener<GodWeaponListItem, GodWeaponListItemData>(GetChildObject("GodWeaponList/ListItem", true), _godWeaponList.gameObject));
            _godWeaponList.isVisible = false;

            _martialSwitch = GetChild<UIButton>("MartialSwitch", true);
            EventDelegate.Add(_martialSwitch.onClick, () => MainUILogic.Instance().OnClickMartialSwitchButton());
            _martialSwitchCD = AddComponentToChild<UIDigitCountDown>("MartialSwitch/CD", true);

            _skillName = GetChild<UILabel>("SkillName", false);
        }

        private SkillSlot CreateSlot(string path)
        {
            SkillSlot slot = new SkillSlot();
            slot.button = GetChild<UIButton>(path, true);
            slot.icon = GetChild<UISprite>(path + "/Icon", true);
            slot.lockIcon = GetChild<UISprite>(path + "/Lock", false);
            slot.cdMask = GetChild<UISprite>(path + "/CDMask", false);
            slot.cdText = GetChild<UILabel>(path + "/CD", false);
            slot.info = GetChild<UILabel>(path + "/Info", false);
            // A new slot has both timers at zero, so this first call hides its countdown text and
            // mask.
            ShowCD(slot);
            return slot;
        }

        void Update()
        {
            // Time.deltaTime is in seconds and cooldowns are in milliseconds, so a 0.016 s frame
            // takes 16 off each timer.
            float passed = Time.deltaTime * 1000f;
            for (int i = 0; i < _skills.Length; ++i)
            {
                CountDown(_skills[i], passed);
            }
            CountDown(_godWeaponSkill, passed);
        }

        private static void CountDown(SkillSlot slot, float passed)
        {
            // Slots whose timers have both run out are skipped, so idle buttons are not redrawn
            // every frame.
            if (slot == null || (slot.remainCD <= 0 && slot.remainMask <= 0))
                return;

            // Clamping stops the timers at zero: with 10 ms left and a 16 ms frame the timer
            // becomes 0, and the next frame returns early above.
            slot.remainCD = Mathf.Max(slot.remainCD - passed, 0f);
            slot.remainMask = Mathf.Max(slot.remainMask - passed, 0f);
            ShowCD(slot);
        }

        /// <summary>
        /// The text shows whole seconds left (rounded up); the mask covers the part of the
        /// cooldown still to run.
        /// </summary>
        private static void ShowCD(SkillSlot slot)
        {
            if (slot.cdText != null)
            {
                slot.cdText.isVisible = slot.remainCD > 0;
                // For example, 1500 ms left gives 1.5, which is shown as 2, while exactly 1000 ms
                // shows 1. The text is still written while hidden.
                slot.cdText.text = Mathf.CeilToInt(slot.remainCD / 1000f).ToString();
            }
            if (slot.cdMask != null)
            {
                slot.cdMask.isVisible = slot.remainMask > 0 && slot.maxMask > 0;
                // With 3000 ms left of a 6000 ms mask, the fill is 0.5. A maxMask of 0 hides the
                // mask and skips the division.
                slot.cdMask.fillAmount = slot.maxMask > 0 ? slot.remainMask / slot.maxMask : 0f;
            }
        }

        private SkillSlot GetSlot(int index)
        {
            // Every caller checks for this null and then does nothing or returns null itself.
            if (index < 0 || index >= _skills.Length)
            {
                Module.Log.Error("FunctionDialog skill index out of range:" + index);
                return null;
            }
            return _skills[index];
        }

        public void SetSkillInfo(int index, bool showIcon, string skillIcon, bool lockSkill, string extraInfo)
        {
            SkillSlot slot = GetSlot(index);
            if (slot == null)
                return;

            // Locked and empty slots show their placeholder sprite and take no clicks.
            slot.icon.spriteName = skillIcon;
            // The button's enabled state follows showIcon. The lock sprite and info label are
            // updated only when the slot has them.
            slot.button.isEnabled = showIcon;
            if (slot.lockIcon != null)
                slot.lockIcon.isVisible = lockSkill;
            if (slot.info != null)
                slot.info.text = extraInfo;
        }

        public void SetSkillCD(int index, int cdTime, int maxCD)
        {
            SkillSlot slot = GetSlot(index);
            if (slot == null)
                return;

            // Only the text timer is set here; the mask timer and its full length come from
            // SetSkillCDMask, so a full cooldown display needs both calls.
            slot.remainCD = cdTime;
            ShowCD(slot);
        }

        public void SetSkillCDMask(int index, int cdTime, int maxCD)
        {
            SkillSlot slot = GetSlot(index);
            if (slot == null)
                return;

            slot.remainMask = cdTime;
            // maxCD is the mask's full length, so the fill starts at cdTime / maxCD and drains to
            // 0; for example, 4000 of 8000 starts half covered.
            slot.maxMask = maxCD;
            ShowCD(slot);
        }

        public UIAtlas GetSkillAtlas(int index)
        {
            SkillSlot slot = GetSlot(index);
            return slot != null ? slot.icon.atlas : null;
        }

        public GameObject GetSkillObject(int index)
        {
            SkillSlot slot = GetSlot(index);
            return slot != null ? slot.button.gameObject : null;
        }

        public void ShowSkillName(string skillName)
        {
            if (_skillName == null)
                return;

            _skillName.text = skillName;
            _skillName.isVisible = true;
            // A tween on the label (if the layout has one) fades the name out again.
            UITweener tween = _skillName.GetComponent<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }

        public void SetGodWeaponSkillCD(int cdTime, int maxCD)
        {
            // One call sets both timers of the god weapon slot to the same time, unlike the
            // indexed slots, which take two calls.
            _godWeaponSkill.remainCD = _godWeaponSkill.remainMask = cdTime;
            _godWeaponSkill.maxMask = maxCD;
            ShowCD(_godWeaponSkill);
        }

        public void SetGodWeaponSkillIcon(string icon)
        {
            _godWeaponSkill.icon.spriteName = icon;
        }

        public void SetGodWeaponSkillVisible(bool bShow)
        {
            _godWeaponSkill.button.isVisible = bShow;
        }

        public void SetSwitchGodWeaponVisible(bool bShow)
        {
            _switchGodWeapon.isVisible = bShow;
        }

        public void SetGodWeaponListVisible(bool bShow)
        {
            _godWeaponList.isVisible = bShow;
        }

        public bool GetGodWeaponListVisible()
        {
            return _godWeaponList.isVisible;
        }

        public void AddAllItem(GodWeaponListItemData data)
        {
            _godWeaponList.AddItem(data, data.godWeaponID);
        }

        public void RemoveAllItem()
        {
            _godWeaponList.RemoveAllItem();
        }

        public void SetMartialSwitchCD(int cd)
        {
            // This countdown runs inside UIDigitCountDown, not in this dialog's Update.
            _martialSwitchCD.SetRemainTime(cd);
        }

        public void SetMartialSwitchCDVisible(bool bShow)
        {
            _martialSwitchCD.isVisible = bShow;
        }

        public void SetMartialSwitchButtonVisible(bool bShow)
        {
            _martialSwitch.isVisible = bShow;
        }
    }
}
