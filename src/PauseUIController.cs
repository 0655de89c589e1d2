/*
 * Runs the in-game pause panel. Start wires up the three buttons and three switches, fills the
 * labels from the dialogue table, sets each switch knob from the stored setting, registers for
 * events and then hides the panel. The panel opens when a PlayTween event arrives through
 * OnEventHandler. PlayPauseBarTween both shows and hides the panel, and hiding it posts a
 * PauseEvent carrying true to the LogicHandle. Switch changes are saved to GameInfo and applied to
 * the audio or the camera straight away.
 */
using UnityEngine;
using System.Collections.Generic;


public class PauseUIController:BaseUIController,EventListener {
	public GameObject blackMask;

	/// <summary>
	/// Looked up by the name "LogicHandler" in Start. Pause and restart events are posted to it, so
	/// it must be set before any event or click arrives.
	/// </summary>
	private LogicHandle mLogicHandle;
	private Transform pauseRightTrans;
	private SwitchButton musicSwitch;
	private SwitchButton soundSwitch;
	private SwitchButton cameraSwitch;
	
	void Start () {
		pauseRightTrans = transform.FindChild("PauseRightBg");
		AddUIClickListener(pauseRightTrans.FindChild("continue_button").gameObject);
		AddUIClickListener(pauseRightTrans.FindChild("restart_button").gameObject);
		AddUIClickListener(pauseRightTrans.FindChild("back_button").gameObject);

		pauseRightTrans.FindChild("PauseTitle").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(50,DialogueManager.DialogueType.ID).content;
		pauseRightTrans.FindChild("MusicSwitchLb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(51,DialogueManager.DialogueType.ID).content;
		pauseRightTrans.FindChild("SoundSwitchLb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(52,DialogueManager.DialogueType.ID).content;
		pauseRightTrans.FindChild("CameraSwitchLb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(53,DialogueManager.DialogueType.ID).content;
		pauseRightTrans.FindChild("continue_button/Lb_content").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(54,DialogueManager.DialogueType.ID).content;
		pauseRightTrans.FindChild("back_button/Lb_content").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(55,DialogueManager.DialogueType.ID).content;
		pauseRightTrans.FindChild("restart_button/Lb_content").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(56,DialogueManager.DialogueType.ID).content;

		// OnSwitchClick tells the switches apart by GameObject name, so these children must stay
		// named "music", "sound" and "camera".
		pauseRightTrans.FindChild("MusicSwitchBt/music").GetComponent<SwitchButton>().switchListener += OnSwitchClick;
		pauseRightTrans.FindChild("SoundSwitchBt/sound").GetComponent<SwitchButton>().switchListener += OnSwitchClick;
		pauseRightTrans.FindChild("CameraSwitchBt/camera").GetComponent<SwitchButton>().switchListener += OnSwitchClick;

		// This is assigned before the listener registration below, because a PlayTween event leads
		// to PlayPauseBarTween, which uses mLogicHandle.
		mLogicHandle = GameObject.Find("LogicHandler").GetComponent<LogicHandle>();
		EventManager.getInstance().SetListenerDelegate(this);

		// A stored 1 puts the knob at x=42, which shows the switch as on. Any other value puts it
		// at x=-42, which shows it as off.
		if(GameInfo.GetMusicOn() == 1){
			pauseRightTrans.FindChild("MusicSwitchBt/music/Sprite").localPosition = new Vector3(42,0,0);
		}else{
			pauseRightTrans.FindChild("MusicSwitchBt/music/Sprite").localPosition = new Vector3(-42,0,0);
		}
		if(GameInfo.GetSoundOn() == 1){
			pauseRightTrans.FindChild("SoundSwitchBt/sound/Sprite").localPosition = new Vector3(42,0,0);
		}else{
			pauseRightTrans.FindChild("SoundSwitchBt/sound/Sprite").localPosition = new Vector3(-42,0,0);
		}
		if(GameInfo.GetCameraOn() == 1){
			pauseRightTrans.FindChild("CameraSwitchBt/camera/Sprite").localPosition = new Vector3(42,0,0);
		}else{
			pauseRightTrans.FindChild("CameraSwitchBt/camera/Sprite").localPosition = new Vector3(-42,0,0);
		}
	
		// The panel starts hidden and only becomes visible on a PlayTween event.
		pauseRightTrans.gameObject.SetActive(false);
	}

	public void OnEventHandler(object o, List<object> paramList){
		// The event id arrives as a boxed int and is cast to the enum. Ids other than PlayTween
		// are ignored.
		switch((PauseEventType)(int)o){
			case PauseEventType.PlayTween:
			// A null list opens the panel. Otherwise the first element must be a bool: [true]
			// closes the panel and [false] opens it.
			if(paramList == null){
				PlayPauseBarTween (false);
			}else{
				bool isReverse = (bool)paramList[0];
				PlayPauseBarTween(isReverse);
			}
			break;
		}
	}

	/// <summary>
	/// Each branch saves 1 or 0, applies the change, then plays the click sound.
	/// </summary>
	private void OnSwitchClick(GameObject go,bool on){
		if(go.name == "music"){
			if(on){
				GameInfo.SetMusicOn(1);
				SceneController.GetInstance().PlayBgMusic();
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}else{
				GameInfo.SetMusicOn(0);
				SceneController.GetInstance().StopBgMusic();
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}
 		}else if(go.name == "sound"){
			if(on){
				GameInfo.SetSoundOn(1);
				AudioManager.GetInstance().StopSound(true);
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}else{
				GameInfo.SetSoundOn(0);
				AudioManager.GetInstance().StopSound(false);
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}
		}else if(go.name == "camera"){
			if(on){
				GameInfo.SetCameraOn(1);
				// Camera-follow play mode and LogicHandle zooming are always switched together.
				Camera.main.GetComponent<CameraFollow>().IsPlayGame = true;
				mLogicHandle.IsZoomCamera = true;
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}else{
				GameInfo.SetCameraOn(0);
				Camera.main.GetComponent<CameraFollow>().IsPlayGame = false;
				mLogicHandle.IsZoomCamera = false;
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}
		}
	}
	
	protected override void OnUIClickHandler (GameObject go)
	{
		if(go.name == "continue_button"){		//继续
			PlayPauseBarTween(true);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "restart_button"){	//重新开始
			// The restart event is only posted while IsPlay is true, but the panel closes in
			// either case.
			if(mLogicHandle.IsPlay){
				EventManager.getInstance().PostEvent(mLogicHandle,LogicHandle.LogicEventType.RestartEvent);
			}
			PlayPauseBarTween(true);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "back_button"){		//回到菜单
			// The flag is set before the scene change. This path neither closes the panel nor
			// posts a pause event.
			SceneController.GetInstance().IsReturnFromGame = true;
			SceneController.GetInstance().ChangeSceneLevel("MenuUI");
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}
	}

	/// <summary>
	/// Closing hides the mask and the panel, posts PauseEvent with [true] and shows the main UI
	/// again. Opening shows both, then scales the panel up and plays each button's tween group.
	/// </summary>
	private void PlayPauseBarTween(bool isReverse = false){
		if(isReverse){
			NGUITools.SetActive(blackMask,false);
			pauseRightTrans.gameObject.SetActive(false);
			List<object> list = new List<object>();
			list.Add(true);
			EventManager.getInstance().PostEvent(mLogicHandle,LogicHandle.LogicEventType.PauseEvent,list);
			mLogicHandle.ShowMainUI(true);
		}else{
			NGUITools.SetActive(blackMask,true);
			pauseRightTrans.gameObject.SetActive(true);
			// The scale is reset to zero so every opening grows from nothing to full size over 0.3
			// seconds, even after an earlier opening left it at one.
			transform.localScale = Vector3.zero;
			TweenScale.Begin(this.gameObject,0.3f,Vector3.one).PlayForward();
			PlayTweenGroup(pauseRightTrans.FindChild("continue_button").gameObject);
			PlayTweenGroup(pauseRightTrans.FindChild("restart_button").gameObject);
			PlayTweenGroup(pauseRightTrans.FindChild("back_button").gameObject);
		}
	}

	public enum PauseEventType{
		PlayTween
	}
}
