using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>The engine stand-in is one world a process: a test starts from a fresh scene and
	/// fresh saved values, and the game's singletons stay, as on a phone.</summary>
	public static class World
	{
		public static void Reset(string scene = null)
		{
			PlayerPrefs.DeleteAll();
			Example.Host.Register();
			if (scene != null) UnityEngine.SceneManagement.SceneManager.Load(scene);
		}

		public static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	}
}
