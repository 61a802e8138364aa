/*
 * Keeps every loaded asset in per-type dictionaries keyed by URL, and owns a set of download
 * queues that load new assets into them. On Awake it becomes the shared instance and adds one
 * dependency queue and INDEP_QUEUE_COUNT independent queues as components on its own GameObject.
 * Callers ask GetIdleQueue or LoadQueue for a free queue, and loaded assets come back through the
 * AddAsset overloads. CheckComplete and the getters read from the caches. DeleteAsset, ClearAssets
 * and the Delete methods remove entries, and bundles are unloaded as they are removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lzf;
using VFS;
using Module;
using Engine;
using Engine.Pool;

namespace VFS
{
	public sealed class AssetBundleManager : MonoBehaviour
	{
		/// <summary>
		/// Number of independent queues made in Awake. Together with the single dependency queue at
		/// index 0, this gives six queues with indices 0 to 5.
		/// </summary>
		private const int INDEP_QUEUE_COUNT = 5;

		/// <summary>
		/// Creates the caches up front so the AddAsset and Get methods work on empty dictionaries
		/// even before Awake has run.
		/// </summary>
		public AssetBundleManager()
		{
			_bytesContainer = new Dictionary<string, byte[]>();
			_bundleContainer = new Dictionary<string, AssetBundle>();
			_textContainer = new Dictionary<string, string>();
			_textureContainer = new Dictionary<string, Texture2D>();
			_audioContainer = new Dictionary<string, AudioClip>();
			_downloadQueue = new List<AssetDownloadQueue>();
			_delHelperContainer = new List<DeleteHelper>();
		}

		/// <summary>
		/// Returns null until Awake has run on some instance. A later Awake replaces the stored
		/// instance.
		/// </summary>
		public static AssetBundleManager Instance()
		{
			return _inst;
		}
		
		/// <summary>
		/// Stores the flag and also pushes it to every queue already created. Queues made in a
		/// later Awake do not receive it through this call.
		/// </summary>
		public void SetVerbose( bool value )
		{
			_verbose = value;
			foreach( var downloadQueue in _downloadQueue )
			{
				if( downloadQueue != null )
					downloadQueue.SetVerbose( _verbose );
			}
		}

		private static AssetBundleManager _inst = null;

		private bool _verbose = false;

		/// <summary>
		/// Each cache maps a URL to one asset. Entries are never overwritten, so the first asset
		/// added for a URL stays until it is deleted.
		/// </summary>
		private Dictionary<string, byte[]> _bytesContainer;
		private Dictionary<string, AssetBundle> _bundleContainer;
		private Dictionary<string, string> _textContainer;
		private Dictionary<string, Texture2D> _textureContainer;
		private Dictionary<string, AudioClip> _audioContainer;
		private List<AssetDownloadQueue> _downloadQueue;
		private List<DeleteHelper> _delHelperContainer;

		/// <summary>
		/// Queue priorities for AssetLoadManager: lower numbers load first, after the default 500.
		/// </summary>
		public static class LoadPriority
		{
			public const int Asyn_Download = 1000;
		}

		public enum AssetType : byte
		{
			UNKNOWN = 0,
			BUNDLE = 1,
			BYTES = 2,
			TEXT = 3,
			TEXTURE2D = 4,
			AUDIO = 5,
		}

		/// <summary>
		/// Replaces the list made by the constructor, then adds the queues in a fixed order. Queue
		/// 0 is of type Dep and queues 1 to 5 are of type Indep, so list order matches queueIndex.
		/// </summary>
		void Awake ()
		{
			_inst = this;
			_downloadQueue = new List<AssetDownloadQueue>();
			var dep_queue = gameObject.AddComponent<AssetDownloadQueue>();
			dep_queue.queueIndex = 0;
			dep_queue.SetQueueInfo(this, AssetDownloadQueue.LoadQueueType.Dep);
			_downloadQueue.Add(dep_queue);

			for(int i = 0; i < INDEP_QUEUE_COUNT; ++i)
			{
				var indep_queue = gameObject.AddComponent<AssetDownloadQueue>();
				indep_queue.queueIndex = i+1;
				indep_queue.SetQueueInfo(this, AssetDownloadQueue.LoadQueueType.Indep);
				_downloadQueue.Add(indep_queue);
			}
		}

		/// <summary>
		/// Scans the queues in list order and returns the first one that is not working. When isDep
		/// is true, queues reporting IsIndepQueue are skipped. When isDep is false, every queue is
		/// a candidate, so the dependency queue at index 0 is tried first. Returns null if all
		/// candidates are busy.
		/// </summary>
		public AssetDownloadQueue GetIdleQueue(bool isDep)
		{
			foreach(var queue in _downloadQueue)
			{
				if (isDep && queue.IsIndepQueue())
					continue;

				if (!queue.IsWorking())
				{
					return queue;
				}
			}

			return null;
		}

		public bool HasIdleQueue(bool isDep)
		{
			var queue = GetIdleQueue(isDep);

			return queue != null;
		}

		/// <summary>
		/// Returns false and logs an error when no queue is idle. Otherwise it returns whatever the
		/// chosen queue's LoadQueue reports for the helper.
		/// </summary>
		public bool LoadQueue( bool depQueue, AssetLoadHelper loadHelper )
		{
			AssetDownloadQueue idleQueue = GetIdleQueue(depQueue);
			if (idleQueue == null)
			{
				Log.Error("AssetBundleManager.LoadQueue no idle queue");
				return false;
			}

			if (!idleQueue.LoadQueue(loadHelper))
				return false;

			return true;
		}

		public void AddAsset(string url, AssetBundle asset)
		{
			if( String.IsNullOrEmpty( url ) )
				return;

			// A second add for a URL that is already cached is ignored, and the bundle passed in
			// is neither stored nor unloaded here.
			if (_bundleContainer.ContainsKey(url))
			{
				//static bundle have been loading repeat
				return;
			}
			_bundleContainer.Add(url, asset);
		}

		public void AddAsset(string url, byte[] bytes)
		{
			if( String.IsNullOrEmpty( url ) )
				return;

			if(_bytesContainer.ContainsKey(url))
				return;

			// Null or zero-length byte arrays are never cached, so a later GetBytes or
			// CheckComplete for that URL misses.
			if(bytes == null || bytes.Length == 0)
				return;
			
			_bytesContainer.Add(url, bytes);
		}

		public void AddAsset( string url, AudioClip audio )
		{
			if( String.IsNullOrEmpty( url ) )
				return;

			if( _audioContainer.ContainsKey( url ) )
				return;

			// A null clip is never cached. The text and texture overloads, by contrast, do store
			// null values.
			if( audio == null )
				return;
			_audioContainer.Add( url, audio );
		}

		public void AddAsset(string url, string text)
		{
			if( String.IsNullOrEmpty( url ) )
				return;

			if (_textContainer.ContainsKey(url))
				return;

			_textContainer.Add(url, text);
		}
		
		public void AddAsset(string url, Texture2D texture2D)
		{
			if( String.IsNullOrEmpty( url ) )
				return;

			if (_textureContainer.ContainsKey(url))
				return;

			_textureContainer.Add(url, texture2D);
		}

		/// <summary>
		/// Checks the cache that matches info.assetType. On a hit it calls info.OnComplete with the
		/// cached value at once and returns true. On a miss, or when info is null, it returns
		/// false, so the caller has to load the asset itself.
		/// </summary>
		public bool CheckComplete(AssetQueueInfo info)
		{
			if( info == null )
				return false;

			switch( info.assetType )
			{
				case AssetType.BYTES:
				{
					byte[] bytes;
					if( _bytesContainer.TryGetValue( info.url, out bytes ) )
					{
						info.OnComplete( bytes );
						return true;
					}
				}
				break;
				
				case AssetType.TEXT:
				{
					string text = null;
					if( _textContainer.TryGetValue( info.url, out text ) )
					{
						info.OnComplete( text );
						return true;
					}
				}
				break;
				
				case AssetType.TEXTURE2D:
				{
					Texture2D texture = null;
					if( _textureContainer.TryGetValue( info.url, out texture ) )
					{
						info.OnComplete( texture );
						return true;
					}
				}
				break;

				case AssetType.AUDIO:
				{
					AudioClip audio = null;
					if( _audioContainer.TryGetValue( info.url, out audio ) )
					{
						info.OnComplete( audio );
						return true;
					}
				}
				break;
				// Both BUNDLE and UNKNOWN are looked up in the bundle cache.
				default:
				{
					AssetBundle assetBundle = null;
					if( _bundleContainer.TryGetValue( info.url, out assetBundle ) )
					{
						info.OnComplete( assetBundle );
						return true;
					}
				}
				break;
			}

			return false;
		}

		public void Dump()
		{
			Log.Info("Dump Assetbundle:");
			foreach(var assetBundle in _bundleContainer)
			{
				Log.Info(assetBundle.Key);
			}

			Log.Info("Dump text:");
			foreach(var text in _textContainer)
			{
				Log.Info(text.Key);
			}

			Log.Info("Dump texture:");
			foreach(var texture in _textureContainer)
			{
				Log.Info(texture.Key);
			}

			Log.Info("Dump bytes:");
			foreach(var bytes in _bytesContainer)
			{
				Log.Info(bytes.Key);
			}
		}

		private bool IsAssetExisted(AssetType assetType, string url)
		{
			switch(assetType)
			{
			case AssetType.BYTES:
				return _bytesContainer.ContainsKey(url);

			case AssetType.TEXT:
				return _textContainer.ContainsKey(url);

			case AssetType.TEXTURE2D:
				return _textureContainer.ContainsKey(url);

			case AssetType.AUDIO:
				return _audioContainer.ContainsKey( url );

			// As in CheckComplete, UNKNOWN and BUNDLE both map to the bundle cache.
			default:
				return _bundleContainer.ContainsKey( url );
			}
		}

		//assetbundle;
		public AssetBundle GetAssetBundle(string url, bool warning = true)
		{
			if (string.IsNullOrEmpty(url))
				return null;

			AssetBundle assetBundle = null;
			if (_bundleContainer.TryGetValue(url, out assetBundle))
				return assetBundle;

			// Bundle misses are logged whenever warning is true, regardless of the verbose flag.
			if (warning)
			{
				Log.Error( "AssetBundleManager.GetAssetBundle Can't find the assetBundle:" + url );
			}
			return null;
		}

		//string;
		public string GetText(string url)
		{
			if( string.IsNullOrEmpty(url) )
				return null;

			string text = null;
			if( _textContainer.TryGetValue(url, out text) )
				return text;

			// Text misses are logged only in verbose mode.
			if( _verbose )
				Log.Error( "AssetBundleManager.GetText can't find the text:" + url );

			return null;
		}

		//byte[];
		public byte[] GetBytes( string url )
		{
			if( string.IsNullOrEmpty(url) )
				return null;

			byte[] bytes = null;
			if( _bytesContainer.TryGetValue( url, out bytes ) )
				return bytes;

			if(_verbose)
				Log.Error("AssetBundleManager.GetBytes can't find the bytes:" + url);
			return null;
		}

		//AudioClip;
		public AudioClip GetAudio( string url, bool warning = true )
		{
			if( string.IsNullOrEmpty(url) )
				return null;

			AudioClip audio = null;
			if( _audioContainer.TryGetValue( url, out audio ) )
				return audio;

			// Audio misses are logged if either verbose mode or warning is on, so callers must
			// pass false and keep verbose off to look up silently.
			if( _verbose || warning )
				Log.Error( "AssetBundleManager.GetAudio can't find the audio:" + url );

			return null;
		}
		
		public void AddAudioClip( string url, AudioClip audio )
		{
			//预加载声音播放完会销毁 所以必须要记录到字典中
			if( _audioContainer.ContainsKey(url))
				return;

			_audioContainer.Add( url, audio );
		}

		/// <summary>
		/// The entry is removed only when the stored clip compares non-null. A URL that is not
		/// cached is a no-op.
		/// </summary>
		public void DeleteAudioClip( string url )
		{
			AudioClip audio = null;
			_audioContainer.TryGetValue( url, out audio );

			if( audio == null )
				return;

			_audioContainer.Remove( url );
		}
		
		//recycle;
		public void DeleteAsset(string url, bool unloadAllLoaded = false)
		{
			AssetBundle assetBundle;
			if(!_bundleContainer.TryGetValue(url, out assetBundle))
				return;
			
			// With unloadAllLoaded true, Unity also destroys the objects already loaded from the
			// bundle. With false, it only frees the bundle's own data.
			assetBundle.Unload(unloadAllLoaded);
			_bundleContainer.Remove(url);
		}
		
		public void DeleteText(string url)
		{
			_textContainer.Remove(url);
		}
		
		public void DeleteBytes(string url)
		{
			_bytesContainer.Remove(url);
		}

		public delegate bool DeleteDelegate(string url);
		/// <summary>
		/// The callback chooses which bundle URLs to drop by returning true for them. Matches are
		/// first collected into pooled helpers, because removing from _bundleContainer while
		/// enumerating it would throw InvalidOperationException. Each collected bundle is then
		/// unloaded and removed in a second pass.
		/// </summary>
		public void ClearAssets(DeleteDelegate callback, bool unloadAllLoaded = false)
		{
			if (callback == null)
			{
				Log.Error("AssetBundleManager.ClearAssets callback is empty.");
				return;
			}

			//选出部分待删除资源
			foreach( var assetBundle in _bundleContainer )
			{
				if( callback( assetBundle.Key ) )
				{
					// Helpers come from SimplePool to avoid allocating one per deleted bundle.
					// Each helper is returned to the pool right after its bundle is removed.
					var delHelper = SimplePool<DeleteHelper>.FromPool();
					delHelper.url = assetBundle.Key;
					delHelper.bundle = assetBundle.Value;
					_delHelperContainer.Add(delHelper);
				}
			}
			
			//释放资源
			foreach(var del in _delHelperContainer)
			{
				if(del == null)
					continue;

				var asset = del.bundle;
				if(asset == null)
					continue;
				
				asset.Unload( unloadAllLoaded );
				_bundleContainer.Remove( del.url );
				
				SimplePool<DeleteHelper>.ToPool(del);
				
				asset = null;
			}
			// The list is emptied so the next ClearAssets call starts with no helpers left over.
			_delHelperContainer.Clear();
		}

		/// <summary>
		/// A pooled pair of URL and bundle used only by ClearAssets. Reset blanks both fields so a
		/// reused helper carries no earlier bundle.
		/// </summary>
		private class DeleteHelper : SimplePool<DeleteHelper>
		{
			public string url;
			public AssetBundle bundle;
			public DeleteHelper Reset()
			{
				url = "";
				bundle = null;
				return this;
			}
		}
		//the delegate for finish loading one bundle
		public delegate void LoadBundleFinish(string url, AssetBundle asset, object param1 = null, object param2 = null, object param3 = null);
		//the delegate for finish loading one Byte
		public delegate void LoadBytesFinish(string url, byte[] bytes, object param1 = null);
		//the delegate for finish loading one Text
		public delegate void LoadTextFinish(string url, string content, object param1 = null);
		//the delegeate for finish loading one texture
		public delegate void LoadTextureFinish(string url, Texture2D content, object param1  = null);

		/// <summary>
		/// Used to deliver a loaded clip, in the same shape as the other finish delegates.
		/// </summary>
		public delegate void LoadAudioFinish( string url, AudioClip clip, object param1 = null );

		public delegate void LoadComplete();

		public delegate void LoadFailed();

		/// <summary>
		/// Receives the download progress as a ratio from 0 to 1.
		/// </summary>
		public delegate void LoadProgress(float ratio);
	}
}
