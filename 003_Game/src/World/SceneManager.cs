/*
 * Drives scene switching, a global scene-darkening effect and random flash lighting, all applied
 * through the _LightmapTint shader vector. LoadScene unloads the current scene, gets the scene
 * bundle from cache or by async load, then starts an async level load named after the bundle file.
 * Update polls that operation each frame; when it finishes, Update sets up the default camera and
 * notifies listeners. UnloadScene notifies listeners, tears down the camera, weather object and
 * map object, and releases bundles judged removable. The darkening states and the flash timer both
 * feed changeScreenCoord, which combines brightness, flash scale and flash colour.
 */
using System;
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using VFS;
using Module;
using Data;
using Ark;

namespace World
{
	public class SceneManager : WorldSingleton<SceneManager>
	{
		/// <summary>
		/// Notified in insertion order before unload and when a load completes. AddListener keeps
		/// the entries unique.
		/// </summary>
		public List<SceneListener> _listeners = new List<SceneListener>();

		// colors
		private const short SCENE_COLOR_STATE_NORMAL = 0;
		private const short SCENE_COLOR_STATE_DARKEN = 1;
		private const short SCENE_COLOR_STATE_DRAK = 2;
		private const short SCENE_COLOR_STATE_BRIGHTEN = 3;
		/// <summary>
		/// Current scene brightness: 1 when normal, lowered towards
		/// GlobalValueData.SCENE_COLOR_MINEST while darkening.
		/// </summary>
		private float m_sceneColor = 1.0f;

        /// <summary>
        /// Flash multiplier applied on top of the brightness. A value of 0, or a zero flash power,
        /// leaves the flash out of the tint.
        /// </summary>
        private float m_flashScale = 1.0f;

		///////////

		private short m_sceneColorState;
		/// <summary>
		/// Seconds left in the fully dark state before brightening starts.
		/// </summary>
		private float m_sceneColorLastTime;
		/// <summary>
		/// Signed brightness change per second, negative while darkening and positive while
		/// brightening.
		/// </summary>
		private float m_sceneColorChangePerSecond;

		// flash light
		private const string WEATHER_FX_NAME = "WeatherFX";
		private const string FLASH_FX_NAME = "FlashFX";

		private GameObject m_lightAgent;

		private UnityEngine.Camera _currentCamera = null;

		/// <summary>
		/// Seconds left in the current flash, counted down from m_flashDuration.
		/// </summary>
		private float m_flashTime;
		/// <summary>
		/// Seconds until the next burst of flashes. It stays negative from the start of a burst
		/// until resetLightFlashCounter draws a new interval.
		/// </summary>
		private float m_nextFlashIntervalCount;
		private int m_flashTimes;

		/// <summary>
		/// Light power read from the scene's FlashLightFX. Zero disables the whole flash update.
		/// </summary>
		private float m_originFlashPower;
		private float m_flashMinInterval = 5f;
		private float m_flashRandomInterval = 25f;
		private int m_flashCountRange = 3;
		private const float m_flashDuration = 0.2f;
		private Vector4 m_flashColor = Vector4.one;
		private Vector4 m_currentColor = new Vector4();

		///////////

		private const int SCENE_LOAD_PRIORITY = 380;

		private uint m_currentSceneID;
		private float m_loadSceneTotalProgress;
		private AsyncOperation m_asyncOperation;
		private bool m_currentSceneLoaded;

		private string m_currentUrl;
        private bool m_canGC;

		public SceneManager()
		{
		}

		/// <summary>
		/// Per frame, this finishes a pending scene load, then advances the flash timer, then
		/// advances the darkening state.
		/// </summary>
		public override void Update(float elapsedTime)
		{
			_do_load_scene();
			updateWeatherFX(elapsedTime);
			updateSceneColor(elapsedTime);
		}

		public void AddListener(SceneListener listener)
		{
			if (listener == null) return;

			if (_listeners.IndexOf(listener) < 0)
			{
				_listeners.Add(listener);
			}
		}

		public void RemoveListener(SceneListener listener)
		{
			if (listener == null)
			{
				return;
			}

			_listeners.Remove(listener);
		}

		/// <summary>
		/// When the interval timer drops below zero, a flash starts at full power for 0.2 s and
		/// drops to half power in its second half. When it expires, either the next flash of the
		/// burst starts, or power goes to 0 and a new interval and flash count are drawn.
		/// </summary>
		private void updateWeatherFX(float elapsedTime)
		{
			if (m_originFlashPower == 0f)
			{
				return;
			}
			float scale = 1f;
			if (m_flashTime > 0f)
			{
				m_flashTime -= elapsedTime;
				if (m_flashTime <= 0f)
				{
					m_flashTimes--;
					if (m_flashTimes > 0)
					{
						changeLightPowerToNewState();
					}
					else
					{
						setLightPowerToOrgin();
						resetLightFlashCounter();
					}
				}
				else if (m_flashTime <= m_flashDuration * 0.5f)
				{
					// For example, with power 2 the flash scale is 2 for the first 0.1 s and then
					// 1 until the flash ends.
					scale = m_originFlashPower / 2f;
					changeLightPower(scale);
				}
			}
			if (m_nextFlashIntervalCount >= 0f)
			{
				m_nextFlashIntervalCount -= elapsedTime;
				if (m_nextFlashIntervalCount < 0f)
				{
					changeLightPowerToNewState();
				}
			}
		}

		private void clearLightFlash()
		{
			m_originFlashPower = 0f;
			m_flashScale = 1f;
			changeScreenCoord();
		}

		private void resetLightFlashCounter()
		{
			// The next burst comes after minInterval plus a random share of randomInterval, which
			// is 5 to 30 s with the defaults. It has 1 to countRange flashes, because the integer
			// Range excludes its upper bound.
			m_nextFlashIntervalCount = UnityEngine.Random.Range(0f, 1f) * m_flashRandomInterval + m_flashMinInterval;
			m_flashTimes = UnityEngine.Random.Range(1, m_flashCountRange + 1);
		}

		private void changeLightPowerToNewState()
		{
			m_flashTime = m_flashDuration;
			changeLightPower(m_originFlashPower);
		}

		private void setLightPowerToOrgin()
		{
			changeLightPower(0f);
		}

		/// <summary>
		/// Darkening lowers brightness at a fixed rate until it passes SCENE_COLOR_MINEST, where it
		/// is clamped. It then holds for SCENE_COLOR_DRAK_LAST_TIME seconds and rises again until
		/// it is clamped at 1 and the state returns to normal.
		/// </summary>
		private void updateSceneColor(float elapsedTime)
		{
			switch (m_sceneColorState)
			{
			case SCENE_COLOR_STATE_DARKEN:
				{
					float change = m_sceneColorChangePerSecond * elapsedTime;
					float newColor = m_sceneColor;
					newColor += change;
					if (newColor < Data.GlobalValueData.SCENE_COLOR_MINEST)
					{
						newColor = Data.GlobalValueData.SCENE_COLOR_MINEST;
						m_sceneColorState = SCENE_COLOR_STATE_DRAK;
						m_sceneColorLastTime = Data.GlobalValueData.SCENE_COLOR_DRAK_LAST_TIME;
						// The brightening rate is set on entering the dark state, so the
						// brightening case reuses m_sceneColorChangePerSecond as it stands. That
						// rate covers the span from the minimum to 1 in SCENE_COLOR_BRIGHTEN_TIME
						// seconds.
						m_sceneColorChangePerSecond = (1f - Data.GlobalValueData.SCENE_COLOR_MINEST) / Data.GlobalValueData.SCENE_COLOR_BRIGHTEN_TIME;
					}
					changeSceneColor(newColor);
				}
				break;

			case SCENE_COLOR_STATE_BRIGHTEN:
				{
					float change = m_sceneColorChangePerSecond * elapsedTime;
					float newColor = m_sceneColor;
					newColor += change;
					if (newColor > 1f)
					{
						newColor = 1f;
						m_sceneColorState = SCENE_COLOR_STATE_NORMAL;
					}
					changeSceneColor(newColor);
				}
				break;

			case SCENE_COLOR_STATE_DRAK:
				{
					m_sceneColorLastTime -= elapsedTime;
					if (m_sceneColorLastTime < 0f)
					{
						m_sceneColorState = SCENE_COLOR_STATE_BRIGHTEN;
					}
				}
				break;
			}
		}

		public void BeginDarkScene()
		{
			m_sceneColorState = SCENE_COLOR_STATE_DARKEN;
			// The rate is negative so that the span from 1 down to the minimum is covered in
			// SCENE_COLOR_DRAK_FADE_TIME seconds. For example, a minimum of 0.4 over 2 s gives
			// -0.3 per second.
			m_sceneColorChangePerSecond = -(1f - Data.GlobalValueData.SCENE_COLOR_MINEST) / Data.GlobalValueData.SCENE_COLOR_DRAK_FADE_TIME;
		}

		public void ResetDarkScene()
		{
			m_sceneColorState = SCENE_COLOR_STATE_NORMAL;
			changeSceneColor(1f);
		}

		void changeSceneColor(float newColor)
		{
			// Equal values skip the shader write.
			if (m_sceneColor == newColor) return;

			m_sceneColor = newColor;
			changeScreenCoord();
		}

		private void changeScreenCoord()
		{
			// The final tint is brightness times flash scale times flash colour per channel, with
			// alpha 1. For example, brightness 0.5, scale 2 and colour (1, 0.8, 0.6) give (1, 0.8,
			// 0.6, 1).
			float finalColor = m_sceneColor;
			bool flag = false;
			if (m_flashScale != 0f && m_originFlashPower != 0f)
			{
				flag = true;
				finalColor *= m_flashScale;
			}
			m_currentColor.Set(finalColor, finalColor, finalColor, 1f);
			if (flag)
			{
				m_currentColor.x *= m_flashColor.x;
				m_currentColor.y *= m_flashColor.y;
				m_currentColor.z *= m_flashColor.z;
			}
			Shader.SetGlobalVector("_LightmapTint", m_currentColor);
		}

		private void changeLightPower(float newScale)
		{
			if (m_flashScale == newScale) return;

			m_flashScale = newScale;
			changeScreenCoord();
		}

		/// <summary>
		/// Asking for the current scene id does nothing. Otherwise the old scene is unloaded and
		/// the load state is reset. If the id has no MapDisplay entry, the new id is kept but
		/// nothing loads, so IsLoaded stays false.
		/// </summary>
		public void LoadScene(uint sceneID)
		{
			if (m_currentSceneID == sceneID) return;

			UnloadScene();

			m_currentSceneID = sceneID;
			m_loadSceneTotalProgress = 0f;
			m_asyncOperation = null;
			m_currentSceneLoaded = false;

			MapDisplay mapDisplayTemplate = MapDisplayData.Instance().GetMapDisplay((ushort)sceneID);

			if (mapDisplayTemplate == null)
			{
				return;
			}

			m_currentUrl = mapDisplayTemplate.Resource;
			ResetDarkScene();

			// A cached bundle skips the async fetch and goes straight to the completion handler.
			// Otherwise the loader reports progress into m_loadSceneTotalProgress.
			AssetBundle bundle = AssetBundleManager.Instance().GetAssetBundle(m_currentUrl, false);

			if (bundle != null)
			{
				OnLoadBundleComplete(m_currentUrl, bundle, null, null, null);
			}
			else
			{
				AssetLoadManager.Instance().LoadBundle(m_currentUrl, OnLoadBundleComplete, null, null, null, OnLoadBundleProgress, SCENE_LOAD_PRIORITY, false);
			}
		}

		/// <summary>
		/// The scene id is set to 0 first, and listeners are told before anything is destroyed.
		/// </summary>
		public void UnloadScene()
		{
			m_currentSceneID = 0;

			for (int i = 0; i < _listeners.Count; i++)
			{
				_listeners[i].OnScenePreUnload();
			}

			// unload scene
			CameraManager.Instance().Clear();
			unloadWeatherFX();
			GameObject o = GameObject.Find("Map");
			if (o != null)
			{
                Engine.ResourceManager.Instance().DestroyObject(o, false);
			}

			clearLightFlash();

			CollectAssetBundle();
            // The current scene bundle is deleted unless its path contains the fixed name checked
            // here.
            if (string.IsNullOrEmpty(m_currentUrl) == false && m_currentUrl.Contains("508.dat") == false)
            {
                AssetBundleManager.Instance().DeleteAsset(m_currentUrl, true);
            }
			// Runs a full managed collection after the bundles are released.
			GC.Collect();
		}

        public void SetCanGC(bool canGC)
        {
            m_canGC = canGC;
        }

		private HashSet<string> m_usingResource = new HashSet<string>();

		/// <summary>
		/// Does nothing until SetCanGC(true) has been called. Otherwise it rebuilds the in-use path
		/// set from the texture listeners, the audio system and the entity manager, then lets
		/// AssetBundleManager drop every bundle for which isRemovableResource returns true.
		/// </summary>
		public void CollectAssetBundle()
		{
			if (false == m_canGC)
			{
				return;
			}

			m_usingResource.Clear();

			FillUsingTexture();

            //获取所有正在使用的资源路径
            Engine.Audio.AudioSystem.Instance().CollectUsePath(m_usingResource);
            Engine.EntityManager.Instance().CollectUsePath(m_usingResource);

			AssetBundleManager.Instance().ClearAssets(isRemovableResource, true);			
		}

		private void FillUsingTexture()
		{
			foreach (IUsingTextureListener iter in m_UsingTextuerListeners)
			{
				iter.AppendUsingTexture(m_usingResource);
			}
		}

		List<IUsingTextureListener> m_UsingTextuerListeners = new List<IUsingTextureListener>();

		public void AppendUsingTexuterListener(IUsingTextureListener listener)
		{
			if (m_UsingTextuerListeners.Contains(listener))
			{
				return;
			}
			m_UsingTextuerListeners.Add(listener);
		}

		public void RemoveUsingTextureListener(IUsingTextureListener listener)
		{
			int index = m_UsingTextuerListeners.IndexOf(listener);
			if (index == -1)
			{
				return;
			}
			m_UsingTextuerListeners.RemoveAt(index);
		}
		
		/// <summary>
		/// Only paths under /Entity/, /Audio/ or /UI/Map/ can be removed; any other path is kept.
		/// Entity and audio paths survive if they are static or in use, and map UI paths survive
		/// only if in use. A removable audio path also has its clip deleted here.
		/// </summary>
		bool isRemovableResource(string url)
		{
            if (url.Contains("/Entity/"))
            {
                if (m_staticResource.Contains(url))
                {
                    return false;
                }
                if (m_usingResource.Contains(url))
                {
                    return false;
                }
                return true;
            }

            if (url.Contains("/Audio/"))
            {
                if (m_staticResource.Contains(url))
                {
                    return false;
                }
                if (m_usingResource.Contains(url))
                {
                    return false;
                }
                //网页游戏的页面式切换模式会导致音频全部销毁，在下次播放的时，如被销毁的音频，在游戏内的场景中（此时页面已在池中缓存）变会发生该问题：音频文会重新加载一次导致assetbundle冲突这里针对音频这种依赖性极强的资源做一个断点
                AssetBundleManager.Instance().DeleteAudioClip(url);
                return true;
            }

		    if (url.Contains("/UI/Map/"))
		    {
		        if (m_usingResource.Contains(url))
		        {
		            return false;
		        }
		        return true;
		    }

			return false;
		}

        HashSet<string> m_staticResource = new HashSet<string>();
        /// <summary>
        /// Replaces, rather than adds to, the set of paths protected from removal.
        /// </summary>
        public void AppendStaticSkillFx(HashSet<string> skillFx)
        {
            m_staticResource.Clear();

            m_staticResource.UnionWith(skillFx);

        }

		/// <summary>
		/// Does nothing when the current id has no MapDisplay entry, as after an unload has set the
		/// id to 0. Otherwise it unloads and then deletes the scene bundle whatever its name.
		/// </summary>
		public void UnloadSceneWithCache()
		{
			MapDisplay mapDisplayTemplate = MapDisplayData.Instance().GetMapDisplay((ushort)m_currentSceneID);

			if (mapDisplayTemplate == null)
			{
				return;
			}

			UnloadScene();

			AssetBundleManager.Instance().DeleteAsset(mapDisplayTemplate.Resource, true);
		}

		private void OnLoadBundleProgress(float progress)
		{
			m_loadSceneTotalProgress = progress;
		}

		/// <summary>
		/// A completion for a URL other than the current one is logged and ignored, so a bundle
		/// that arrives after a newer LoadScene does not start the old level.
		/// </summary>
		private void OnLoadBundleComplete(string url, AssetBundle asset, object tag1, object tag2, object tag3)
		{
			if (asset == null)
			{
				Log.Error("SceneManager.OnLoadBundleComplete() asset == null");
				return;
			}

			if (m_currentUrl != url)
			{
				Log.Error("SceneManager.OnLoadBundleComplete invalid url");
				return;
			}

			m_loadSceneTotalProgress = 1f;

			MapDisplay mapDisplayTemplate = MapDisplayData.Instance().GetMapDisplay((ushort)m_currentSceneID);

			if (mapDisplayTemplate != null)
			{
				// The scene name is the resource file name with the directory removed and
				// everything from the first dot dropped. For example, Maps/forest.dat gives
				// forest.
				string sceneName = mapDisplayTemplate.Resource.Substring(mapDisplayTemplate.Resource.LastIndexOf('/') + 1);
				sceneName = sceneName.Substring(0, sceneName.IndexOf('.'));
				m_asyncOperation = UnityEngine.Application.LoadLevelAsync(sceneName);
			}
		}

		/// <summary>
		/// Bundle progress counts for 30% and level progress for 70%, plus 0.01, but 0 is reported
		/// until the level operation shows progress. For example, bundle 1 and level 0.5 give 0.3 +
		/// 0.35 + 0.01 = 0.66.
		/// </summary>
		public float GetLoadProgress()
		{
			float tmpProgress = (m_asyncOperation == null) ? 0f : m_asyncOperation.progress;
			if (tmpProgress == 0f)
			{
				return 0f;
			}
			return m_loadSceneTotalProgress * 0.3f + tmpProgress * 0.7f + 0.01f;
		}

		/// <summary>
		/// Parents the scene's weather object to the main camera at zero local offset and rotation.
		/// If a FlashLightFX component is present, its flash settings are copied and the flash
		/// timer is started. Without one, flash power keeps its current value, which is 0 after an
		/// unload.
		/// </summary>
		public void FindWeatherFX()
		{
			if (_currentCamera == null)
			{
				_currentCamera = UnityEngine.Camera.main;
			}

			m_lightAgent = GameObject.Find(WEATHER_FX_NAME);
			if (m_lightAgent != null && _currentCamera != null)
			{
				m_lightAgent.transform.parent = _currentCamera.transform;
				m_lightAgent.transform.localPosition = Vector3.zero;
				m_lightAgent.transform.localRotation = Quaternion.identity;
			}

			GameObject lightFlash = GameObject.Find(FLASH_FX_NAME);
			if (lightFlash != null)
			{
				FlashLightFX flashfx = lightFlash.GetComponent<FlashLightFX>();
				if (flashfx != null)
				{
					m_originFlashPower = flashfx.lightPower;
					m_flashMinInterval = flashfx.minInterval;
					m_flashRandomInterval = flashfx.randomInterval;
					m_flashCountRange = flashfx.countRange;
					Color c = flashfx.color;
					m_flashColor.Set(c.r, c.g, c.b, 1f);
					resetLightFlashCounter();
				}
			}
		}

		private void unloadWeatherFX()
		{
			if (m_lightAgent != null)
			{
				m_lightAgent.transform.parent = null;
	            Engine.ResourceManager.Instance().DestroyObject(m_lightAgent, false);
			}
		}

		/// <summary>
		/// Runs once per load. After the level operation finishes, the loaded flag stops further
		/// checks until the next LoadScene clears it.
		/// </summary>
		private void _do_load_scene()
		{
			if (m_currentSceneLoaded) return;

			if (m_asyncOperation != null && m_asyncOperation.isDone)
			{
				m_currentSceneLoaded = true;

				//Show default camera
				CameraManager.Instance().Init();
				CameraManager.Instance().UseCamera("Camera_Default", null, -1f, 0f);

				for (int i = 0; i < _listeners.Count; i++)
				{
					_listeners[i].OnSceneLoaded();
				}
			}
		}

		public uint GetMapID()
		{
			return m_currentSceneID;
		}

		public bool IsLoaded()
		{
			return m_currentSceneLoaded;
		}
	}
}
