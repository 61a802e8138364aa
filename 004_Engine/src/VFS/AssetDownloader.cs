/*
 * Downloads one asset with Unity's WWW, checks and decodes its data on a thread-pool worker, and
 * hands the result to handler delegates by asset type. The caller sets url, type and the handlers,
 * then runs DownloadAssetBundle as a coroutine and calls Update each frame to get progress
 * callbacks. In VFS mode the asset index gives the real URL plus the mode, hash and crc32 used to
 * check and unpack the data. Reset runs at the end of every path except a missing index entry, and
 * it clears the URL, so url must be set again before each download.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using UnityEngine;
using DataSheet;
using Lzf;
using Module;

namespace VFS
{
	///<summary>下载资源指定资源</summary>
	///<remark>
	/// MODE_IGNORE 压缩率低，不合算的文件直接采用原始格式
	/// MODE_RENAME/MODE_COMPRESS 压缩率高的文件采用压缩格式
	/// MODE_ORGINAL 不支持压缩的文件采用原始格式，这些文件短时间内不会改动
	/// MODE_DIRECTORY 复制整个目录到安装
	///</remark>
	internal class AssetDownloader
	{
		private const int MODE_IGNORE = -1;
		private const int MODE_RENAME = 0;
		private const int MODE_COMPRESS = 1;
		private const int MODE_ORGINAL = 2;
		private const int MODE_DIRECTORY = 3;
		
		/// <summary>
		/// Combined by XOR with each asset's hash to form the 8-byte key passed to CRC32.
		/// </summary>
		private const ulong MASK_CODE = 8564792681909112587UL;
		
		public AssetBundleManager.LoadProgress progressHandle;
		public AssetBundleManager.LoadComplete completeHandle;
		public AssetBundleManager.LoadFailed failedHandle;

		private WWW _downloader;
		private string _url;
		private float _preProgress;
		
		private bool _isDone;
		private bool _working;

		private bool _verbose;

		public AssetBundleManager.LoadBytesFinish loadBytesHandle;
		public AssetBundleManager.LoadTextFinish loadTextHandle;
		public AssetBundleManager.LoadBundleFinish loadBundleHandle;
		public AssetBundleManager.LoadTextureFinish loadTextureHandle;
		public AssetBundleManager.LoadAudioFinish loadAudioHandle;

		private AssetBundleManager.AssetType _type = AssetBundleManager.AssetType.BUNDLE;
		/// <summary>
		/// One decompressor per downloader. It is used only inside the worker task of the current
		/// download.
		/// </summary>
		private Lzf.LZF _compressor = new Lzf.LZF();

		public void SetVerbose( bool value )
		{
			_verbose = value;
		}

		/// <summary>
		/// Fails early, without starting a request, if the asset is missing from the VFS index. In
		/// that case _isDone is set so that progress reports 1. Outside VFS mode the URL is
		/// GameConfig.DATA_URL followed by the relative path.
		/// </summary>
		public IEnumerator DownloadAssetBundle()
		{
			string url = null;
			AssetInfo assetInfo = null;
			if( GameConfig.VFS )
			{
				assetInfo = AssetIndexData.Instance().GetIndex().GetAssetInfo( _url );
				if( assetInfo == null )
				{
					Log.Error( "DownloadAssetBundle IndexData not found:" + _url );
					_isDone = true;
					_working = false;
					if( failedHandle != null )
						failedHandle();
					
					yield break;
				}
				url = assetInfo.GetURL();
			}
			else
			{
				url = GameConfig.DATA_URL + _url;
			}

			if( _verbose )
				Log.Info( "AssetDownloader.DownloadAssetBundle :" + url );
			
			// Starting at -1 makes the first Update report progress, because WWW progress is never
			// negative.
			_preProgress = -1;
			_working = true;
			
			using( var downloader = _downloader = new WWW(url) )
			{
				yield return _downloader;

				if( _downloader.error != null )
				{
					Log.Fatal( "AssetDownloder download error:" + _downloader.error );
					Reset();
					if( failedHandle != null )
						failedHandle();
					yield break;
				}

				var input = _downloader.bytes;
				byte[] bytes = null;
				bool fetching = true;
				// Checking and decompression run off the main thread. Any exception there becomes
				// a null result, which the code below reports as a data error.
				ThreadPool.QueueUserWorkItem( state =>
				{
					try
					{
						bytes = GetDownloadedDataImpl( assetInfo, input );
					}
					catch( Exception )
					{
						bytes = null;
					}
					finally
					{
						// The barrier makes the write to bytes visible before fetching is cleared.
						// The matching barrier after the wait loop orders the read on the main
						// thread.
						Thread.MemoryBarrier();
						fetching = false;
					}
				} );

				while( fetching )
					yield return new WaitForEndOfFrame();
				Thread.MemoryBarrier();

				if (bytes == null)
				{
					Log.Error("AssetDownloder data error: " + _url);
					Reset();
					if (failedHandle != null)
						failedHandle();
					yield break;
				}

				// Only TEXT, BYTES and BUNDLE are delivered. TEXTURE2D, AUDIO and UNKNOWN fall
				// through to the default branch and are logged as unsupported, although
				// completeHandle still runs.
				switch( _type )
				{
					case AssetBundleManager.AssetType.TEXT:
					{
						try
						{
							if (loadTextHandle != null)
								loadTextHandle( _url, Encoding.UTF8.GetString(bytes) );
						}
						catch( Exception e )
						{
							Log.Fatal( "DownloadAssetBundle AssetType=" + _type + " " + _url + " " + e.Message );
						}

					}
					break;

					case AssetBundleManager.AssetType.BYTES:
					{
						try
						{
							if (loadBytesHandle != null)
								loadBytesHandle(_url, bytes);
						}
						catch( Exception e )
						{
							Log.Fatal( "DownloadAssetBundle AssetType=" + _type + " " + _url + " " + e.Message );
						}

					}
					break;

					case AssetBundleManager.AssetType.BUNDLE:
					{
						// Yielding the create request waits until the bundle is built. If the
						// bundle contains an asset named after the file, that asset is loaded
						// asynchronously before loadBundleHandle receives the bundle.
						var bundle = AssetBundle.CreateFromMemory(bytes);
						yield return bundle;

						var assetBundle = bundle.assetBundle;
						if( assetBundle != null )
						{
							var mainAssetName = GuessMainAssetName( _url );
							if( assetBundle.Contains( mainAssetName ) )
								yield return assetBundle.LoadAsync( mainAssetName, typeof(UnityEngine.Object) );
						}

						try
						{
							if (loadBundleHandle != null)
								loadBundleHandle( _url, bundle.assetBundle );
						}
						catch( Exception e )
						{
							Log.Fatal( "DownloadAssetBundle AssetType=" + _type + " " + _url + " " + e.Message );
						}

					}
					break;

					default:
						Log.Error( "DownloadAssetBundle AssetType=" + _type + " " + _url + " not support" );
					break;
				}

				// Reset runs before completeHandle, so the downloader is already idle and its URL
				// is cleared when the completion callback fires.
				Reset();
				
				if (completeHandle != null)
					completeHandle();
			}
		}

		#region property
		/// <summary>
		/// Reports 1 once _isDone is set, otherwise the live WWW progress, and 0 when no request
		/// exists.
		/// </summary>
		public float progress
		{
			get
			{
				if (_isDone)
					return 1;
				if (_downloader != null)
					return _downloader.progress;
				return 0;
			}
		}
		
		public AssetBundleManager.AssetType type
		{
			set
			{
				_type = value;
			}
		}
		
		public string url
		{
			set
			{
				_url = value;
			}
		}
		#endregion

		/// <summary>
		/// Takes the text between the last slash and the last dot. For "ui/icons/hero.bundle",
		/// begin is 9 and end is 13, which gives "hero". If there is no dot after the last slash,
		/// end becomes the path length, so "a.b/c" gives "c".
		/// </summary>
		private static string GuessMainAssetName(string path)
		{
			var begin = path.LastIndexOf('/') + 1;
			var end = path.LastIndexOf('.');
			if (end < begin)
				end = path.Length;
			return path.Substring(begin, end - begin);
		}

		/// <summary>
		/// Outside VFS mode, and for every mode except RENAME and COMPRESS, the input is returned
		/// unchanged. A CRC mismatch, or a decompressed length that differs from the stored
		/// original size, returns null.
		/// </summary>
		private byte[] GetDownloadedDataImpl(AssetInfo assetInfo, byte[] input)
		{
			byte[] output = null;
			if(GameConfig.VFS)
			{
				uint crc = 0;
				if( assetInfo.mode == MODE_RENAME )
				{ 
					var hash = BitConverter.GetBytes(assetInfo.hash ^ MASK_CODE);
					crc = Engine.HashHelper.CRC32(input, hash, 0 ,input.Length);
					if(crc != assetInfo.crc32)
					{
						LogError("AssetDownloder invalid crc32");
						return null;
					}
					output = input;
				}
				else if( assetInfo.mode == MODE_COMPRESS )
				{
					var mem = new System.IO.MemoryStream(input, false);
					var reader = new BinaryReader2(mem);
					// A compressed file starts with the original size as a 7-bit encoded int.
					// Everything after it is the LZF data, and the CRC is computed over that data
					// only.
					var original = reader.Read7BitEncodedInt();
					var dataLength = (int)(mem.Length-mem.Position);
					var comp = reader.ReadBytes(dataLength);
					
					var hash = BitConverter.GetBytes(assetInfo.hash ^ MASK_CODE);

					crc = Engine.HashHelper.CRC32(comp, hash, 0, dataLength);
					if(crc != assetInfo.crc32)
					{
						LogError("AssetDownloder invalid crc32");
						return null;
					}
					
					output = new byte[original];
					dataLength = _compressor.Decompress(comp, dataLength, output, original);
					if(dataLength != original)
						return null;
				}
				else
				{
					output = input;
				}
			}
			else
			{
				output = input;
			}
			return output;
		}

		private void LogError(string message)
		{
			if (GameConfig.VFS)
				return;

			Log.Error(message + _url);
		}

		#region unity
		/// <summary>
		/// This class is not a MonoBehaviour, so its owner has to call Update itself. It fires
		/// progressHandle only while a download is running and only when the value has changed
		/// since the last call.
		/// </summary>
		public void Update()
		{
			if(!_working)
				return;

			float prog = progress;
			if(prog != _preProgress)
			{
				_preProgress = prog;
				if(progressHandle != null)
					progressHandle(prog);
			}
		}
		#endregion
	
		#region reset
		/// <summary>
		/// Disposes the active WWW and returns the downloader to idle with no URL, so it can be set
		/// up for the next download.
		/// </summary>
		public void Reset()
		{
			if(_downloader != null)
			{
				_downloader.Dispose();
				_downloader = null;
			}
			
			_isDone = false;
			_working = false;
			_url = null;
		}
		#endregion
	}
}
