/*
 * Collects a guild name and one of two camps, justice or evil, and submits them to
 * GuildCreateLogic. The two camp toggles are kept mutually exclusive by their change handlers.
 * Creation is refused with a system message when neither camp is checked. Callers can prefill the
 * name, check either camp, or block clicks on a camp by disabling its collider.
 */
using UnityEngine;

namespace Game.UI
{
    //创建公会对话框
    public class GuildCreateDialog : Dialog
    {
        private UILabel _createDesc;
        private UIToggle _joinJustice;
        private UIToggle _joinEvil;
        private UIInput _guildNameInput;
        private UIButton _createButton;

        protected override void Awake()
        {
            base.Awake();
            _createDesc = this.GetChild<UILabel>("CreateDesc");
            _joinJustice = this.GetChild<UIToggle>("JoinJustice");
            _joinEvil = this.GetChild<UIToggle>("JoinEvil");
            _guildNameInput = this.GetChild<UIInput>("GuildNameInput");
            _createButton = this.GetChild<UIButton>("CreateButton");

            if(_joinJustice != null) {
                _joinJustice.SetClickSelect(true);
                EventDelegate.Add(_joinJustice.onChange, OnCampJusticeChange);
            }

            if(_joinEvil != null) {
                _joinEvil.SetClickSelect(true);
                EventDelegate.Add(_joinEvil.onChange, OnCampEvilChange);
            }

            if(_createButton != null) {
                EventDelegate.Add(_createButton.onClick, OnBnClickCreate);
            }
        }

        // 设置建立公会提示
        public void SetCreateDesc(string createText) {
            if(_createDesc != null) {
                _createDesc.text = createText;
            }
        }

        // 是否可选择击杀
        public void EnableJoinJustice(bool enable) {
            if(_joinJustice != null) {
                // Disabling the BoxCollider stops clicks from reaching the toggle, but
                // SetJoinJusticeCheck can still change its value.
                BoxCollider col = _joinJustice.GetComponent<BoxCollider>();
                if(col!=null) {
                    col.enabled = enable;
                }
            }
        }

        // 是否可选择屠杀
        public void EnableJoinEvil(bool enable) {
            if(_joinEvil != null) {
                BoxCollider col = _joinEvil.GetComponent<BoxCollider>();
                if(col!=null) {
                    col.enabled = enable;
                }
            }
        }

        // 设置击杀选择状态
        public void SetJoinJusticeCheck(bool isCheck) {
            if(_joinJustice != null) {
                _joinJustice.value = isCheck;
            }
        }

        // 设置屠杀选择状态
        public void SetJoinEvilCheck(bool isCheck) {
            if(_joinEvil != null) {
                _joinEvil.value = isCheck;
            }
        }


        // 点击创建按钮
        private void OnBnClickCreate() {
            // If neither camp is checked, the system message is shown and nothing is sent.
            if(!_joinJustice.value && !_joinEvil.value) {
                Game.GameLogic.SystemInfoManager.Instance().ShowSystemInfo(8201);//选择阵营
                return;
            }
            // The camp is sent as one bool. Past the check above, at least one camp is on, so
            // false means evil. For example, justice off and evil on sends false.
            Game.GameLogic.GuildCreateLogic.Instance().OnTriggerCreateGuild(_guildNameInput.value, _joinJustice.value);
        }

        // 勾选击杀阵营
        private void OnCampJusticeChange() {
            // Only checking a camp clears the other one. Unchecking leaves both off, which
            // OnBnClickCreate then rejects.
            if(_joinJustice.value) {
                if(_joinEvil!=null)
                    _joinEvil.value = false;
            }
        }

        // 勾选屠杀阵营
        private void OnCampEvilChange() {
            if(_joinEvil.value) {
                if(_joinJustice!=null)
                    _joinJustice.value = false;
            }
        }

        // 设置公会名称
        public void SetGuildName(string name) {
            if(_guildNameInput != null) {
                _guildNameInput.value = name;
            }
        }
    }
}
