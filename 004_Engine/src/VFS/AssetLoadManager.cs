/*
 * Queues asset load requests as pooled AssetLoadHelper batches and keeps them in a list sorted by
 * ascending priority value. Each batch is handed to an AssetBundleManager download queue once an
 * idle queue of its kind exists. Batches come either from Enqueue followed by LoadCurQueue, or
 * from the LoadAssets family and the typed LoadBundle, LoadBytes, LoadText, LoadTexture and
 * LoadAudio wrappers, which end in AddAssetHelper. CheckNext does the dispatching: once from
 * Start, then from Update after any add or completion. It holds a batch back while any of its URLs
 * is in flight, so each dispatched batch must come back through OnAssetsLoadComplete to release
 * its URLs.
 */
using System.Collections.Generic;
using Engine;
using Engine.Pool;
using UnityEngine;

namespace VFS
{
	public sealed class AssetLoadManager : MonoBehaviour
	{
		/// <summary>
		/// Smaller values are dispatched earlier, so batches given SKELETON_PRIORITY (400) go ahead
		/// of SKINMESH_PRIORITY (401), which go ahead of this default of 500.
		/// </summary>
		public const int DEFAULT_PRIORITY = 500;

		public const int SKELETON_PRIORITY = 400;

		public const int SKINMESH_PRIORITY = 401;

		/// <summary>
		/// Set in Awake, so Instance() returns null until this component has awoken.
		/// </summary>
		private static AssetLoadManager _instance;

		/// <summary>
		/// Fetched in Start; while it is null CheckNext returns at once, so batches added before
		/// Start wait for the CheckNext call at the end of Start.
		/// </summary>
		private AssetBundleManager _bundleMgr;

		private bool _verbose;

		/// <summary>
		/// Pending batches not yet handed to the bundle manager, kept sorted by ascending priority
		/// with insertion order preserved among equal priorities.
		/// </summary>
		private List<AssetLoadHelper> _allAssetHelper;

		/// <summary>
		/// Set by AddAssetHelper and OnAssetsLoadComplete, so CheckNext runs at most once per frame
		/// no matter how many requests arrive in that frame.
		/// </summary>
		private bool _canCheckNext;

		/// <summary>
		/// Batch being filled by Enqueue; LoadCurQueue submits it and replaces it with a fresh
		/// pooled helper. It is taken from the pool by the field initializer, before Awake runs.
		/// </summary>
		private AssetLoadHelper _curAssetHelper = SimplePool<AssetLoadHelper>.FromPool();

		/// <summary>
		/// Maps the URL of every asset in a dispatched batch to the download queue index it went
		/// to; a URL present here blocks any other batch that contains it.
		/// </summary>
		private Dictionary<string, int> _assetLoadQueue = new Dictionary<string, int>();

		public static AssetLoadManager Instance()
		{
			return _instance;
		}

		private void Awake()
		{
			_instance = this;
			_allAssetHelper = new List<AssetLoadHelper>();
			_curAssetHelper.isDepQueue = true;
		}

		private void Start()
		{
			_bundleMgr = AssetBundleManager.Instance();
			CheckNext();
		}

		private void Update()
		{
			if (_canCheckNext)
			{
				_canCheckNext = false;
				CheckNext();
			}
		}

		public void SetVerbose(bool value)
		{
			_verbose = value;
		}

		/// <summary>
		/// Only adds the non-empty paths to the current batch; nothing loads until LoadCurQueue
		/// submits it.
		/// </summary>
		public void Enqueue(List<string> rawAssets)
		{
			foreach (string rawAsset in rawAssets)
			{
				if (string.IsNullOrEmpty(rawAsset))
				{
					Module.Log.Error("AssetLoadManager.Enqueue empty text");
					continue;
				}
				if (_verbose)
				{
					Module.Log.Info("AssetLoadManager.Enqueue " + rawAsset);
				}
				_curAssetHelper.Enqueue(rawAsset);
			}
		}

		public void Enqueue(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				Module.Log.Error("AssetLoadManager.Enqueue empty");
				return;
			}
			_curAssetHelper.Enqueue(path);
		}

		/// <summary>
		/// Unlike the LoadAssets overloads, isDepQueue defaults to true here.
		/// </summary>
		public void LoadCurQueue(AssetBundleManager.LoadProgress progress = null, bool isDepQueue = true)
		{
			_curAssetHelper.progress = progress;
			_curAssetHelper.isDepQueue = isDepQueue;
			AddAssetHelper(_curAssetHelper);
			_curAssetHelper = SimplePool<AssetLoadHelper>.FromPool();
		}

		/// <summary>
		/// A null or empty list returns without calling progress, and empty paths inside the list
		/// are logged and skipped.
		/// </summary>
		public void LoadAssets(List<string> assets, AssetBundleManager.LoadProgress progress = null, int priority = 500, bool isDepQueue = false)
		{
			if (assets == null)
			{
				return;
			}
			if (assets.Count == 0)
			{
				return;
			}
			AssetLoadHelper assetLoadHelper = SimplePool<AssetLoadHelper>.FromPool();
			assetLoadHelper.priority = priority;
			foreach (string asset in assets)
			{
				if (string.IsNullOrEmpty(asset))
				{
					Module.Log.Error("AssetLoadManager.LoadAssets empty");
					continue;
				}
				if (_verbose)
				{
					Module.Log.Info("AssetLoadManager.LoadAssets :" + asset);
				}
				assetLoadHelper.Enqueue(asset);
			}
			assetLoadHelper.progress = progress;
			assetLoadHelper.isDepQueue = isDepQueue;
			AddAssetHelper(assetLoadHelper);
		}

		public void LoadAssets(string assets, AssetBundleManager.LoadProgress progress = null, int priority = 500)
		{
			if (string.IsNullOrEmpty(assets))
			{
				Module.Log.Error("AssetLoadManager.LoadAssets empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadAssets :" + assets);
			}
			AssetLoadHelper assetLoadHelper = SimplePool<AssetLoadHelper>.FromPool();
			assetLoadHelper.priority = priority;
			assetLoadHelper.Enqueue(assets);
			assetLoadHelper.progress = progress;
			AddAssetHelper(assetLoadHelper);
		}

		/// <summary>
		/// Entries go straight into the batch data, keeping their own types and handlers. An empty
		/// list reports progress 1 at once, a null list returns silently, and null entries are
		/// dropped.
		/// </summary>
		public void LoadAssets(List<AssetQueueInfo> assets, AssetBundleManager.LoadProgress progress = null, int priority = 500)
		{
			if (assets == null)
			{
				return;
			}
			if (assets.Count == 0)
			{
				if (progress != null)
				{
					progress(1f);
				}
				return;
			}
			AssetLoadHelper assetLoadHelper = SimplePool<AssetLoadHelper>.FromPool();
			assetLoadHelper.priority = priority;
			foreach (AssetQueueInfo asset in assets)
			{
				if (asset != null)
				{
					if (string.IsNullOrEmpty(asset.url))
					{
						Module.Log.Error("AssetLoadManager.LoadAssets empty");
						continue;
					}
					if (_verbose)
					{
						Module.Log.Info("AssetLoadManager.LoadAssets assetName:" + asset.url);
					}
					assetLoadHelper.data.Add(asset);
				}
			}
			assetLoadHelper.progress = progress;
			AddAssetHelper(assetLoadHelper);
		}

		/// <summary>
		/// Each typed loader below funnels through here. An entry with an empty URL reports
		/// progress 1 before being rejected, while a null entry returns without any callback.
		/// </summary>
		public void LoadAssets(AssetQueueInfo asset, AssetBundleManager.LoadProgress progress = null, int priority = 500, bool isDepQueue = false)
		{
			if (asset == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(asset.url))
			{
				if (progress != null)
				{
					progress(1f);
				}
				Module.Log.Error("AssetLoadManager.LoadAssets empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadAssets load assets:" + asset.url);
			}
			AssetLoadHelper assetLoadHelper = SimplePool<AssetLoadHelper>.FromPool();
			assetLoadHelper.isDepQueue = isDepQueue;
			assetLoadHelper.priority = priority;
			assetLoadHelper.Enqueue(asset);
			assetLoadHelper.progress = progress;
			AddAssetHelper(assetLoadHelper);
		}

		/// <summary>
		/// Wraps the path in a pooled BUNDLE entry carrying up to three caller values, which
		/// AssetQueueInfo hands back to finish together with the bundle.
		/// </summary>
		public void LoadBundle(string asset, AssetBundleManager.LoadBundleFinish finish, object param1 = null, object param2 = null, object param3 = null, AssetBundleManager.LoadProgress progress = null, int priority = 500, bool isDepQueue = false)
		{
			if (string.IsNullOrEmpty(asset))
			{
				Module.Log.Error("AssetLoadManager.LoadBundle empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadBundle load assets:" + asset);
			}
			AssetQueueInfo assetQueueInfo = SimplePool<AssetQueueInfo>.FromPool();
			assetQueueInfo.assetType = AssetBundleManager.AssetType.BUNDLE;
			assetQueueInfo.url = asset;
			assetQueueInfo.param1 = param1;
			assetQueueInfo.param2 = param2;
			assetQueueInfo.param3 = param3;
			assetQueueInfo.bundleHandle = finish;
			LoadAssets(assetQueueInfo, progress, priority, isDepQueue);
		}

		/// <summary>
		/// Unlike the text, texture and audio loaders, this one takes no param1 to pass back to the
		/// handler.
		/// </summary>
		public void LoadBytes(string asset, AssetBundleManager.LoadBytesFinish finish, AssetBundleManager.LoadProgress progress = null, int priority = 500)
		{
			if (string.IsNullOrEmpty(asset))
			{
				Module.Log.Error("AssetLoadManager.LoadBytes empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadBytes :" + asset);
			}
			AssetQueueInfo assetQueueInfo = SimplePool<AssetQueueInfo>.FromPool();
			assetQueueInfo.assetType = AssetBundleManager.AssetType.BYTES;
			assetQueueInfo.url = asset;
			assetQueueInfo.bytesHandle = finish;
			LoadAssets(assetQueueInfo, progress, priority);
		}

		/// <summary>
		/// The TEXT, TEXTURE2D and AUDIO loaders share one pattern: each sets only the handler
		/// field for its own type and then goes through LoadAssets.
		/// </summary>
		public void LoadText(string asset, AssetBundleManager.LoadTextFinish finish, AssetBundleManager.LoadProgress progress = null, object param1 = null, int priority = 500)
		{
			if (string.IsNullOrEmpty(asset))
			{
				Module.Log.Error("AssetLoadManager.LoadText empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadText :" + asset);
			}
			AssetQueueInfo assetQueueInfo = SimplePool<AssetQueueInfo>.FromPool();
			assetQueueInfo.assetType = AssetBundleManager.AssetType.TEXT;
			assetQueueInfo.url = asset;
			assetQueueInfo.param1 = param1;
			assetQueueInfo.textHandle = finish;
			LoadAssets(assetQueueInfo, progress, priority);
		}

		public void LoadTexture(string asset, AssetBundleManager.LoadTextureFinish finish, AssetBundleManager.LoadProgress progress = null, object param1 = null, int priority = 500)
		{
			if (string.IsNullOrEmpty(asset))
			{
				Module.Log.Error("AssetLoadManager.LoadTexture empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadTexture :" + asset);
			}
			AssetQueueInfo assetQueueInfo = SimplePool<AssetQueueInfo>.FromPool();
			assetQueueInfo.assetType = AssetBundleManager.AssetType.TEXTURE2D;
			assetQueueInfo.url = asset;
			assetQueueInfo.param1 = param1;
			assetQueueInfo.textureHandle = finish;
			LoadAssets(assetQueueInfo, progress, priority);
		}

		public void LoadAudio(string asset, AssetBundleManager.LoadAudioFinish finish, AssetBundleManager.LoadProgress progress = null, object param1 = null, int priority = 500)
		{
			if (string.IsNullOrEmpty(asset))
			{
				Module.Log.Error("AssetLoadManager.LoadAudio empty");
				return;
			}
			if (_verbose)
			{
				Module.Log.Info("AssetLoadManager.LoadAudio:" + asset);
			}
			AssetQueueInfo assetQueueInfo = SimplePool<AssetQueueInfo>.FromPool();
			assetQueueInfo.assetType = AssetBundleManager.AssetType.AUDIO;
			assetQueueInfo.url = asset;
			assetQueueInfo.param1 = param1;
			assetQueueInfo.audioHandle = finish;
			LoadAssets(assetQueueInfo, progress, priority);
		}

		/// <summary>
		/// Returns the queue index recorded for the URL, or -1 when the URL is not in flight.
		/// </summary>
		private int GetAssetLoadQueue(string value)
		{
			int value2 = -1;
			if (!_assetLoadQueue.TryGetValue(value, out value2))
			{
				return -1;
			}
			return value2;
		}

		private bool IsLoadingAsset(string value)
		{
			return GetAssetLoadQueue(value) != -1;
		}

		/// <summary>
		/// Returns true as soon as one URL of the batch is in flight; a null or empty batch never
		/// counts as loading.
		/// </summary>
		private bool IsLoadingAsset(AssetLoadHelper loadHelper)
		{
			if (loadHelper == null)
			{
				return false;
			}
			List<AssetQueueInfo> data = loadHelper.data;
			if (data == null || data.Count == 0)
			{
				return false;
			}
			foreach (AssetQueueInfo item in data)
			{
				if (IsLoadingAsset(item.url))
				{
					return true;
				}
			}
			return false;
		}

		private void RemoveLoadingAsset(string value)
		{
			_assetLoadQueue.Remove(value);
		}

		/// <summary>
		/// Releases every URL of the batch, which lets pending batches that share those URLs be
		/// dispatched.
		/// </summary>
		private void RemoveLoadingAsset(AssetLoadHelper loadHelper)
		{
			if (loadHelper == null)
			{
				return;
			}
			List<AssetQueueInfo> data = loadHelper.data;
			if (data == null || data.Count == 0)
			{
				return;
			}
			foreach (AssetQueueInfo item in data)
			{
				RemoveLoadingAsset(item.url);
			}
		}

		/// <summary>
		/// When a URL repeats, the first recorded queue index is kept.
		/// </summary>
		private void AppendLoadQueue(string value, int queue)
		{
			if (!_assetLoadQueue.ContainsKey(value))
			{
				_assetLoadQueue[value] = queue;
			}
		}

		private void AppendLoadQueue(AssetLoadHelper loadHelper, int queue)
		{
			// -1 is the not-loading sentinel of GetAssetLoadQueue, so storing it would make the
			// URL look idle even though it is present.
			if (loadHelper != null && queue != -1)
			{
				List<AssetQueueInfo> data = loadHelper.data;
				if (data != null && data.Count != 0)
				{
					foreach (AssetQueueInfo item in data)
					{
						AppendLoadQueue(item.url, queue);
					}
				}
			}
		}

		/// <summary>
		/// Walks the pending batches in priority order and dispatches every one that has an idle
		/// queue of its kind and no URL in flight. A blocked batch is skipped rather than ending
		/// the walk, so a later batch can go ahead of an earlier one.
		/// </summary>
		private void CheckNext()
		{
			if (_bundleMgr == null)
			{
				return;
			}
			if (_allAssetHelper.Count == 0)
			{
				return;
			}
			try
			{
				// num follows the live list length, so the removal and reinsertion below keep the
				// loop bound in step.
				int num = _allAssetHelper.Count;
				AssetLoadHelper assetLoadHelper = null;
				int i = 0;
				for (; i < num; i++)
				{
					if (i >= _allAssetHelper.Count)
					{
						break;
					}
					assetLoadHelper = _allAssetHelper[i];
					if (assetLoadHelper == null)
					{
						continue;
					}
					// The lookup depends on each batch's isDepQueue flag, so one batch can find an
					// idle queue while its neighbour does not.
					AssetDownloadQueue idleQueue = _bundleMgr.GetIdleQueue(assetLoadHelper.isDepQueue);
					if (!(idleQueue == null) && !IsLoadingAsset(assetLoadHelper))
					{
						// The index steps back after the removal so that the loop's i++ lands on
						// the element that shifted into this slot. Example: removing at i=2 makes
						// i=1, and the next pass reads index 2 again.
						_allAssetHelper.RemoveAt(i);
						num--;
						i--;
						// URLs are recorded before LoadQueue and are undone if the bundle manager
						// refuses the batch.
						AppendLoadQueue(assetLoadHelper, idleQueue.queueIndex);
						if (!_bundleMgr.LoadQueue(assetLoadHelper.isDepQueue, assetLoadHelper))
						{
							RemoveLoadingAsset(assetLoadHelper);
							// i was decremented, so i + 1 is the batch's old slot; moving i and
							// num past it keeps a refused batch from being retried in the same
							// pass.
							_allAssetHelper.Insert(i + 1, assetLoadHelper);
							i++;
							num++;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				// An exception ends this pass, and the remaining batches wait until _canCheckNext
				// is set again.
				Module.Log.Error("AssetLoadManager.CheckNext " + ex.Message);
			}
		}

		/// <summary>
		/// Frees the batch's URLs and returns the helper to the pool, so the caller must not keep
		/// using it; it then schedules a dispatch pass for the next Update.
		/// </summary>
		public void OnAssetsLoadComplete(AssetLoadHelper helper)
		{
			RemoveLoadingAsset(helper);
			SimplePool<AssetLoadHelper>.ToPool(helper);
			_canCheckNext = true;
		}

		private void CheckInvalid()
		{
			for (int i = 1; i < _allAssetHelper.Count; i++)
			{
				if (_allAssetHelper[i].IsInvalid())
				{
					Module.Log.Error("IsInvalide");
					break;
				}
			}
		}

		/// <summary>
		/// Inserts the batch after the last pending batch whose priority is less than or equal to
		/// its own, which keeps FIFO order among equal priorities. Example: with pending 400, 500,
		/// 500, a new 401 scans back to the 400 at index 0 and goes in at index 1; a new 300
		/// matches nothing and goes in at index 0.
		/// </summary>
		private void AddAssetHelper(AssetLoadHelper helper)
		{
			if (helper == null)
			{
				return;
			}
			// A priority of 0 is treated as unset and becomes 500.
			if (helper.priority == 0)
			{
				helper.priority = DEFAULT_PRIORITY;
			}
			int num = -1;
			num = _allAssetHelper.Count - 1;
			for (; num >= 0; num--)
			{
				AssetLoadHelper assetLoadHelper = _allAssetHelper[num];
				if (assetLoadHelper != null && helper.priority >= assetLoadHelper.priority)
				{
					num++;
					break;
				}
			}
			if (num < 0)
			{
				num = 0;
			}
			_allAssetHelper.Insert(num, helper);
			_canCheckNext = true;
		}

		/// <summary>
		/// Empties only the pending list; batches already dispatched and their entries in
		/// _assetLoadQueue are left as they are.
		/// </summary>
		public void Clear()
		{
			_allAssetHelper.Clear();
		}
	}
}
