// The host's builder of the scene MenuUI: the title screen, the stage menu, the bike and outfit
// screen, the titles, the shop, the share bar, the intro tutorial and the rider on his bike.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Every panel and controller is built first and the fields are wired only at the end,
		/// since the controllers refer to panels built later. The start, stage, share and bg
		/// objects are active; the bike, title, shop and tutorial panels start inactive.
		/// </summary>
		static void BuildMenu()
		{
			Camera2D();
			GameObject ui = N(null, "UI");
			GameObject start = N(ui, "StartUIPanel");
			GameObject stage = N(ui, "SelectStagePanel");
			GameObject bike = N(ui, "SelectBikePanel", false);
			GameObject title = N(ui, "TitlePanel", false);
			GameObject shop = N(ui, "ShopPanel", false);
			GameObject share = N(ui, "SharePanel");
			GameObject teach = N(ui, "Teach_Panel", false);
			GameObject bg = N(ui, "bg");
			// The rider sits under UI as man. The start, share, title and shop controllers share
			// it, and the bike controller takes its ChangeMan.
			GameObject man = BuildRider(ui);

			// Title screen.
			Button(start, "StartBt");
			C<UIPanel>(bg, "HuaPanel");
			C<UISprite>(bg, "HuaPanel/hua");
			C<MeshRenderer>(bg, "HuaPanel/cao");
			C<UISprite>(bg, "fugai");
			// The cover fades from opaque to clear but stays disabled until something enables it.
			TweenAlpha fugai = C<TweenAlpha>(bg, "fugai");
			fugai.from = 1f;
			fugai.to = 0f;
			fugai.enabled = false;
			// A null path puts the texture on bg itself.
			C<UITexture>(bg, null);
			bg.transform.localPosition = new Vector3(300, 0, 0);
			StartUIController startUI = start.AddComponent<StartUIController>();

			// Stage menu.
			GameObject list = N(stage, "Stage");
			// The stage list starts fully transparent.
			C<UIWidget>(list, null).alpha = 0f;
			// Forty items, stage1 to stage40, each with a label and a collider on the item itself.
			// The list component is added after all forty exist.
			for (int i = 1; i <= 40; i++)
			{
				GameObject item = N(list, "stage" + i);
				C<UILabel>(item, null);
				C<UISprite>(item, "Title");
				C<UISprite>(item, "hui");
				C<UISprite>(item, "jinyong");
				C<UILabel>(item, "Btn2/Sp_stageLevelBg_y/Label");
				C<BoxCollider>(item, null);
			}
			list.AddComponent<MUIBezierMenuList>();
			foreach (string name in new[] { "SelectBike", "rewardCoin", "playVideo" })
			{
				GameObject button = Button(stage, name);
				C<UISprite>(button, "Sp_bg");
				C<UILabel>(button, "Sp_bike/Label");
				C<UISprite>(button, "Sp_bike");
				// These three buttons and the stage panel itself each get a disabled scale tween
				// in group 0.
				ScaleTween(button, 0);
			}
			ScaleTween(stage, 0);
			StageUIController stageUI = stage.AddComponent<StageUIController>();

			// Share bar.
			C<UIPanel>(share, null);
			GameObject bottle = Button(share, "Bottle");
			C<UILabel>(bottle, "Label");
			// The bottle's scale tween uses group 8.
			ScaleTween(bottle, 8);
			GameObject levelTitle = Button(share, "LevelTitle");
			C<UILabel>(levelTitle, "TitleLabel1");
			C<UISprite>(levelTitle, "Icon");
			ShareUIController shareUI = share.AddComponent<ShareUIController>();

			BikeUIController bikeUI = BuildBikePanel(bike);
			LevelUIController levelUI = BuildTitlePanel(title);
			ShopUIController shopUI = BuildShop(shop);

			// Intro tutorial.
			C<UIWidget>(teach, null);
			C<UILabel>(teach, "Button/Label");
			C<BoxCollider>(teach, null);
			TeachUIController teachUI = teach.AddComponent<TeachUIController>();

			// The controllers' fields are set here, after every panel exists: the start controller
			// alone needs the stage, bike, share and tutorial panels.
			startUI.selectStagePanel = stage;
			startUI.SelectBikePanel = bike;
			startUI.sharePanel = share;
			startUI.teachPanel = teach;
			startUI.manGo = man;
			startUI.bgGo = bg;
			startUI.stageGo = list;
			stageUI.SelectBikePanel = bike;
			stageUI.TitlePanel = title;
			stageUI.sharePanel = share;
			stageUI.shopPanel = shop;
			shareUI.stagePanel = stage;
			shareUI.bikePanel = bike;
			shareUI.titlePanel = title;
			shareUI.shopPanel = shop;
			shareUI.manGo = man;
			// Reads the ChangeMan that BuildRider added to the rider.
			bikeUI.currentPlayer = man.GetComponent<ChangeMan>();
			bikeUI.StagePanel = stage;
			bikeUI.sharePanel = share;
			levelUI.StagePanel = stage;
			levelUI.manGo = man;
			levelUI.sharePanel = share;
			shopUI.stageUI = stage;
			// Takes the UIPanel that the share bar received above, not the object.
			shopUI.sharePanel = share.GetComponent<UIPanel>();
			shopUI.man = man;
			teachUI.selectStagePanel = stage;
		}

		/// <summary>
		/// The rider and its leg each get a mesh renderer and a skeleton animation. The motor child
		/// loads its own skeleton data, and ChangeMan holds the motor's ChangeBike as motorBike.
		/// </summary>
		static GameObject BuildRider(GameObject ui)
		{
			GameObject man = N(ui, "man");
			man.transform.localPosition = new Vector3(0, -100, 0);
			man.transform.localScale = new Vector3(300, 300, 300);
			C<MeshRenderer>(man, null);
			C<MeshRenderer>(man, "leg");
			C<SkeletonAnimation>(man, "leg");
			C<SkeletonAnimation>(man, null);
			C<ParticleSystem>(man, "fx_ui_getBike/fx");
			C<Animator>(man, "fx_ui_getBike");
			C<ParticleSystem>(man, "fx_ui_usecar/fx");
			GameObject motor = N(man, "motor");
			C<MeshRenderer>(motor, null);
			C<SkeletonAnimation>(motor, null).skeletonDataAsset = Resources.Load<SkeletonDataAsset>("SpineResource/Bike/bike1_SkeletonData");
			ChangeMan changeMan = man.AddComponent<ChangeMan>();
			changeMan.motorBike = motor.AddComponent<ChangeBike>();
			return man;
		}

		/// <summary>
		/// The bike panel and the title panel each get their own inactive BuyFail_Panel, with its
		/// collider disabled and scale tweens in groups 0 and 1.
		/// </summary>
		static GameObject BuyFailPanel(GameObject parent)
		{
			GameObject fail = N(parent, "BuyFail_Panel", false);
			C<UILabel>(fail, "lb");
			C<BoxCollider>(fail, null).enabled = false;
			ScaleTween(fail, 0);
			ScaleTween(fail, 1);
			return fail;
		}

		/// <summary>
		/// Ids are inclusive and padded to two digits: Items(list, 13, 17) makes Sprite13 to
		/// Sprite17, five items, and id 7 becomes Sprite07.
		/// </summary>
		static void Items(GameObject list, int first, int last)
		{
			for (int id = first; id <= last; id++)
			{
				GameObject item = N(list, "Sprite" + id.ToString("00"));
				N(item, "Go_bike");
				C<UISprite>(item, "hui");
				// N finds the hui object made on the line above, so the sprite and the group 1
				// tween share one object.
				ScaleTween(N(item, "hui"), 1);
				N(item, "jinyong", false);
				C<BoxCollider>(item, null);
			}
		}

		/// <summary>
		/// Bikes come in pages of 6, 6 and 5 and outfits in pages of 6, 6 and 2. Only the first
		/// page of each starts active, which matches the 1/3 page label.
		/// </summary>
		static BikeUIController BuildBikePanel(GameObject bike)
		{
			GameObject bikes = N(bike, "BikeContainer");
			Items(N(bikes, "SelectBikeList"), 1, 6);
			Items(N(bikes, "SelectBikeList2", false), 7, 12);
			Items(N(bikes, "SelectBikeList3", false), 13, 17);
			// Item states: lv lights a picked item, huang rises (group 20) on the equipped one and
			// sinks back (group 21).
			C<UIWidget>(bikes, "TweenGroup/lv");
			GameObject huang = N(bikes, "TweenGroup/huang");
			C<UIWidget>(huang, null).alpha = 0f;
			MoveTween(huang, 20, Vector3.zero, new Vector3(0, 10, 0));
			MoveTween(huang, 21, new Vector3(0, 10, 0), Vector3.zero);
			GameObject fashions = N(bike, "FashionContainer", false);
			Items(N(fashions, "SelectFashionList"), 1, 6);
			Items(N(fashions, "SelectFashionList2", false), 7, 12);
			Items(N(fashions, "SelectFashionList3", false), 13, 14);
			foreach (string name in new[] { "BackButton", "GreenButton_mui/UseButton", "Arrow/Left", "Arrow/Right", "MotoBt", "FashionBt" })
				Button(bike, name);
			// N finds the UseButton built in the loop above, so that one object carries a sprite,
			// listener, collider and label.
			C<UILabel>(bike, "GreenButton_mui/UseButton");
			C<UILabel>(bike, "GreenButton_mui/UseButton/Sp_diamond/Sp_price");
			C<UISprite>(bike, "GreenButton_mui/Sp_button");
			C<UILabel>(bike, "YellowButton_mui/UseButton");
			C<UISprite>(bike, "YellowButton_mui/Sp_icon");
			C<UILabel>(bike, "Lb_pageNum").text = "1/3";
			ScaleTween(bike, 0);
			BikeUIController bikeUI = bike.AddComponent<BikeUIController>();
			bikeUI.buyFailPanel = BuyFailPanel(bike);
			return bikeUI;
		}

		static LevelUIController BuildTitlePanel(GameObject title)
		{
			N(title, "fx_ui_getTitle", false);
			C<ParticleSystem>(title, "fx_ui_getTitle/fx");
			Button(title, "BackButton");
			N(title, "Bg");
			for (int i = 1; i <= 8; i++)
			{
				// Titles 1 to 4 go under Level and 5 to 8 under Level2, so i = 5 gives
				// Level2/level5.
				GameObject item = Button(title, (i <= 4 ? "Level/" : "Level2/") + "level" + i);
				C<UILabel>(item, "Lb_des");
				N(item, "Sp_locked", false);
				N(item, "Sp_current", false);
				C<UILabel>(item, "Sp_unLock/Sp_dec/Sp_diamond/Sp_price");
				N(item, "Sp_unLock", false);
			}
			GameObject confirm = N(title, "Confirm_Panel", false);
			C<UILabel>(Button(confirm, "GreenButton_mui"), "UseButton");
			C<UILabel>(confirm, "GreenButton_mui/Label01");
			Button(confirm, "YellowButton_mui");
			C<UISprite>(confirm, "Texture/Sp_icon");
			C<UILabel>(confirm, "go_info02/Label");
			// Button passes active to N, so ChengHao_Panel is inactive while the children added to
			// it are active.
			GameObject chengHao = Button(title, "ChengHao_Panel", false);
			C<UILabel>(chengHao, "ChengHao_lb/Getlb");
			C<UILabel>(chengHao, "ChengHao_lb/Sp_light/ChengHao_lb");
			C<UISprite>(chengHao, "ChengHaoBG/Sp_icon");
			C<MUIGrid>(chengHao, "GetItem");
			C<UISprite>(Button(chengHao, "GetItem/Sprite01"), "Sprite");
			ScaleTween(title, 0);
			LevelUIController levelUI = title.AddComponent<LevelUIController>();
			levelUI.ConfirmPanel = confirm;
			levelUI.chengHaoPanel = chengHao;
			levelUI.buyFailPanel = BuyFailPanel(title);
			return levelUI;
		}

		static ShopUIController BuildShop(GameObject shop)
		{
			N(shop, "Loading", false);
			GameObject warning = Button(shop, "warning", false);
			C<UILabel>(warning, "Info (1)");
			C<UILabel>(warning, "Info (2)");
			C<UILabel>(shop, "Title/Info");
			// Six items, Shop01 to Shop06; only Shop01 gets the extra Num/sp_num label below.
			for (int i = 1; i <= 6; i++)
			{
				GameObject item = Button(shop, "ShopList/Shop0" + i);
				C<UILabel>(item, "lb_money");
			}
			C<UILabel>(shop, "ShopList/Shop01/Num/sp_num");
			Button(shop, "Return/back");
			GameObject getItem = Button(shop, "GetItem", false);
			C<UILabel>(getItem, "Icon/Label");
			C<UISprite>(getItem, "Icon");
			ScaleTween(shop, 0);
			return shop.AddComponent<ShopUIController>();
		}
	}
}
