// Stand-in for UnityEngine's runtime services: Time, Random, Input, KeyCode, PlayerPrefs (kept in
// memory), Resources, Application, Screen, Debug, GUI, Handheld, WWW and the attributes
// ContextMenu and ExecuteInEditMode.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Time.deltaTime here is a fixed step of one thirtieth of a second, added up only by Advance.
	/// In Unity it is read-only and measured each frame.
	/// </summary>
	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static float timeSinceLevelLoad;
		public static int frameCount;
		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The maximum is exclusive, as in Unity for ints.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public enum KeyCode { Space }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		/// <summary>The host presses a key for one frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>The saved value as text, for the host's `pref` command.</summary>
		public static string Show(string key) { object v; return values.TryGetValue(key, out v) ? v.ToString() : "(none)"; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

		/// <summary>The host registers a builder for each prefab path.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Func<GameObject> build;
			if (prefabs.TryGetValue(path, out build) && type.IsAssignableFrom(typeof(GameObject)))
			{
				Engine.buildingAsset = true;
				try { return build(); }
				finally { Engine.buildingAsset = false; }
			}
			if (type == typeof(GameObject)) return null;
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir) || Directory.GetFiles(dir, file + ".*").Length == 0) return null;
			// Any file with that name under the Resources folder gives a new, empty instance of
			// the requested type, named after the file. Unity instead loads the asset's content.
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = file;
			return asset;
		}
	}

	public static class Application
	{
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
		public static int targetFrameRate = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed here, unlike Unity, where it is read from the display.
		/// </summary>
		public static int width = 1136;
		public static int height = 640;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class GUI
	{
		/// <summary>
		/// GUI.Label draws nothing in this stub, unlike Unity, which shows the text.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { Fill }

	/// <summary>The device's movie player: here it prints what it was asked to play.</summary>
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("movie: " + path);
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	/// <summary>Reads a file path or a file:// URL at once.</summary>
	public class WWW : IDisposable
	{
		public byte[] bytes;
		public string error;
		readonly string path;
		public WWW(string url)
		{
			path = url.StartsWith("file://") ? url.Substring(7) : url;
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception e) { error = e.Message; bytes = new byte[0]; }
		}
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error == null ? AssetBundle.FromText(text, path) : null; } }
		public void Dispose() { }
	}
}
