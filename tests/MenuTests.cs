using UnityEngine;
using Xunit;
using static Example.Host;

namespace Tests
{
	/// <summary>The jobs of the scene MenuUI, through the host's scene.</summary>
	public class MenuTests
	{
		/// <summary>MenuUI after the title screen, at the given tutorial step (0: done).</summary>
		public static void Menu(int teachStep = 0, int clips = 100)
		{
			World.Reset();
			GameInfo.SetTeachStep(teachStep);
			GameInfo.SetGameClips(clips);
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Wait(0.1f);
			Click("UI/StartUIPanel/StartBt");
			Wait(1.5f);
		}

		static GameObject Go(string path) { return Engine.FindPath(path); }
		static string Text(string path) { return Go(path).GetComponent<UILabel>().text; }

		[Fact]
		public void StartSlidesTheMenuInAndAReturnPlacesItAtOnce()
		{
			World.Reset();
			GameInfo.SetTeachStep(0);
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Wait(0.1f);
			string output = World.Output(() => { Click("UI/StartUIPanel/StartBt"); Wait(2.5f); });
			Assert.Contains("sound: startChange", output);
			Assert.Contains("music: menuBg", output);
			Assert.Equal(Vector3.zero, Go("UI/SelectStagePanel").transform.localPosition);
			Assert.Equal(Vector3.zero, Go("UI/bg").transform.localPosition);
			Assert.Equal(new Vector3(250, 250, 250), Go("UI/man").transform.localScale);
			Assert.Equal(-130f, Go("UI/man").transform.localPosition.x, 2);
			Assert.Equal(-1136f, Go("UI/StartUIPanel").transform.localPosition.x, 2);

			SceneController.GetInstance().IsReturnFromGame = true;
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Assert.False(Go("UI/StartUIPanel").activeSelf);
			Assert.Equal(Vector3.zero, Go("UI/SelectStagePanel").transform.localPosition);
			Assert.Equal(new Vector3(250, 250, 250), Go("UI/man").transform.localScale);
			SceneController.GetInstance().IsReturnFromGame = false;
		}

		[Fact]
		public void AnUnlockedStageLeadsThroughTheLoadingSceneToItsLevel()
		{
			Menu();
			Assert.Equal("3", Text("UI/SelectStagePanel/Stage/stage3/Num"));
			Assert.False(Go("UI/SelectStagePanel/Stage/stage5/hui").activeSelf);
			Assert.True(Go("UI/SelectStagePanel/Stage/stage6/hui").activeSelf);
			Click("UI/SelectStagePanel/Stage/stage6");
			Wait(0.2f);
			Assert.Equal("MenuUI", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

			Click("UI/SelectStagePanel/Stage/stage3");
			Wait(0.2f);
			Assert.Equal("loadingScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.False(string.IsNullOrEmpty(Text("UI/LoadingPanel/tips")));
			Wait(1.5f);
			Assert.InRange(Go("UI/LoadingPanel/loading_prograss").GetComponent<UIProgressBar>().value, 0.3f, 0.99f);
			Wait(4f);
			Assert.Equal("scene03", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheDailyBonusOpensABonusLevelAndGreysUntilTomorrow()
		{
			Menu();
			Click("UI/SelectStagePanel/rewardCoin");
			Assert.Equal(Color.black, Go("UI/SelectStagePanel/rewardCoin/Sp_bg").GetComponent<UISprite>().color);
			Assert.False(Go("UI/SelectStagePanel/rewardCoin").GetComponent<BoxCollider>().enabled);
			Wait(6f);
			int level = int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(5));
			Assert.InRange(level, 41, 45);

			// Back in the menu the same day the button stays grey; on another day it opens.
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Wait(0.1f);
			Assert.False(Go("UI/SelectStagePanel/rewardCoin").GetComponent<BoxCollider>().enabled);
			System.DateTime yesterday = System.DateTime.Now.AddDays(-1);
			GameInfo.SetRewardTime(yesterday.Year + "t" + yesterday.Month + "t" + yesterday.Day + "t0t0");
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Wait(0.1f);
			Assert.True(Go("UI/SelectStagePanel/rewardCoin").GetComponent<BoxCollider>().enabled);
			Assert.Equal(Color.white, Go("UI/SelectStagePanel/rewardCoin/Sp_bike").GetComponent<UISprite>().color);
		}

		[Fact]
		public void TheVideoButtonPlaysTheTutorialMovie()
		{
			Menu();
			Click("UI/SelectStagePanel/playVideo");
			Assert.Equal("Teach02.mp4", Handheld.lastMovie);
		}
	}
}
