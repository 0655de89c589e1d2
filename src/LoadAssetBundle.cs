/*
 * Loads a prefab from an AssetBundle under StreamingAssets and instantiates it, first loading each
 * bundle it depends on as listed in the manifest bundle. Start sets the base url and manifest
 * name, then runs LoadAssetBundleAsObject; SaveAssetBundle instead copies the manifest and each
 * bundle it lists to files.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class LoadAssetBundle : MonoBehaviour
{
	public string url;

	public int version;

	public string assetName;

	public string assetBundleName;

	private string manifestName = "iOS";

	private void Start()
	{
		InitializeAssetBundlePath();
		StartCoroutine(LoadAssetBundleAsObject());
	}

	private void InitializeAssetBundlePath()
	{
		// Overwrites any url set in the Inspector; it must end with a slash because bundle names
		// are appended directly.
		url = Application.streamingAssetsPath + "/AssetBundles/Android/";
		manifestName = "Android";
	}

	public IEnumerator SaveAssetBundle()
	{
		WWW www = new WWW(url + manifestName);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		CreateFile(Application.streamingAssetsPath + "/" + manifestName, www.bytes);
		AssetBundle mab = www.assetBundle;
		AssetBundleManifest manifest = (AssetBundleManifest)mab.LoadAsset("AssetBundleManifest");
		string[] assetBundles = manifest.GetAllAssetBundles();
		foreach (string abPath in assetBundles)
		{
			string tempUrl = url + abPath;
			WWW tempWww = new WWW(tempUrl);
			yield return tempWww;
			if (!string.IsNullOrEmpty(tempWww.error))
			{
				Debug.Log(tempWww.error);
			}
			CreateFile(Application.streamingAssetsPath + "/" + abPath, tempWww.bytes);
			tempWww.Dispose();
		}
		// Unload(false) frees the bundle's data but keeps assets already loaded from it, such as
		// the manifest.
		mab.Unload(false);
		www.Dispose();
	}

	private void CreateFile(string path, byte[] info)
	{
		File.WriteAllBytes(path, info);
	}

	public IEnumerator LoadAssetBundleAsObject()
	{
		WWW www = new WWW(url + manifestName);
		Debug.Log(url + manifestName);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		AssetBundle mab = www.assetBundle;
		AssetBundleManifest manifest = (AssetBundleManifest)mab.LoadAsset("AssetBundleManifest");
		string[] dps = manifest.GetAllDependencies(assetBundleName);
		mab.Unload(false);
		AssetBundle[] abs = new AssetBundle[dps.Length];
		// Dependencies are fetched one at a time and stay loaded so the target bundle's references
		// resolve when the prefab is instantiated.
		for (int i = 0; i < dps.Length; i++)
		{
			string url2 = url + dps[i];
			WWW dwww = new WWW(url2);
			yield return dwww;
			abs[i] = dwww.assetBundle;
			dwww.Dispose();
			if (abs[i] == null)
			{
				Debug.Log(abs[i] + "依赖为空");
			}
		}
		WWW www2 = new WWW(url + assetBundleName);
		yield return www2;
		if (!string.IsNullOrEmpty(www2.error))
		{
			Debug.Log(www2.error);
		}
		else
		{
			AssetBundle ab = www2.assetBundle;
			GameObject gobj = ab.LoadAsset(assetName) as GameObject;
			Object.Instantiate(gobj);
			ab.Unload(false);
		}
		// Dependencies are unloaded only after instantiation; null entries from failed downloads
		// are skipped.
		foreach (AssetBundle ab in abs)
		{
			if (ab != null)
			{
				ab.Unload(false);
			}
		}
		www.Dispose();
		www2.Dispose();
	}
}
