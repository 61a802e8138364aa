using System.Collections.Generic;

namespace VFS
{
	/// <summary>
	/// One file of the VFS index: how it is stored (mode), its hash and the CRC32 of its stored bytes.
	/// </summary>
	public class AssetInfo
	{
		public string path;
		public int mode;
		public ulong hash;
		public uint crc32;

		/// <summary>A renamed or compressed file is stored under its hash.</summary>
		public string GetURL()
		{
			return GameConfig.DATA_URL + (mode == 0 || mode == 1 ? hash.ToString("x16") : path);
		}
	}

	public class AssetIndex
	{
		private readonly Dictionary<string, AssetInfo> _assets = new Dictionary<string, AssetInfo>();

		public void Add(AssetInfo info)
		{
			_assets[info.path] = info;
		}

		public AssetInfo GetAssetInfo(string path)
		{
			AssetInfo info;
			return _assets.TryGetValue(path, out info) ? info : null;
		}
	}

	public class AssetIndexData
	{
		private static readonly AssetIndexData _instance = new AssetIndexData();
		private readonly AssetIndex _index = new AssetIndex();

		public static AssetIndexData Instance()
		{
			return _instance;
		}

		public AssetIndex GetIndex()
		{
			return _index;
		}
	}
}
