/*
 * Singleton registry of live UI panels keyed by name, with reference counts for the asset bundles
 * each panel depends on. Registering a panel adds one reference per dependency. Roughly every 60
 * seconds of frame time, Update disposes the auto-destroy panels whose CanDispose returns true,
 * drops them from the registry and releases their references. A bundle whose count reaches zero is
 * deleted unless it is in the preload set, which keeps shared prefabs and the icon atlases loaded
 * across panel lifetimes.
 */
using Engine;
using System.Collections.Generic;
using UnityEngine;
using Module;
using Data;

namespace Game.UI
{
	public class PanelManager : MonoBehaviour 
	{
		private static PanelManager s_pMe;
		
		private Dictionary<string, Panel> m_cPanels = new Dictionary<string, Panel>();
		
		private Dictionary<string, int> m_cResRef = new Dictionary<string, int>();

	    private HashSet<string> m_cPreload = new HashSet<string>();

		//检查销毁C#的时间间隔
		private float m_fCheckTime = CHECK_INTERVAL;

		//资源检查的时间间隔
		private const float CHECK_INTERVAL = 60f;
		private bool m_bLog;
		private List<Panel> m_cInvalidPanels = new List<Panel>();
		private List<string> m_cInvalidRes = new List<string>();

		/// <summary>
		/// Returns null until this component's Awake has run.
		/// </summary>
		public static PanelManager Instance()
		{
			return PanelManager.s_pMe;
		}

		void Awake()
		{
			PanelManager.s_pMe = this;

			m_cPreload.Add("media/UI/CommonPrefab.dat");
			m_cPreload.Add("media/UI/ItemPrefab.dat");
			m_cPreload.Add("media/UI/PetIconPrefab.dat");
            m_cPreload.Add("media/UI/EquipIconPrefab.dat");
            m_cPreload.Add("media/UI/TitleImgPrefab.dat");
            m_cPreload.Add("media/UI/HudPanel.dat");
            m_cPreload.Add("media/UI/HudFXPanel.dat");
        }
		
		public void AddPanel(string strPanelName, Panel panel)
		{
			Panel temp;
			if (m_cPanels.TryGetValue(strPanelName, out temp))
			{
				Log.Error("GUIPanelManager.AddPanel existed:" + strPanelName);
				return;
			}
			
			panel.transform.parent = transform;
			
			m_cPanels[strPanelName] = panel;
			// Dependencies are looked up by the panel's own asset name, so SetPanelName must be
			// called before AddPanel.
			AddPanelResUse(panel.GetPanelName());
		}
		
		public Panel TryGetPanel(string strPanelName)
		{
			Panel val;
			
			if (m_cPanels.TryGetValue(strPanelName, out val))			
				return val;
			
			return null;
		}
		
		public void Update()
		{
		    m_fCheckTime -= Time.deltaTime;
			if (m_fCheckTime < 0f)
			{
				m_fCheckTime = CHECK_INTERVAL;
				CheckAutoDestroyPanel();
			}
		}

		/// <summary>
		/// Disposable panels are gathered first and removed in a second loop, because removing from
		/// a Dictionary while enumerating it throws.
		/// </summary>
		public void CheckAutoDestroyPanel()
		{
			foreach (KeyValuePair<string, Panel> pair in m_cPanels)
			{
				Panel panel = pair.Value;
				
				if (panel.CanDispose())
				{
		            m_cInvalidPanels.Add(panel);					
				}				
			}

		    string strPanelName = string.Empty;
            foreach (Panel panel in m_cInvalidPanels )
            {
                strPanelName = panel.GetPanelName(); 
               
				if (m_bLog)
				{
					Log.Info("remove panel:" + strPanelName);
				}

				// Removal uses GetPanelName, which matches the registry key only when the panel
				// was added under its own asset name, as CreateUIPanel does.
				m_cPanels.Remove(strPanelName);
				panel.Dispose();
				
				RemovePanelResUse(strPanelName);
			}

            m_cInvalidPanels.Clear();
		}
		
		public void AddPanelResUse(string assetName)
		{
            List<string> deps = UIAssetData.Instance().GetDepData(assetName);
			foreach (string dep in deps)
			{
				AddResUseRef(dep);
			}
		}

		/// <summary>
		/// Deletions are batched in m_cInvalidRes, which is emptied at the end so the list can be
		/// reused on the next call.
		/// </summary>
		private void RemovePanelResUse(string assetName)
		{
            List<string> deps = UIAssetData.Instance().GetDepData(assetName);
            foreach (string dep in deps)
            {
                if (DecreaseUseCount(dep))
                {
                    if ( !IsPersistentAsset(dep))
                    {
                        m_cInvalidRes.Add(dep);
                    }
                }
            }

		    foreach (string res in m_cInvalidRes )
		    {
                VFS.AssetBundleManager.Instance().DeleteAsset(res, true);
				if ( m_bLog )
				{
					Log.Info("del res:" + res);
				}
		    }
            m_cInvalidRes.Clear();		
		}

		/// <summary>
		/// Example: a bundle used by two registered panels has a count of 2; disposing one panel
		/// brings it to 1, and the bundle is deleted only when the second panel goes.
		/// </summary>
		private void AddResUseRef(string dep)
		{
			int refCount = 0;
			if (m_cResRef.TryGetValue(dep, out refCount))
			{
				refCount ++;
			}
			else
			{
				refCount = 1;
			}
			m_cResRef[dep] = refCount;
		}
		
		//AssetBundle会在此之保存不会被销毁，它们不是UI的不需要保存
		private bool IsPersistentAsset(string strAssetName)
		{
		    return m_cPreload.Contains(strAssetName);
		}

		//返回true，说明应该销毁该asset
		private bool DecreaseUseCount(string strAssetName)
		{
			int count = 0;
			m_cResRef.TryGetValue(strAssetName, out count);
			// A missing or non-positive count is logged and still reported as releasable.
			if (count <= 0)
			{
				Log.Error("PanelManager.DecreaseUseCount use count <= 0," + strAssetName);
				return true;
			}

			count--;
			if (count == 0)
			{
				m_cResRef.Remove(strAssetName);
				return true;
			}

			m_cResRef[strAssetName] = count;
			return false;
		}
	}
}
