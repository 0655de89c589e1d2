// Stand-in for UnityEngine.SceneManagement and AsyncOperation. The host registers a builder for
// each scene in build order; loading destroys every root object not kept by DontDestroyOnLoad,
// builds the scene and then wakes it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation
	{
		internal string scene;
		internal int allowedFrame;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		static readonly List<string> names = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Scene active = new Scene { name = string.Empty, buildIndex = -1 };
		static string pending;
		static AsyncOperation loading;

		/// <summary>The host registers the scenes in build order.</summary>
		public static void Register(string name, Action build)
		{
			if (!builders.ContainsKey(name)) names.Add(name);
			builders[name] = build;
		}

		public static Scene GetActiveScene() { return active; }

		/// <summary>The load happens at the end of the frame, as Unity loads on the next frame.</summary>
		public static void LoadScene(string name) { pending = name; }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			loading = new AsyncOperation { scene = name };
			return loading;
		}

		internal static void Progress()
		{
			if (loading == null) return;
			if (loading.progress < 0.9f) { loading.progress = 0.9f; return; }
			if (!loading.allowSceneActivation) return;
			// Activation happens on the frame after it is allowed.
			if (loading.allowedFrame == 0) loading.allowedFrame = Time.frameCount;
			else if (Time.frameCount > loading.allowedFrame) pending = loading.scene;
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			AsyncOperation op = loading;
			loading = null;
			Load(name);
			if (op != null && op.scene == name) { op.progress = 1f; op.isDone = true; }
		}

		/// <summary>Loads a scene now; false when no builder is registered for it.</summary>
		public static bool Load(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Console.WriteLine("scene not registered: " + name);
				return false;
			}
			Console.WriteLine("scene: " + name);
			active = new Scene { name = name, buildIndex = names.IndexOf(name) };
			Engine.ReplaceScene(build);
			return true;
		}
	}
}
