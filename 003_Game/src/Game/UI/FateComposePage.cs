/*
 * A fate composition page. On top of the inherited fate list and bag grid, it shows the selected
 * fate's icon, level, current and next property, experience text and bar, a rule text, and two
 * particle effects. Awake stops every particle system of both effects, so they play only when
 * ShowLevelUpFX or ShowExpChangeFE is called. The auto-compose button forwards to FateLogic.
 * ClearSelectEquipFate blanks the selected-fate widgets and empties the bag grid; Clear does that
 * as well as the base clears.
 */
using Engine;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
	public class FateComposePage : FateBagPage {
        UIItemSlot fate_icon;
        UILabel cur_level;
        UILabel cur_property;
        UILabel next_property;
        UILabel fate_exp;
        UIProgressBar fate_exp_bar;
        UIButton auto_compose_btn;
        UILabel rule;
        /// <summary>
        /// Each array stays null when its effect object is missing, which is why the Show methods
        /// check for null.
        /// </summary>
        ParticleSystem[] level_up_fx_emit_list;
        ParticleSystem[] exp_change_fx_emit_list;

        protected override void Awake()
        {
            base.Awake();
            fate_icon = AddComponentToChild<UIItemSlot>("FateIcon");
            cur_level = GetChild<UILabel>("CurLevel");
            cur_property = GetChild<UILabel>("CurProperty");
            next_property = GetChild<UILabel>("NextProperty");
            fate_exp = GetChild<UILabel>("FateExp");
            fate_exp_bar = GetChild<UIProgressBar>("FateExpBar");
            auto_compose_btn = GetChild<UIButton>("AutoCompose");
            rule = GetChild<UILabel>("Rule");

            GameObject level_up_fx_obj = GetChildObject("LevelUpFx", false);
            GameObject exp_change_fx_obj = GetChildObject("FateExpChangeFX", false);
            if (level_up_fx_obj != null)
            {
                // Collects the ParticleSystem on the effect object and on its active descendants.
                level_up_fx_emit_list = level_up_fx_obj.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem emit in level_up_fx_emit_list)
                {
                    // Stopped at load so the effect does not play when the page first appears.
                    emit.Stop();
                }
            }

            if (exp_change_fx_obj != null)
            {
                exp_change_fx_emit_list = exp_change_fx_obj.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem emit in exp_change_fx_emit_list)
                {
                    emit.Stop();
                }
            } 

            if(auto_compose_btn != null)
            {
                // The button is optional; without it the page has no auto-compose trigger.
                EventDelegate.Add(auto_compose_btn.onClick, OnTriggerAutoCompose);
            }
        }

        void OnTriggerAutoCompose()
        {
            Game.GameLogic.FateLogic.Instance().OnTriggerAutoCompose();
        }
        //
        // Interface
        //
        public void SetComposeRule(string rule_str)
        {
            if (rule != null)
                rule.text = rule_str;
        }

        public void SetFateInfo(string icon, string quality)
        {
            if (fate_icon != null)
            {
                fate_icon.SetIcon(icon);
                fate_icon.SetQuality(quality);
            }
        }

        public void ShowLevelUpFX()
        {
            if (level_up_fx_emit_list != null)
            {
                foreach (ParticleSystem emit in level_up_fx_emit_list)
                {
                    // Plays every particle system of the effect together.
                    emit.Play();
                }
            }
        }

        public void ShowExpChangeFE()
        {
            if (exp_change_fx_emit_list != null)
            {
                foreach (ParticleSystem emit in exp_change_fx_emit_list)
                {
                    emit.Play();
                }
            }
        }

        public void SetCurLevel(string lv)
        {
            if (cur_level != null)
                cur_level.text = lv;
        }

        public void SetCurProperty(string prop)
        {
            if (cur_property != null)
                cur_property.text = prop;
        }

        public void SetNextProperty(string prop)
        {
            if (next_property != null)
                next_property.text = prop;
        }

        public void SetFateExp(string exp)
        {
            if (fate_exp != null)
                fate_exp.text = exp;
        }

        /// <summary>
        /// The NGUI progress bar takes a fraction from 0 to 1, so 0.5 shows a half-filled bar.
        /// </summary>
        public void SetFateExpBar(float val)
        {
            if (fate_exp_bar != null)
                fate_exp_bar.value = val;
        }

        /// <summary>
        /// The base clear empties the fate list. The selected-fate widgets and bag grid are cleared
        /// next, and the icon slot's item is deleted last.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearSelectEquipFate();
            fate_icon.DeleteItem();
        }

        public void ClearSelectEquipFate()
        {
            // Each setter writes an empty string, so the labels go blank rather than hidden.
            SetCurLevel(string.Empty);
            SetCurProperty(string.Empty);
            SetNextProperty(string.Empty);
            SetFateExp(string.Empty);
            // Resets the bar to empty.
            SetFateExpBar(0);
            SetFateInfo(string.Empty, string.Empty);
            // The bag grid is emptied as part of clearing the selected fate.
            RemoveAllFateBag();
        }
    }
}
