/*
 * Runs the title screen and its hand-off to stage select. Awake sizes the layout by screen aspect.
 * When returning from a game it jumps straight to the post-transition layout; otherwise it marks
 * the first entry for StageUIController. A StartBt click slides the panels, the man and the
 * background into place and fades the stage list in. PlayMotorStand, chained on the man's scale
 * tween, settles the final state and removes the position tweens. OnTweenAlphaFinish, chained on
 * the fade, places the tutorial hint for the current teach step.
 */
using UnityEngine;

public class StartUIController : BaseUIController {

	public GameObject selectStagePanel;
	public GameObject SelectBikePanel; 
	public GameObject sharePanel;
	public GameObject teachPanel;

	public GameObject manGo;
	public GameObject bgGo;
	public GameObject stageGo;

	private float ratio;
	private TweenAlpha fugaiTween;

	public AnimationCurve manPosCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public AnimationCurve manScaleCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float time = 0.5f;

	void Awake(){
		// The result of (w/h − 1.33) / 0.45 is about 0.995 at 16:9 and 0.007 at 4:3. Mathf.Lerp
		// clamps t, so wider screens act like 1 and narrower than 1.33 act like 0.
		ratio = (float)Screen.width / Screen.height - 1.33f;
		ratio = ratio / 0.45f;
		if(SceneController.GetInstance().IsReturnFromGame == true){
			gameObject.SetActive(false);
			// Returning from a game skips the intro. The title panel is hidden and the other
			// objects go where the StartBt tweens would leave them, including the man at (-130,
			// Lerp(-173, -155)) with scale 250.
			selectStagePanel.transform.localPosition = Vector3.zero;
			sharePanel.SetActive(true);
			sharePanel.transform.localPosition = Vector3.zero;
			manGo.transform.localPosition = new Vector3(-130, Mathf.Lerp(-173f, -155f, ratio), 0);
			manGo.transform.localScale = new Vector3(250, 250, 250);

			bgGo.GetComponent<UITexture>().leftAnchor.absolute = 0;
			bgGo.GetComponent<UITexture>().rightAnchor.absolute = 0;
			bgGo.transform.localPosition = Vector3.zero;
			stageGo.GetComponent<UIWidget>().alpha = 1;
			stageGo.GetComponent<MUIBezierMenuList>().IsResetListGo();
			bgGo.transform.FindChild("HuaPanel").GetComponent<UIPanel>().sortingOrder = 0;
			bgGo.transform.FindChild("HuaPanel").FindChild("cao").GetComponent<MeshRenderer>().sortingOrder = 1;

			SceneController.GetInstance().PlayTransitAudio ("menuBg");

			// IsBuyMotor opens the bike panel instead of stage select, and is cleared so it
			// applies only once.
			if(SceneController.GetInstance().IsBuyMotor == true){
				selectStagePanel.SetActive(false);
				SelectBikePanel.SetActive(true);
				SceneController.GetInstance().IsBuyMotor = false;
			}

			// At teach step 5 this matches what OnTweenAlphaFinish sets up on the click path: the
			// three buttons are hidden and the hint sits on the LevelTitle icon with dialogue 8.
			if(GameInfo.GetTeachStep() == 5) {
				selectStagePanel.transform.FindChild("SelectBike").gameObject.SetActive(false);
				selectStagePanel.transform.FindChild("rewardCoin").gameObject.SetActive(false);
				selectStagePanel.transform.FindChild("playVideo").gameObject.SetActive(false);
				GameObject TeachPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
				GameObject TeachContent = UnityEngine.Object.Instantiate(TeachPanel);
				TeachContent.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;
				TeachContent.transform.parent = sharePanel.transform.FindChild("LevelTitle").FindChild("Icon");
				TeachContent.transform.localPosition = Vector3.zero;
				TeachContent.transform.localScale = Vector3.one;
				TeachContent.name = "TeachSelectPanel";
				TeachContent.SetActive(true);
				TeachContent.transform.FindChild("LT").gameObject.SetActive(true);
				UILabel LBL = TeachContent.transform.FindChild("LT").FindChild("Lb").GetComponent<UILabel>();
				LBL.text = DialogueManager.GetInstance().getDialogue<int>(8, DialogueManager.DialogueType.ID).content;
			}

		}else{
			sharePanel.SetActive(false);
			bgGo.transform.FindChild("HuaPanel").GetComponent<UIPanel>().sortingOrder = 4;
			// StageUIController's first OnEnable reads this flag, clears it and skips its entry
			// tween.
			SceneController.GetInstance().IsFirstEnter = true;
			SceneController.GetInstance().ChangeAudioSource ("loginBg", true);
		}

		FitHua();
	}

	void FitHua(){
		Transform hua = bgGo.transform.FindChild("HuaPanel").FindChild("hua");
		// At ratio 1 hua sits at y 29 with y scale 1. At ratio 0 it sits at y 38 with y scale
		// 1.33.
		hua.localPosition = new Vector3 (hua.localPosition.x, Mathf.Lerp (38f, 29f, ratio), 0f);
		hua.localScale = new Vector3 (1f, Mathf.Lerp (1.33f, 1f, ratio), 1f);

		Transform cao = bgGo.transform.FindChild("HuaPanel").FindChild("cao");
		cao.localPosition = new Vector3 (cao.localPosition.x, Mathf.Lerp (-422f, -317f, ratio), 0f);
	}

	void Start () {
		if(SceneController.GetInstance().IsReturnFromGame == false){
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.logoIn);
		}
		fugaiTween = bgGo.transform.FindChild("fugai").GetComponent<TweenAlpha>();
		transform.FindChild("StartBt").GetComponent<UIEventListener> ().onClick += OnClickMenu;
	}

	void OnClickMenu(GameObject go){
		if(go.name == "StartBt"){
			// Teach step 1 hides stage select and registers no fade, so OnTweenAlphaFinish never
			// runs for it. Other steps fade the list after a delay equal to the slide time, so it
			// appears once the slide ends. Steps 2–5 first hide the three buttons.
			if(GameInfo.GetTeachStep() == 1) {
				selectStagePanel.SetActive(false);
			}else if(GameInfo.GetTeachStep() >= 2 && GameInfo.GetTeachStep() <= 4) {
				selectStagePanel.transform.FindChild("SelectBike").gameObject.SetActive(false);
				selectStagePanel.transform.FindChild("rewardCoin").gameObject.SetActive(false);
				selectStagePanel.transform.FindChild("playVideo").gameObject.SetActive(false);
				TweenAlpha DTa1 = TweenAlpha.Begin(stageGo, 0.5f, 1f);
				DTa1.delay = this.time;
				EventDelegate.Add(DTa1.onFinished, OnTweenAlphaFinish, true);
			}else if(GameInfo.GetTeachStep() == 5) {
				selectStagePanel.transform.FindChild("SelectBike").gameObject.SetActive(false);
				selectStagePanel.transform.FindChild("rewardCoin").gameObject.SetActive(false);
				selectStagePanel.transform.FindChild("playVideo").gameObject.SetActive(false);
				TweenAlpha DTa1 = TweenAlpha.Begin(stageGo, 0.5f, 1f);
				DTa1.delay = this.time;
				EventDelegate.Add(DTa1.onFinished, OnTweenAlphaFinish, true);
			}else {
				TweenAlpha DTa = TweenAlpha.Begin(stageGo, 0.5f, 1f);
				DTa.delay = this.time;
				EventDelegate.Add(DTa.onFinished, OnTweenAlphaFinish, true);
			}
			TweenPosition.Begin(selectStagePanel, this.time, Vector3.zero);
			TweenPosition.Begin(sharePanel, this.time, Vector3.zero);

			go.GetComponent<UISprite>().spriteName = "SY_btn_1";
			TweenPosition DTp = TweenPosition.Begin(manGo, this.time, new Vector3(-130, Mathf.Lerp(-173f, -155f, ratio), 0));
			DTp.animationCurve = this.manPosCurve;

			TweenScale DTs = TweenScale.Begin(manGo, this.time, new Vector3(250, 250, 250));
			DTs.animationCurve = this.manScaleCurve;

			TweenPosition.Begin(bgGo, this.time, Vector3.zero);
			// Moves the title panel 1136 units left of its current position over the same time.
			TweenPosition.Begin(this.gameObject, this.time, this.transform.localPosition - new Vector3(1136, 0, 0));
			fugaiTween.enabled = true;

			// Registered as one-shot, so PlayMotorStand runs once when the scale tween ends and is
			// then removed.
			EventDelegate.Add(DTs.onFinished, PlayMotorStand, true);
			ChangeMan cm = manGo.GetComponent<ChangeMan>();
			cm.PlayMotorRun();

			SceneController.GetInstance().PlayTransitAudio ("menuBg");
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.startChange);
		}
	}

	void PlayMotorStand(){
		// Step 1 fades in teachPanel. Steps 2–4 leave the three buttons hidden. Every other step
		// plays tween group 0 on them.
		if(GameInfo.GetTeachStep() == 1) {
			teachPanel.SetActive(true);
			TweenAlpha.Begin(teachPanel, this.time, 1f);
		}else if(GameInfo.GetTeachStep() >= 2 && GameInfo.GetTeachStep() <= 4) {
		}else {
			PlayTweenGroup(selectStagePanel.transform.FindChild("SelectBike").gameObject, 0);
			PlayTweenGroup(selectStagePanel.transform.FindChild("rewardCoin").gameObject, 0);
			PlayTweenGroup(selectStagePanel.transform.FindChild("playVideo").gameObject, 0);

		}

		// These are the same sorting orders Awake sets on the return path, so both entries end
		// with HuaPanel at 0 and cao at 1.
		bgGo.transform.FindChild("HuaPanel").GetComponent<UIPanel>().sortingOrder = 0;
		bgGo.transform.FindChild("HuaPanel").FindChild("cao").GetComponent<MeshRenderer>().sortingOrder = 1;

		ChangeMan cm = manGo.GetComponent<ChangeMan>();
		cm.PlayMotorStand();
		OnTweenFinish();
		Invoke(()=>{
			bgGo.transform.localPosition = Vector3.zero;
			
		}, 0f);
	}

	void OnTweenFinish(){

		// Removes the TweenPosition components that TweenPosition.Begin added in OnClickMenu,
		// leaving the five objects at their end positions.
		Destroy(selectStagePanel.GetComponent<TweenPosition>());
		Destroy(sharePanel.GetComponent<TweenPosition>());
		Destroy(manGo.GetComponent<TweenPosition>());
		Destroy(bgGo.GetComponent<TweenPosition>());
		Destroy(this.gameObject.GetComponent<TweenPosition>());
	}

	void OnTweenAlphaFinish(){
		sharePanel.SetActive(true);
		Destroy(stageGo.GetComponent<TweenAlpha>());
		stageGo.GetComponent<MUIBezierMenuList>().ResetListGoPos();

		// sharePanel is shown first and then hidden again for teach steps 1–4.
		if(GameInfo.GetTeachStep() >= 1 && GameInfo.GetTeachStep() <= 4) {
			sharePanel.SetActive(false);
		}
		if(GameInfo.GetTeachStep() >= 2 && GameInfo.GetTeachStep() <= 8 && GameInfo.GetTeachStep() > 0) {
			GameObject TeachPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
			GameObject TeachContent = UnityEngine.Object.Instantiate(TeachPanel);
			// Steps 2–4 put the hint on stage list children 0–2. At steps 2 and 3 that is the last
			// stage UpdatePlayerTitle unlocks. Step 5 uses the LevelTitle icon, steps 6–7 use
			// SelectBike, and step 8 uses child 3.
			if(GameInfo.GetTeachStep() == 2) {
				TeachContent.transform.parent = stageGo.transform.GetChild(0);
			}else if(GameInfo.GetTeachStep() == 3) {
				TeachContent.transform.parent = stageGo.transform.GetChild(1);
			}else if(GameInfo.GetTeachStep() == 4) {
				TeachContent.transform.parent = stageGo.transform.GetChild(2);
			}else if(GameInfo.GetTeachStep() == 5) {
				TeachContent.transform.parent = sharePanel.transform.FindChild("LevelTitle").FindChild("Icon");
			}else if(GameInfo.GetTeachStep() == 6) {
				TeachContent.transform.parent = selectStagePanel.transform.FindChild("SelectBike");
			}else if(GameInfo.GetTeachStep() == 7) {
				TeachContent.transform.parent = selectStagePanel.transform.FindChild("SelectBike");
			}else if(GameInfo.GetTeachStep() == 8) {
				TeachContent.transform.parent = stageGo.transform.GetChild(3);
			}
			TeachContent.transform.localPosition = Vector3.zero;
			TeachContent.transform.localScale = Vector3.one;
			TeachContent.name = "TeachSelectPanel";
			TeachContent.SetActive(true);
			TeachContent.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1f;
			// Steps 5–7 also show the LT label, with dialogue 8 at step 5 or 9 at steps 6–7, and
			// shrink the particles from 1 back to 0.6.
			if(GameInfo.GetTeachStep() == 5) {
				UILabel LBL = TeachContent.transform.FindChild("LT").FindChild("Lb").GetComponent<UILabel>();
				LBL.text = DialogueManager.GetInstance().getDialogue<int>(8, DialogueManager.DialogueType.ID).content;
				TeachContent.transform.FindChild("LT").gameObject.SetActive(true);
				TeachContent.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;

			}else if(GameInfo.GetTeachStep() == 6 || GameInfo.GetTeachStep() == 7) {
				UILabel LBL = TeachContent.transform.FindChild("LT").FindChild("Lb").GetComponent<UILabel>();
				LBL.text = DialogueManager.GetInstance().getDialogue<int>(9, DialogueManager.DialogueType.ID).content;
				TeachContent.transform.FindChild("LT").gameObject.SetActive(true);
				TeachContent.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;

			}
		}
	}

	void Update () {
	
	}
}
