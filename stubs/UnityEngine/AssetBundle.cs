// Stand-in for Unity's AssetBundle, AssetBundleRequest and Caching. A bundle here is a zip archive
// of the files it was built from (Build writes one with its .manifest, which carries the CRC);
// LoadAsset finds a file by name and gives its text as a TextAsset, or a blank asset of the asked
// type named after it (missing art is a blank placeholder). Caching keeps downloaded bundles by
// name and version, as Unity does on the phone's disk: in the folder Caching.Folder names (the start
// sets one beside the saved data), in memory where none is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		bool unloaded;

		/// <summary>Opens a bundle from its bytes (a zip archive of the files); null if they are not one.</summary>
		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			try
			{
				var bundle = new AssetBundle { name = name };
				using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						using (var s = e.Open())
						using (var m = new MemoryStream())
						{
							s.CopyTo(m);
							bundle.files[e.FullName] = m.ToArray();
						}
					}
				return bundle;
			}
			catch (InvalidDataException) { return null; }
		}

		/// <summary>The file an asset name stands for: its path in the bundle, or its name with or without extension.</summary>
		string Find(string assetName)
		{
			if (unloaded || string.IsNullOrEmpty(assetName)) return null;
			if (files.ContainsKey(assetName)) return assetName;
			return files.Keys.FirstOrDefault(k =>
				string.Equals(Path.GetFileName(k), assetName, StringComparison.OrdinalIgnoreCase) ||
				string.Equals(Path.GetFileNameWithoutExtension(k), assetName, StringComparison.OrdinalIgnoreCase) ||
				string.Equals(Path.ChangeExtension(k, null), assetName, StringComparison.OrdinalIgnoreCase));
		}

		public bool Contains(string name) => Find(name) != null;

		public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
		public Object LoadAsset(string name, Type type)
		{
			string file = Find(name);
			if (file == null) return null;
			if (loaded.TryGetValue((file, type), out Object asset) && asset != null) return asset;
			string assetName = Path.GetFileNameWithoutExtension(file);
			if (type == typeof(TextAsset) || type == typeof(Object)) asset = new TextAsset(files[file]) { name = assetName };
			else if (type == typeof(GameObject))
			{
				Player.BeginDefer();
				var go = new GameObject(assetName);
				go.isAsset = true;
				Player.EndDefer();
				asset = go;
			}
			else asset = Resources.Placeholder(type, assetName);
			loaded[(file, type)] = asset;
			return asset;
		}

		public AssetBundleRequest LoadAssetAsync(string name) => new AssetBundleRequest { asset = LoadAsset(name) };

		public void Unload(bool unloadAllLoadedObjects)
		{
			unloaded = true;
			files.Clear();
			loaded.Clear();
		}

		/// <summary>Builds a bundle for the stand-in data server: writes folder/bundleName, a zip of the
		/// files (each stored under its file name), and folder/bundleName.manifest with its CRC. Returns the CRC.</summary>
		public static uint Build(string folder, string bundleName, IEnumerable<string> files)
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, bundleName);
			var m = new MemoryStream();
			using (var zip = new ZipArchive(m, ZipArchiveMode.Create, true))
				foreach (string f in files)
				{
					ZipArchiveEntry e = zip.CreateEntry(Path.GetFileName(f));
					e.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
					using (Stream s = e.Open()) s.Write(File.ReadAllBytes(f));
				}
			byte[] data = m.ToArray();
			File.WriteAllBytes(path, data);
			uint crc = Crc32(data);
			File.WriteAllText(path + ".manifest", "ManifestFileVersion: 0\nCRC: " + crc + "\nAssets:\n" +
				string.Concat(files.Select(f => "- " + Path.GetFileName(f) + "\n")));
			return crc;
		}

		static uint[] crcTable;
		/// <summary>The CRC-32 of a bundle's bytes, as its manifest carries it.</summary>
		internal static uint Crc32(byte[] data)
		{
			if (crcTable == null)
			{
				var t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	/// <summary>The downloaded bundles kept by name and version: a file each (name/version) in Folder, or in
	/// memory for the life of the program where Folder is null.</summary>
	public static class Caching
	{
		static readonly Dictionary<(string name, uint version), byte[]> cache = new Dictionary<(string, uint), byte[]>();

		/// <summary>The folder that keeps the cache between runs; null keeps it in memory.</summary>
		public static string Folder { get; set; }

		public static bool ready => true;

		static string FileOf(string name, uint version) => Path.Combine(Folder, name, version.ToString());

		internal static byte[] Get(string name, uint version)
		{
			if (Folder == null) return cache.TryGetValue((name, version), out byte[] d) ? d : null;
			string file = FileOf(name, version);
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}

		internal static void Put(string name, uint version, byte[] data)
		{
			if (Folder == null)
			{
				cache[(name, version)] = data;
				return;
			}
			Directory.CreateDirectory(Path.Combine(Folder, name));
			File.WriteAllBytes(FileOf(name, version), data);
		}

		public static bool ClearCache()
		{
			cache.Clear();
			if (Folder != null && Directory.Exists(Folder)) Directory.Delete(Folder, true);
			return true;
		}

		public static bool ClearAllCachedVersions(string assetBundleName)
		{
			foreach (var key in cache.Keys.Where(k => k.name == assetBundleName).ToList()) cache.Remove(key);
			if (Folder != null && Directory.Exists(Path.Combine(Folder, assetBundleName))) Directory.Delete(Path.Combine(Folder, assetBundleName), true);
			return true;
		}
	}
}
