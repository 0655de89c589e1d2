/*
 * Runs the stage-select screen. It builds the lock state and title icons of the stage list, turns
 * button clicks into scene loads or panel switches, and gates a once-per-day reward button. Start
 * hooks up the MUIBezierMenuList events and first paints the list. Each OnEnable refreshes the
 * reward button, rebuilds the list one frame later through UpdateStage, and places tutorial hint
 * prefabs based on GameInfo's teach step. Stage clicks are only honoured up to the Level of the
 * title that UpdatePlayerTitle caches in titleInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageUIController : BaseUIController {

	public GameObject SelectBikePanel; 
	public GameObject TitlePanel;
	public GameObject GiftPanel;
	public GameObject sharePanel;
	public GameObject shopPanel;

	GameObject manGo;
	GameObject stageListGo;
	/// <summary>
	/// Title whose ID equals GameInfo.GetTitleLevel(), set in UpdatePlayerTitle. Its Level is the
	/// highest stage number a click may load, and while it is null no stage click loads anything.
	/// </summary>
	PlayerTitleInfo titleInfo;

	int curLevelIndex;
	List<string> nowTime = new List<string>();


	// Use this for initialization
	void Start () {
		manGo = GameObject.Find("man");
		manGo.GetComponent<SkeletonAnimation>().AnimationName = ActionConfigManager.GetInstance().getActionConfig<string>(GameInfo.GetBikeInfo(), ActionConfigManager.ActionConfigType.level).stand;

		// stageListGo is only assigned here, and Unity runs Start after the first OnEnable. So on
		// the very first enable, the stageListGo checks in OnEnable skip all the list work.
		stageListGo = transform.FindChild("Stage").gameObject;
		if(stageListGo){
			MUIBezierMenuList mubl = stageListGo.GetComponent<MUIBezierMenuList>();
			// Stage clicks share OnUIClickHandler with the three buttons below, which tells them
			// apart by GameObject name.
			mubl.onMenuClick += OnUIClickHandler;
			mubl.onUpdateLevel += OnUpdateLevelIndex;

			UpdatePlayerTitle();
		}

		GameObject selectPlayerBt = transform.FindChild("SelectBike").gameObject ;
		AddUIClickListener(selectPlayerBt,true);

		GameObject coinBt = transform.FindChild("rewardCoin").gameObject;
		AddUIClickListener(coinBt,true);

		GameObject tryCarBt = transform.FindChild("playVideo").gameObject;
		AddUIClickListener(tryCarBt,true);
		Application.targetFrameRate = 30;
	}

	public void UpdatePlayerTitle()
	{
		Transform trans = transform.FindChild("Stage");
		titleInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo<int>(GameInfo.GetTitleLevel(), PlayerTitleInfoManager.PlayerTitleInfoType.ID);
		
		// titleIndex moves up one step whenever the child index reaches the current title's Level.
		// For example, if title 1 has Level 3, children 0–2 show Cm_HZico_1 and child 3 shows
		// Cm_HZico_2.
		int titleIndex = 1;
		PlayerTitleInfo curTitle = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo<int>(titleIndex, PlayerTitleInfoManager.PlayerTitleInfoType.ID);
		for(int i=0; i<trans.childCount; i++)
		{
			Transform childTrans = trans.GetChild(i);
			childTrans.gameObject.SetActive(true);

			if(i >= curTitle.Level)
			{
				titleIndex++;
				curTitle = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo<int>(titleIndex, PlayerTitleInfoManager.PlayerTitleInfoType.ID);
			}

			childTrans.GetComponentInChildren<UILabel>().text = string.Empty + (i+1);
			UISprite titleSprite = childTrans.FindChild("Title").GetComponent<UISprite>();
			titleSprite.spriteName = "Cm_HZico_" + titleIndex;

			// The tutorial overrides how many stages are unlocked. Teach step 2 unlocks 1, step 3
			// unlocks 2, and step 5 unlocks 3 and shows jinyong on child 3, the first locked one.
			// Any other step uses the player's title Level.
			int curLevel = titleInfo.Level;
			if(GameInfo.GetTeachStep() == 2) {
				curLevel = 1;
			}else if(GameInfo.GetTeachStep() == 3) {
				curLevel = 2;
			}else if(GameInfo.GetTeachStep() == 5) {
				curLevel = 3;
				if(i == curLevel) {
					childTrans.FindChild("jinyong").gameObject.SetActive(true);
				}
			}
			// Children below curLevel get white sprites, hidden hui and jinyong, and an orange
			// label. The rest show hui and a grey label. The locked branch leaves jinyong alone,
			// so the step-5 jinyong stays visible.
			if(i < curLevel)
			{
				foreach(UISprite spt in childTrans.GetComponentsInChildren<UISprite>())
				{
					spt.color = Color.white;
				}
				childTrans.FindChild("hui").gameObject.SetActive(false);
				childTrans.FindChild("jinyong").gameObject.SetActive(false);
				childTrans.FindChild("Btn2").FindChild("Sp_stageLevelBg_y").FindChild("Label").GetComponent<UILabel>().color = new Color(254f/255f, 139f/255f, 82f/255f);
			}
			else
			{
				childTrans.FindChild("hui").gameObject.SetActive(true);
				childTrans.FindChild("Btn2").FindChild("Sp_stageLevelBg_y").FindChild("Label").GetComponent<UILabel>().color = Color.grey;
			}
		}
	}

	void OnEnable(){
		// With no stored reward time only the two button labels are set. Refresh sets the same
		// labels and also decides whether today's reward is still open.
		if(GameInfo.GetRewardTime() != string.Empty) {
			Refresh();
		}else {
			UILabel giftLbL = (transform.FindChild("rewardCoin").transform.FindChild("Sp_bike").FindChild("Label")).GetComponent<UILabel>();
			giftLbL.text = DialogueManager.GetInstance().getDialogue<int>(61, DialogueManager.DialogueType.ID).content;
			UILabel playVideoLbL = (transform.FindChild("playVideo").transform.FindChild("Sp_bike").FindChild("Label")).GetComponent<UILabel>();
			playVideoLbL.text = DialogueManager.GetInstance().getDialogue<int>(63, DialogueManager.DialogueType.ID).content;
		}

		if(stageListGo)
		{
			// The list is hidden here and shown again by UpdateStage after the frame ends, where
			// it is rebuilt and its freeze percent updated.
			stageListGo.SetActive(false);
			StartCoroutine(UpdateStage());
			sharePanel.SetActive(true);
			UISprite botUi = sharePanel.transform.FindChild("Bottle").GetComponent<UISprite>();
			botUi.leftAnchor.absolute = 110;
			botUi.rightAnchor.absolute = 150;
			botUi.bottomAnchor.absolute = -100;
			botUi.topAnchor.absolute = -80;
			Invoke(()=>{
				sharePanel.transform.FindChild("LevelTitle").gameObject.SetActive(true);
					
			}, 0f);
		}

		// StartUIController sets IsFirstEnter on a fresh launch. The first enable after that
		// clears it without playing the tween group, and each later enable plays group 0.
		if(SceneController.GetInstance().IsFirstEnter == false){
			PlayTweenGroup(gameObject, 0);
		} else {
			SceneController.GetInstance().IsFirstEnter = false;
		}
		SceneController.GetInstance().PreGo = gameObject;

		if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 7) {
			// On the title's first entry StartUIController places this hint once the list fades in.
			if(stageListGo == null && !SceneController.GetInstance().IsReturnFromGame) {
				return;
			}
			Transform selectBtnTran = transform.FindChild("SelectBike");
			selectBtnTran.gameObject.SetActive(true);
			// A hint already under SelectBike, from StartUIController or an earlier enable, is
			// kept rather than adding a second one.
			if(selectBtnTran.FindChild("TeachSelectPanel") != null) {
				return;
			}
			GameObject TeachPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
			GameObject TeachContent = UnityEngine.Object.Instantiate(TeachPanel);
			TeachContent.transform.parent = selectBtnTran;
			TeachContent.transform.localPosition = Vector3.zero;
			TeachContent.transform.localScale = Vector3.one;
			TeachContent.name = "TeachSelectPanel";
			TeachContent.SetActive(true);
			TeachContent.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;

			if(GameInfo.GetTeachStep() == 6) {
				UILabel LBL = TeachContent.transform.FindChild("LT").FindChild("Lb").GetComponent<UILabel>();
				LBL.text = DialogueManager.GetInstance().getDialogue<int>(9, DialogueManager.DialogueType.ID).content;
				TeachContent.transform.FindChild("LT").gameObject.SetActive(true);
			}
		}else if(GameInfo.GetTeachStep() == 8) {
			if(stageListGo) {
				GameObject TeachPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
				GameObject TeachContent = UnityEngine.Object.Instantiate(TeachPanel);
				// At teach step 8 the hint goes on stage list child 3, at full particle size,
				// instead of on SelectBike.
				TeachContent.transform.parent = stageListGo.transform.GetChild(3);
				TeachContent.transform.localPosition = Vector3.zero;
				TeachContent.transform.localScale = Vector3.one;
				TeachContent.name = "TeachSelectPanel";
				TeachContent.SetActive(true);
				TeachContent.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1f;
			}
		}
	}

	IEnumerator UpdateStage()
	{
		yield return new WaitForEndOfFrame();
		stageListGo.SetActive(true);
		MUIBezierMenuList mubl = stageListGo.GetComponent<MUIBezierMenuList>();
		mubl.UpdateMenuList();
		mubl.UpdateFreezePercent();
	}

	void OnUpdateLevelIndex(int level)
	{
		this.curLevelIndex = level;
	}

	protected override void OnUIClickHandler(GameObject go)
	{
		// Names of five characters or fewer leave subName null, so a bare "stage" never matches.
		// "stage12" gives subName "stage" and sceneIndex 12.
		string subName = null;
		if (go.name.Length > 5) { 
			subName = go.name.Substring(0, 5); 
		}

		if(subName == "stage"){

			int sceneIndex = int.Parse(go.name.Substring(5, go.name.Length - 5));
			if(titleInfo != null && sceneIndex <= titleInfo.Level)
			{
				// Indices below 10 are zero-padded: 7 loads "scene07" and 12 loads "scene12".
				// Transit audio follows the tens: 1–10 blueBg, 11–20 pinkBg, 21–30 redBg, and
				// above 30 none.
				SceneController.GetInstance().ChangeSceneLevel("scene" + (sceneIndex > 9 ? string.Empty + sceneIndex : "0" + sceneIndex ), true);
				if(sceneIndex <= 10) {
					SceneController.GetInstance().PlayTransitAudio ("blueBg");
				}else if(sceneIndex <= 20) {
					SceneController.GetInstance().PlayTransitAudio ("pinkBg");
				}else if(sceneIndex <= 30) {
					SceneController.GetInstance().PlayTransitAudio ("redBg");
				}
			}
		}else  if(go.name == "SelectBike")
		{
			// At teach step 8 SelectBike does nothing. At steps 6–7 the hint placed in OnEnable is
			// destroyed before switching to the bike panel.
			if (GameInfo.GetTeachStep () == 8) {
				return;
			}
			if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 7) {
				Destroy(transform.FindChild("SelectBike").FindChild("TeachSelectPanel").gameObject);
			}
			gameObject.SetActive(false);
			SelectBikePanel.SetActive(true);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
		}
		else if(go.name == "rewardCoin")
		{
			if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 8) {
				return;
			}
            // The int overload of Random.Range excludes the upper bound, so the reward run loads
            // one of scene41 to scene45.
            int level = UnityEngine.Random.Range(41, 46);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
			transform.FindChild("rewardCoin").FindChild("Sp_bg").GetComponent<UISprite>().color = Color.black;
			transform.FindChild("rewardCoin").FindChild("Sp_bike").GetComponent<UISprite>().color = Color.black;
			transform.FindChild("rewardCoin").GetComponent<BoxCollider>().enabled = false;
			DateTime dt = SceneController.GetInstance().DataStandardTime();
			SceneController.GetInstance().ChangeSceneLevel("scene" + level, true);
			// Stored as year, month, day, hour and minute joined by 't'. Refresh reads elements
			// 0–2 of this string.
			GameInfo.SetRewardTime(dt.Year + "t" + dt.Month + "t" + dt.Day + "t" + dt.Hour + "t" + dt.Minute);
		}
		else if(go.name == "playVideo")
		{
			Handheld.PlayFullScreenMovie("Teach02.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
		}
	}

	void Update () {

	}

	void Refresh() {
		DateTime dtNow = SceneController.GetInstance().DataStandardTime();
		string rewardTime = GameInfo.GetRewardTime();
		string[] timeArr = rewardTime.Split('t');
		// Only year, month and day are compared. The button reopens on the first enable on a
		// different date, however few hours have passed, and stays black with its collider off on
		// the same date.
		if(dtNow.Day != int.Parse(timeArr[2]) || dtNow.Month != int.Parse(timeArr[1]) || dtNow.Year != int.Parse(timeArr[0])) {
			transform.FindChild("rewardCoin").FindChild("Sp_bg").GetComponent<UISprite>().color = Color.white;
			transform.FindChild("rewardCoin").FindChild("Sp_bike").GetComponent<UISprite>().color = Color.white;
			transform.FindChild("rewardCoin").GetComponent<BoxCollider>().enabled = true;
		}else {
			transform.FindChild("rewardCoin").FindChild("Sp_bg").GetComponent<UISprite>().color = Color.black;
			transform.FindChild("rewardCoin").FindChild("Sp_bike").GetComponent<UISprite>().color = Color.black;
			transform.FindChild("rewardCoin").GetComponent<BoxCollider>().enabled = false;
		}

		UILabel giftLbL = (transform.FindChild("rewardCoin").transform.FindChild("Sp_bike").FindChild("Label")).GetComponent<UILabel>();
		giftLbL.text = DialogueManager.GetInstance().getDialogue<int>(61, DialogueManager.DialogueType.ID).content;
		UILabel playVideoLbL = (transform.FindChild("playVideo").transform.FindChild("Sp_bike").FindChild("Label")).GetComponent<UILabel>();
		playVideoLbL.text = DialogueManager.GetInstance().getDialogue<int>(63, DialogueManager.DialogueType.ID).content;


	}

}
