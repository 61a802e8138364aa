/*
 * Component added to each instantiated UI panel object that holds the panel's asset name, its
 * auto-destroy flag and the dialogs created inside it, and decides whether PanelManager may
 * dispose it.
 */
using Engine.UI;
using System.Collections.Generic;
using UnityEngine;
using Module;
using Data;

namespace Game.UI
{
	public class Panel : UIComponent 
	{
	    private bool m_bAutoDestroy;

		private List<Dialog> m_cDialogs = new List<Dialog>();
	    private string m_strAssetName = string.Empty;

	    public void SetPanelName(string name)
	    {
	        m_strAssetName = name;
	    }

        public string GetPanelName()
        {
            return m_strAssetName;
        }

        public bool AutoDestroy
        {
            get
            {
                return m_bAutoDestroy;
            }
            set
            {
                m_bAutoDestroy = value;
            }
        }

		public void AddDialog(Dialog dialog)
		{
			// Duplicates are skipped, so each dialog is disposed only once in OnPreDispose.
			if (m_cDialogs.IndexOf(dialog) != -1) return;
			m_cDialogs.Add(dialog);
		}

		/// <summary>
		/// Returns false unless AutoDestroy is set, and false if any non-null dialog is shown or
		/// refuses disposal; an auto-destroy panel with no dialogs can be disposed.
		/// </summary>
		public bool CanDispose()
		{
            if (!m_bAutoDestroy) return false;

			foreach (Dialog dialog in m_cDialogs)
			{
                if (null == dialog)
                {
                    continue;
                }
				if (dialog.IsShow())
				{
                    return false;
				}

                if (!dialog.CanDispose())
                {
                    Log.Error(string.Format("{0} no dispose handle, can not destroy {1}", dialog.gameObject.name, m_strAssetName));
                    return false;
                }
			}
			return true;
		}

		protected override void OnPreDispose()
		{
			base.OnPreDispose();
			foreach (Dialog dialog in m_cDialogs)
			{
			    if (null == dialog)
			    {
			        continue;
			    }
				dialog.Dispose();
			}
			m_cDialogs.Clear();
		}
	}
}
