/*
 * Runs the client side of the pulse and acupoint screens. It asks the server for the player's
 * pulse data, receives per-pulse changes through the PulseInstManager listener callbacks, and
 * keeps three views in step: a system-button red point, a pulse map dialog and an acupoint detail
 * dialog. The shared state is the chosen pulse template and instance, set by OnClickedPulse, and
 * the acupoint id recorded when a pass request is sent, which is read back when the reply arrives.
 * Both dialog fields are set to null when their dialogs are disposed, so the next open loads the
 * panel again. Hooks for level, money and public spell exp changes work out again whether any open
 * pulse can advance, and refresh the cost texts, which turn red when the player is short.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Data;
using Engine.Utility;
using Engine.Pool;
using Game.UI;
using World;
using World.AoI;
using World.Pulse;
using PKit;
using TELNERIO.Common.PulseDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace Game.GameLogic
{
	public class PulseLogic : LogicBase, IPulseInstListener
	{
        /// <summary>
        /// The three acupoint display states come from _GetAcupointState by comparing an acupoint's
        /// id with the instance's current acupoint id.
        /// </summary>
        public const ushort ACUPOINY_NO_PASS_STATE = 1;
        public const ushort ACUPOINT_PASSING_STATE = 2;
        public const ushort ACUPOINT_HAS_PASS_STATE = 3;
        
        /// <summary>
        /// Lazily created singleton. Building it registers the message handlers and the manager
        /// listener, so this happens once, on the first Instance call.
        /// </summary>
        static PulseLogic s_inst = null;
        /// <summary>
        /// Cached red point value for the system button. UpdateSystemPulseRedPoint notifies
        /// SystemButtonLogic only when this value changes.
        /// </summary>
        bool m_redPoint = false;

        PulseDialog m_pulseDlg = null;

        /// <summary>
        /// Acupoint the detail dialog treats as current. OnUpdatePulseInst compares it with the new
        /// one to know which two acupoint items need redrawing.
        /// </summary>
        ushort m_selectedAcupointId = 0;
        /// <summary>
        /// Instance and template for the pulse picked in the map. They drive every acupoint dialog
        /// refresh, and Clear resets both.
        /// </summary>
        PulseInst m_curPulseInst = null;
	    PulseTemplate m_curPulseTemplate = null;
        AcupointDialog m_acupointDlg = null;
        /// <summary>
        /// Acupoint id captured just before a pass request is sent. OnReplyPulseAction uses it to
        /// choose the message and the name it shows.
        /// </summary>
        ushort m_passedAcupointId = 0;

		public PulseLogic()
		{
            // 注册玩家经脉数据的事件
            MessageCenter.Instance().Register<NotifyPlayerPulseData>(OnNotifyPlayerPulseData);
            // Handlers stay registered for the singleton's lifetime. No unregister is shown, so
            // building a second PulseLogic would register a second set.
            MessageCenter.Instance().Register<ReplyPulseAction>(OnReplyPulseAction);

            // Makes this object the receiver of OnAddPulseInst and OnUpdatePulseInst, which fire
            // as the manager applies server pulse data.
            WorldSingleton<PulseInstManager>.Instance().SetListener(this);
		}

        AutoBuyPassingAcupoint m_autoBuyPassingAcupoint = new AutoBuyPassingAcupoint();
        /// <summary>
        /// Auto-buy callback object. When a purchase started from OnClickedPassAcupointButton
        /// finishes, it calls that method again through the singleton, so the pass attempt is
        /// retried with the new resources.
        /// </summary>
        class AutoBuyPassingAcupoint : IAutoBuyListener
        {
            public AutoBuyPassingAcupoint()
            {}

            public void OnBuyFinish()
            {
                PulseLogic.Instance().OnClickedPassAcupointButton();
            }
        }

        /// <summary>
        /// Shared buffer for _UpdateProperty. It is cleared at the start of each use instead of
        /// being created again.
        /// </summary>
        static StringBuilder m_propertyInfo = new StringBuilder();

        public static PulseLogic Instance()
        {
            if (s_inst == null)
            {
                s_inst = new PulseLogic();
            }

            return s_inst;
        }

        public override void Init()
        {
            base.Init();

            // The request is sent only if the manager's has-request flag is not already set. The
            // red point is then worked out from whatever pulse data is already held.
            _RequestPulseInfo();
            UpdateSystemPulseRedPoint();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }

        public override void Clear()
        {
            base.Clear();

            m_curPulseTemplate = null;
            m_curPulseInst = null;
            // Clears the manager's pulse instances. The dialog references are not touched here and
            // are reset only through their dispose handlers.
            WorldSingleton<PulseInstManager>.Instance().Clear();
        }

        void OnNotifyPlayerPulseData(NotifyPlayerPulseData proto)
        {
            // An empty list clears the has-request flag. That lets _OnPulseDialogOpen send a new
            // request the next time the pulse dialog opens.
            if (proto.pulse_list.Count == 0)
            {
                WorldSingleton<PulseInstManager>.Instance().SetHasRequest(false);
            }

            foreach (PulseData pd in proto.pulse_list)
            {
                // Each entry is handed to the manager, which reports back through OnAddPulseInst
                // or OnUpdatePulseInst. The dialogs are refreshed by those callbacks, not here.
                WorldSingleton<PulseInstManager>.Instance().UpdatePulseInst(pd);
            }

            UpdateSystemPulseRedPoint();
        }

        void OnReplyPulseAction(ReplyPulseAction proto)
        {
            // Result codes not listed here show nothing. Code 0 is also ignored.
            switch (proto.rlt_code)
            {
                case 0:
                    break;
                case 1:
                    // Success message. The text needs the current template. If m_passedAcupointId
                    // is 255, the pulse name is shown with message 8410. Otherwise the acupoint's
                    // name is shown with 8405, and only if that acupoint template is found.
                    if (m_curPulseTemplate != null)
                    {
                         SystemInfoArgs args = new SystemInfoArgs(1);
                        if (m_passedAcupointId == 255)
                        {
                            args.SetValue(0, m_curPulseTemplate.GetPulseName());
                            SystemInfoManager.Instance().ShowSystemInfo(8410, args);
                        }
                        else
                        {
                            AcupointTemplate at = m_curPulseTemplate.GetAcupointTemplate(m_passedAcupointId);
                            if (at != null)
                            {
                                args.SetValue(0, at.Name);
                                SystemInfoManager.Instance().ShowSystemInfo(8405, args);
                            }
                        }
                    }
                    break;
                case 2:
                    SystemInfoManager.Instance().ShowSystemInfo(1005);
                    break;
                case 3:
                    // 银币不够
                    SystemInfoManager.Instance().ShowSystemInfo(4);
                    break;
                 case 6:
                    // 经脉已打通
                    if (m_passedAcupointId == 255)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(8409);
                    }
                    else
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(8404);
                    }
                    break;
            }
        }

        void _RequestPulseInfo()
        {
            // Guard that keeps at most one outstanding pulse info request. The flag is cleared
            // only by an empty notify.
            if (WorldSingleton<PulseInstManager>.Instance().HasRequest())
            {
                return;
            }

            WorldSingleton<PulseInstManager>.Instance().SetHasRequest(true);

            var proto = new RequestPlayerPulseInfo();
            CommManager.Instance().Send(proto);
        }

        /// <summary>
        /// The request carries only the pulse id. The server decides which acupoint to act on.
        /// </summary>
        void _SendPassAcupointAction(ushort pulseId)
        {
            var proto = new RequestPulseAction();
            proto.pulse_id = pulseId;
            CommManager.Instance().Send(proto);
        }

        public void OnMainPlayerLevelChange(int oldLevel)
        {
            //更新系统按钮红点
            UpdateSystemPulseRedPoint();
            // Red point work runs before the dialog check. The system button is updated even when
            // the pulse dialog is closed.
            _UpdatePulseRedPoint();

            // 经脉图标刷新
            if (!_IsPulseDialogShow())
            {
                return;
            }
            
            ushort oldMinCheckLevel = (ushort)oldLevel;
            ushort newMinCheckLevel = MainPlayer.Instance().GetLevel();
            // Level values are narrowed to ushort before the subtraction. The loop then redraws
            // only instances whose role limit level is at most the new level and greater than this
            // computed value.
            ushort checkLevelChange = (ushort)(newMinCheckLevel - oldMinCheckLevel);
            Dictionary<ushort, PulseInst> dic = WorldSingleton<PulseInstManager>.Instance().GetAllPulseInst();
            if (dic == null)
            {
                return;
            }
            foreach (KeyValuePair<ushort, PulseInst> kvp in dic)
            {
                PulseInst inst = kvp.Value;
                if (inst == null)
                {
                    continue;
                }
                // 已经可以解锁，但是解锁图标还没有表现出来的
                if (inst.GetRoleLimitLevel() > checkLevelChange && inst.GetRoleLimitLevel() <= newMinCheckLevel)
                {
                    _UpdatePulseImage(inst);
                }
            }
        }
        
        public void OnPublicSpellExpChange(uint oldExp, uint newExp)
        {
             //更新系统按钮红点
            UpdateSystemPulseRedPoint();
            // The dialog's red points and the current acupoint's exp line depend on the exp total,
            // so both are refreshed. _UpdatePublicSpellExp does nothing unless the acupoint dialog
            // is shown.
            _UpdatePulseRedPoint();

            if (m_curPulseInst != null)
            {
                _UpdatePublicSpellExp(m_curPulseInst.GetCurPulseCombatTemplate());
            }
        }
        
        public void OnMoneyChange()
        {
            // 更新系统按钮红点
            UpdateSystemPulseRedPoint();
            _UpdatePulseRedPoint();
            // Money feeds both the red point checks and the red or plain colouring of the cost
            // line in the acupoint dialog.
            _UpdateMoney();
        }

        public void OnAddPulseInst(PulseInst inst)
        {
            // Add and update share the same first steps. OnUpdatePulseInst differs only in how
            // much of the acupoint dialog it refreshes.
            RoleImprove_Pulse.Instance().OnPulseChange();
            UpdateSystemPulseRedPoint();
            _UpdatePulseRedPoint();

            if (_IsPulseDialogShow())
            {
                _UpdateProperty();
                // 没有打通的可能会解锁
                if (inst.HasPass())
                {//解锁经脉和下一个经脉的条件
                    _UpdatePulseImage(inst);
                }
            }

            // The acupoint dialog is rebuilt in full, but only when it is open on the same pulse
            // the new instance belongs to.
            if (m_curPulseTemplate != null 
                && m_curPulseTemplate.GetPulseID() == inst.GetPulseID()
                && _IsAcupointDialogShow())
            {
                m_curPulseInst = inst;
                _UpdateAcupointDialog();
            }
        }

        public void OnUpdatePulseInst(PulseInst inst)
        {
            RoleImprove_Pulse.Instance().OnPulseChange();
            UpdateSystemPulseRedPoint();
            _UpdatePulseRedPoint();

            if (_IsPulseDialogShow())
            {
                _UpdateProperty();
                // 没有打通的可能会解锁
                if (inst.HasPass())
                {//解锁经脉和下一个经脉的条件
                    _UpdatePulseImage(inst);
                }
            }

            if (m_curPulseTemplate != null 
                && m_curPulseTemplate.GetPulseID() == inst.GetPulseID()
                && _IsAcupointDialogShow())
            {
                // Keep the old current acupoint. After a successful pass the current id moves on,
                // and both the new and old acupoints must be redrawn because each state depends on
                // the current id.
                ushort oldAcupointId = m_selectedAcupointId;

                m_curPulseInst = inst;
                m_selectedAcupointId = m_curPulseInst.GetCurAcupointID();

                AcupointTemplate at = m_curPulseTemplate.GetAcupointTemplate(m_selectedAcupointId, false);
                _UpdateAcupointInfo(at, true);

                // When the id is unchanged, the single redraw above already covers it.
                if (m_selectedAcupointId != oldAcupointId)
                {
                    at = m_curPulseTemplate.GetAcupointTemplate(oldAcupointId);
                    _UpdateAcupointInfo(at, true);
                }

                // 打通了，就刷新打通的视觉效果
                if (m_curPulseInst.HasPass())
                {
                    _UpdateAcupointPassState();
                }
                
                _UpdatePassAcupointConsume();
                _UpdateCombatProperty();
            }
        }

        /// <summary>
        /// 获取系统按钮红点状态
        /// </summary>
        public bool GetSystemPulseRedPoint()
        {
            return m_redPoint;
        }

        /// <summary>
        /// 刷新系统按钮红点印记
        /// </summary>
        public void UpdateSystemPulseRedPoint()
        {
            // True as soon as any open, unpassed pulse meets every requirement. The loop stops at
            // the first such pulse.
            bool redPoint = false;
            Dictionary<ushort, PulseInst> pulseDic = WorldSingleton<PulseInstManager>.Instance().GetAllPulseInst();
            foreach (KeyValuePair<ushort, PulseInst> kvp in pulseDic)
            {
                PulseInst inst = kvp.Value;
                if (inst == null)
                {
                    continue;
                }
                if (!inst.IsOpen())
                {//不开放了
                    continue;
                }
                bool res = _CheckPassAcupointForProperty(inst);
                if (res)
                {
                    redPoint = true;
                    break;
                }
            }

            // Avoids redrawing the system button when nothing changed.
            if (GetSystemPulseRedPoint() != redPoint)
            {
                m_redPoint = redPoint;
                SystemButtonLogic.Instance().UpdateOneSystemButton(SystemButtonLogic.PULSE);
            }
        }

        /// <summary>
        /// 检查某个经脉的当前穴位是否满足打通条件
        /// </summary>
        bool _CheckPassAcupointForProperty(PulseInst inst)
        {
            // Returns true only if every check passes: the instance exists, is not passed, is open
            // and has a combat template for its current step, and the player's level, total money
            // and public spell exp each reach that template's requirement. For example, with
            // RequiredLevel 30 and a level 29 player the result is false whatever the money and
            // exp.
            if (inst == null || inst.HasPass())
            {
                return false;
            }
            if (!inst.IsOpen())
            {
                return false;
            }
            PulseCombatTemplate pct = inst.GetCurPulseCombatTemplate();
            if (pct == null)
            {
                return false;
            }
            if (MainPlayer.Instance().GetLevel() < pct.RequiredLevel)
            {
                return false;
            }
            if (MainPlayer.Instance().GetTotalMoney() < pct.ConsumeMoney)
            {
                return false;
            }
            uint exp = WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp();
            if (exp < pct.ConsumePublicSpellExp)
            {
                return false;
            }    
            return true;
        }

        public void OpenPulseDialog()
        {
            // The panel asset is loaded on first use, and _OpenPulseDialog receives the load
            // progress. Later opens reuse the existing dialog.
            if (m_pulseDlg == null)
            {
                global::Game.UI.UIAssets.LoadUIPanel("PulsePanel.dat", _OpenPulseDialog);
                return;
            }
            else
            {
                _ShowPulseDialog();
            }
        }

        public void ClosePulseDialog()
        {
            if (m_pulseDlg != null)
            {
                m_pulseDlg.Close();
            }
        }

        void _OpenPulseDialog(float value)
        {
            // Progress values below 1 are ignored. The dialog is created only when loading reports
            // completion.
            if (value >= 1.0f)
            {
                _ShowPulseDialog();
            }
        }

        void _ShowPulseDialog()
        {
            // Creation and handler wiring happen once for each dialog object. After dispose,
            // _OnPulseDialogClose sets the field to null and the next open creates and wires a new
            // one.
            if (m_pulseDlg == null)//第一次打开
            {
                m_pulseDlg = UIAssets.CreateDialog<PulseDialog>("PulsePanel.dat", "PulseDialog");
                if (m_pulseDlg == null)
                {
                    return;
                }
                AddDialog(m_pulseDlg);
                m_pulseDlg.disposeHandle += _OnPulseDialogClose;
                m_pulseDlg.openDialogHandle += _OnPulseDialogOpen;
            }
            m_pulseDlg.Show();
            GUIDialogManager.Instance().AddDialog(m_pulseDlg, false);
        }

        void _OnPulseDialogOpen()
        {
            if (m_pulseDlg == null)
            {
                return;
            }

            // The full map rebuild runs only on the first open or after a close. _UpdateRedPoint
            // then overwrites each item with live instance state.
            if (m_pulseDlg.IsFirstOpen || m_pulseDlg.HasClose)
            {
                _UpdatePropertyInfo();
            }
            _UpdateRedPoint();

            // Pulse data is requested again here if an empty notify cleared the flag.
            if (!WorldSingleton<PulseInstManager>.Instance().HasRequest())
            {
                _RequestPulseInfo();
            }
        }

        void _OnPulseDialogClose()
        {
            // Dropping the reference makes OpenPulseDialog load the panel again next time.
            m_pulseDlg = null;
        }

        bool _IsPulseDialogShow()
        {
            if (m_pulseDlg != null && m_pulseDlg.IsShow())
            {
                return true;
            }
            return false;
        }

        void _UpdatePropertyInfo()
        {
            _UpdatePulseImage();
        }

        private void _UpdateProperty()
        {
            // Empties the shared builder before the totals are built again.
            m_propertyInfo.Remove(0, m_propertyInfo.Length);

            // The array index is used as the combat property type when the name is looked up. Only
            // positive totals get a line, and types without a name template are skipped.
            int[] propertys = PulsePropertyHelper.GetAllPulseCombatProperty();
            for (int i = 0; i < propertys.Length; ++i)
            {
                int value = propertys[i];
                if (value <= 0)
                {
                    continue;
                }

                Data.CombatPropertyNameTemplate nameTemplate = CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemplate == null)
                {
                    continue;
                }
                string formatTxt = string.Format(GlobalStringData.COLON_CONNECT, nameTemplate.FixedName, _GetPropertyNameValue(value));
                m_propertyInfo.AppendLine(formatTxt);
            }

            // Assumes the pulse dialog exists. The callers shown check _IsPulseDialogShow before
            // reaching this.
            m_pulseDlg.SetPropertyInfo(m_propertyInfo.ToString());
        }

        /// <summary>
        /// Builds one map item for every pulse template, including pulses the player has no
        /// instance for. Open is decided by comparing the template's limit level with the player's
        /// level, and passed always starts as false. _UpdatePulseImage(PulseInst) then corrects the
        /// pulses that have instances.
        /// </summary>
        void _UpdatePulseImage()
        {
            m_pulseDlg.RemoveAllPulseItem();

            Dictionary<ushort, PulseTemplate> allPulseTemplate = PulseTemplateData.Instance().GetPulseData();
            if (allPulseTemplate == null)
            {
                return;
            }

            AcupointTemplate passPulseTemplate = null;

            foreach (KeyValuePair<ushort, PulseTemplate> kvp in allPulseTemplate)
            {
                PulseTemplate pt = kvp.Value;
                if (pt == null)
                {
                    continue;
                }
                passPulseTemplate = pt.pulseTemplate;
                if (passPulseTemplate == null)
                {
                    continue;
                }
                ushort level = PulseCombatData.Instance().GetPulseLimitLevel(pt.GetPulseID());
                
                PulseItemData itemData = SimplePool<PulseItemData>.FromPool();
                itemData.pulseID = passPulseTemplate.PulseID;
                itemData.pulseName = passPulseTemplate.Name;
                // The condition text shows the unlock level through RoleDataLogic's level
                // formatting.
                itemData.condition = string.Format(GlobalStringData.PULSE_OPEN_PULSE, RoleDataLogic.GetLevelText(level));
                itemData.pulseOpen = level <= MainPlayer.Instance().GetLevel();
                itemData.pulseImg = _GetPulseImage(pt, itemData.pulseOpen, false);
                itemData.pulsePass = false;
                itemData.pulsePos.x = passPulseTemplate.PosX;
                itemData.pulsePos.y = passPulseTemplate.PosY;

                m_pulseDlg.AddPulseItem(itemData);
            }
        }

        void _UpdateRedPoint()
        {
            if (!_IsPulseDialogShow())
            {
                return;
            }

            // 更新经脉图片的状态
            Dictionary<ushort, PulseInst> dic = WorldSingleton<PulseInstManager>.Instance().GetAllPulseInst();
            if (dic == null)
            {
                return;
            }
            foreach (KeyValuePair<ushort, PulseInst> kvp in dic)
            {
                PulseInst inst = kvp.Value;
                if (inst == null)
                {
                    continue;
                }
                _UpdatePulseImage(inst);
            }
            
            _UpdateProperty();
            _UpdatePulseRedPoint();
        }
        
        void _UpdatePulseRedPoint()
        {
            if (!_IsPulseDialogShow())
            {
                return;
            }

            // 更新经脉红点
            int index = -1;
            Dictionary<ushort, PulseInst> dic = WorldSingleton<PulseInstManager>.Instance().GetAllPulseInst();
            if (dic == null)
            {
                return;
            }
            foreach (KeyValuePair<ushort, PulseInst> kvp in dic)
            {
                PulseInst inst = kvp.Value;
                if (inst == null)
                {
                    continue;
                }
                ++index;
                m_pulseDlg.SetPulseRedPoint(index, _CheckPassAcupointForProperty(inst));
            }
        }

        /// <summary>
        /// Redraws a single map item from live instance state: open, passed and the matching image.
        /// The item is found by pulse id.
        /// </summary>
        void _UpdatePulseImage(PulseInst inst)
        {
            if (inst == null)
            {
                return;
            }
            PulseItemData itemData = SimplePool<PulseItemData>.FromPool();
            itemData.pulseID = inst.GetPulseID();
            itemData.pulseOpen = inst.IsOpen();
            itemData.pulsePass = inst.HasPass();
            itemData.pulseImg = _GetPulseImage(inst.GetPulseTemplate(), itemData.pulseOpen, itemData.pulsePass);

            m_pulseDlg.UpdatePulseItem(itemData);
        }

        /// <summary>
        /// Picks the picture variant from the state. A pulse that is not open gets 1 whatever the
        /// passed flag says; an open one gets 3 when passed and 2 otherwise. A null template gives
        /// an empty string.
        /// </summary>
        string _GetPulseImage(PulseTemplate passPulsePt, bool open = false, bool passed = false)
        {
            if (passPulsePt == null)
            {
                return string.Empty;
            }
            if (!open)
            {
                return string.Format(GlobalStringData.PULSE_CONNECT_URL, passPulsePt.GetPulsePicture(), 1);
            }
            if (passed)
            {
                return string.Format(GlobalStringData.PULSE_CONNECT_URL, passPulsePt.GetPulsePicture(), 3);
            }
            else
            {
                return string.Format(GlobalStringData.PULSE_CONNECT_URL, passPulsePt.GetPulsePicture(), 2);
            }
        }

        public void OnClickedPulse(ushort pulseId)
        {
            // An unknown pulse id leaves m_curPulseTemplate null and opens nothing. Because the
            // field is already overwritten, later reply messages that need the template show
            // nothing.
            m_curPulseTemplate = PulseTemplateData.Instance().GetPulseTemplate(pulseId);
            if (m_curPulseTemplate == null)
            {
                return;
            }
            m_curPulseInst = WorldSingleton<PulseInstManager>.Instance().GetPulseInst(pulseId);
            // If there is no instance yet, acupoint 0 is treated as selected. The dialog then
            // draws every acupoint as not passed and leaves the cost panel empty.
            m_selectedAcupointId = m_curPulseInst == null ? (ushort)0 : m_curPulseInst.GetCurAcupointID();
            OpenAcupointDialog();
        }

        public void OpenAcupointDialog()
        {
            if (m_acupointDlg == null)
            {
                // Loads the same panel asset as the pulse dialog, but through its own callback and
                // its own dialog field.
                global::Game.UI.UIAssets.LoadUIPanel("PulsePanel.dat", _OpenAcupointDialog);
                return;
            }
            else
            {
                _ShowAcupointDialog();
            }
        }

        void _OpenAcupointDialog(float value)
        {
            if (value >= 1.0f)
            {
                _ShowAcupointDialog();
            }
        }

        void _ShowAcupointDialog()
        {
            if (m_acupointDlg == null)//第一次打开
            {
                m_acupointDlg = UIAssets.CreateDialog<AcupointDialog>("PulsePanel.dat", "AcupointDialog");
                if (m_acupointDlg == null)
                {
                    return;
                }
                AddDialog(m_acupointDlg);
                m_acupointDlg.disposeHandle += _OnAcupointDialogClose;
                m_acupointDlg.openDialogHandle += _OnAcupointDialogOpen;
            }
            m_acupointDlg.Show();
            GUIDialogManager.Instance().AddDialog(m_acupointDlg, false);
        }

        void _OnAcupointDialogOpen()
        {
            // A title and a refresh need a chosen pulse. Opening before OnClickedPulse succeeds
            // leaves the dialog as it is.
            if (m_acupointDlg == null || m_curPulseTemplate == null)
            {
                return;
            }
            
            m_acupointDlg.SetTitle(m_curPulseTemplate.GetPulseName());

            _UpdateAcupointDialog();
        }

        void _OnAcupointDialogClose()
        {
            m_acupointDlg = null;
        }

        bool _IsAcupointDialogShow()
        {
            if (m_acupointDlg != null && m_acupointDlg.IsShow())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Full refresh in a fixed order: overall pass image, acupoint items built again, cost
        /// panel, then the property list.
        /// </summary>
        void _UpdateAcupointDialog()
        {
            _UpdateAcupointPassState();
            _UpdateAcupointImage();
            _UpdatePassAcupointConsume();
            _UpdateCombatProperty();
        }

        void _UpdateAcupointPassState()
        {
            // The picture comes from the template's passPulseTemplate. Variant 2 is used for a
            // passed pulse and 1 otherwise, which is a different numbering from the pulse map
            // images.
            if (!_IsAcupointDialogShow() || m_curPulseInst == null)
            {
                return;
            }
            PulseTemplate pt = m_curPulseInst.GetPulseTemplate();
            if (pt == null)
            {
                return;
            }
            if (!pt.IsValid())
            {
                return;
            }
            AcupointTemplate passPulsePt = pt.passPulseTemplate;
            if (passPulsePt == null)
            {
                return;
            }

            if (m_curPulseInst.HasPass())
            {
                m_acupointDlg.SetAcupointImg(string.Format(GlobalStringData.PULSE_CONNECT_URL, passPulsePt.Picture, 2));
            }
            else
            {
                m_acupointDlg.SetAcupointImg(string.Format(GlobalStringData.PULSE_CONNECT_URL, passPulsePt.Picture, 1));
            }
        }

        void _UpdateAcupointImage()
        {
            if (!_IsAcupointDialogShow())
            {
                return;
            }
            // Items are cleared before the template check, so a missing template leaves an empty
            // acupoint view.
            m_acupointDlg.RemoveAllAcupointItem();
            m_acupointDlg.RemoveAllAcupointNameItem();
            if (m_curPulseTemplate == null)
            {
                return;
            }
            Dictionary<ushort, AcupointTemplate> allAcupoint = m_curPulseTemplate.GetAcupointData();
            if (allAcupoint == null)
            {
                return;
            }

            foreach (KeyValuePair<ushort, AcupointTemplate> kvp in allAcupoint)
            {
                AcupointTemplate at = kvp.Value;
                if (at == null)
                {
                    continue;
                }
                // false selects the add path, because the lists were just cleared.
                _UpdateAcupointInfo(at, false);
            }
        }

        /// <summary>
        /// Builds the icon data and the name data for one acupoint from pooled objects. updateItem
        /// chooses between changing existing dialog items and adding new ones.
        /// </summary>
        void _UpdateAcupointInfo(AcupointTemplate at, bool updateItem = true)
        {
            if (at == null)
            {
                return;
            }

            AcupointItemData itemData = SimplePool<AcupointItemData>.FromPool();
            itemData.acupointID = at.AcupointID;
            itemData.acupointImg = at.Picture;
            itemData.acupointState = _GetAcupointState(at);
            itemData.acupointPos.x = at.PosX;
            itemData.acupointPos.y = at.PosY;

            AcupointNameItemData nameData = SimplePool<AcupointNameItemData>.FromPool();
            nameData.acupointID = at.AcupointID;
            nameData.acupointName = at.Name;
            nameData.acupointLevel = _GetAcupointLevel(at);
            nameData.acupointPos.x = at.NamePosX;
            nameData.acupointPos.y = at.NamePosY;

            if (updateItem)
            {
                m_acupointDlg.UpdateAcupointItem(itemData);
                m_acupointDlg.UpdateAcupointNameItem(nameData);
            }
            else
            {
                m_acupointDlg.AddAcupointItem(itemData);
                m_acupointDlg.AddAcupointNameItem(nameData);
            }
        }

        /// <summary>
        /// Formats current and total level for one acupoint. The total comes from the combat data's
        /// level group, or 0 if missing. Acupoints before the current one show total of total, the
        /// current one shows its level minus 1, and later ones show 0. For example, with current
        /// acupoint 3 at level 4 and a total of 10, acupoint 2 shows 10 and 10, acupoint 3 shows 3
        /// and 10, and acupoint 4 shows 0 and 10.
        /// </summary>
        string _GetAcupointLevel(AcupointTemplate at)
        {
            if (m_curPulseInst == null)
            {
                return string.Empty;
            }
            
            int tmpCurLevel = 0;
            int tmpTotalLevel = 0;
            AcupointGroup ag = PulseCombatData.Instance().GetAcupointGroup(at.PulseID);
            if (ag != null)
            {
                AcupointLevelGroup lg = ag.GetAcupointLevelGroup(at.AcupointID);
                if (lg != null)
                {
                    tmpTotalLevel = lg.GetTotalLevel();
                }
            }
            
            if (m_curPulseInst.GetCurAcupointID() > at.AcupointID)
            {
                // 之前的穴位
                tmpCurLevel = tmpTotalLevel;
            }
            else if (m_curPulseInst.GetCurAcupointID() == at.AcupointID)
            {
                tmpCurLevel = m_curPulseInst.GetCurAcupointLevel() - 1; // 如果等于255，减了不会溢出
            }
            return string.Format(GlobalStringData.TWO_VALUE_FORMAT, tmpCurLevel, tmpTotalLevel);
        }

        /// <summary>
        /// With current acupoint 3, acupoint 2 is has-pass, 3 is passing and 4 is no-pass. With no
        /// instance or template, the result is no-pass.
        /// </summary>
        ushort _GetAcupointState(AcupointTemplate at)
        {
            if (at == null || m_curPulseInst == null)
            {
                return ACUPOINY_NO_PASS_STATE;
            }
            if (at.AcupointID > m_curPulseInst.GetCurAcupointID())
            {
                return ACUPOINY_NO_PASS_STATE;
            }
            else if (at.AcupointID < m_curPulseInst.GetCurAcupointID())
            {
                return ACUPOINT_HAS_PASS_STATE;
            }
            else
            {
                return ACUPOINT_PASSING_STATE;
            }
        }
        
        void _UpdateCombatProperty()
        {
            if (!_IsAcupointDialogShow())
            {
                return;
            }
            m_acupointDlg.RemoveAllPropertyItem();
            if (m_curPulseInst == null)
            {
                return;
            }
            
            // Rows show the totals reached so far, at current level minus 1, plus the gain from
            // the next level. A passed pulse uses an all-zero gain array sized to
            // CombatPropertyEnd, so no increase is shown.
            ushort acupointId = m_curPulseInst.GetCurAcupointID();
            ushort acupointLevel = m_curPulseInst.GetCurAcupointLevel();
            int[] currentCombats = PulsePropertyHelper.GetCombatProperty(m_curPulseInst.GetPulseID(), acupointId, (ushort)(acupointLevel - 1));// 减1不会溢出
            if (currentCombats == null)
            {
                return;
            }
            int[] upgradeCombats = null;
            if (m_curPulseInst.HasPass())
            {
                upgradeCombats = new int[(int)(ENUM_CombatPropertyType.CombatPropertyEnd)];
            }
            else
            {
                upgradeCombats = PulsePropertyHelper.GetLevelCombatProperty(m_curPulseInst.GetPulseID(), acupointId, acupointLevel);
            }

            Data.CombatPropertyNameTemplate nameTemplate;
            int combat;
            int combatUpgrade = 0;
            ushort job = MainPlayer.Instance().GetJob();
            for (int i = 0; i < (int)(ENUM_CombatPropertyType.CombatPropertyEnd); ++i)
            {
                // Properties ignored for the player's job are left out. So are properties where
                // neither the current value nor the gain is positive.
                if (Data.CombatTemplate.IsIgnoreProperty(job, i))
                {
                    continue;
                }
                combat = currentCombats[i];
                combatUpgrade = upgradeCombats[i];
                if (combat <= 0 && combatUpgrade <= 0)
                {
                    continue;
                }
                
                nameTemplate = CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemplate == null)
                {
                    continue;
                }
                PulsePropertyItemData pulseItem = SimplePool<PulsePropertyItemData>.FromPool();
                pulseItem.type = i;
                pulseItem.propertyName = nameTemplate.FixedName;
                pulseItem.propertyValue = _GetPropertyNameValue(combat, combatUpgrade);
                m_acupointDlg.AddPropertyItem(pulseItem);
            }
        }

        /// <summary>
        /// Shows the current value, then a green "+gain" if there is one. A gain equal to
        /// COMBAT_PERCENT_START encodes a zero percent gain, so it is treated like 0 and no suffix
        /// is added.
        /// </summary>
        string _GetPropertyNameValue(int old, int plus)
        {
            string value = string.Empty;
            if (plus != 0 && plus != GlobalValueData.COMBAT_PERCENT_START)
            {
                value = string.Format("+{0}", _GetPropertyNameValue(plus));
                value = GlobalStringData.FormatColorText(value, GlobalStringData.COLOR_GREEN);
            }
            return string.Format("{0}{1}", _GetPropertyNameValue(old), value);

        }

        /// <summary>
        /// Values at or above COMBAT_PERCENT_START are percent values stored with that offset. For
        /// example, COMBAT_PERCENT_START + 5 is formatted with PERCENT_FORMAT and 5. Lower values
        /// are printed as plain numbers.
        /// </summary>
        string _GetPropertyNameValue(int value)
        {
            if (value >= GlobalValueData.COMBAT_PERCENT_START)
            {
                value = value - GlobalValueData.COMBAT_PERCENT_START;
                return string.Format(GlobalStringData.PERCENT_FORMAT, value);
            }
            return string.Format("{0}", value);
        }

        void _UpdatePassAcupointConsume()
        {
            if (!_IsAcupointDialogShow())
            {
                return;
            }
            // Reset first. A passed pulse or a missing instance leaves the cost panel reset, and
            // the panel is made visible only for an unpassed pulse.
            m_acupointDlg.ResetPassAcupointInfo();
            if (m_curPulseInst == null || m_curPulseInst.HasPass())
            {
                return;
            }
            m_acupointDlg.SetPassAcupointContainerVisible(true);
            // The text set depends on IsPassing. Only the other branch includes the current
            // acupoint's name and level in the title.
            if (m_curPulseInst.IsPassing())
            {
                m_acupointDlg.SetPassAcupointTitle(GlobalStringData.PULSE_HAS_PASS_PULSE);
                m_acupointDlg.SetPassAcupointRequire(GlobalStringData.PULSE_HAS_PASS_ACUPOINT_REQUIRE);
                m_acupointDlg.SetPassAcupointButtonInfo(GlobalStringData.PULSE_HAS_PASS_ACUPOINT);
            }
            else
            {
                m_acupointDlg.SetPassAcupointTitle(string.Format(GlobalStringData.PULSE_PASS_ACUPOINT_TITLE, m_curPulseInst.GetCurAcupointName(), m_curPulseInst.GetCurAcupointLevel()));
                m_acupointDlg.SetPassAcupointRequire(GlobalStringData.PULSE_PASS_ACUPOINT_REQUIRE);
                m_acupointDlg.SetPassAcupointButtonInfo(GlobalStringData.PULSE_PASS_ACUPOINT);
            }
            PulseCombatTemplate pct = m_curPulseInst.GetCurPulseCombatTemplate();
            if (pct != null)
            {
                _UpdatePublicSpellExp(pct);

                string level = RoleDataLogic.GetLevelText(pct.RequiredLevel);
                // Each requirement the player doesn't meet is coloured red: level here, money in
                // _UpdateMoney and exp in _UpdatePublicSpellExp.
                if (MainPlayer.Instance().GetLevel() < pct.RequiredLevel)
                {
                    level = GlobalStringData.FormatColorText(level, GlobalStringData.COLOR_RED);
                }
                m_acupointDlg.SetPassAcupointRoleLevel(string.Format(GlobalStringData.PULSE_ROLE_LEVEL, level));
                
                _UpdateMoney();
                m_acupointDlg.SetSuccessRate(string.Format(GlobalStringData.PULSE_SUCCESS_RATE, pct.GetSuccessRate()));
            }
        }

        void _UpdateMoney()
        {
            if (!_IsAcupointDialogShow())
            {
                return;
            }
            if (m_curPulseInst == null)
            {
                return;
            }
            PulseCombatTemplate pct = m_curPulseInst.GetCurPulseCombatTemplate();
            if (pct != null)
            {
                string money = string.Format("{0}", pct.ConsumeMoney);
                if (MainPlayer.Instance().GetTotalMoney() < pct.ConsumeMoney)
                {
                    money = GlobalStringData.FormatColorText(money, GlobalStringData.COLOR_RED);
                }
                m_acupointDlg.SetMoney(string.Format(GlobalStringData.PULSE_CONSUME_MONEY, money));
            }
        }

        void _UpdatePublicSpellExp(PulseCombatTemplate pct)
        {
            if (!_IsAcupointDialogShow())
            {
                return;
            }
            if (pct == null)
            {
                return;
            }
            uint exp = WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp();
            string expStr = string.Format("{0}", exp);
            if (exp < pct.ConsumePublicSpellExp)
            {
                expStr = GlobalStringData.FormatColorText(expStr, GlobalStringData.COLOR_RED);
            }
            // The line shows the player's exp, red when short, next to the amount required.
            m_acupointDlg.SetPublicSpellExp(string.Format(GlobalStringData.PULSE_CONSUME_PUBLIC_SPELL_EXP, expStr, pct.ConsumePublicSpellExp));
        }


        public void OnClickedPassAcupointButton()
        {
            if (m_curPulseInst == null)
            {
                return;
            }
            // The local checks run only when this debug setting is on. Otherwise the request goes
            // straight to the server, which reports failures through rlt_code.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                PulseCombatTemplate pct = m_curPulseInst.GetCurPulseCombatTemplate();
                if (pct == null)
                {
                    return;
                }
                // Bits are checked in a fixed order and only the first match acts: bit 1 shows
                // message 8408 or 8401, chosen by the 255 test on the current acupoint id, then
                // exp shortage, then money shortage. A cause with none of these bits ends the
                // click without sending anything.
                uint cause = pct.CantPunchAcupointCause();
                if (cause != 0)
                {
                    if (BitHelper.CheckBit(cause, 1u) != 0)
                    {
                        if (m_curPulseInst.GetCurAcupointID() == 255)
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(8408);
                        }
                        else
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(8401);
                        }
                        return;
                    }
                    if (BitHelper.CheckBit(cause, 4u) != 0)
                    {
                        // Amount to auto-buy is required minus owned. For example, with 500
                        // required and 320 owned it is 180. The listener repeats this click once
                        // the purchase finishes.
                        int needSpellExp = (int)pct.ConsumePublicSpellExp - (int)WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp();
                        AutoBuyLogic.Instance().AutoBuySpellExp(needSpellExp, m_autoBuyPassingAcupoint);
                        return;
                    }
                    if (BitHelper.CheckBit(cause, 8u) != 0)
                    {
                        int needMoney = (int)pct.ConsumeMoney - (int)MainPlayer.Instance().GetTotalMoney();
                        AutoBuyLogic.Instance().AutoBuyMoney(needMoney, m_autoBuyPassingAcupoint);
                        return;
                    }
                    return;
                }
            }

            // Recorded before sending, so OnReplyPulseAction can name the acupoint that was
            // attempted even after the instance moves on.
            m_passedAcupointId = m_curPulseInst.GetCurAcupointID();
            _SendPassAcupointAction(m_curPulseInst.GetPulseID());
        }

        public void OnClickAddPublicSpellExpButton()
        {
            SpellLogic.Instance().AddPublicSpellExp();
        }

        public void OnClickTipsButton()
        {
            if (m_curPulseInst != null)
            {
                // Pulse ids start at 1 in this table, so id 1 reads PULSE_TIPS_ID[0]. Id 0 shows
                // no tooltip.
                int pulseIndex = m_curPulseInst.GetPulseID() - 1;
                if (pulseIndex < 0)
                {
                    return;
                }
                int tipsId = GlobalValueData.PULSE_TIPS_ID[pulseIndex];

                ToolTipLogic.Instance().ShowToolTip(tipsId);
            }
       }
	}
}
