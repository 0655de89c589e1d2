/*
 * Plays the level scene through the host. Helpers load a level past its intro, draw by dragging
 * between world points turned into screen points, tap, start a run and move the rider, each
 * waiting briefly so the level's update code can react. The tests cover the drawing tools, a win,
 * a fall, the power button, stunt scoring and a restart. They read state from the LogicHandler's
 * LogicHandle and from UI objects found by path.
 */
using UnityEngine;
using Xunit;
using static Example.Host;
using static Tests.World;

namespace Tests
{
	/// <summary>A level plays, through the host's level scene.</summary>
	public class LevelTests
	{
		/// <summary>
		/// Looked up on every read, because each scene load replaces the LogicHandler object.
		/// </summary>
		internal static LogicHandle Logic { get { return World.Find<LogicHandle>("LogicHandler"); } }

		/// <summary>A level after its camera intro, at the given tutorial step (0: done).</summary>
		internal static void Level(string scene = "scene03", int teachStep = 0)
		{
			World.Reset();
			GameInfo.SetTeachStep(teachStep);
			UnityEngine.SceneManagement.SceneManager.Load(scene);
			Wait(7f);
		}

		internal static void DrawLine(float x1, float y1, float x2, float y2)
		{
			// The points go through WorldToScreen so that the drag lands where the line should lie
			// in the scene.
			Vector2 a = WorldToScreen(new Vector3(x1, y1)), b = WorldToScreen(new Vector3(x2, y2));
			Drag(a.x, a.y, b.x, b.y);
			Wait(0.05f);
		}

		internal static void TapAt(float x, float y)
		{
			Vector2 p = WorldToScreen(new Vector3(x, y));
			Tap(p.x, p.y);
			Wait(0.05f);
		}

		/// <summary>
		/// Each drawn line is a LineVertsInfo under LogicHandler, so counting these counts the
		/// lines.
		/// </summary>
		internal static LineVertsInfo[] Lines() { return GameObject.Find("LogicHandler").GetComponentsInChildren<LineVertsInfo>(); }

		internal static void Play()
		{
			Click("UI/MainUIPanel/RightBts/PlayBt");
			Wait(0.1f);
		}

		/// <summary>
		/// Places the rider at a world point, with the angle in degrees, then waits 0.04 s for the
		/// level to react.
		/// </summary>
		internal static void Ride(float x, float y, float angle = 0f)
		{
			Move("Player/Rider", x, y, angle);
			Wait(0.04f);
		}

		[Fact]
		public void TheToolsDrawEraseSelectNudgeAndDeleteLines()
		{
			Level();
			Assert.True(Go("UI/MainUIPanel").activeSelf);
			string output = World.Output(() => DrawLine(-4, -0.2f, 4, -0.2f));
			Assert.Contains("sound: line", output);
			LineVertsInfo line = Assert.Single(Lines());
			Assert.True(line.LineVerts.Count >= 2);
			Assert.Equal(-4f, line.LineVerts[0].x, 1);
			Assert.Equal(4f, line.LineVerts[line.LineVerts.Count - 1].x, 1);
			// A drag of zero length makes no line.
			DrawLine(0, 2, 0, 2);
			Assert.Single(Lines());

			// The move pen selects the line; the arrows nudge it 0.1; DDeleteBt removes it.
			Click("UI/MainUIPanel/LeftBts/MoveSwitchBt");
			TapAt(0, -0.2f);
			Assert.True(Go("UI/MainUIPanel/DirectButtons").activeSelf);
			Click("UI/MainUIPanel/DirectButtons/UpBt");
			// UpBt nudges the line by 0.1, so the first vertex goes from -0.2 to -0.1.
			Assert.Equal(-0.1f, line.LineVerts[0].y, 2);
			Press("UI/MainUIPanel/DirectButtons/RightBt", true);
			Wait(0.1f);
			Press("UI/MainUIPanel/DirectButtons/RightBt", false);
			// Holding RightBt for 0.1 s repeats the nudge. It moves x from -4 to about -3.7, which
			// is three steps of 0.1.
			Assert.InRange(line.LineVerts[0].x, -3.75f, -3.65f);
			Click("UI/MainUIPanel/DirectButtons/DDeleteBt");
			Wait(0.05f);
			Assert.Empty(Lines());

			// The gum wipes a line near the touch; DeleteBt wipes them all.
			Click("UI/MainUIPanel/LeftBts/DrawBt");
			DrawLine(-4, -1, 4, -1);
			DrawLine(-4, 1, 4, 1);
			DrawLine(-4, 2, 4, 2);
			Click("UI/MainUIPanel/LeftBts/GumBt");
			// A tap at y 1.1 is near only the line at y 1, so one of the three lines goes.
			output = World.Output(() => TapAt(0, 1.1f));
			Assert.Contains("sound: eraser", output);
			Assert.Equal(2, Lines().Length);
			Click("UI/MainUIPanel/LeftBts/DeleteBt");
			Wait(0.05f);
			Assert.Empty(Lines());
		}

		[Fact]
		public void ARunOverAStarToTheFinishWins()
		{
			Level();
			DrawLine(-4, -0.2f, 4, -0.2f);
			Play();
			Assert.True(Logic.IsPlay);
			Ride(-2, 0);
			// Passing the star at x -2 counts it, hides star1 and lights its sprite in the UI.
			Assert.Equal(1, Logic.StarCount);
			Assert.False(Go("Props/Stars/star1").activeSelf);
			Assert.True(Go("UI/MainUIPanel/StarsSprite/starSp1/starL").activeSelf);
			Ride(3.5f, 0);
			Assert.False(Logic.IsPlay);
			Wait(2f);
			Assert.True(Go("UI/ResultPanel/WinContainer1").activeSelf);
			// 170 is 70 for the 7 km plus 100 for the star. The win also saves star1, the score
			// and one clip for level 3.
			Assert.Equal("170", Go("UI/ResultPanel/WinContainer1/ZongFen/ZongFen_v").GetComponent<UILabel>().text);
			Assert.Equal("7km", Go("UI/ResultPanel/WinContainer1/LiCheng/LiCheng_v").GetComponent<UILabel>().text);
			Assert.Equal(2, PlayerPrefs.GetInt(Application.loadedLevel + "star1"));
			Assert.Equal(170, GameInfo.GetGameScore(3));
			Assert.Equal(1, GameInfo.GetClipsNum(3));
		}

		[Fact]
		public void AFallLosesAndRestartsTheLevel()
		{
			Level();
			Play();
			Wait(0.5f);
			Ride(-2, 0);
			string output = World.Output(() => Ride(-2, -20));
			Assert.Contains("sound: lost", output);
			Assert.False(Logic.IsPlay);
			Wait(1.2f);
			// About a second after the fall, the level resets: the rider is back at RiderStart,
			// the star is restored and the play button returns.
			Assert.Equal(Example.Scenes.RiderStart, Go("Player/Rider").transform.localPosition);
			Assert.Equal(0, Logic.StarCount);
			Assert.True(Go("Props/Stars/star1").activeSelf);
			Assert.True(Go("UI/MainUIPanel/RightBts/PlayBt").activeSelf);
		}

		[Fact]
		public void ThePowerButtonBurnsTheBikesOil()
		{
			Level();
			Play();
			UISprite fill = Go("UI/MainUIPanel/RightBts/AddPowerBt/powerPlus").GetComponent<UISprite>();
			Press("UI/MainUIPanel/RightBts/AddPowerBt", true);
			Wait(1f);
			// bike1 carries 2.5 s of oil.
			Assert.Equal(0.6f, fill.fillAmount, 1);
			Press("UI/MainUIPanel/RightBts/AddPowerBt", false);
			Wait(1f);
			Assert.Equal(0.6f, fill.fillAmount, 1);
			Press("UI/MainUIPanel/RightBts/AddPowerBt", true);
			Wait(2f);
			Assert.Equal(0f, fill.fillAmount);
		}

		[Fact]
		public void StuntsScoreAsTheyAreDone()
		{
			Level();
			DrawLine(-5, -0.2f, 5, -0.2f);
			Play();
			// jump: back on a line after half a second off.
			Ride(-3.5f, 2);
			// 0.6 s off the line exceeds the half second a jump needs, so landing counts one jump.
			Wait(0.6f);
			Ride(-3.5f, 0);
			Assert.Equal(1, Logic.JumpNum);
			Assert.Equal("good", Go("UI/MainUIPanel/ScoreLabel/coolLabel").GetComponent<UISprite>().spriteName);
			Wait(0.3f);
			Assert.False(Go("UI/MainUIPanel/ScoreLabel/coolLabel").activeSelf);
			// A short hop is no jump.
			Ride(-3.5f, 2);
			Ride(-3.5f, 0);
			Assert.Equal(1, Logic.JumpNum);
			// back: a full turn off the lines scores nothing but its label.
			Ride(-3.5f, 2);
			for (int a = 90; a <= 360; a += 90) Ride(-3.5f, 2, a);
			Assert.Equal("cool", Go("UI/MainUIPanel/ScoreLabel/coolLabel").GetComponent<UISprite>().spriteName);
			Ride(-3.5f, 0);
			// coaster: a full turn on the lines; hang: upside down on a line, once a stay.
			for (int a = 90; a <= 360; a += 90) Ride(-3.5f, 0, a);
			Assert.Equal(1, Logic.CoasterNum);
			Assert.Equal(1, Logic.HangNum);
			Ride(-3.5f, 0, 180);
			Assert.Equal(1, Logic.HangNum);
			// 10 a unit, 30 a jump, 30 a hang, 50 a coaster.
			Assert.Equal(0 + 30 + 30 + 50, Logic.GameScore);
			Ride(-1.5f, 0);
			// No distance is scored at x -3.5. Moving to x -1.5 adds 2 units, which is 20, and
			// passing the star at -2 adds 100.
			Assert.Equal(20 + 100 + 30 + 30 + 50, Logic.GameScore);
		}

		[Fact]
		public void ARestartResetsTheRun()
		{
			Level();
			DrawLine(-5, -0.2f, 5, -0.2f);
			Play();
			Ride(-2, 0, 180);
			// Reaching the star upside down takes it and counts a hang. The restart clears both
			// and rewinds the rider, but the drawn line stays.
			Assert.Equal(1, Logic.StarCount);
			Assert.Equal(1, Logic.HangNum);
			Click("UI/MainUIPanel/RestartBt");
			Wait(0.1f);
			Assert.False(Logic.IsPlay);
			Assert.Equal(0, Logic.GameScore);
			Assert.Equal(0, Logic.StarCount);
			Assert.Equal(0, Logic.HangNum);
			Assert.Equal(0f, Logic.GameKm);
			Assert.True(Go("Props/Stars/star1").activeSelf);
			Assert.Equal(Example.Scenes.RiderStart, Go("Player/Rider").transform.localPosition);
			Assert.Equal(0f, Go("Player/Rider").transform.localEulerAngles.z, 1);
			Assert.Single(Lines());
		}
	}
}
