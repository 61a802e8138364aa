/*
 * Describes one asset request: its URL, its asset type, one result handler per type and up to
 * three caller values handed back with the result. The OnComplete overloads call the handler that
 * matches the loaded object's type, and OnFailed reports null to every handler that is set.
 * AutoCheckType infers a type from the URL when none was given, and Reset clears every field so a
 * pooled instance carries nothing over.
 */
using System;
using Engine.Pool;

namespace VFS
{
	public class AssetQueueInfo : SimplePool<AssetQueueInfo>, IPool<AssetQueueInfo>
	{
		public AssetBundleManager.AssetType assetType;

		public AssetBundleManager.LoadBundleFinish bundleHandle;

		public AssetBundleManager.LoadBytesFinish bytesHandle;

		public AssetBundleManager.LoadTextFinish textHandle;

		public AssetBundleManager.LoadTextureFinish textureHandle;

		public AssetBundleManager.LoadAudioFinish audioHandle;

		public object param1;

		public object param2;

		public object param3;

		public string url;

		/// <summary>
		/// Each OnComplete catches exceptions thrown by its handler and logs only the message, so a
		/// failing callback does not propagate into the loader.
		/// </summary>
		public void OnComplete(byte[] bytes)
		{
			try
			{
				if (bytesHandle != null)
				{
					bytesHandle(url, bytes, param1);
				}
			}
			catch (Exception ex)
			{
				Module.Log.Error("AssetQueueInfo.OnBytesCompletes error:" + ex.Message);
			}
		}

		public void OnComplete(string text)
		{
			try
			{
				if (textHandle != null)
				{
					textHandle(url, text, param1);
				}
			}
			catch (Exception ex)
			{
				Module.Log.Error("AssetQueueInfo.OnTextComplete error:" + ex.Message);
			}
		}

		public void OnComplete(UnityEngine.Texture2D texture)
		{
			try
			{
				if (textureHandle != null)
				{
					textureHandle(url, texture, param1);
				}
			}
			catch (Exception ex)
			{
				Module.Log.Error("AssetQueueInfo.OnTextureComplete error:" + ex.Message);
			}
		}

		public void OnComplete(UnityEngine.AudioClip audio)
		{
			try
			{
				if (audioHandle != null)
				{
					audioHandle(url, audio, param1);
				}
			}
			catch (Exception ex)
			{
				Module.Log.Error("AssetQueueInfo.OnAudioComplete error:" + ex.Message);
			}
		}

		public void OnComplete(UnityEngine.AssetBundle bundle)
		{
			try
			{
				if (bundleHandle != null)
				{
					bundleHandle(url, bundle, param1, param2, param3);
				}
			}
			catch (Exception ex)
			{
				Module.Log.Error("AssetQueueInfo.OnAssetBundle error:" + ex.Message);
			}
		}

		/// <summary>
		/// One try block covers all the handlers, so an exception in one skips every handler after
		/// it. The bytes handler receives null instead of param1.
		/// </summary>
		public void OnFailed()
		{
			try
			{
				if (bytesHandle != null)
				{
					bytesHandle(url, null, null);
				}
				if (textHandle != null)
				{
					textHandle(url, null, param1);
				}
				if (textureHandle != null)
				{
					textureHandle(url, null, param1);
				}
				if (bundleHandle != null)
				{
					bundleHandle(url, null, param1, param2, param3);
				}
				if (audioHandle != null)
				{
					audioHandle(url, null, param1);
				}
			}
			catch (Exception ex)
			{
				Module.Log.Error("AssetQueueInfo.OnFailed error:" + ex.Message);
			}
		}

		/// <summary>
		/// Fills in a type only while assetType still holds the enum's zero value. Extensions are
		/// matched anywhere in the URL and tested in the order text, bytes, texture, audio, then
		/// bundle. So "cfg/item.json" becomes TEXT, "a.bin.png" becomes BYTES because .bin is
		/// tested first, and "ui/main.ab" falls through to BUNDLE.
		/// </summary>
		public void AutoCheckType()
		{
			if (assetType != 0)
			{
				return;
			}
			if (url.IndexOf(".csv") != -1 || url.IndexOf(".json") != -1 || url.IndexOf(".txt") != -1)
			{
				assetType = AssetBundleManager.AssetType.TEXT;
			}
			else if (url.IndexOf(".bytes") != -1 || url.IndexOf(".bin") != -1)
			{
				assetType = AssetBundleManager.AssetType.BYTES;
			}
			else if (url.IndexOf(".jpg") != -1 || url.IndexOf(".png") != -1 || url.IndexOf(".jpeg") != -1)
			{
				assetType = AssetBundleManager.AssetType.TEXTURE2D;
			}
			else if (url.IndexOf(".mp3") != -1 || url.IndexOf(".ogg") != -1)
			{
				assetType = AssetBundleManager.AssetType.AUDIO;
			}
			else
			{
				assetType = AssetBundleManager.AssetType.BUNDLE;
			}
		}

		public AssetQueueInfo Reset()
		{
			assetType = AssetBundleManager.AssetType.UNKNOWN;
			bytesHandle = null;
			textHandle = null;
			bundleHandle = null;
			textureHandle = null;
			audioHandle = null;
			param1 = null;
			param2 = null;
			param3 = null;
			url = null;
			return this;
		}
	}
}
