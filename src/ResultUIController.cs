/*
 * Drives the screen shown when a level ends, reacting to win and loss events posted through
 * EventManager. Start caches the labels under WinContainer1 and its child WinContainer2, fills
 * their captions from DialogueManager, and registers click and press listeners plus itself as the
 * event listener. A WinGame event pauses LogicHandle, saves the best score and star count, fills
 * the score breakdown, then starts a frame-by-frame total count-up in Update and the star tweens
 * in ShowStar. Two seconds later a click on the first panel reveals WinContainer2 with restart,
 * menu and next buttons, whose behaviour depends on GameInfo's teach step. A LostGame event
 * restarts the level after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class ResultUIController : BaseUIController, EventListener {

	public enum ResultEventType{
		WinGame,
		LostGame
	}

	public GameObject blackMask;

	private GameObject winGo;
	private GameObject winGo2;
	private GameObject tipsGo;
	private UILabel scoreLabel;
	private UILabel kmNum;
	private UILabel kmScore;
	private UILabel collectNum;
	private UILabel collectScore;
	private UILabel jumpNum;
	private UILabel jumpScore;
	private UILabel hangNum;
	private UILabel hangScore;
	private UILabel coasterNum;
	private UILabel coasterScore;
	private UILabel newAddStar;
	private UILabel preStarNum;
	private UILabel nextStarNum;
	private UILabel levelLabel;
	private UILabel level;
	private LogicHandle mLogicHandle;
	private PlayerTitleInfo titleInfo;

	public float delay;
	public float duration;
	private int starCount;
	/// <summary>
	/// Frame counter for the total-score count-up; -1 means idle, so Update does nothing until
	/// PlayScoreEffect sets it to 0.
	/// </summary>
	private int gapTimes = -1;
	private int curScore;
	/// <summary>
	/// Amount added to the shown total on each counting frame, set by PlayScoreEffect.
	/// </summary>
	private int gapScore;
	/// <summary>
	/// Set true by GoToNext two seconds after a win; until then clicks on WinContainer1 are
	/// ignored.
	/// </summary>
	private bool isNext;

	private UIGrid mStarGrid;
	public GameObject mStarItem;
	private GameObject mStarTips; 
	public AnimationCurve mStarTweenScaleCur;
	public AnimationCurve mStarTweenAlphaCur;
	/// <summary>
	/// Makes sure the star items are created only on the first ShowStar call, so later wins reuse
	/// mStarList instead of adding duplicates.
	/// </summary>
	private bool mPlayOnce = true;
	/// <summary>
	/// Tweens added to newly earned stars during one result display; DestoryTween removes them and
	/// clears both lists so the next ShowStar starts its indexes at 0 again.
	/// </summary>
	private List<TweenScale> mStarTweenScaleList = new List<TweenScale>();
	private List<TweenAlpha> mStarTweenAlphaList = new List<TweenAlpha>();
	private List<GameObject> mStarList = new List<GameObject>();
	public int StarCount{
		set{ 
			starCount = value;
		}
	}
	// Use this for initialization
	void Start () {
		winGo = transform.FindChild("WinContainer1").gameObject;
		winGo2 = winGo.transform.FindChild("WinContainer2").gameObject;
		tipsGo = winGo.transform.FindChild("Tips").gameObject;
		mStarGrid = winGo2.transform.FindChild("XinZengShouHuo").FindChild("star_grid").GetComponent<UIGrid>();
		mStarTips = winGo2.transform.FindChild("go_starTips").gameObject;
		titleInfo = PlayerTitleInfoManager.GetInstance ().getPlayerTitleInfo<int> (GameInfo.GetTitleLevel (), PlayerTitleInfoManager.PlayerTitleInfoType.ID);
		scoreLabel = winGo.transform.FindChild ("ZongFen").FindChild ("ZongFen_v").GetComponent<UILabel> ();
		kmNum = winGo.transform.FindChild ("LiCheng").FindChild ("LiCheng_v").GetComponent<UILabel> ();
		kmScore = winGo.transform.FindChild ("LiCheng").FindChild ("LiCheng_s").GetComponent<UILabel> ();
		collectNum = winGo.transform.FindChild ("ShouJiMengXiang").FindChild ("ShouJiMengXiang_v").GetComponent<UILabel> ();
		collectScore = winGo.transform.FindChild ("ShouJiMengXiang").FindChild ("ShouJiMengXiang_s").GetComponent<UILabel> ();
		coasterNum = winGo.transform.FindChild ("GuoShanChe").FindChild ("GuoShanChe_v").GetComponent<UILabel> ();
		coasterScore = winGo.transform.FindChild ("GuoShanChe").FindChild ("GuoShanChe_s").GetComponent<UILabel> ();
		hangNum = winGo.transform.FindChild ("DaoZheZou").FindChild ("DaoZheZou_v").GetComponent<UILabel> ();
		hangScore = winGo.transform.FindChild ("DaoZheZou").FindChild ("DaoZheZou_s").GetComponent<UILabel> ();
		jumpNum = winGo.transform.FindChild ("TiaoYue").FindChild ("TiaoYue_v").GetComponent<UILabel> ();
		jumpScore = winGo.transform.FindChild ("TiaoYue").FindChild ("TiaoYue_s").GetComponent<UILabel> ();
		levelLabel = winGo.transform.FindChild ("Title").FindChild ("Level").FindChild ("lvl_v").GetComponent<UILabel> ();
		level = winGo.transform.FindChild ("Title").FindChild ("Level").FindChild ("lvl").GetComponent<UILabel> ();
		newAddStar = winGo2.transform.FindChild ("XinZengShouHuo").FindChild ("xinzeng_v").GetComponent<UILabel> ();

		winGo.transform.FindChild("Next").FindChild ("Next_Info").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (42, DialogueManager.DialogueType.ID).content;
		winGo.transform.FindChild("LiCheng").FindChild ("LiCheng").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (43, DialogueManager.DialogueType.ID).content;
		winGo.transform.FindChild("ShouJiMengXiang").FindChild ("ShouJiMengXiang").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (44, DialogueManager.DialogueType.ID).content;
		winGo.transform.FindChild("GuoShanChe").FindChild ("GuoShanChe").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (45, DialogueManager.DialogueType.ID).content;
		winGo.transform.FindChild("DaoZheZou").FindChild ("DaoZheZou").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (46, DialogueManager.DialogueType.ID).content;
		winGo.transform.FindChild("TiaoYue").FindChild ("TiaoYue").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (47, DialogueManager.DialogueType.ID).content;
		winGo.transform.FindChild("ZongFen").FindChild ("ZongFen").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (59, DialogueManager.DialogueType.ID).content;
		winGo2.transform.FindChild ("XinZengShouHuo").FindChild ("xinzeng").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (48, DialogueManager.DialogueType.ID).content;
		winGo2.transform.FindChild ("PaiHangBang").FindChild ("paihangbang").GetComponent<UILabel>().text = DialogueManager.GetInstance ().getDialogue<int> (49, DialogueManager.DialogueType.ID).content;

		// The level number is read from the scene name after its first five characters, e.g.
		// "scene07" gives "07" for the label and 7 after int.Parse.
		levelLabel.text = SceneManager.GetActiveScene ().name.Substring (5);
		int nextLevel = int.Parse(SceneManager.GetActiveScene ().name.Substring (5));
		// For levels 41 to 45 the number is replaced by dialogue text, moved to x = -22, and the
		// separate level label is hidden.
		if ((nextLevel > 40) &&(nextLevel<46)) {
			levelLabel.text = DialogueManager.GetInstance ().getDialogue<int> (60, DialogueManager.DialogueType.ID).content;
			levelLabel.gameObject.transform.localPosition = new Vector3 (-22, levelLabel.gameObject.transform.localPosition.y, levelLabel.gameObject.transform.localPosition.z);
			level.enabled = false;
		}

		// The next level is compared with the title level from titleInfo; JinYong is shown when
		// the next level is above it, matching the next button, which loads nothing in that case.
		int newLevel = int.Parse (SceneManager.GetActiveScene ().name.Substring (5))+1;
		if (newLevel > titleInfo.Level) {
			winGo2.transform.FindChild ("next").FindChild ("JinYong").gameObject.SetActive (true);
		} else {
			winGo2.transform.FindChild ("next").FindChild ("JinYong").gameObject.SetActive (false);
		}

		// WinContainer1 takes clicks as a whole, so a tap anywhere on it can reveal WinContainer2;
		// the five score rows take presses to show their tips.
		AddUIClickListener (winGo, false);
		AddUIPressListener (winGo.transform.FindChild ("LiCheng").gameObject, true);
		AddUIPressListener (winGo.transform.FindChild ("ShouJiMengXiang").gameObject, true);
		AddUIPressListener (winGo.transform.FindChild ("GuoShanChe").gameObject, true);
		AddUIPressListener (winGo.transform.FindChild ("DaoZheZou").gameObject, true);
		AddUIPressListener (winGo.transform.FindChild ("TiaoYue").gameObject, true);

		AddUIClickListener (winGo2.transform.FindChild ("restart").gameObject, true);
		AddUIClickListener (winGo2.transform.FindChild ("menu").gameObject, true);
		AddUIClickListener (winGo2.transform.FindChild ("next").gameObject, true);

		blackMask.SetActive (false);
		mLogicHandle = GameObject.Find ("LogicHandler").GetComponent<LogicHandle> ();
		EventManager.getInstance ().SetListenerDelegate (this);
		// Result tips are only looked up by level id below 41; for other levels the label keeps
		// what it had until RestartGame picks a random tip.
		if (newLevel < 41) {
			mStarTips.transform.FindChild ("Label").GetComponent<UILabel> ().text = ResultTipsManager.GetInstance ().getResultTips<int> (newLevel, ResultTipsManager.ResultTipsType.ID).RuslutTipsDes;
		}
	}

	public void OnEventHandler(object o , List <object> paramList){
		// The event object arrives boxed as an int and is cast to ResultEventType.
		ResultEventType type = (ResultEventType)((int)o);
		switch(type){
		case ResultEventType.WinGame:
			
			NGUITools.SetActive (winGo, true);
			NGUITools.SetActive (blackMask, true);
			mLogicHandle.IsPause = true;
			int curLevel =  int.Parse(SceneManager.GetActiveScene ().name.Substring (5));
			PlayTweenGroup (winGo, 8);
			SceneController.GetInstance ().ChangeAudioSource ("win", false);
			// Only a higher score than the stored one for this level is saved.
			if(mLogicHandle.GameScore > GameInfo.GetGameScore(curLevel)){
				GameInfo.SetGameScore (curLevel, mLogicHandle.GameScore);
			}
			// Only stars beyond the level's stored best count are added to the game-wide total.
			// Example: stored 1, collected 3 gives tempAddClip 2, the level record becomes 3, and
			// the total grows by 2; collecting 1 again adds 0.
			int tempAddClip = 0;
			// Read before the record is updated, so ShowStar receives the previous best and can
			// tell which stars are new.
			int getLevelStarCount = GameInfo.GetClipsNum (curLevel);
			if (mLogicHandle.StarCount > GameInfo.GetClipsNum (curLevel)) {
				tempAddClip = (mLogicHandle.StarCount  - GameInfo.GetClipsNum (curLevel)); 
				GameInfo.SetClipsNum (curLevel, mLogicHandle.StarCount);
			}
			GameInfo.SetGameClips (tempAddClip + GameInfo.GetGameClips ());

			PlayScoreEffect ();
			curScore = 0;
			kmNum.text = ((int)mLogicHandle.GameKm).ToString () + "km";
			// The distance score is what remains of the total after the other parts: 100 per star,
			// 30 per jump, 30 per hang, 50 per coaster. Example: score 1000, 2 stars, 3 jumps, 1
			// hang, 2 coasters gives 1000 - 200 - 90 - 30 - 100 = 580.
			kmScore.text = "+"+ (mLogicHandle.GameScore  - mLogicHandle.StarCount*100 - mLogicHandle.JumpNum * 30 - mLogicHandle.HangNum * 30 - mLogicHandle.CoasterNum * 50);
			collectNum.text = mLogicHandle.StarCount.ToString ();
			collectScore.text = "+"+ (mLogicHandle.StarCount * 100);
			jumpNum.text = mLogicHandle.JumpNum.ToString ();
			jumpScore.text = "+"+ (mLogicHandle.JumpNum * 30);
			hangNum.text = mLogicHandle.HangNum.ToString ();
			hangScore.text = "+"+ (mLogicHandle.HangNum * 30);
			coasterNum.text = mLogicHandle.CoasterNum.ToString ();
			coasterScore.text = "+"+ (mLogicHandle.CoasterNum * 50);
			newAddStar.text = tempAddClip.ToString()+string.Empty;

			ShowStar(mLogicHandle.TotalCount,mLogicHandle.StarCount, getLevelStarCount,tempAddClip);
			isNext = false;
			// GoToNext runs two seconds later, enabling the click that reveals the second panel.
			Invoke (GoToNext, 2f);
			AudioManager.GetInstance ().PlaySound (SoundConfig.SoundConfigRowType.showLevel);

			int nextLevel = int.Parse (SceneManager.GetActiveScene ().name.Substring (5)) + 1;
			// The current level is only advanced while the next level is below 41.
			if (nextLevel < 41) {
				GameInfo.SetCurrentLevel (nextLevel);
			}
			EventManager.getInstance ().PostEvent (transform.parent.FindChild("MainUIPanel").GetComponent<MainUIController> (), MainUIController.MainUIEventType.Win, null);
			break;
		case ResultEventType.LostGame:
			AudioManager.GetInstance ().PlaySound (SoundConfig.SoundConfigRowType.lost);
			Invoke (PlayRestartGame, 1f);
			break;
		}
		// Runs for both win and loss events.
		mLogicHandle.ShowMainUI (false);
	}

	private void GoToNext(){
		isNext = true;
	}

	private void PlayScoreEffect(){
		gapTimes = 0;
		// The count-up runs for 30 * duration frames. Example: duration 1 and score 1000 give 30
		// steps of 1000 / 30 = 33 in integer division.
		gapScore = mLogicHandle.GameScore / (int)(30 * duration);
	}

	void Update () {
		if (gapTimes < 0) {
			return;
		}
		// Each counting frame adds gapScore while the shown value is below the real score; with
		// the example above the label reaches 990 after 30 frames.
		if (gapTimes < (int)(30 * duration)) {
			gapTimes++;
			if (curScore < mLogicHandle.GameScore) {
				curScore = curScore + gapScore;
				scoreLabel.text = curScore.ToString ();
			}
		} else if (gapTimes == (int)(30 * duration)) {
			gapTimes = -1;
			scoreLabel.text = mLogicHandle.GameScore.ToString ();
		}
	}

	/// <summary>
	/// Invoked one second after a loss: hides the result UI, then asks LogicHandle to restart.
	/// </summary>
	private void PlayRestartGame(){
		RestartGame ();
		EventManager.getInstance ().PostEvent (mLogicHandle, LogicHandle.LogicEventType.RestartEvent, null);
	}

	/// <summary>
	/// Presses on a score row show a shared tip box at that row's local position with text chosen
	/// by the row's name; tween group 5 plays on press and group 6 on release.
	/// </summary>
	protected override void  OnUIPressHandler(GameObject go,bool isPress){
		if (isPress) {
			NGUITools.SetActive (tipsGo, true);
			tipsGo.transform.localPosition = go.transform.localPosition;
			UILabel lb = tipsGo.transform.FindChild ("go_tip").FindChild ("lb_info").GetComponent<UILabel> ();
			switch (go.name) {
			case "LiCheng":
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (10, DialogueManager.DialogueType.ID).content;
				break;
			case "ShouJiMengXiang":
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (11, DialogueManager.DialogueType.ID).content;
				break;
			case "GuoShanChe":
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (12, DialogueManager.DialogueType.ID).content;
				break;
			case "DaoZheZou":
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (13, DialogueManager.DialogueType.ID).content;
				break;
			case "TiaoYue":
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (14, DialogueManager.DialogueType.ID).content;
				break;
			}
			PlayTweenGroup(tipsGo,5);
		} else {
			PlayTweenGroup(tipsGo,6);
		}
	}

	/// <summary>
	/// Button behaviour is gated by GameInfo's teach step. At steps 2 and 3 only next works and
	/// advances the step (2 to 3, 3 to 4). At step 4, next is ignored, menu works only with at
	/// least 3 stars and moves the step to 5, and restart works only when the star count is not 3.
	/// </summary>
	protected override void OnUIClickHandler(GameObject go){
		if (go.name == "menu") {
			if (GameInfo.GetTeachStep () == 2) {
				return;
			}
			if (GameInfo.GetTeachStep () == 3) {
				return;
			}
			if (GameInfo.GetTeachStep () == 4) {
				if (mLogicHandle.StarCount < 3) {
					return;
				}
				GameInfo.SetTeachStep (5);
			}
			SceneController.GetInstance ().IsReturnFromGame = true;
			SceneController.GetInstance ().ChangeSceneLevel ("MenuUI",true);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		} else if (go.name == "next") {
			if (GameInfo.GetTeachStep () == 2) {
				GameInfo.SetTeachStep (3);
			} else if (GameInfo.GetTeachStep () == 3) {
				GameInfo.SetTeachStep (4);
			} else if (GameInfo.GetTeachStep () == 4) {
				return;
			}
			int nextLevel = int.Parse (SceneManager.GetActiveScene ().name.Substring (5)) + 1;
			// The next scene is loaded only if it is within the title level; the click sound plays
			// either way. Scene names are zero-padded to two digits, e.g. 9 gives "scene09" and 12
			// gives "scene12".
			if (nextLevel <= titleInfo.Level) {
				SceneController.GetInstance ().ChangeSceneLevel ("scene" + (nextLevel > 9 ? "" + nextLevel : "0" + nextLevel), true);
				// Background music is picked by the next level: below 10 blueBg, 10 to 21 pinkBg,
				// 22 and above redBg.
				if (nextLevel < 10) {
					SceneController.GetInstance ().ChangeAudioSource ("blueBg", true);
				} else if (nextLevel < 22) {
					SceneController.GetInstance ().ChangeAudioSource ("pinkBg", true);
				} else {
					SceneController.GetInstance ().ChangeAudioSource ("redBg", true);
				}
			}
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		} else if (go.name == "restart") {
			if (GameInfo.GetTeachStep () == 2) {
				return;
			}
			if (GameInfo.GetTeachStep () == 3) {
				return;
			}
			if (GameInfo.GetTeachStep () == 4) {
				if (mLogicHandle.StarCount == 3) {
					return;
				}
				// Removes the guide panel that ConfigTeachInfo attached to the restart button at
				// step 4.
				Destroy (winGo2.transform.FindChild ("restart").FindChild ("TeachSelectPanel").gameObject);
			}
			// Re-enables the collider that the reveal click turned off, so the next win can be
			// clicked through again.
			winGo.GetComponent<BoxCollider> ().enabled = true;
			RestartGame ();
			EventManager.getInstance ().PostEvent (mLogicHandle, LogicHandle.LogicEventType.RestartEvent, null);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		} else if (go.name == "WinContainer1") {
			// The reveal works once per win: it needs the two-second delay to have passed and
			// WinContainer2 to still be hidden, and it then disables the WinContainer1 collider.
			if (!isNext) {
				return;
			}
			if (winGo2.activeSelf) {
				return;
			}
			winGo2.SetActive (true);
			winGo.transform.FindChild ("Next").gameObject.SetActive (false);
			winGo.GetComponent<BoxCollider> ().enabled = false;
			PlayTweenGroup (winGo, 9);
			ConfigTeachInfo ();
			AudioManager.GetInstance ().PlaySound (SoundConfig.SoundConfigRowType.common2);
			SceneController.GetInstance ().ChangeAudioSource ("win2", false);
		}
	}

	/// <summary>
	/// Places a guide panel on the button the teach step expects: next at steps 2 and 3, and at
	/// step 4 menu with exactly 3 stars, otherwise restart. Nothing is created at step 0 or above
	/// 8.
	/// </summary>
	private void ConfigTeachInfo(){
		if ((GameInfo.GetTeachStep () == 0) || (GameInfo.GetTeachStep () > 8)) {
			return;
		}
		GameObject selectPre = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
		GameObject selectPanel = Instantiate<GameObject>(selectPre);
		selectPanel.transform.GetChild (0).GetComponent<ParticleSystem> ().startSize = 0.6f;
		// The delay before the guide appears is 1.3 s by default, 1.5 s at step 3, and 1.6 s at
		// step 4 with 3 stars.
		float delayTime = 1.3f;
		if (GameInfo.GetTeachStep () == 2 || GameInfo.GetTeachStep () == 3) {
			selectPanel.transform.parent = winGo2.transform.FindChild ("next");
		} else if (GameInfo.GetTeachStep () == 4) {
			if (mLogicHandle.StarCount == 3) {
				if (winGo2.transform.FindChild ("restart").FindChild ("TeachSelectPanel") != null) {
					Destroy (winGo2.transform.FindChild ("restart").FindChild ("TeachSelectPanel").gameObject);
				}
				selectPanel.transform.parent = winGo2.transform.FindChild ("menu");
				delayTime = 1.6f;
			} else {
				selectPanel.transform.parent = winGo2.transform.FindChild ("restart");
			}
		}
		if (GameInfo.GetTeachStep () == 3) {
			delayTime = 1.5f;
		}
		// The local position and scale are reset after parenting so the panel sits on its button
		// at unit scale.
		selectPanel.transform.localPosition = Vector3.zero;
		selectPanel.transform.localScale = Vector3.one;
		selectPanel.name = "TeachSelectPanel";
		// Kept hidden until ShowTeachPoint activates it after the delay.
		selectPanel.SetActive (false);
		StartCoroutine (ShowTeachPoint (selectPanel,delayTime));
	}

	/// <summary>
	/// After waiting, shows the guide and picks its text by teach step, reading the star count
	/// again at step 4 so the text matches the button ConfigTeachInfo chose.
	/// </summary>
	private IEnumerator ShowTeachPoint(GameObject teachGo,float time){
		yield return new WaitForSeconds (time);
		teachGo.SetActive (true);
		teachGo.transform.FindChild ("LT").gameObject.SetActive (true);
		UILabel lb = teachGo.transform.FindChild ("LT").FindChild ("Lb").GetComponent<UILabel> ();
		if (GameInfo.GetTeachStep () == 2) {
			lb.text = DialogueManager.GetInstance ().getDialogue<int> (4, DialogueManager.DialogueType.ID).content; 
		} else if (GameInfo.GetTeachStep () == 3) {
			lb.text = DialogueManager.GetInstance ().getDialogue<int> (5, DialogueManager.DialogueType.ID).content; 
		} else if (GameInfo.GetTeachStep () == 4) {
			if (mLogicHandle.StarCount == 3) {
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (6, DialogueManager.DialogueType.ID).content; 
			} else {
				lb.text = DialogueManager.GetInstance ().getDialogue<int> (7, DialogueManager.DialogueType.ID).content; 
			}
		}
	}

	private void RestartGame(){
		// Random.Range with int bounds excludes the upper bound, so the tip id is 1 to 11.
		int tipsRandom = UnityEngine.Random.Range (1, 12);
		mStarTips.transform.FindChild ("Label").GetComponent<UILabel> ().text = ResultTipsManager.GetInstance ().getResultTips<int> (tipsRandom, ResultTipsManager.ResultTipsType.ID).RuslutTipsDes;
		NGUITools.SetActive (winGo, false);
		NGUITools.SetActive (winGo2, false);
		NGUITools.SetActive (blackMask, false);
		scoreLabel.text = string.Empty;
		Transform getTrans = winGo.transform.FindChild ("ZongFen");
		// Brings back the Next child that the reveal click hides.
		winGo.transform.FindChild ("Next").gameObject.SetActive (true);
	}

    /// <summary>
    /// starNums is the level's star slot count, curNums the stars collected this run, lastNums the
    /// stored best before this run, and newAddNums the gain.
    /// </summary>
    private void ShowStar(int starNums, int curNums , int lastNums,int newAddNums){
		if (mPlayOnce) {
			for (int i = 0; i < starNums; i++) {
				GameObject go = Instantiate (mStarItem);
				go.transform.parent = mStarGrid.transform;
				go.transform.localScale = Vector3.one;
				mStarList.Add (go);
			}
			mPlayOnce = false;
		}
		// Start from the base button delays; the loop below extends them when new stars animate.
		ResetButtonAnimation ();
		// Stars already earned in earlier runs are shown straight away without tweens.
		for (int i = 0; i < lastNums; i++) {
			mStarList [i].transform.FindChild ("sp_star").gameObject.SetActive (true);
		}
		// When every star was already earned, the tips are shown immediately in their final state
		// and the grid is placed at y = -36 instead of tweening there.
		if (lastNums == mLogicHandle.TotalCount) {
			mStarTips.GetComponent<TweenAlpha> ().tweenGroup = 9;
			mStarTips.SetActive (true);
			mStarTips.transform.FindChild ("sp_bg").localScale = new Vector3 (1f, 1f, 1f);
			mStarTips.transform.FindChild ("Label").GetComponent<UILabel> ().color = Color.white;
			mStarGrid.transform.localPosition = new Vector3 (0, -36, 0);
		}

		if (curNums - lastNums > 0) {
			int k = 0;
			// Each new star gets scale and alpha tweens staggered 0.3 s apart after a 0.4 s lead.
			// Example: 2 new stars start at 0.4 s and 0.7 s.
			for (int j = lastNums; j < curNums; j++) {
				mStarTips.GetComponent<TweenAlpha> ().tweenGroup = 100;
				mStarList [j].transform.FindChild ("sp_star").gameObject.SetActive (true);
				mStarTweenScaleList.Add(mStarList [j].transform.FindChild ("sp_star").gameObject.AddComponent<TweenScale> ());
				mStarTweenScaleList [k].from = new Vector3 (3f, 3f, 0f);
				mStarTweenScaleList [k].delay = k * 0.3f + 0.4f;
				mStarTweenScaleList [k].animationCurve = mStarTweenScaleCur;
				mStarTweenScaleList [k].tweenGroup = 9;
				mStarTweenScaleList [k].duration = 0.3f;

				mStarTweenAlphaList.Add(mStarList [j].transform.FindChild ("sp_star").gameObject.AddComponent<TweenAlpha> ());
				mStarTweenAlphaList [k].from = 0;
				mStarTweenAlphaList [k].to = 1;
				mStarTweenAlphaList [k].delay = k * 0.3f + 0.4f;
				mStarTweenAlphaList [k].animationCurve = mStarTweenAlphaCur;
				mStarTweenAlphaList [k].tweenGroup = 9;
				mStarTweenAlphaList [k].duration = 0.3f;
				k++;
				// When the animated star fills the last slot, the tips and grid movement start
				// after its scale tween finishes.
				if (j + 1 == mLogicHandle.TotalCount) {
					EventDelegate.Add (mStarTweenScaleList [mStarTweenScaleList.Count-1].onFinished, ShowTipsAndPlayStarMove);
				}

                GameObject restar = winGo2.transform.FindChild("restart").FindChild("sp_restart").gameObject;
                GameObject menu = winGo2.transform.FindChild("menu").FindChild("sp_menu").gameObject;
                GameObject next = winGo2.transform.FindChild("next").FindChild("sp_next").gameObject;
                GameObject restar2 = winGo2.transform.FindChild("restart").FindChild("restart_bg").gameObject;
                GameObject menu2 = winGo2.transform.FindChild("menu").FindChild("menu_bg").gameObject;
                GameObject next2 = winGo2.transform.FindChild("next").FindChild("next_bg").gameObject;

				// k is already incremented here, so after the loop the button delays follow the
				// number of new stars. Example: 2 new stars give restart 1.3 s, menu 1.5 s and
				// next 1.7 s.
				restar.GetComponent<TweenScale> ().delay = k * 0.3f+0.7f;
				menu.GetComponent<TweenScale> ().delay = k * 0.3f+0.9f;
				next.GetComponent<TweenScale> ().delay = k * 0.3f+1.1f;

				restar2.GetComponent<UISpriteAnimation> ().DelayTime = k*0.3f+0.5f;
				menu2.GetComponent<UISpriteAnimation> ().DelayTime = k * 0.3f+0.7f;
				next2.GetComponent<UISpriteAnimation> ().DelayTime = k * 0.3f + 0.9f;
			}
			// Both handlers go on the last added scale tween; since the list starts empty, k - 1
			// and Count - 1 are the same entry. When it finishes, the button delays go back to
			// their base values and the temporary tweens are removed.
			EventDelegate.Add (mStarTweenScaleList [k - 1].onFinished, ResetButtonAnimation);
			EventDelegate.Add (mStarTweenScaleList [mStarTweenScaleList.Count - 1].onFinished, DestoryTween);
		}
	}

	/// <summary>
	/// Destroys only the tween components ShowStar added to the star sprites, then clears both
	/// lists.
	/// </summary>
	private void DestoryTween(){
		foreach (TweenScale item in mStarTweenScaleList) {
			Destroy (item);
		}
		foreach (TweenAlpha item1 in mStarTweenAlphaList) {
			Destroy (item1);
		}
		mStarTweenScaleList.Clear ();
		mStarTweenAlphaList.Clear ();
	}

	/// <summary>
	/// Fades in the tips and plays the grid's TweenPosition once the final star slot has filled.
	/// </summary>
	private void ShowTipsAndPlayStarMove(){
		mStarTips.SetActive (true);
		TweenScale tipsBg = mStarTips.transform.FindChild ("sp_bg").GetComponent<TweenScale> ();
		TweenAlpha tipsText = mStarTips.transform.FindChild ("Label").GetComponent<TweenAlpha> ();
		tipsBg.PlayForward ();
		tipsText.PlayForward ();
		mStarGrid.GetComponent<TweenPosition> ().PlayForward ();
	}

	/// <summary>
	/// Base delays for the three buttons and their sprite animations, used whenever no new stars
	/// push them later.
	/// </summary>
	private void ResetButtonAnimation(){
		GameObject restar = winGo2.transform.FindChild("restart").FindChild("sp_restart").gameObject;
		GameObject menu = winGo2.transform.FindChild("menu").FindChild("sp_menu").gameObject;
		GameObject next = winGo2.transform.FindChild("next").FindChild("sp_next").gameObject;
		GameObject restar2 = winGo2.transform.FindChild("restart").FindChild("restart_bg").gameObject;
		GameObject menu2 = winGo2.transform.FindChild("menu").FindChild("menu_bg").gameObject;
		GameObject next2 = winGo2.transform.FindChild("next").FindChild("next_bg").gameObject;

		restar.GetComponent<TweenScale> ().delay = 0.7f;
		menu.GetComponent<TweenScale> ().delay = 0.9f;
		next.GetComponent<TweenScale> ().delay = 1.1f;

		restar2.GetComponent<UISpriteAnimation> ().DelayTime = 0.5f;
		menu2.GetComponent<UISpriteAnimation> ().DelayTime = 0.7f;
		next2.GetComponent<UISpriteAnimation> ().DelayTime = 0.9f;
	}
}
