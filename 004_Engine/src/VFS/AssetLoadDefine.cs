/*
 * Downloads a batch of assets one at a time on a Unity component and reports progress for the
 * whole batch. A caller fills an AssetLoadHelper with AssetQueueInfo entries and passes it to
 * AssetDownloadQueue.LoadQueue, which copies the entries into its queue and calls Resume. Resume
 * takes the next entry through ProcessNext, which skips entries the AssetBundleManager already
 * reports complete and otherwise starts the shared AssetDownloader as a coroutine; Update pumps
 * that downloader while a batch is running. The downloader's typed finish callbacks store each
 * result in the AssetBundleManager under its url and hand it to the current entry, and its
 * complete or failed callback calls Resume again, until an empty queue fires the helper's
 * OnDownloadComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Module;
using Engine.Pool;

namespace VFS
{
    
	//资源下载队列，一个队列加载一种类型的队列，暂时不支持一个队列加载多种类型的资源
	public class AssetDownloadQueue : MonoBehaviour
	{
        //下载队列的类型
        public enum LoadQueueType : byte
        {
            /// <summary>
            /// INVALID is the zero default, so a queue whose SetQueueInfo never ran returns false
            /// from both IsDepQueue and IsIndepQueue.
            /// </summary>
            INVALID = 0,
            //有依赖关系的资源
            Dep = 1,
            //无依赖关系独立的资源
            Indep = 2,
        }

        //资源下载队列的类型
        private LoadQueueType _queueType;
        //当前队列下载assetBundle的下载器
        private AssetDownloader _downloader;
        //资源管理对象
        private AssetBundleManager _bundleMgr = null;
        //队列索引值，相同类型队列下的第几个队列，目前只有依赖队列有多个，此值暂时没有使用
        private int _queueIndex = 0;
        //需要加载的资源队列
        private Queue<AssetQueueInfo> _assetLoadQueue;
        //正在加载的资源
        private AssetQueueInfo _curLoadAsset;
        //加载资源的信息
        private AssetLoadHelper _assetLoadHelper;
        //当前加载队列的进度通知函数
        private AssetBundleManager.LoadProgress _curProgressHandle;
        //加载队列状态
        private bool _isWorking = false;
        //是否开启详细日志，主要用于开发阶段bug定位和发现过程
        private bool _verbose = false;
        //加载队列的总长度
        private int _queueLength = 0;
        //加载队列当前已经执行的比率
        private float _curLoadRatio = 0.0f;
        /// <summary>
        /// Leaves the queue, downloader and manager unset; SetQueueInfo must run before LoadQueue,
        /// because _assetLoadQueue is only created there.
        /// </summary>
        public AssetDownloadQueue()
        {
        }
        public AssetDownloadQueue(AssetBundleManager mgr, LoadQueueType type)
        {
            SetQueueInfo(mgr, type);
        }
        public int queueIndex
        {
            get
            {
                return _queueIndex;
            }
            set
            {
                _queueIndex = value;
            }
        }
        /// <summary>
        /// Builds a fresh downloader and wires all its callbacks to this queue, so every download
        /// result comes back through the handlers below. Calling it again drops the previous
        /// downloader and any entries still queued.
        /// </summary>
        public void SetQueueInfo(AssetBundleManager mgr, LoadQueueType type)
        {
            _bundleMgr = mgr;
            _queueType = type;
            _downloader = new AssetDownloader();
            _downloader.completeHandle = new AssetBundleManager.LoadComplete(OnLoadOneComplete);
            _downloader.progressHandle = new AssetBundleManager.LoadProgress(OnLoadOneProgress);
            _downloader.failedHandle = new AssetBundleManager.LoadFailed(OnLoadOneFailed);
            _downloader.loadBundleHandle = new AssetBundleManager.LoadBundleFinish(OnLoadBundleFinish);
            _downloader.loadBytesHandle = new AssetBundleManager.LoadBytesFinish(OnLoadBytesFinish);
            _downloader.loadTextHandle = new AssetBundleManager.LoadTextFinish(OnLoadTextFinish);
            _downloader.loadTextureHandle = new AssetBundleManager.LoadTextureFinish(OnLoadTextureFinish);
            _downloader.loadAudioHandle = new AssetBundleManager.LoadAudioFinish(OnLoadAudioFinish);
            _assetLoadQueue = new Queue<AssetQueueInfo>();
        }
		
		#region MonoBehaviour function
		// Update is called once per frame
		public void Update ()
		{
            // The downloader is only pumped while a batch is in progress; once the last entry is
            // done, Resume clears _isWorking and pumping stops.
            if (!IsWorking())
            {
                return;
            }
            if (_downloader != null)
            {
                _downloader.Update();
            }
		}
        public void SetVerbose(bool value)
        {
            if (_verbose == value)
            {
                return;
            }
            // Passed on to the downloader; Resume also uses this flag to capture the url of the
            // entry it is about to start.
            _verbose = value;
            if (_downloader != null)
            {
                _downloader.SetVerbose(value);
            }
        }
		#endregion



        public bool IsDepQueue()
        {
            return _queueType == LoadQueueType.Dep;
        }

        public bool IsIndepQueue()
        {
            return _queueType == LoadQueueType.Indep;
        }

        public bool IsWorking()
        {
            return _isWorking;
        }

        /// <summary>
        /// Returns false and changes nothing if a batch is already running or the helper is null.
        /// Entries are added by reference, so the queue and loadHelper.data hold the same
        /// AssetQueueInfo objects, and the helper's Reset during a batch would pool entries still
        /// queued here. An empty helper completes inside this call, because Resume finds no entries
        /// and reports ratio 1.
        /// </summary>
        public bool LoadQueue(AssetLoadHelper loadHelper)
        {
            if (_isWorking)
            {
                Log.Error("AssetLoadQueue.LoadQueue is loading");
                return false;
            }
            if (loadHelper == null)
            {
                Log.Error("AssetDownloadQueue.LoadQueue invalid loadHelper");
                return false;
            }
            _assetLoadHelper = loadHelper;
            foreach(AssetQueueInfo asset in loadHelper.data)
            {
                _assetLoadQueue.Enqueue(asset);
            }
            _curProgressHandle = loadHelper.progress;

            // _queueLength is the batch size and is the divisor in Resume; it stays fixed while
            // the batch runs.
            _queueLength = _assetLoadQueue.Count;
            _curLoadRatio = 0.0f;
            _isWorking = true;
            Resume();
            return true;
        }

        #region loadhandle
        /// <summary>
        /// Called by the downloader when the current entry finishes, and directly by ProcessNext
        /// for null or already-complete entries; in that case Resume recurses, so a run of cached
        /// entries is handled within one call chain.
        /// </summary>
        private void OnLoadOneComplete()
        {
            ResetCurLoadAsset();
            Resume();
        }

        /// <summary>
        /// Lets the entry react to its failure, then moves on, so one failed download does not stop
        /// the batch.
        /// </summary>
        private void OnLoadOneFailed()
        {
            if (_curLoadAsset != null)
            {
                _curLoadAsset.OnFailed();
            }
            ResetCurLoadAsset();
            Resume();
        }

        /// <summary>
        /// Progress within one file is ignored; the reported ratio only moves when an entry
        /// finishes.
        /// </summary>
        private void OnLoadOneProgress(float ratio)
        {
        }
        #endregion

        private void ResetCurLoadAsset()
        {
            if (_curLoadAsset != null)
            {
                _curLoadAsset = null;
            }
        }

        private void Resume()
        {
            // Progress is the share of entries already taken off the queue. With 4 entries the
            // first call sees 4 left and reports 0, then 0.25, 0.5 and 0.75 as entries finish, and
            // 1 once none are left. The division only happens when entries remain, so _queueLength
            // is at least 1 there.
            _curLoadRatio = (_assetLoadQueue.Count > 0 ? 1 - (float)_assetLoadQueue.Count / _queueLength : 1);
            if (_assetLoadQueue.Count >= 1)
            {
                // Caps progress below 1 while anything is left: with 1000 entries and 1 left, 1 -
                // 1/1000 = 0.999 is reported as 0.99, so only the completion path reports 1.
                _curLoadRatio = Mathf.Min(0.99f, _curLoadRatio);
            }
            // Captured before ProcessNext, because that call can recurse through Resume and change
            // _curLoadRatio.
            float ratio = _curLoadRatio;
            if (_assetLoadQueue.Count > 0)
            {
                string url = string.Empty;
                // The url is peeked before ProcessNext dequeues the entry, so the error log can
                // still name it after the failure handler has cleared _curLoadAsset.
                if (_verbose)
                {
                    AssetQueueInfo tempAsset = _assetLoadQueue.Peek();
                    if (tempAsset != null)
                    {
                        url = tempAsset.url;
                    }
                }
                try
                {
                    ProcessNext();
                }
                catch(System.Exception ex)
                {
                    // A throw from ProcessNext counts as a failure of that entry; the batch moves
                    // on to the next entry before the error is logged.
                    OnLoadOneFailed();
                    if (_verbose)
                    {
                        Log.Error(string.Format("AssetLoadQueue.Resume exception:{0}, loading asset:{1}", ex.Message, url));
                    }
                    else
                    {
                        Log.Error(string.Format("AssetLoadQueue.Resume exception:{0}", ex.Message));
                    }
                }
            }
            else
            {
                _isWorking = false;
            }
            // With nothing left the ratio computed above is exactly 1, which routes here to the
            // completion call instead of a progress report.
            if (ratio >= 1.0f)
            {
                InvokeCompleteHandle();
            }
            else
            {
                // The handle can be null here when a nested Resume inside ProcessNext has already
                // completed the batch, because InvokeCompleteHandle clears it; this keeps a lower
                // ratio from being reported after completion.
                if (_curProgressHandle != null)
                {
                    _curProgressHandle.Invoke(_curLoadRatio);
                }
            }
        }

        private void InvokeCompleteHandle()
        {
            // The handle is cleared before it is invoked, so 1.0 is delivered to it only once even
            // if this method runs again.
            AssetBundleManager.LoadProgress progress = _curProgressHandle;
            _curProgressHandle = null;
            if (progress != null)
            {
                progress.Invoke(1.0f);
            }
            if (_assetLoadHelper != null)
            {
                _assetLoadHelper.OnDownloadComplete();
            }
        }

        private void ResetLoading()
        {
            _curProgressHandle = null;
            ResetCurLoadAsset();
            _curLoadRatio = 0f;
            _queueLength = 0;
            _isWorking = false;
            _assetLoadHelper = null;
        }

        private void ProcessNext()
        {
            if (_assetLoadQueue.Count == 0)
            {
                InvokeCompleteHandle();
                ResetLoading();
                return;
            }
            _curLoadAsset = _assetLoadQueue.Dequeue();
            if (_curLoadAsset == null)
            {
                Log.Error("AssetLoadQueue.ProcessNext curasset is empty!!!");
                OnLoadOneComplete();
                return;
            }
            // Runs before the manager check and before assetType is read for the downloader below.
            _curLoadAsset.AutoCheckType();
            // Entries the manager already reports complete are skipped without a download and
            // count as finished for progress.
            if (_bundleMgr.CheckComplete(_curLoadAsset))
            {
                OnLoadOneComplete();
                return;
            }

            // The single downloader is reset and reused for each entry, and its coroutine runs on
            // this component.
            _downloader.Reset();
            _downloader.url = _curLoadAsset.url;
            _downloader.type = _curLoadAsset.assetType;
            StartCoroutine(_downloader.DownloadAssetBundle());
        }

        #region event handle
        /// <summary>
        /// Each typed finish handler does the same two steps: store the result in the manager under
        /// its url, then hand it to the current entry. A null result is logged and dropped, so
        /// neither the manager nor the entry receives it.
        /// </summary>
        private void OnLoadBundleFinish(string url, AssetBundle asset, object param1, object param2, object param3)
        {
            if (asset == null)
            {
                Log.Error("AssetLoadQueue.OnLoadBundleFinish empty asset:" + url);
                return;
            }

            _bundleMgr.AddAsset(url, asset);
            if (_curLoadAsset != null)
            {
                _curLoadAsset.OnComplete(asset);
            }
        }

        private void OnLoadBytesFinish(string url, byte[] bytes, object param1)
        {
            if (bytes == null)
            {
                Log.Error("AssetLoadQueue.OnLoadBytesFinish empty asset:" + url);
                return;
            }
            // The received bytes are copied into a new array, and that one copy is both cached and
            // given to the entry, separate from the array the downloader passed in.
            byte[] newBytes = new byte[bytes.Length];
            bytes.CopyTo(newBytes, 0);
            _bundleMgr.AddAsset(url, newBytes);
            if (_curLoadAsset != null)
            {
                _curLoadAsset.OnComplete(newBytes);
            }
        }

        private void OnLoadTextFinish(string url, string text, object param1)
        {
            // Unlike the other handlers, an empty string is rejected as well as null.
            if (string.IsNullOrEmpty(text))
            {
                Log.Error("AssetLoadQueue.OnLoadTextFinish empty asset:" + url);
                return;
            }
            _bundleMgr.AddAsset(url, text);
            if (_curLoadAsset != null)
            {
                _curLoadAsset.OnComplete(text);
            }
        }

        private void OnLoadTextureFinish(string url, Texture2D texture, object param1)
        {
            if (texture == null)
            {
                Log.Error("AssetLoadQueue.OnLoadTextureFinish empty asset:" + url);
                return;
            }
            _bundleMgr.AddAsset(url, texture);
            if (_curLoadAsset != null)
            {
                _curLoadAsset.OnComplete(texture);
            }
        }

        private void OnLoadAudioFinish(string url, AudioClip audio, object param1)
        {
            if (audio == null)
            {
                Log.Error("AssetLoadQueue.OnLoadAudioFinish empty asset:" + url);
                return;
            }
            _bundleMgr.AddAsset(url, audio);
            if (_curLoadAsset != null)
            {
                _curLoadAsset.OnComplete(audio);
            }
        }
        #endregion
	}

    /// <summary>
    /// Pooled batch description for AssetDownloadQueue: a list of entries, a progress callback, a
    /// priority and a flag for dependency queues.
    /// </summary>
    public class AssetLoadHelper : SimplePool<AssetLoadHelper>, IPool<AssetLoadHelper>
    {
        //需要加载的资源信息列表
        private List<AssetQueueInfo> _data;
        private AssetBundleManager.LoadProgress _progress;

        public int priority;
        public bool isDepQueue;
        //是否正在进行加载资源中
        private bool _isLoading;

        public AssetLoadHelper()
        {
            _data = new List<AssetQueueInfo>();
        }

        public List<AssetQueueInfo> data
        {
            get
            {
                return _data;
            }
        }

        public AssetBundleManager.LoadProgress progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
            }
        }

        /// <summary>
        /// Reached at the end of a batch through InvokeCompleteHandle, after the final 1.0 progress
        /// call, and hands this helper to the AssetLoadManager singleton.
        /// </summary>
        public void OnDownloadComplete()
        {
            AssetLoadManager.Instance().OnAssetsLoadComplete(this);
        }

        /// <summary>
        /// Takes a pooled AssetQueueInfo for each path; a null or empty path is logged and nothing
        /// is added.
        /// </summary>
        public void Enqueue(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                Log.Error("AssetLoadHelper.Enqueue invalid url");
                return;
            }
            AssetQueueInfo asset = SimplePool<AssetQueueInfo>.FromPool();
            asset.url = path;
            _data.Add(asset);
        }

        /// <summary>
        /// The given object joins _data and, like the pooled ones, is returned to the
        /// AssetQueueInfo pool by Reset.
        /// </summary>
        public void Enqueue(AssetQueueInfo info)
        {
            if (info == null || string.IsNullOrEmpty(info.url))
            {
                Log.Error("AssetLoadHelper.Enqueue invalid url or asset");
                return;
            }
            _data.Add(info);
        }

        /// <summary>
        /// True if any entry is null or has an empty url; an empty list counts as valid. Both
        /// Enqueue overloads refuse such entries, so this only catches entries added to data
        /// directly.
        /// </summary>
        public bool IsInvalid()
        {
            foreach(AssetQueueInfo info in _data)
            {
                if (info == null)
                {
                    return true;
                }
                if (string.IsNullOrEmpty(info.url))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Restores defaults for reuse: priority 500, no entries, no callback. Every entry goes
        /// back to the AssetQueueInfo pool before the list is cleared, so no entry from this helper
        /// should be used after Reset. Returns this so the call can be chained.
        /// </summary>
        public AssetLoadHelper Reset()
        {
            priority = 500;
            int count = _data.Count;
            for(int i = count - 1; i >= 0; i--)
            {
                SimplePool<AssetQueueInfo>.ToPool(_data[i]);
            }
            _data.Clear();
            _isLoading = false;
            isDepQueue = false;
            _progress = null;
            return this;
        }
    }
}
