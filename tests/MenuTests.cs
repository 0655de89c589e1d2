/*
 * Drives the MenuUI scene with the host's Click and Wait helpers, then checks transforms, labels,
 * saved GameInfo values and printed output. Most tests start with Menu, which resets the world,
 * saves a tutorial step and a clip count, loads the scene, presses start and waits for the stage
 * menu; BikeScreen then opens the bike panel from that menu. The world and the game's singletons
 * last for the whole process, so state that outlives a scene load is put back by hand. This covers
 * SceneController's IsReturnFromGame flag and the shop's static store controller, restored in
 * finally blocks where a failing assertion could skip the reset.
 */
using UnityEngine;
using Xunit;
using static Example.Host;
using static Tests.World;

namespace Tests
{
	/// <summary>What the scene MenuUI does, through the host's scene.</summary>
	public class MenuTests
	{
		/// <summary>MenuUI after the title screen, at the given tutorial step (0: done).</summary>
		internal static void Menu(int teachStep = 0, int clips = 100)
		{
			World.Reset();
			// Both values are saved before the scene loads. Step 0 means the tutorial is finished,
			// and the default 100 clips covers the 40-clip bike and the 10-clip title bought
			// below.
			GameInfo.SetTeachStep(teachStep);
			GameInfo.SetGameClips(clips);
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			// The short wait gives the scene a frame to start before its start button is pressed.
			Wait(0.1f);
			Click("UI/StartUIPanel/StartBt");
			// 1.5 s is the wait the other tests rely on before they act on the stage menu.
			Wait(1.5f);
		}

		[Fact]
		public void StartSlidesTheMenuInAndAReturnPlacesItAtOnce()
		{
			World.Reset();
			GameInfo.SetTeachStep(0);
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Wait(0.1f);
			// Output captures what the click and the following 2.5 s print, so the start sound and
			// the menu music can both be checked afterwards.
			string output = World.Output(() => { Click("UI/StartUIPanel/StartBt"); Wait(2.5f); });
			Assert.Contains("sound: startChange", output);
			Assert.Contains("music: menuBg", output);
			Assert.Equal(Vector3.zero, Go("UI/SelectStagePanel").transform.localPosition);
			Assert.Equal(Vector3.zero, Go("UI/bg").transform.localPosition);
			Assert.Equal(new Vector3(250, 250, 250), Go("UI/man").transform.localScale);
			// The last argument is the number of decimal places compared, because tweened
			// positions end on floats. The start panel ends one screen width to the left, at
			// -1136.
			Assert.Equal(-130f, Go("UI/man").transform.localPosition.x, 2);
			Assert.Equal(-1136f, Go("UI/StartUIPanel").transform.localPosition.x, 2);

			// With the return flag set, the load below skips the title screen. The panels are
			// checked with no wait, which shows they are placed at once rather than tweened.
			SceneController.GetInstance().IsReturnFromGame = true;
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Assert.False(Go("UI/StartUIPanel").activeSelf);
			Assert.Equal(Vector3.zero, Go("UI/SelectStagePanel").transform.localPosition);
			Assert.Equal(new Vector3(250, 250, 250), Go("UI/man").transform.localScale);
			// The flag lives on the lasting SceneController and would otherwise leak into later
			// tests.
			SceneController.GetInstance().IsReturnFromGame = false;
		}

		[Fact]
		public void AnUnlockedStageLeadsThroughTheLoadingSceneToItsLevel()
		{
			Menu();
			// A "hui" overlay marks a locked stage. With nothing played yet, stage 5 is open and
			// stage 6 is grey, and clicking the grey one leaves MenuUI active.
			Assert.Equal("3", Text("UI/SelectStagePanel/Stage/stage3"));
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
			// After 1.5 s the loading bar is past 0.3 but not full. Four more seconds bring up the
			// level scene, named "scene" plus two digits.
			Assert.InRange(Go("UI/LoadingPanel/loading_prograss").GetComponent<UIProgressBar>().value, 0.3f, 0.99f);
			Wait(4f);
			Assert.Equal("scene03", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheDailyBonusOpensABonusLevelAndGreysUntilTomorrow()
		{
			Menu();
			Click("UI/SelectStagePanel/rewardCoin");
			// Claiming blacks out the button and turns off its collider right away, so a second
			// tap cannot claim twice.
			Assert.Equal(Color.black, Go("UI/SelectStagePanel/rewardCoin/Sp_bg").GetComponent<UISprite>().color);
			Assert.False(Go("UI/SelectStagePanel/rewardCoin").GetComponent<BoxCollider>().enabled);
			Wait(6f);
			// Substring(5) drops the five-letter "scene" prefix, so "scene43" gives 43. The bonus
			// level is one of 41 to 45.
			int level = int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(5));
			Assert.InRange(level, 41, 45);

			// Back in the menu the same day the button stays grey; on another day it opens.
			UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
			Wait(0.1f);
			Assert.False(Go("UI/SelectStagePanel/rewardCoin").GetComponent<BoxCollider>().enabled);
			System.DateTime yesterday = System.DateTime.Now.AddDays(-1);
			// The reward time is saved as year, month, day, hour and minute joined by "t". Moving
			// it to yesterday at 0:00 lets the next load offer the bonus again.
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
			// The click prints the movie name instead of playing it, and Output catches that line.
			Assert.Contains("movie: Teach02.mp4", World.Output(() => Click("UI/SelectStagePanel/playVideo")));
		}
	

		/// <summary>
		/// Path prefix of the bike icons; an icon is addressed by appending "Sprite" and its
		/// two-digit number.
		/// </summary>
		const string Bikes = "UI/SelectBikePanel/BikeContainer/SelectBikeList/";
		const string UseButton = "UI/SelectBikePanel/GreenButton_mui/UseButton";

		/// <summary>
		/// Opens the bike panel from the stage menu and waits for it to come in.
		/// </summary>
		static void BikeScreen()
		{
			Click("UI/SelectStagePanel/SelectBike");
			Wait(0.5f);
		}

		[Fact]
		public void BikesArePagedPreviewedBoughtAndUsed()
		{
			Menu(0, 100);
			BikeScreen();
			Assert.False(Go("UI/SelectStagePanel").activeSelf);
			Click("UI/SelectBikePanel/Arrow/Right");
			// The arrows step through three pages one at a time. Two lefts from page 3 land on
			// page 1, with no wrap-around.
			Assert.Equal("2/3", Text("UI/SelectBikePanel/Lb_pageNum"));
			Click("UI/SelectBikePanel/Arrow/Right");
			Assert.Equal("3/3", Text("UI/SelectBikePanel/Lb_pageNum"));
			Click("UI/SelectBikePanel/Arrow/Left");
			Click("UI/SelectBikePanel/Arrow/Left");
			Assert.Equal("1/3", Text("UI/SelectBikePanel/Lb_pageNum"));

			// A preview slides the rider out, swaps his bike and slides him back.
			Click(Bikes + "Sprite02");
			Wait(0.2f);
			// Checked 0.2 s in, the rider is still moving out. By 1.2 s he is back at -130 with
			// bike 2's skeleton and its "stand2" pose.
			Assert.True(Go("UI/man").transform.localPosition.x > -130f);
			Wait(1f);
			Assert.Equal("bike2_SkeletonData", Go("UI/man/motor").GetComponent<SkeletonAnimation>().skeletonDataAsset.name);
			Assert.Equal("stand2", Go("UI/man").GetComponent<SkeletonAnimation>().AnimationName);
			Assert.Equal(-130f, Go("UI/man").transform.localPosition.x, 1);

			// Buy takes its price and unlocks it; Use equips and saves it.
			Assert.True(Go(Bikes + "Sprite02/hui").activeSelf);
			// With 100 clips the first Use buys bike 2 for 40 and leaves 60, but bike1 stays
			// equipped. Only a second Use equips and saves bike2.
			Click(UseButton);
			Assert.Equal(60, GameInfo.GetGameClips());
			Assert.Equal(1, GameInfo.GetIsBuyBike("bike2"));
			Assert.False(Go(Bikes + "Sprite02/hui").activeSelf);
			Assert.Equal("bike1", GameInfo.GetBikeInfo());
			Click(UseButton);
			Assert.Equal("bike2", GameInfo.GetBikeInfo());
			Wait(0.5f);
			// Half a second after equipping, the "huang" marker of the equipped bike has risen to
			// y 10, while bike 1's marker is back at 0.
			Assert.Equal(10f, Go(Bikes + "Sprite02/Go_bike/huang").transform.localPosition.y, 1);
			Assert.Equal(0f, Go(Bikes + "Sprite01/Go_bike/huang").transform.localPosition.y, 1);

			// Outfits: a preview swaps the rider's own skeleton.
			Click("UI/SelectBikePanel/FashionBt");
			Click("UI/SelectBikePanel/FashionContainer/SelectFashionList/Sprite02");
			Wait(1.2f);
			Assert.Equal("fashion_2_SkeletonData", Go("UI/man").GetComponent<SkeletonAnimation>().skeletonDataAsset.name);
			Assert.Equal("fashion_2_leg_SkeletonData", Go("UI/man/leg").GetComponent<SkeletonAnimation>().skeletonDataAsset.name);

			// Back in after an outfit, Use acts on the equipped bike, not on the bike of the outfit's number.
			Click("UI/SelectBikePanel/FashionContainer/SelectFashionList/Sprite03");
			Wait(1.2f);
			Click("UI/SelectBikePanel/BackButton");
			BikeScreen();
			Click(UseButton);
			// Outfit Sprite03 would point at bike3 if Use followed the outfit's number. Bike 3
			// stays unbought and the clips stay at 60.
			Assert.Equal(0, GameInfo.GetIsBuyBike("bike3"));
			Assert.Equal(60, GameInfo.GetGameClips());
		}

		[Fact]
		public void TooFewClipsOpenTheBuyFailPanelAndHigherItemsAreLocked()
		{
			Menu(0, 10);
			BikeScreen();
			// Bike 3 costs more than the 10 clips given here, so Use should fail instead of
			// buying.
			Click(Bikes + "Sprite03");
			Wait(1.2f);
			Click(UseButton);
			Assert.True(Go("UI/SelectBikePanel/BuyFail_Panel").activeSelf);
			// A failed buy leaves the clips and ownership as they were.
			Assert.Equal(10, GameInfo.GetGameClips());
			Assert.Equal(0, GameInfo.GetIsBuyBike("bike3"));
			Click("UI/SelectBikePanel/BuyFail_Panel");
			// Tapping the fail panel turns off its collider, so the panel stops taking taps.
			Assert.False(Go("UI/SelectBikePanel/BuyFail_Panel").GetComponent<BoxCollider>().enabled);

			// Bike 4 needs title 2.
			Click(Bikes + "Sprite04");
			Wait(1.2f);
			Assert.False(Go("UI/SelectBikePanel/GreenButton_mui").activeSelf);
			Assert.True(Go("UI/SelectBikePanel/YellowButton_mui").activeSelf);
			// A bike above the player's title shows the yellow button with that title's icon, here
			// title 2, and its icon carries the "jinyong" lock.
			Assert.Equal("Cm_HZico_2", Go("UI/SelectBikePanel/YellowButton_mui/Sp_icon").GetComponent<UISprite>().spriteName);
			Assert.True(Go(Bikes + "Sprite04/jinyong").activeSelf);
		}

		[Fact]
		public void TheNextTitleIsBoughtAndItsRewardsOpenTheirPage()
		{
			Menu(0, 100);
			BikeScreen();
			Click("UI/SelectBikePanel/BackButton");
			Assert.Equal("Rookie Title", Text("UI/SharePanel/LevelTitle/TitleLabel1"));
			Click("UI/SharePanel/LevelTitle"); Wait(0.1f);
			Assert.True(Go("UI/TitlePanel").activeSelf);
			Assert.True(Go("UI/TitlePanel/Level/level1/Sp_current").activeSelf);
			// Title 2 costs 10 clips, shown on its locked tile and again on the confirm button.
			Assert.Equal("10", Text("UI/TitlePanel/Level/level2/Sp_unLock/Sp_dec/Sp_diamond/Sp_price"));
			Click("UI/TitlePanel/Level/level2");
			Assert.Equal("10", Text("UI/TitlePanel/Confirm_Panel/GreenButton_mui/Label01"));
			// A second tap during the effect buys nothing more.
			Click("UI/TitlePanel/Confirm_Panel/GreenButton_mui");
			Click("UI/TitlePanel/Confirm_Panel/GreenButton_mui");
			// Two quick taps buy once: the level goes from 1 to 2 and the clips from 100 to 90,
			// not 80.
			Assert.Equal(2, GameInfo.GetTitleLevel());
			Assert.Equal(90, GameInfo.GetGameClips());
			Wait(0.6f);
			Assert.True(Go("UI/TitlePanel/ChengHao_Panel").activeSelf);
			// For 3 s a tap does not close the rewards.
			Click("UI/TitlePanel/ChengHao_Panel");
			Assert.True(Go("UI/TitlePanel/ChengHao_Panel").activeSelf);
			Transform items = Go("UI/TitlePanel/ChengHao_Panel/GetItem").transform;
			Wait(0.1f);
			// Title 2 grants four rewards. The first is a bike (CM_moto4) and the third uses
			// sprite "3".
			Assert.Equal(4, items.childCount);
			Assert.Equal("CM_moto4", items.GetChild(0).Find("Sprite").GetComponent<UISprite>().spriteName);
			Assert.Equal("3", items.GetChild(2).Find("Sprite").GetComponent<UISprite>().spriteName);

			// A bike reward opens the bike page that holds it.
			Click("UI/TitlePanel/ChengHao_Panel/GetItem/Sprite01");
			Wait(0.1f);
			Assert.False(Go("UI/TitlePanel").activeSelf);
			Assert.True(Go("UI/SelectBikePanel").activeSelf);
			// The rewarded bike is on page 1 of 3, so the bike panel opens there in place of the
			// title panel.
			Assert.Equal("1/3", Text("UI/SelectBikePanel/Lb_pageNum"));
			// A bike is paid from the clips left after the title.
			Click(Bikes + "Sprite02");
			Wait(1.2f);
			Click(UseButton);
			// Bike 2 costs 40, and 90 - 40 = 50.
			Assert.Equal(50, GameInfo.GetGameClips());
		}

		[Fact]
		public void TitlesRefuseWithoutClipsAndOutOfOrder()
		{
			Menu(0, 5);
			Click("UI/SharePanel/LevelTitle"); Wait(0.1f);
			// Level 3 is two titles ahead of level 1. Clicking it plays the "disable" sound and
			// opens no confirm panel.
			string output = World.Output(() => Click("UI/TitlePanel/Level/level3"));
			Assert.Contains("sound: disable", output);
			Assert.False(Go("UI/TitlePanel/Confirm_Panel").activeSelf);
			Click("UI/TitlePanel/Level/level2");
			Click("UI/TitlePanel/Confirm_Panel/GreenButton_mui");
			// Level 2 is next in order but costs 10, and only 5 clips are held. The fail panel
			// opens and nothing is spent.
			Assert.True(Go("UI/TitlePanel/BuyFail_Panel").activeSelf);
			Assert.Equal(1, GameInfo.GetTitleLevel());
			Assert.Equal(5, GameInfo.GetGameClips());
		}

		[Fact]
		public void TheShopGivesClipsForAnAdAndWarnsOtherwise()
		{
			Menu(0, 100);
			Click("UI/SharePanel/Bottle"); Wait(0.1f);
			Assert.True(Go("UI/ShopPanel").activeSelf);
			// The shop hides the rider while it is open.
			Assert.False(Go("UI/man").activeSelf);
			Click("UI/ShopPanel/ShopList/Shop01");
			Wait(0.1f);
			// With no ad ready, both the ad item and the paid pack only show the warning.
			Assert.True(Go("UI/ShopPanel/warning").activeSelf);
			Click("UI/ShopPanel/warning");
			Click("UI/ShopPanel/ShopList/Shop02");
			Wait(0.1f);
			Assert.True(Go("UI/ShopPanel/warning").activeSelf);
			Click("UI/ShopPanel/warning");

			// The next ad that is shown reports Finished, which counts as a watched ad for Shop01.
			UnityEngine.Advertisements.Advertisement.ReadyForTest(UnityEngine.Advertisements.ShowResult.Finished);
			Click("UI/ShopPanel/ShopList/Shop01");
			Wait(0.1f);
			Assert.True(Go("UI/ShopPanel/GetItem").activeSelf);
			// After a watched ad, Shop01 shows a 01:30 wait and the reward popup shows the 5 clips
			// granted.
			Assert.Equal("01:30", Text("UI/ShopPanel/ShopList/Shop01/lb_money"));
			Assert.Equal("x5", Text("UI/ShopPanel/GetItem/Icon/Label"));
			Wait(2.5f);
			// After the 2.5 s count-up, 100 + 5 = 105 is both saved and shown on the bottle.
			Assert.Equal(105, GameInfo.GetGameClips());
			Assert.Equal("105", Text("UI/SharePanel/Bottle/Label"));

			Click("UI/ShopPanel/GetItem");
			Click("UI/ShopPanel/Return/back");
			Assert.False(Go("UI/ShopPanel").activeSelf);
			// Back closes the shop and brings the stage menu up again.
			Assert.True(Go("UI/SelectStagePanel").activeSelf);
		}

		[Fact]
		public void APaidPackAddsItsClipsWhenTheStorePays()
		{
			// The store controller lives as long as the process; here the shop sets it up as on a first visit.
			typeof(ShopUIController).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			Menu(0, 100);
			Click("UI/SharePanel/Bottle"); Wait(0.1f);
			// Payment is approved only for this click and turned off in finally, so no later test
			// gets a purchase it did not ask for.
			UnityEngine.Purchasing.StoreStandIn.ApprovePayment(true);
			try { Click("UI/ShopPanel/ShopList/Shop02"); Wait(0.1f); }
			finally { UnityEngine.Purchasing.StoreStandIn.ApprovePayment(false); }
			Assert.Equal("x10", Text("UI/ShopPanel/GetItem/Icon/Label"));
			// The clips are saved at once; the bar counts up to them.
			Assert.Equal(110, GameInfo.GetGameClips());
			Wait(2.5f);
			Assert.Equal("110", Text("UI/SharePanel/Bottle/Label"));
			Assert.Equal(110, GameInfo.GetGameClips());
		}

		[Fact]
		public void TheIntroTutorialTalksThenOpensTheStageMenu()
		{
			// At step 1 the teaching dialogue replaces the stage menu, and each tap on the panel
			// moves to the next line.
			Menu(1);
			Assert.False(Go("UI/SelectStagePanel").activeSelf);
			Assert.True(Go("UI/Teach_Panel").activeSelf);
			Assert.Equal(Dialogue(1), Text("UI/Teach_Panel/Button/Label"));
			Click("UI/Teach_Panel");
			Assert.Equal(Dialogue(2), Text("UI/Teach_Panel/Button/Label"));
			Click("UI/Teach_Panel");
			Assert.Equal(Dialogue(3), Text("UI/Teach_Panel/Button/Label"));
			Click("UI/Teach_Panel");
			Wait(1f);
			// The third tap ends the talk. A second later the step is 2 and the stage menu is in
			// place, with the bike button hidden and a hint on stage 1.
			Assert.Equal(2, GameInfo.GetTeachStep());
			Assert.True(Go("UI/SelectStagePanel").activeSelf);
			Assert.Equal(Vector3.zero, Go("UI/SelectStagePanel").transform.localPosition);
			Assert.False(Go("UI/SelectStagePanel/SelectBike").activeSelf);
			Assert.NotNull(Go("UI/SelectStagePanel/Stage/stage1/TeachSelectPanel"));
		}

		[Fact]
		public void LaterTutorialStepsPutTheirHintsOnTheirTargets()
		{
			Menu(5);
			// At step 5 the hint, dialogue 8, sits on the title icon; at step 6, dialogue 9 sits
			// on the bike button. Each Menu call resets the world first.
			Assert.Equal(Dialogue(8), Text("UI/SharePanel/LevelTitle/Icon/TeachSelectPanel/LT/Lb"));
			Assert.False(Go("UI/SelectStagePanel/SelectBike").activeSelf);
			Menu(6);
			Assert.Equal(Dialogue(9), Text("UI/SelectStagePanel/SelectBike/TeachSelectPanel/LT/Lb"));
			// Back from a level, the menu puts the hint there itself, and the bike button opens its screen.
			SceneController.GetInstance().IsReturnFromGame = true;
			// The flag is reset in finally so a failed assertion cannot leave later loads skipping
			// the title screen.
			try
			{
				UnityEngine.SceneManagement.SceneManager.Load("MenuUI");
				Wait(0.1f);
				Assert.Equal(Dialogue(9), Text("UI/SelectStagePanel/SelectBike/TeachSelectPanel/LT/Lb"));
				BikeScreen();
				Assert.True(Go("UI/SelectBikePanel").activeSelf);
			}
			finally { SceneController.GetInstance().IsReturnFromGame = false; }
			Menu(8);
			// Step 8 moves the hint to stage 4.
			Assert.NotNull(Go("UI/SelectStagePanel/Stage/stage4/TeachSelectPanel"));
		}

		[Fact]
		public void TutorialStepsGateTheMenuButtons()
		{
			Menu(8);
			Click("UI/SelectStagePanel/SelectBike");
			Click("UI/SelectStagePanel/rewardCoin");
			Click("UI/SharePanel/Bottle"); Wait(0.1f);
			Click("UI/SharePanel/LevelTitle"); Wait(0.1f);
			// At step 8 the bike, reward, shop and title buttons do nothing. The reward collider
			// staying on shows that no reward was claimed.
			Assert.True(Go("UI/SelectStagePanel").activeSelf);
			Assert.False(Go("UI/SelectBikePanel").activeSelf);
			Assert.False(Go("UI/ShopPanel").activeSelf);
			Assert.False(Go("UI/TitlePanel").activeSelf);
			Assert.True(Go("UI/SelectStagePanel/rewardCoin").GetComponent<BoxCollider>().enabled);

			// Step 6 lets only bike 02 be picked, and gives it for free.
			Menu(6, 0);
			BikeScreen();
			Click(Bikes + "Sprite03");
			Click("UI/SelectBikePanel/Arrow/Right");
			// At step 6 tapping bike 3 and the right arrow are both ignored, so the page stays
			// 1/3.
			Assert.Equal("1/3", Text("UI/SelectBikePanel/Lb_pageNum"));
			Click(Bikes + "Sprite02");
			Wait(1.2f);
			Assert.NotNull(Go(UseButton + "/TeachSelectPanel"));
			Click(UseButton);
			Assert.Equal(7, GameInfo.GetTeachStep());
			Assert.Equal(1, GameInfo.GetIsBuyBike("bike2"));
			// The hinted Use advances the step to 7 and gives bike 2 with 0 clips held.
			Assert.Equal(0, GameInfo.GetGameClips());
		}

		[Fact]
		public void TheAdWaitCountsDownFromTheSavedTime()
		{
			Menu(0, 100);
			System.DateTime later = System.DateTime.Now.AddMinutes(45);
			// Same "t"-joined format as the reward time, with hour and minute. A time 45 minutes
			// ahead reads as "00:45" of waiting.
			GameInfo.SetVideoShopTime(later.Year + "t" + later.Month + "t" + later.Day + "t" + later.Hour + "t" + later.Minute);
			Click("UI/SharePanel/Bottle"); Wait(0.1f);
			Assert.Equal("00:45", Text("UI/ShopPanel/ShopList/Shop01/lb_money"));
			Assert.Equal(Color.black, Go("UI/ShopPanel/ShopList/Shop01").GetComponent<UISprite>().color);
			string output = World.Output(() => Click("UI/ShopPanel/ShopList/Shop01"));
			// While waiting, the item is blacked out and a tap shows no ad, since nothing prints
			// "ad:".
			Assert.DoesNotContain("ad:", output);

			System.DateTime before = System.DateTime.Now.AddMinutes(-5);
			GameInfo.SetVideoShopTime(before.Year + "t" + before.Month + "t" + before.Day + "t" + before.Hour + "t" + before.Minute);
			Click("UI/ShopPanel/Return/back");
			Click("UI/SharePanel/Bottle"); Wait(0.1f);
			// A saved time 5 minutes in the past ends the wait. Reopening the shop shows the item
			// white again.
			Assert.Equal(Color.white, Go("UI/ShopPanel/ShopList/Shop01").GetComponent<UISprite>().color);
		}
	}
}
