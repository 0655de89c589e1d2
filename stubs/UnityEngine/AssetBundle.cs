// Stand-in for UnityEngine's AssetBundle and AssetBundleManifest. The engine's bundle format is
// replaced by plain text: a manifest bundle's first line is "AssetBundleManifest" and each further
// line is "bundle: dependency dependency ..."; any other bundle lists one asset name a line, and
// LoadAsset gives an (empty) prefab of that name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly HashSet<string> loaded = new HashSet<string>();
		readonly List<string> lines = new List<string>();
		string file;

		/// <summary>As in Unity, a bundle that is loaded and not unloaded yet can't be loaded again.</summary>
		internal static AssetBundle FromText(string text, string file)
		{
			if (!loaded.Add(file))
			{
				Debug.LogError("AssetBundle " + file + " is already loaded");
				return null;
			}
			AssetBundle bundle = new AssetBundle { file = file };
			foreach (string line in text.Split('\n'))
				if (line.Trim().Length > 0) bundle.lines.Add(line.Trim());
			return bundle;
		}

		public Object LoadAsset(string name)
		{
			if (lines.Count > 0 && lines[0] == "AssetBundleManifest")
			{
				if (name != "AssetBundleManifest") return null;
				AssetBundleManifest manifest = new AssetBundleManifest();
				for (int i = 1; i < lines.Count; i++)
				{
					string[] parts = lines[i].Split(':');
					manifest.bundles[parts[0].Trim()] = parts.Length > 1 ? parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
				}
				return manifest;
			}
			if (!lines.Contains(name)) return null;
			Engine.buildingAsset = true;
			try { return new GameObject(name); }
			finally { Engine.buildingAsset = false; }
		}

		public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(file); }
	}

	public class AssetBundleManifest : Object
	{
		internal readonly Dictionary<string, string[]> bundles = new Dictionary<string, string[]>();
		public string[] GetAllAssetBundles() { return new List<string>(bundles.Keys).ToArray(); }
		public string[] GetAllDependencies(string assetBundleName)
		{
			string[] deps;
			return bundles.TryGetValue(assetBundleName, out deps) ? deps : new string[0];
		}
	}
}
