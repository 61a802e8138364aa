/*
 * Base class for the guild window's page logics. It holds the shared GuildDialog and offers hooks
 * for entering, leaving, per-frame work and red points. IsCurLogic is true only while the dialog
 * is shown and GuildLogic reports this object as the current one.
 */
using UnityEngine;
using Game.UI;
using TELNERIO;
using Data;

namespace Game.GameLogic
{
    public class GuildCoreBase
    {
        protected GuildDialog _guildDialog = null;
        
        public GuildCoreBase()
        {
        }

        public void SetGuildDialog(GuildDialog dialog)
        {
            _guildDialog = dialog;
        }

        protected bool IsShowGuildDialog()
        {
            return _guildDialog != null && _guildDialog.IsShow();
        }

        public virtual void OnInit()
        {

        }

        public virtual void OnEnter()
        {

        }

        public virtual void OnLeave()
        {

        }

        public bool IsCurLogic()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return false;
            }
            return GuildLogic.Instance().IsCurLogic(this);
        }

        /// <summary>
        /// Subclasses override UpdateCore rather than Update, so their per-frame work is skipped
        /// whenever their page is not current.
        /// </summary>
        public void Update(float elapseSecond)
        {
            if (IsCurLogic())
            {
                UpdateCore(elapseSecond);
            }
        }

        protected virtual void UpdateCore(float elapseSecond)
        {
        }

        public virtual bool IsShowRedPoint()
        {
            return false;
        }
    }
}
