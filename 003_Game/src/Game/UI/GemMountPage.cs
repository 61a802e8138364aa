/*
 * Drives a gem-mounting panel with up to four columns. Awake finds each column's parts by numbered
 * child names: an optional property label, a clickable icon slot, a success particle group and a
 * description label. An icon click is mapped back to a list position and handed to
 * ItemRemakeLogic.OnTriggerPickGem. The logic then fills the page through SetGemIcon,
 * SetGemProperty, SetGemDesc and SetCombatValue. Mount effects play per column through
 * ShowMountFX, and the inherited ShowSuccessFX is overridden with an empty body.
 */
using Engine.Utility;
using Engine.UI;
using System.Collections.Generic;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class GemMountPage : GemBasePage
    {
        UILabel _combatValue;

        List<UILabel> _gemPropertys;

        List<UILabel> _gemDescs;

        List<UIItemSlot> _gemIcons;

        /// <summary>
        /// One particle group per column, indexed by column number minus one; an entry stays null
        /// where no SuccessFX child exists.
        /// </summary>
        ParticleSystem[][] _successFXs;


        protected override void Awake()
        {
            base.Awake();

            _combatValue = GetChild<UILabel>("CombatValue");

            // Children are numbered from 1, so i=0 looks for GemProperty1, GemIcon1, SuccessFX1
            // and GemDesc1. The three lists only receive children that exist, so their positions
            // close up: if GemIcon2 is missing, GemIcon3 sits at list position 1. _successFXs
            // keeps fixed column slots instead.
            int itemColumn = 4;
            _gemPropertys = new List<UILabel>();
            _gemDescs = new List<UILabel>();
            _gemIcons = new List<UIItemSlot>();
            _successFXs = new ParticleSystem[itemColumn][];

            for(int i=0; i<itemColumn; i++)
            {
                UILabel property = GetChild<UILabel>("GemProperty" + (i + 1).ToString(), false);
                if (property != null) _gemPropertys.Add(property);

                UIItemSlot icon = AddComponentToChild<UIItemSlot>("GemIcon" + (i + 1).ToString(), false);
                if (icon != null)
                {
                    _gemIcons.Add(icon);
                    EventDelegate.Add(icon.onClick, _OnGemIcon);
                }

                GameObject fx = GetChildObject("SuccessFX" + (i + 1).ToString(), false);
                if(fx != null) _successFXs[i] = fx.GetComponentsInChildren<ParticleSystem>();

                UILabel desc = GetChild<UILabel>("GemDesc" + (i + 1).ToString(), false);
                if (desc != null) _gemDescs.Add(desc);
            }
        }

        public void ShowMountFX(int index)
        {
            // Columns outside the array and columns without an effect group are ignored rather
            // than throwing.
            if (index >= _successFXs.Length || index < 0) return;

            ParticleSystem[] fxs = _successFXs[index];
            if (fxs == null) return;

            foreach (ParticleSystem fx in fxs)
            {
                if(fx != null) fx.Play();
            }
        }

        void _OnGemIcon()
        {
            UIItemSlot selItem = UIItemSlot.current;
            // Every icon shares this handler, and UIItemSlot.current tells which one fired. The
            // list position, not the child number, is what reaches OnTriggerPickGem.
            int index = _gemIcons.IndexOf(selItem);
            if (index == -1) return;

            ItemRemakeLogic.Instance().OnTriggerPickGem(index);
        }

        public void RemoveAllMountGem()
        {
            // Empties every icon slot and property label; description labels and the combat value
            // keep their text.
            for (int i = 0; i < _gemIcons.Count; ++i)
            {
                _gemIcons[i].DeleteItem();
            }

            for (int i = 0; i < _gemPropertys.Count; ++i)
            {
                _gemPropertys[i].text = string.Empty;
            }
        }

        public void SetGemIcon(int index, string icon, string quality, ushort level)
        {
            UIItemSlot item = GetMountGem(index);
            if (item == null) return;

            item.SetIcon(icon);
            item.SetQuality(quality);
            item.SetLevel(level);
        }

        public void SetGemProperty(int index, string content)
        {
            UILabel label = GetGemProperty(index);
            if (label == null) return;

            label.text = content;
        }

        public void SetGemDesc(int index, string content)
        {
            UILabel label = GetGemDesc(index);
            if (label == null) return;

            label.text = content;
        }

        UIItemSlot GetMountGem(int index)
        {
            // An index at or past the number of found icons logs an error and yields null, so
            // SetGemIcon then does nothing.
            if (index >= _gemIcons.Count)
            {
                Module.Log.Error("GemMountPage.GetMountGem index out of range:" + index);
                return null;
            }

            return _gemIcons[index];
        }

        /// <summary>
        /// Replaces the inherited success effect with nothing; this page shows its effects through
        /// ShowMountFX with a column index.
        /// </summary>
        public override void ShowSuccessFX()
        {
            
        }

        UILabel GetGemProperty(int index)
        {
            if (index >= _gemPropertys.Count)
            {
                Module.Log.Error("GemMountPage.GetGemProperty index out of range:" + index);
                return null;
            }

            return _gemPropertys[index];
        }

        UILabel GetGemDesc(int index)
        {
            if (index >= _gemDescs.Count)
            {
                Module.Log.Error("GemMountPage.GetGemDesc index out of range:" + index);
                return null;
            }

            return _gemDescs[index];
        }

        public void SetCombatValue(string value)
        {
            if(_combatValue == null) return;

            _combatValue.text = value;
        }

        /// <summary>
        /// The base clear runs first, then the combat value is blanked and the mounted gem slots
        /// are emptied.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetCombatValue(string.Empty);
            RemoveAllMountGem();
        }


    }
}
