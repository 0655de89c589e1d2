/*
 * Covers the level's screens beyond drawing and riding: the main UI's score, stars and bike offer,
 * the pause panel and its switches, the result panel, the camera intro and zoom, and the tutorial
 * hints. Each test loads a level through World.Reset, either with SavedLevel or LevelTests.Level.
 * It then drives the level with clicks, presses, drags, pinches and rider moves, waiting so that
 * tweens and timers can run. Tests that change SceneController flags clear IsReturnFromGame at
 * their end.
 */
using UnityEngine;
using Xunit;
using static Example.Host;
using static Tests.World;
using static Tests.LevelTests;

namespace Tests
{
	/// <summary>The level's other screens: main UI, pause, result, camera and tutorial.</summary>
	public class LevelScreenTests
	{
		/// <summary>The level scene03 with a saved best score and its first star saved.</summary>
		static void SavedLevel(int bestScore)
		{
			World.Reset();
			GameInfo.SetTeachStep(0);
			GameInfo.SetCurrentLevel(3);
			GameInfo.SetGameScore(3, bestScore);
			UnityEngine.SceneManagement.SceneManager.Load("scene03");
			// The star key is built from Application.loadedLevel, which is scene03's build index
			// only once the scene is active. That is why this key is saved after the load, while
			// the score is saved under level 3 before it.
			PlayerPrefs.SetInt(Application.loadedLevel + "star1", 2);
			// Seven seconds covers the camera intro, after which the main UI is shown.
			Wait(7f);
		}

		[Fact]
		public void TheMainUIShowsTheBestScoreSavedStarsAndANewRecordOnce()
		{
			SavedLevel(50);
			Assert.Equal("50", Text("UI/MainUIPanel/ScoreLabel/ScoreLabel"));
			Assert.True(Go("UI/MainUIPanel/StarsSprite/starSp1/starL").activeSelf);
			// The saved star1 lights starL on the first star, while the second star keeps its
			// plain sprite.
			Assert.True(Go("UI/MainUIPanel/StarsSprite/starSp2/star").activeSelf);
			Click("UI/MainUIPanel/LeftBts/GumBt");
			Play();
			// Starting a run resets the shown score from the best of 50 to 0.
			Assert.Equal("0", Text("UI/MainUIPanel/ScoreLabel/ScoreLabel"));
			Wait(0.5f);
			// Half a second into the run, the left buttons have slid to x -200.
			Assert.Equal(-200f, Go("UI/MainUIPanel/LeftBts").transform.localPosition.x, 1);
			Assert.False(Go("UI/MainUIPanel/RightBts/PlayBt").activeSelf);
			// The two moves take the score past 50. The single match shows the record sound plays
			// once, not on each move.
			string output = World.Output(() => { Ride(-2, 0); Ride(0, -1); });
			Assert.True(Go("UI/MainUIPanel/ScoreLabel/newRecord").activeSelf);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "sound: newRecord"));
			Click("UI/MainUIPanel/RestartBt");
			Wait(0.5f);
			// After a restart the buttons slide back to 0, the record label hides and the play
			// button returns.
			Assert.Equal(0f, Go("UI/MainUIPanel/LeftBts").transform.localPosition.x, 1);
			Assert.False(Go("UI/MainUIPanel/ScoreLabel/newRecord").activeSelf);
			Assert.True(Go("UI/MainUIPanel/RightBts/PlayBt").activeSelf);
			// The restart lights the draw tool, and the pen draws again.
			DrawLine(-4, -0.2f, 4, -0.2f);
			Assert.Single(Lines());
		}

		[Fact]
		public void RestartsOfferABikeThatOpensTheMenusBikeScreen()
		{
			SavedLevel(0);
			// With a best score of 0 the score label is hidden, and the bike tip waits off screen
			// at y -400.
			Assert.False(Go("UI/MainUIPanel/ScoreLabel").activeSelf);
			Assert.Equal(-400f, Go("UI/MainUIPanel/BuyCarTips").transform.localPosition.y, 1);
			// The offer comes after the third or fourth restart.
			for (int i = 0; i < 4; i++)
			{
				// Checked before the third round, which shows that two restarts are not enough.
				if (i == 2)
					Assert.Equal(-400f, Go("UI/MainUIPanel/BuyCarTips").transform.localPosition.y, 1);
				Play();
				Wait(0.4f);
				Click("UI/MainUIPanel/RestartBt");
				Wait(0.4f);
			}
			Wait(0.3f);
			Assert.Equal(0f, Go("UI/MainUIPanel/BuyCarTips").transform.localPosition.y, 1);
			// IsBuyMotor makes the menu open on its bike screen and is cleared there, as the
			// asserts after the 6 s load show.
			Click("UI/MainUIPanel/BuyCarTips/tween");
			Assert.True(SceneController.GetInstance().IsBuyMotor);
			Wait(6f);
			Assert.Equal("MenuUI", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.True(Go("UI/SelectBikePanel").activeSelf);
			Assert.False(Go("UI/SelectStagePanel").activeSelf);
			Assert.False(SceneController.GetInstance().IsBuyMotor);
			// Cleared by hand so that later tests do not start as a return from a game.
			SceneController.GetInstance().IsReturnFromGame = false;
		}

		[Fact]
		public void PausePausesAndItsButtonsContinueRestartAndLeave()
		{
			Level();
			Play();
			Click("UI/MainUIPanel/PauseBt");
			Assert.True(Logic.IsPause);
			Assert.True(Go("UI/PausePanel/PauseRightBg").activeSelf);
			// Pausing sets IsPause and shows the panel, whose title and restart caption come from
			// dialogue entries 50 and 56.
			Assert.Equal(Dialogue(50), Text("UI/PausePanel/PauseRightBg/PauseTitle"));
			Assert.Equal(Dialogue(56), Text("UI/PausePanel/PauseRightBg/restart_button/Lb_content"));
			Click("UI/PausePanel/PauseRightBg/continue_button");
			Assert.False(Logic.IsPause);
			Assert.False(Go("UI/PausePanel/PauseRightBg").activeSelf);
			Assert.True(Go("UI/MainUIPanel").activeSelf);

			Ride(-2, 0);
			Click("UI/MainUIPanel/PauseBt");
			Click("UI/PausePanel/PauseRightBg/restart_button");
			Wait(0.1f);
			// A restart from pause ends the run and drops the star taken at x -2.
			Assert.False(Logic.IsPlay);
			Assert.Equal(0, Logic.StarCount);

			Click("UI/MainUIPanel/PauseBt");
			Click("UI/PausePanel/PauseRightBg/back_button");
			// Back sets IsReturnFromGame before leaving, and the menu then opens without its start
			// panel.
			Assert.True(SceneController.GetInstance().IsReturnFromGame);
			Wait(6f);
			Assert.Equal("MenuUI", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.False(Go("UI/StartUIPanel").activeSelf);
			SceneController.GetInstance().IsReturnFromGame = false;
		}

		/// <summary>
		/// Clicks one of the pause panel's switches, then waits 0.5 s for its knob to slide.
		/// </summary>
		static void Switch(string name)
		{
			Click("UI/PausePanel/PauseRightBg/" + name);
			Wait(0.5f);
		}

		[Fact]
		public void ThePauseSwitchesSaveAndApplyTheirSettings()
		{
			Level();
			Click("UI/MainUIPanel/PauseBt");
			Wait(0.1f);
			Switch("MusicSwitchBt/music");
			Assert.Equal(0, GameInfo.GetMusicOn());
			Assert.False(SceneController.GetInstance().GetComponent<AudioSource>().enabled);
			// Music off saves 0, disables SceneController's AudioSource and moves the knob to x
			// -42.
			Assert.Equal(-42f, Go("UI/PausePanel/PauseRightBg/MusicSwitchBt/music/Sprite").transform.localPosition.x, 1);
			Switch("MusicSwitchBt/music");
			Assert.Equal(1, GameInfo.GetMusicOn());
			Assert.True(SceneController.GetInstance().GetComponent<AudioSource>().enabled);

			Switch("SoundSwitchBt/sound");
			Assert.Equal(0, GameInfo.GetSoundOn());
			// With sound off, PlaySound prints nothing.
			Assert.Equal("", World.Output(() => AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1)));
			Switch("SoundSwitchBt/sound");
			Assert.Equal(1, GameInfo.GetSoundOn());

			Switch("CameraSwitchBt/camera");
			Assert.Equal(0, GameInfo.GetCameraOn());
			Click("UI/PausePanel/PauseRightBg/continue_button");
			Play();
			Ride(0, 0);
			Wait(0.1f);
			Assert.Equal(0f, Camera.main.transform.localPosition.x, 2);
		}

		[Fact]
		public void ASwitchDraggedPastTheMiddleSnapsToThatSide()
		{
			Level();
			Click("UI/MainUIPanel/PauseBt");
			Wait(0.1f);
			GameObject music = Go("UI/PausePanel/PauseRightBg/MusicSwitchBt/music");
			Press("UI/PausePanel/PauseRightBg/MusicSwitchBt/music", true);
			Vector2 from = UICamera.currentTouch.pos;
			music.SendMessage("OnDrag", Vector2.zero);
			float unit = Camera.main.orthographicSize / 320f;
			// unit is the camera size over 320, so 60 / unit screen pixels moves the knob 60 local
			// units left, beyond the off side at -42.
			UICamera.currentTouch.pos = from - new Vector2(60f / unit, 0);
			music.SendMessage("OnDrag", new Vector2(-60f / unit, 0));
			Wait(0.05f);
			Press("UI/PausePanel/PauseRightBg/MusicSwitchBt/music", false);
			Wait(0.5f);
			// Released past the middle, the knob snaps to the off side and music is saved as off.
			Assert.Equal(-42f, Go("UI/PausePanel/PauseRightBg/MusicSwitchBt/music/Sprite").transform.localPosition.x, 1);
			Assert.Equal(0, GameInfo.GetMusicOn());
		}

		/// <summary>
		/// Draws a floor, starts a run and rides through x -2 and x 0 at height 1 to the finish at
		/// x 3.5. Along the way the rider collects the two stars that the result counts.
		/// </summary>
		static void Win()
		{
			Level();
			DrawLine(-4, -0.2f, 4, -0.2f);
			Play();
			Ride(-2, 0);
			Ride(0, 1);
			Ride(3.5f, 0);
		}

		[Fact]
		public void AWinCountsTheScoreUpAndShowsItsParts()
		{
			Win();
			Wait(0.5f);
			int shown = int.Parse(Text("UI/ResultPanel/WinContainer1/ZongFen/ZongFen_v"));
			// Half a second in, the total is still counting up. It reaches 270 a second later.
			Assert.InRange(shown, 1, 269);
			Wait(1f);
			Assert.Equal("270", Text("UI/ResultPanel/WinContainer1/ZongFen/ZongFen_v"));
			// 270 is +70 for the 7 km ridden plus +200 for two stars. With one star,
			// ARunOverAStarToTheFinishWins gets 170.
			Assert.Equal("+70", Text("UI/ResultPanel/WinContainer1/LiCheng/LiCheng_s"));
			Assert.Equal("2", Text("UI/ResultPanel/WinContainer1/ShouJiMengXiang/ShouJiMengXiang_v"));
			Assert.Equal("+200", Text("UI/ResultPanel/WinContainer1/ShouJiMengXiang/ShouJiMengXiang_s"));
			Assert.Equal(Dialogue(46), Text("UI/ResultPanel/WinContainer1/DaoZheZou/DaoZheZou"));
			Assert.Equal(Dialogue(45), Text("UI/ResultPanel/WinContainer1/GuoShanChe/GuoShanChe"));
			// The win advances the current level from 3 to 4.
			Assert.Equal(4, GameInfo.GetCurrentLevel());
			Transform grid = Go("UI/ResultPanel/WinContainer1/WinContainer2/XinZengShouHuo/star_grid").transform;
			Assert.Equal(3, grid.childCount);
			Assert.True(grid.GetChild(1).Find("sp_star").gameObject.activeSelf);
			Assert.False(grid.GetChild(2).Find("sp_star").gameObject.activeSelf);

			// Holding a row shows its tip.
			Press("UI/ResultPanel/WinContainer1/LiCheng", true);
			Assert.Equal(Dialogue(10), Text("UI/ResultPanel/WinContainer1/Tips/go_tip/lb_info"));
			Press("UI/ResultPanel/WinContainer1/LiCheng", false);

			// A tap after two seconds shows restart, menu and next.
			Click("UI/ResultPanel/WinContainer1");
			// At 1.5 s the tap is ignored. At 2.1 s the same tap shows the buttons, with next
			// unlocked.
			Assert.False(Go("UI/ResultPanel/WinContainer1/WinContainer2").activeSelf);
			Wait(0.6f);
			Click("UI/ResultPanel/WinContainer1");
			Assert.True(Go("UI/ResultPanel/WinContainer1/WinContainer2").activeSelf);
			Assert.False(Go("UI/ResultPanel/WinContainer1/WinContainer2/next/JinYong").activeSelf);
			Click("UI/ResultPanel/WinContainer1/WinContainer2/next");
			Wait(6f);
			Assert.Equal("scene04", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheResultButtonsFollowTheTutorialAndTheTitle()
		{
			Win();
			Wait(2.1f);
			Click("UI/ResultPanel/WinContainer1");
			Assert.True(Go("UI/ResultPanel/WinContainer1/WinContainer2").activeSelf);
			Click("UI/ResultPanel/WinContainer1/WinContainer2/restart");
			Wait(0.1f);
			// Restart hides the result and leaves the level idle, neither playing nor paused.
			Assert.False(Go("UI/ResultPanel/WinContainer1").activeSelf);
			Assert.False(Logic.IsPlay);
			Assert.False(Logic.IsPause);

			// Title 1 opens stages 1 to 5: past stage 5, next is locked.
			World.Reset();
			GameInfo.SetTeachStep(3);
			UnityEngine.SceneManagement.SceneManager.Load("scene05");
			Wait(7f);
			// At tutorial step 3 on scene05, next is locked before the run even starts.
			Assert.True(Go("UI/ResultPanel/WinContainer1/WinContainer2/next/JinYong").activeSelf);
			Play();
			Ride(3.5f, 0);
			Wait(2.1f);
			Click("UI/ResultPanel/WinContainer1");
			Click("UI/ResultPanel/WinContainer1/WinContainer2/menu");
			Click("UI/ResultPanel/WinContainer1/WinContainer2/restart");
			// At this step neither menu nor restart hides the buttons.
			Assert.True(Go("UI/ResultPanel/WinContainer1/WinContainer2").activeSelf);
			Wait(2f);
			Assert.Equal(Dialogue(5), Text("UI/ResultPanel/WinContainer1/WinContainer2/next/TeachSelectPanel/LT/Lb"));
			Click("UI/ResultPanel/WinContainer1/WinContainer2/next");
			// Next moves the tutorial from step 3 to 4 and reloads scene05.
			Assert.Equal(4, GameInfo.GetTeachStep());
			Wait(0.5f);
			Assert.Equal("scene05", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheCameraIntroRunsFromTheFinishToTheWholeBackground()
		{
			World.Reset();
			GameInfo.SetTeachStep(0);
			UnityEngine.SceneManagement.SceneManager.Load("scene03");
			Wait(0.1f);
			Camera cam = Camera.main;
			// The intro starts zoomed in at size 2, right of x 2. By 3.3 s it has panned left past
			// x -2, with the main UI still hidden.
			Assert.Equal(2f, cam.orthographicSize);
			Assert.True(cam.transform.localPosition.x > 2f);
			Wait(3.2f);
			Assert.True(cam.transform.localPosition.x < -2f);
			Assert.False(Go("UI/MainUIPanel").activeSelf);
			Wait(3f);
			CameraFollow follow = cam.GetComponent<CameraFollow>();
			// By 6.3 s the whole background height fits, centred at x 0, and the main UI is shown.
			Assert.Equal(follow.BgSize.y, cam.orthographicSize, 2);
			Assert.Equal(0f, cam.transform.localPosition.x, 2);
			Assert.True(Go("UI/MainUIPanel").activeSelf);

			// In a run the camera zooms in and follows the rider inside the background.
			Play();
			Wait(2.5f);
			Ride(-1, 0);
			Assert.Equal(-1f, cam.transform.localPosition.x, 2);
			Ride(-8, 0);
			// Past the left edge the camera stops where its size-2 view meets the background. With
			// BgSize (8, 4), that is -(8 - 8 * 2 / 4) = -4.
			Assert.Equal(-(follow.BgSize.x - follow.BgSize.x * 2f / follow.BgSize.y), cam.transform.localPosition.x, 2);
		}

		[Fact]
		public void PinchesZoomWithinBoundsAndSettleBack()
		{
			Level();
			Camera cam = Camera.main;
			ZoomGesture zoom = cam.GetComponent<ZoomGesture>();
			float max = cam.GetComponent<CameraFollow>().BgSize.y;
			Pinch(568, 320, 100);
			// Before a restart the intro's zoom holds, so a pinch leaves the size at the full
			// height.
			Assert.Equal(max, cam.orthographicSize, 2);
			// A restart frees the camera from the intro's zoom.
			Play();
			Click("UI/MainUIPanel/RestartBt");
			// Zooming is switched on by hand for the pinches that follow.
			zoom.IsZoom = true;
			Pinch(568, 320, 100);
			Wait(0.5f);
			// A 100-pixel pinch settles one unit in from the maximum.
			Assert.Equal(max - 1f, cam.orthographicSize, 2);
			Pinch(568, 320, 1000);
			// A large pinch in is held at 2 during the gesture and settles at 2.7. A large pinch
			// out overshoots to max + 0.7 and settles at max.
			Assert.Equal(2f, cam.orthographicSize, 2);
			Wait(0.5f);
			Assert.Equal(2.7f, cam.orthographicSize, 2);
			Pinch(568, 320, -1000);
			Assert.Equal(max + 0.7f, cam.orthographicSize, 2);
			Wait(0.5f);
			Assert.Equal(max, cam.orthographicSize, 2);

			// Drags pan, but not past the background.
			Pinch(568, 320, 200);
			Wait(0.5f);
			Drag(568, 320, 468, 320);
			Wait(0.6f);
			Assert.True(cam.transform.localPosition.x > 0f);
			Drag(568, 320, -5000, 320);
			Wait(1f);
			float limit = cam.GetComponent<CameraFollow>().BgSize.x * (1 - cam.orthographicSize / max);
			// A far drag stops where the view's edge meets the background. With BgSize (8, 4) and
			// size 3, that is 8 * (1 - 3 / 4) = 2.
			Assert.Equal(limit, cam.transform.localPosition.x, 2);
		}

		[Fact]
		public void TheHandHintShowsAtStepTwoUntilTheFirstTouch()
		{
			Level("scene02", 2);
			Assert.True(Go("UI/TeachHandPanel").activeSelf);
			// At step 2 the hand hint shows and the gum button is hidden. The first drawn line
			// hides the hint.
			Assert.False(Go("UI/MainUIPanel/LeftBts/GumBt").activeSelf);
			DrawLine(-4, -0.2f, 4, -0.2f);
			Assert.False(Go("UI/TeachHandPanel").activeSelf);
		}

		[Fact]
		public void TheGoHintPausesAtStepEightUntilOk()
		{
			Level("scene04", 8);
			Assert.True(Go("UI/TeachGoPanel").activeSelf);
			// Step 8 pauses the level behind the go hint. Ok resumes it and moves the tutorial to
			// step 9.
			Assert.True(Logic.IsPause);
			Assert.Equal(Dialogue(41), Text("UI/TeachGoPanel/Lb"));
			Click("UI/TeachGoPanel/ok");
			Assert.False(Logic.IsPause);
			Assert.Equal(9, GameInfo.GetTeachStep());
			Assert.False(Go("UI/TeachGoPanel").activeSelf);
		}

		[Fact]
		public void TheStepNineTourVisitsTheToolsAndEndsTheTutorial()
		{
			Level("scene04", 9);
			Assert.True(Logic.IsPause);
			// The tour tips the gum, then the move switch, then the pause button. Clicking the
			// last ends the pause and sets the step to 0.
			Assert.Equal(Dialogue(15), Text("UI/MainUIPanel/LeftBts/GumBt/TeachSelectPanel/LT/Lb"));
			Click("UI/MainUIPanel/LeftBts/GumBt/TeachSelectPanel");
			Assert.Equal(Dialogue(16), Text("UI/MainUIPanel/LeftBts/MoveSwitchBt/TeachSelectPanel/LT/Lb"));
			Click("UI/MainUIPanel/LeftBts/MoveSwitchBt/TeachSelectPanel");
			Assert.Equal(Dialogue(17), Text("UI/MainUIPanel/PauseBt/TeachSelectPanel/RT/Lb"));
			Click("UI/MainUIPanel/PauseBt/TeachSelectPanel");
			Assert.False(Logic.IsPause);
			Assert.Equal(0, GameInfo.GetTeachStep());
		}
	}
}
