using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>The engine stand-in is one world a process: a test starts from a fresh scene and
	/// fresh saved values, and the game's singletons stay, as on a phone.</summary>
	public static class World
	{
		/// <summary>Saved values as on a first start (what SceneController's first start saves).</summary>
		public static void Reset(string scene = null)
		{
			Example.Host.Register();
			if (SceneController.GetInstance().GetComponent<AudioSource>() != null) Engine.Frame();
			PlayerPrefs.DeleteAll();
			SceneController.GetInstance().GetBuyState = SceneController.BuyState.None;
			GameInfo.SetBikeInfo("bike1");
			GameInfo.SetIsBuyBike("bike1", 1);
			GameInfo.SetFashionInfo("fashion_1");
			GameInfo.SetIsBuyBike("fashion_1", 1);
			if (scene != null) UnityEngine.SceneManagement.SceneManager.Load(scene);
		}

		/// <summary>What the game prints while act runs.</summary>
		public static string Output(System.Action act)
		{
			System.IO.TextWriter old = System.Console.Out;
			System.IO.StringWriter writer = new System.IO.StringWriter();
			System.Console.SetOut(writer);
			try { act(); }
			finally { System.Console.SetOut(old); }
			return writer.ToString();
		}

		/// <summary>The object at a path from a scene root, active or not.</summary>
		public static GameObject Go(string path) { return Engine.FindPath(path); }
		public static string Text(string path) { return Go(path).GetComponent<UILabel>().text; }
		public static string Dialogue(int id) { return DialogueManager.GetInstance().getDialogue(id).content; }

		public static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	}
}
