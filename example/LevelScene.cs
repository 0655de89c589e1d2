// The host's builder of the level scenes scene01 to scene45: the camera, the rules
// (LogicHandler), the touches (FingerGestures), the stars, the rider and the finish, and the UI:
// the main UI, the pause panel and the result panel.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Where the rider starts and the finish stands, and the level's stars.</summary>
		public static readonly Vector3 RiderStart = new Vector3(-4, 0, 0);
		/// <summary>
		/// BuildLevel places the finish here and CameraFollow gets it as its end object.
		/// </summary>
		public static readonly Vector3 FinishPosition = new Vector3(4, 0, 0);
		/// <summary>
		/// Three stars, built as star1, star2 and star3 under Props/Stars in this order.
		/// </summary>
		public static readonly Vector3[] StarPositions = { new Vector3(-2, 0, 0), new Vector3(0, 1, 0), new Vector3(2, 0, 0) };

		/// <summary>
		/// The same builder serves all 45 level scenes. N reuses objects along a path, so Props and
		/// Stars are made once for star1 and found again for star2 and star3.
		/// </summary>
		static void BuildLevel()
		{
			GameObject cam = Camera2D();
			// LineRender must sit on the same object as LogicHandle, because its Start takes
			// LogicHandle with GetComponent. It also finds FingerGestures in Start, which the next
			// line creates.
			GameObject logic = N(null, "LogicHandler");
			LogicHandle logicHandle = logic.AddComponent<LogicHandle>();
			logic.AddComponent<LineRender>();
			N(null, "FingerGestures").AddComponent<TouchManager>();
			for (int i = 0; i < StarPositions.Length; i++)
				N(null, "Props/Stars/star" + (i + 1)).transform.localPosition = StarPositions[i];
			GameObject rider = N(null, "Player/Rider");
			rider.transform.localPosition = RiderStart;
			GameObject finish = N(null, "Finish");
			finish.transform.localPosition = FinishPosition;
			// The camera follows between the rider at its start position and the finish.
			CameraFollow follow = cam.AddComponent<CameraFollow>();
			follow.startPosGo = rider;
			follow.endPosGo = finish;
			cam.AddComponent<ZoomGesture>();

			GameObject ui = N(null, "UI");
			// Built inactive and shared: both the pause panel and the result panel get this one
			// mask.
			GameObject blackMask = N(ui, "BlackMask", false);
			// The main panel starts inactive. Its controller becomes logicHandle.mainUI, the
			// target LineRender posts its direction-button events to.
			logicHandle.mainUI = BuildMainUI(N(ui, "MainUIPanel", false));
			PauseUIController pause = BuildPausePanel(N(ui, "PausePanel"));
			pause.blackMask = blackMask;
			ResultUIController result = BuildResultPanel(N(ui, "ResultPanel"));
			result.blackMask = blackMask;
			logicHandle.resultUI = result;
		}

		/// <summary>
		/// C runs N on its path, so C&lt;UILabel&gt;(score, "ScoreLabel") makes a child
		/// ScoreLabel/ScoreLabel under the object of the same name rather than labelling score
		/// itself.
		/// </summary>
		static MainUIController BuildMainUI(GameObject main)
		{
			GameObject score = N(main, "ScoreLabel");
			C<UILabel>(score, "AddScore");
			C<UILabel>(score, "ScoreLabel");
			C<UILabel>(score, "highScore");
			C<ParticleSystem>(score, "newRecord/fx_UI_NewRecord/fx");
			// N finds the newRecord object that the particle path just made, and gives it a
			// disabled scale tween in group 0.
			ScaleTween(N(score, "newRecord"), 0);
			C<UISprite>(score, "coolLabel");
			// This tween's finish is hooked to the main controller once that controller exists,
			// after the whole panel is built.
			TweenScale cool = ScaleTween(N(score, "coolLabel"), 0);
			for (int i = 1; i <= 3; i++)
			{
				C<UISprite>(main, "StarsSprite/starSp" + i + "/star");
				C<UISprite>(main, "StarsSprite/starSp" + i + "/starL");
			}
			GameObject left = N(main, "LeftBts");
			Button(left, "DeleteBt");
			// Button returns the object it made, so the sprite goes on a child of the button.
			C<UISprite>(Button(left, "GumBt"), "Sp_earaser");
			C<UISprite>(Button(left, "MoveSwitchBt"), "Sp_write");
			C<UISprite>(Button(left, "DrawBt"), "Sp_write");
			// The tool buttons slide in (group 0) and out (group 1).
			MoveTween(left, 0, new Vector3(-200, 0, 0), Vector3.zero);
			MoveTween(left, 1, Vector3.zero, new Vector3(-200, 0, 0));
			GameObject power = Button(main, "RightBts/AddPowerBt");
			C<UISprite>(power, "powerMinus");
			C<UISprite>(power, "powerPlus");
			Button(main, "RightBts/PlayBt");
			// The restart button slides in group 0 from x -720 to -500 at a fixed y of 73.
			MoveTween(Button(main, "RestartBt"), 0, new Vector3(-720, 73, 0), new Vector3(-500, 73, 0));
			foreach (string name in new[] { "LeftBt", "RightBt", "UpBt", "DownBt", "DDeleteBt" })
				Button(main, "DirectButtons/" + name);
			Button(main, "PauseBt");
			GameObject tips = N(main, "BuyCarTips");
			// The tips start at y -400, the start of their group 0 tween, so they sit off screen
			// until group 0 raises them to zero. Group 1 lowers them back.
			tips.transform.localPosition = new Vector3(0, -400, 0);
			C<UILabel>(Button(tips, "tween"), "LT/Lb");
			MoveTween(tips, 0, new Vector3(0, -400, 0), Vector3.zero);
			MoveTween(tips, 1, Vector3.zero, new Vector3(0, -400, 0));
			N(main, "Bg", false);
			MainUIController mainUI = main.AddComponent<MainUIController>();
			cool.onFinished.Add(new EventDelegate(mainUI, "OnFinishCoolLabel"));
			return mainUI;
		}

		static PauseUIController BuildPausePanel(GameObject panel)
		{
			GameObject right = N(panel, "PauseRightBg");
			foreach (string name in new[] { "continue_button", "restart_button", "back_button" })
			{
				GameObject button = Button(right, name);
				C<UILabel>(button, "Lb_content");
				ScaleTween(button, 0);
			}
			foreach (string name in new[] { "PauseTitle", "MusicSwitchLb", "SoundSwitchLb", "CameraSwitchLb" })
				C<UILabel>(right, name);
			foreach (string name in new[] { "MusicSwitchBt/music", "SoundSwitchBt/sound", "CameraSwitchBt/camera" })
			{
				GameObject knob = N(right, name + "/Sprite");
				// N reuses the path built for the knob, so the collider and SwitchButton land on
				// the knob's parent, with the knob's transform as target.
				C<BoxCollider>(right, name);
				C<SwitchButton>(right, name).target = knob.transform;
			}
			// Unlike the main panel, the pause panel and the result panel are built active.
			return panel.AddComponent<PauseUIController>();
		}

		static ResultUIController BuildResultPanel(GameObject panel)
		{
			GameObject win = N(panel, "WinContainer1");
			C<BoxCollider>(win, null);
			// Each row gets three labels, named after the row plus _v and _s, and a collider on
			// the row object. For example, TiaoYue gets TiaoYue/TiaoYue, TiaoYue/TiaoYue_v and
			// TiaoYue/TiaoYue_s.
			foreach (string row in new[] { "LiCheng", "ShouJiMengXiang", "GuoShanChe", "DaoZheZou", "TiaoYue" })
			{
				C<UILabel>(win, row + "/" + row);
				C<UILabel>(win, row + "/" + row + "_v");
				C<UILabel>(win, row + "/" + row + "_s");
				C<BoxCollider>(win, row);
			}
			C<UILabel>(win, "ZongFen/ZongFen");
			C<UILabel>(win, "ZongFen/ZongFen_v");
			C<UILabel>(win, "Title/Level/lvl_v");
			C<UILabel>(win, "Title/Level/lvl");
			C<UILabel>(win, "Next/Next_Info");
			GameObject tips = N(win, "Tips", false);
			C<UILabel>(tips, "go_tip/lb_info");
			// The tips hold two scale tweens, in groups 5 and 6.
			ScaleTween(tips, 5);
			ScaleTween(tips, 6);
			GameObject win2 = N(win, "WinContainer2", false);
			C<UILabel>(win2, "XinZengShouHuo/xinzeng_v");
			C<UILabel>(win2, "XinZengShouHuo/xinzeng");
			C<UILabel>(win2, "PaiHangBang/paihangbang");
			GameObject grid = N(win2, "XinZengShouHuo/star_grid");
			grid.AddComponent<UIGrid>();
			// The star grid moves down 36 in group 0.
			MoveTween(grid, 0, Vector3.zero, new Vector3(0, -36, 0));
			GameObject starTips = N(win2, "go_starTips", false);
			C<UIWidget>(starTips, null);
			// Tweens here are disabled so none plays on load.
			C<TweenAlpha>(starTips, null).enabled = false;
			C<UILabel>(starTips, "Label");
			C<TweenAlpha>(starTips, "Label").enabled = false;
			C<UISprite>(starTips, "sp_bg");
			C<TweenScale>(starTips, "sp_bg").enabled = false;
			foreach (string name in new[] { "restart", "menu", "next" })
			{
				GameObject button = Button(win2, name);
				// Each result button pairs a scale tween on sp_<name> and a sprite animation on
				// <name>_bg under the same group number 9.
				ScaleTween(N(button, "sp_" + name), 9);
				C<UISpriteAnimation>(button, name + "_bg").mGroupID = 9;
			}
			N(win2, "next/JinYong", false);
			ResultUIController result = panel.AddComponent<ResultUIController>();
			result.duration = 1f;
			// Prefabs/StarItem is registered in Scenes.Register to BuildStarItem, so this load
			// builds a star slot.
			result.mStarItem = Resources.Load<GameObject>("Prefabs/StarItem");
			// Both curves run from (0,0) to (1,1) with slope 1 at each end, which makes them
			// straight lines: the value equals the time, so 0.5 gives 0.5.
			result.mStarTweenScaleCur = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
			result.mStarTweenAlphaCur = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
			return result;
		}

		/// <summary>A star slot of the result panel: its lit star starts hidden.</summary>
		static GameObject BuildStarItem()
		{
			GameObject item = N(null, "StarItem");
			C<UISprite>(item, "bg");
			C<UISprite>(item, "sp_star");
			// C set sp_star active, so this second N call must come after it to leave the star
			// hidden.
			N(item, "sp_star", false);
			return item;
		}
	}
}
