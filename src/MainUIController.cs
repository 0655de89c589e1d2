/*
 * Drives the in-game HUD of a line-drawing level: it wires the NGUI buttons, turns their clicks,
 * presses and drag starts into events posted to LogicHandle through EventManager, and updates
 * stars, score, power gauge and tips when events come back through OnEventHandler. Start must run
 * first, because every handler relies on the child objects it looks up and caches in fields.
 * Shared flags tie the pieces together: isHideBuyCar blocks clicks while the buy-car tip animates
 * in, restartCount and showBikeCount decide when that tip appears, and isRestart stops the
 * teaching panels once a restart has happened.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainUIController : BaseUIController, EventListener {
    /// <summary>
    /// OnEventHandler casts the incoming object to int and then to this enum, so the declaration
    /// order fixes each value (StarInfo is 0, Win is 7); reordering changes what every poster's
    /// number means.
    /// </summary>
    public enum MainUIEventType {
        StarInfo,
        OilDouble,
        ShowDirectBt,
        HideDirectBt,
        AddPowerBt,
        ScoreInfo,
        RestartEvent,
        Win
    }

    private GameObject directBts;
    private GameObject addPowerBt;
    private GameObject scoreGo;
    private GameObject scoreLabel;
    private GameObject highScoreLb;
    private GameObject newRecordLb;
    private GameObject coolLabel;
    private GameObject getStarSp;
    private GameObject restartGo;
    private GameObject playBt;
    private GameObject teachGo;
    private GameObject buyCarTipsGo;
    private Transform leftBtsTrans;
    private Transform rightBtsTrans;
    private PauseUIController pauseUI;
    private CameraFollow mCameraFollow;
    private LogicHandle mLogicHandle;
    /// <summary>
    /// Counts restarts since the buy-car tip was last shown; raised by RestartEvent, lowered by
    /// Win, and reset to 0 when the tip is dismissed through HideDirectBt.
    /// </summary>
    private int restartCount;
    /// <summary>
    /// Number of restarts needed before the buy-car tip appears; Random.Range with int bounds
    /// excludes the maximum, so this is 3 or 4.
    /// </summary>
    private int showBikeCount;
    /// <summary>
    /// Counts clicks on the step-9 teaching panel; OnClickTeach moves the panel to a new button on
    /// each click.
    /// </summary>
    private int teachIndex;
    private bool isNewRecord;
    /// <summary>
    /// Lets the moveLine sound play once per press; cleared on the first press and set again on
    /// release.
    /// </summary>
    private bool isMoveLineSound;
    /// <summary>
    /// Set on the first RestartEvent and never cleared in this class, so OnTeach does nothing from
    /// then on.
    /// </summary>
    private bool isRestart;
    /// <summary>
    /// False only during the 0.5 s after the buy-car tip starts; while false, OnUIClickHandler
    /// ignores every click.
    /// </summary>
    private bool isHideBuyCar = true;
    /// <summary>
    /// True while the buy-car tip is on screen; PlayBt or HideDirectBt hide the tip and clear this.
    /// </summary>
    private bool isShowBuyCar;

    private void Start() {
        restartCount = 0;
        // Rolled here and again each time the tip is dismissed, so the threshold can change
        // between tips.
        showBikeCount = Random.Range(3, 5);

        scoreGo = transform.FindChild("ScoreLabel").gameObject;
        // The inner ScoreLabel holds the number; the outer scoreGo also carries the high-score,
        // new-record and cool labels and, as its first child, the "+N" effect label.
        scoreLabel = transform.FindChild("ScoreLabel").FindChild("ScoreLabel").gameObject;
        highScoreLb = scoreGo.transform.FindChild("highScore").gameObject;
        newRecordLb = scoreGo.transform.FindChild("newRecord").gameObject;
        coolLabel = scoreGo.transform.FindChild("coolLabel").gameObject;
        newRecordLb.SetActive(false);
        coolLabel.SetActive(false);

        // A saved score of 0 counts as no best score, so the whole score block stays hidden until
        // PlayBt shows it.
        if (GameInfo.GetGameScore(GameInfo.GetCurrentLevel()) > 0) {
            scoreLabel.GetComponent<UILabel>().text = GameInfo.GetGameScore(GameInfo.GetCurrentLevel()).ToString();
        } else {
            scoreGo.SetActive(false);
        }
        ConfigStarInfo();

        isMoveLineSound = true;
        // These scene lookups by name and component fail with an exception if the PausePanel,
        // LogicHandler or main camera objects are missing.
        pauseUI = GameObject.Find("PausePanel").GetComponent<PauseUIController>();
        mCameraFollow = Camera.main.GetComponent<CameraFollow>();
        GameObject logicHandleGo = GameObject.Find("LogicHandler");
        mLogicHandle = logicHandleGo.GetComponent<LogicHandle>();

        leftBtsTrans = transform.FindChild("LeftBts");
        rightBtsTrans = transform.FindChild("RightBts");

        addPowerBt = rightBtsTrans.FindChild("AddPowerBt").gameObject;
        // The power button gets press and drag-start listeners but no click listener, so only
        // OnUIPressHandler and OnUIDragStartHandler see it.
        AddUIPressListener(addPowerBt, true);
        AddUIDragStartListener(addPowerBt, true);
        addPowerBt.SetActive(false);

        playBt = rightBtsTrans.FindChild("PlayBt").gameObject;
        AddUIClickListener(playBt, true);
        AddUIClickListener(leftBtsTrans.FindChild("DeleteBt").gameObject, true);
        AddUIClickListener(leftBtsTrans.FindChild("GumBt").gameObject, true);
        AddUIClickListener(leftBtsTrans.FindChild("MoveSwitchBt").gameObject, true);
        AddUIClickListener(leftBtsTrans.FindChild("DrawBt").gameObject, true);
        // Drawing is switched on and camera zoom off while this HUD is in the drawing phase.
        mLogicHandle.GetComponent<LineRender>().IsLineActive = true;
        Camera.main.GetComponent<ZoomGesture>().IsZoom = false;

        restartGo = transform.FindChild("RestartBt").gameObject;
        AddUIClickListener(restartGo, true);

        Transform directBtsTrans = transform.FindChild("DirectButtons");
        AddUIClickListener(transform.FindChild("PauseBt").gameObject, true);
        AddUIClickListener(directBtsTrans.FindChild("LeftBt").gameObject, true);
        AddUIClickListener(directBtsTrans.FindChild("RightBt").gameObject, true);
        AddUIClickListener(directBtsTrans.FindChild("UpBt").gameObject, true);
        AddUIClickListener(directBtsTrans.FindChild("DownBt").gameObject, true);
        AddUIClickListener(directBtsTrans.FindChild("DDeleteBt").gameObject, true);
        // The arrows send a single step on click (DirectEvent) and continuous movement while held
        // (DirectPressEvent); the drag-start listeners end that movement when the finger slides
        // away.
        AddUIPressListener(directBtsTrans.FindChild("LeftBt").gameObject, true);
        AddUIPressListener(directBtsTrans.FindChild("RightBt").gameObject, true);
        AddUIPressListener(directBtsTrans.FindChild("UpBt").gameObject, true);
        AddUIPressListener(directBtsTrans.FindChild("DownBt").gameObject, true);
        AddUIDragStartListener(directBtsTrans.FindChild("LeftBt").gameObject, true);
        AddUIDragStartListener(directBtsTrans.FindChild("RightBt").gameObject, true);
        AddUIDragStartListener(directBtsTrans.FindChild("UpBt").gameObject, true);
        AddUIDragStartListener(directBtsTrans.FindChild("DownBt").gameObject, true);

        directBts = directBtsTrans.gameObject;
        directBts.SetActive(false);
        // Registers this object as the EventManager listener; later events posted to it arrive in
        // OnEventHandler.
        EventManager.getInstance().SetListenerDelegate(this);

        // The level always starts in draw mode, so the draw button is highlighted before any
        // input.
        SetPenState(LogicHandle.PenState.Draw);

        buyCarTipsGo = transform.FindChild("BuyCarTips").gameObject;
        AddUIClickListener(buyCarTipsGo.transform.FindChild("tween").gameObject, true);
        UILabel fromLabel = transform.FindChild("BuyCarTips").FindChild("tween").FindChild("LT").FindChild("Lb").GetComponent<UILabel>();
        fromLabel.text = DialogueManager.GetInstance().getDialogue<int>(27, DialogueManager.DialogueType.ID).content;

        // Dialogue texts are fetched by numeric ID from DialogueManager and written into the
        // labels.
        transform.FindChild("ScoreLabel").FindChild("highScore").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(57, DialogueManager.DialogueType.ID).content;
        transform.FindChild("BuyCarTips").FindChild("tween").FindChild("LT").FindChild("Lb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(58, DialogueManager.DialogueType.ID).content;

        // Teaching steps 1 to 8 hide the gum, move-switch and pause buttons so the player sees
        // only the basic controls.
        if(GameInfo.GetTeachStep() > 0 && GameInfo.GetTeachStep() < 9) {
            leftBtsTrans.FindChild("GumBt").gameObject.SetActive(false);
            leftBtsTrans.FindChild("MoveSwitchBt").gameObject.SetActive(false);
            transform.FindChild("PauseBt").gameObject.SetActive(false);

            // Each teaching panel is created inactive; OnTeach shows it when the left button bar
            // finishes sliding in.
            if(GameInfo.GetTeachStep() == 2) {
                GameObject teachPrefab = Resources.Load<GameObject>("Prefabs/TeachHandPanel");
                teachGo = Instantiate(teachPrefab);
                // Setting the parent keeps the old local values, so position and scale are reset
                // to zero and one to place the panel at its parent's origin.
                teachGo.transform.parent = transform.parent;
                teachGo.transform.localPosition = Vector3.zero;
                teachGo.transform.localScale = Vector3.one;
                teachGo.name = "TeachHandPanel";
                teachGo.SetActive(false);
            } else if(GameInfo.GetTeachStep() == 8) {
                GameObject teachPrefab = Resources.Load<GameObject>("Prefabs/TeachGoPanel");
                teachGo = Instantiate(teachPrefab);
                teachGo.transform.parent = transform.parent;
                teachGo.transform.localPosition = Vector3.zero;
                teachGo.transform.localScale = Vector3.one;
                teachGo.name = "TeachGoPanel";
                teachGo.SetActive(false);
                teachGo.transform.FindChild("Lb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(41, DialogueManager.DialogueType.ID).content;
            }
        } else if(GameInfo.GetTeachStep() == 9) {
            teachIndex = 0;
            GameObject teachPrefab = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
            teachGo = Instantiate(teachPrefab);
            // The step-9 panel is parented to the gum button so it points at it first;
            // OnClickTeach then moves it from button to button.
            teachGo.transform.parent = transform.FindChild("LeftBts").FindChild("GumBt");
            teachGo.transform.localPosition = Vector3.zero;
            teachGo.transform.localScale = Vector3.one;
            teachGo.name = "TeachSelectPanel";
            teachGo.SetActive(false);
            // This click hook is separate from OnUIClickHandler, so teaching clicks are handled
            // even while the logic is paused.
            UIEventListener.Get(teachGo).onClick += OnClickTeach;
        }
        // Slides the left button bar in with tween group 0; for teaching steps 2, 8 and 9 that
        // also queues OnTeach.
        PlayStartBtEffect(leftBtsTrans.gameObject);
    }

    /// <summary>
    /// Each click on the step-9 panel advances the tour: click 1 moves it to the move-switch button
    /// (dialogue 16), click 2 moves it to the pause button and swaps to the right-hand bubble
    /// (dialogue 17), click 3 ends it.
    /// </summary>
    private void OnClickTeach(GameObject go) {
        teachIndex++;
        if(teachIndex == 1) {
            teachGo.transform.parent = transform.FindChild("LeftBts").FindChild("MoveSwitchBt");
            Transform LTObj = teachGo.transform.FindChild("LT");
            LTObj.FindChild("Lb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(16, DialogueManager.DialogueType.ID).content;
        } else if(teachIndex == 2) {
            teachGo.transform.parent = transform.FindChild("PauseBt");
            Transform LTObj = teachGo.transform.FindChild("LT");
            Transform RTObj = teachGo.transform.FindChild("RT");
            LTObj.gameObject.SetActive(false);
            RTObj.gameObject.SetActive(true);
            RTObj.FindChild("Lb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(17, DialogueManager.DialogueType.ID).content;
        } else {
            // The final click reverses what OnTeach set up: unpauses the logic, hides the panel
            // and background, and sets the teaching step to 0 so it does not run again.
            mLogicHandle.IsPause = false;
            teachGo.SetActive(false);
            transform.FindChild("Bg").gameObject.SetActive(false);
            GameInfo.SetTeachStep(0);
            return;
        }
        // Reached only on clicks 1 and 2; after reparenting, the panel is snapped onto the new
        // button.
        teachGo.transform.localPosition = Vector3.zero;
        teachGo.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Marks how many stars of this level were already collected: a star counts when the
    /// PlayerPrefs key made of the loaded level index plus the star's name holds 2.
    /// </summary>
    private void ConfigStarInfo() {
        Transform starsTrans = GameObject.Find("Props").transform.FindChild("Stars");
        int totalStarCount = starsTrans.childCount;
        getStarSp = transform.FindChild("StarsSprite").gameObject;
        int count = 0;
        for(int i = 0; i < starsTrans.childCount; i++) {
            Transform star = starsTrans.GetChild(i);
            if(PlayerPrefs.GetInt(Application.loadedLevel + star.name) == 2) {
                count++;
            }
        }
        // The first count slots show the lit sprite and the rest the unlit one, whichever stars
        // were collected; slots beyond the level's star total are hidden. With 3 stars, 2 saved
        // and 5 slots: slots 0 and 1 are lit, slot 2 is unlit, and slots 3 and 4 are hidden.
        for(int i = 0; i < getStarSp.transform.childCount; i++) {
            Transform star = getStarSp.transform.GetChild(i);
            if(i < totalStarCount) {
                if(i < count) {
                    star.FindChild("star").gameObject.SetActive(false);
                    star.FindChild("starL").gameObject.SetActive(true);
                } else {
                    star.FindChild("star").gameObject.SetActive(true);
                    star.FindChild("starL").gameObject.SetActive(false);
                }
            } else {
                star.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Receives events posted to this object; o carries the MainUIEventType and paramList its
    /// arguments, and each case reads paramList with a fixed index and type.
    /// </summary>
    public void OnEventHandler(object o, List<object> paramList) {
        MainUIEventType eventType = (MainUIEventType)(int)o;
        switch(eventType) {
            case MainUIEventType.StarInfo:
                // Lights the slot named starSp plus the current star count, so the Nth star
                // collected lights starSpN; each star also adds a fixed +100 effect.
                int currentCount = mLogicHandle.StarCount;
                for(int i = 0; i < currentCount; i++) {
                    Transform star = getStarSp.transform.Find("starSp" + currentCount);
                    star.FindChild("star").gameObject.SetActive(false);
                    star.FindChild("starL").gameObject.SetActive(true);
                }
                PlayAddScoreEffect(100);
                scoreLabel.GetComponent<UILabel>().text = mLogicHandle.GameScore.ToString();
                // A new record needs a saved best above 0 and a current score over it, so the
                // first clear of a level never shows the effect; PlayNewRecordEffect also fires
                // once per run.
                if(mLogicHandle.GameScore > GameInfo.GetGameScore(GameInfo.GetCurrentLevel()) && GameInfo.GetGameScore(GameInfo.GetCurrentLevel()) != 0) {
                    PlayNewRecordEffect();
                } 
                break;
            case MainUIEventType.OilDouble:
                // paramList[0] must be a boxed float, or the cast throws.
                float currentFillAmount = (float)paramList[0];
                GameObject powerMinosSp = addPowerBt.transform.GetChild(0).gameObject;
                GameObject powerPlusSp = addPowerBt.transform.GetChild(1).gameObject;
                // The minus sprite's height is doubled from its current size, and the plus sprite
                // is set 10 below that new height, read back through localSize: 50 becomes 100 and
                // the plus sprite 90.
                powerMinosSp.GetComponent<UISprite>().height = (int)powerMinosSp.GetComponent<UISprite>().localSize.y * 2;
                powerPlusSp.GetComponent<UISprite>().height = (int)powerMinosSp.GetComponent<UISprite>().localSize.y - 10;
                powerPlusSp.GetComponent<UISprite>().fillAmount = currentFillAmount;
                break;
            case MainUIEventType.ShowDirectBt:
                directBts.SetActive(true);
                break;
            case MainUIEventType.HideDirectBt:
                directBts.SetActive(false);
                // A null list only hides the arrows; otherwise paramList[0] is the Vector2 where
                // they will next appear.
                if(paramList != null) {
                    Vector2 pos = (Vector2)paramList[0];
                    directBts.transform.localPosition = pos;
                }
                // Hiding the arrows also dismisses the buy-car tip, but not during its 0.5 s entry
                // window, and starts a new countdown with a fresh threshold.
                if(isHideBuyCar && isShowBuyCar) {
                    isShowBuyCar = false;
                    restartCount = 0;
                    showBikeCount = Random.Range(3, 5);
                    PlayTweenGroup(buyCarTipsGo, 1);
                }
                if(GameInfo.GetTeachStep() == 2 && teachGo != null) {
                    teachGo.SetActive(false);
                }
                break;
            case MainUIEventType.AddPowerBt:
                // Sets how full the power gauge is (the fill amount of the button's second child);
                // RestartEvent refills it to 1.
                float fillAmount = (float)paramList[0];
                addPowerBt.transform.GetChild(1).gameObject.GetComponent<UISprite>().fillAmount = fillAmount;
                break;
            case MainUIEventType.ScoreInfo:
                // paramList holds the points as int and the trick name as string; "back" shows
                // only the cool label, without a "+N" effect.
                if(paramList != null) {
                    int addScore = (int)paramList[0];
                    string name = (string)paramList[1];
                    if(name != "back") {
                        PlayAddScoreEffect(addScore);
                    }
                    PlayCoolLabelEffect(name);
                }
                scoreLabel.GetComponent<UILabel>().text = mLogicHandle.GameScore.ToString();
                if(mLogicHandle.GameScore > GameInfo.GetGameScore(GameInfo.GetCurrentLevel()) && GameInfo.GetGameScore(GameInfo.GetCurrentLevel()) != 0) {
                    PlayNewRecordEffect();
                }
                break;
            case MainUIEventType.RestartEvent:
                // Restores the pre-play layout: the best score is shown left-aligned at x 73 next
                // to the high-score label, or the block is hidden if there is none.
                gameObject.SetActive(true);
                if(GameInfo.GetGameScore(GameInfo.GetCurrentLevel()) > 0) {
                    scoreLabel.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
                    scoreLabel.transform.localPosition = new Vector3(73, scoreLabel.transform.localPosition.y, 0);
                    scoreLabel.GetComponent<UILabel>().text = GameInfo.GetGameScore(GameInfo.GetCurrentLevel()).ToString();
                    highScoreLb.SetActive(true);
                } else {
                    scoreGo.SetActive(false);
                }
                isRestart = true;
                // Cleared so the new-record effect can fire again in the next run.
                isNewRecord = false;
                addPowerBt.transform.GetChild(1).gameObject.GetComponent<UISprite>().fillAmount = 1;
                addPowerBt.SetActive(false);
                newRecordLb.SetActive(false);
                coolLabel.SetActive(false);
                // Moves the restart button back to its off-screen start point, from which
                // PlayStartBtEffect slides it in again.
                restartGo.transform.localPosition = new Vector3(-720, 73, 0);
                SetPenState(LogicHandle.PenState.Draw);
                PlayStartBtEffect(leftBtsTrans.gameObject);
                restartCount++;
                // On the 3rd or 4th restart the buy-car tip slides in; isHideBuyCar stays false
                // for 0.5 s, which blocks clicks and keeps HideDirectBt from closing the tip at
                // once.
                if(restartCount >= showBikeCount) {
                    isShowBuyCar = true;
                    isHideBuyCar = false;
                    PlayTweenGroup(buyCarTipsGo, 0);
                    Invoke(delegate () {
                        isHideBuyCar = true;
                    }, 0.5f);
                }
                break;
            case MainUIEventType.Win:
                // Lowers the counter so that, if a restart follows, the two cancel and a win does
                // not count toward the buy-car tip.
                restartCount--;
                break;
        }
    }

    /// <summary>
    /// Dispatches button clicks by object name; every click is dropped while the logic is paused or
    /// the buy-car tip is still entering.
    /// </summary>
    protected override void OnUIClickHandler(GameObject go) {
        if(mLogicHandle.IsPause || !isHideBuyCar) {
            return;
        }
        // Starts the run: shows the power button and centred score, slides the left bar out and
        // the restart button in, then posts PlayEvent to LogicHandle.
        if(go.name == "PlayBt") {
            leftBtsTrans.FindChild("GumBt").GetComponent<UISprite>().color = Color.white;
            addPowerBt.SetActive(true);
            scoreGo.SetActive(true);
            scoreLabel.GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
            scoreLabel.transform.localPosition = new Vector3(0, scoreLabel.transform.localPosition.y, 0);
            highScoreLb.SetActive(false);
            PlayStartBtEffect(leftBtsTrans.gameObject, true);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.PlayEvent, null);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.readyStart);
            if(isShowBuyCar) {
                isShowBuyCar = false;
                PlayTweenGroup(buyCarTipsGo, 1);
            }
            // Teaching steps 1 to 7 keep the power button hidden even during play.
            if(GameInfo.GetTeachStep() > 0 && GameInfo.GetTeachStep() < 8) {
                addPowerBt.SetActive(false);
            }
        } else if(go.name == "DeleteBt") {
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DeleteLinesEvent, null);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        } else if(go.name == "GumBt") {
            SetPenState(LogicHandle.PenState.Gum);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.GumEvent, null);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        } else if(go.name == "MoveSwitchBt") {
            SetPenState(LogicHandle.PenState.Move);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.MoveSwitchEvent, null);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        } else if(go.name == "DrawBt") {
            SetPenState(LogicHandle.PenState.Draw);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DrawEvent, null);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        } else if(go.name == "RestartBt") {
            // The restart event is posted only while a run is playing, but the click sound plays
            // either way.
            if(mLogicHandle.IsPlay) {
                EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.RestartEvent, null);
            }
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        } else if(go.name == "PauseBt") {
            // Opens the pause panel and posts PauseEvent with false, then hides this HUD through
            // LogicHandle.ShowMainUI.
            EventManager.getInstance().PostEvent(pauseUI, PauseUIController.PauseEventType.PlayTween, null);
            List<object> paramList = new List<object>();
            paramList.Add(false);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.PauseEvent, paramList);
            mLogicHandle.ShowMainUI(false);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.pause);
        } else if(go.name == "LeftBt") {
            List<object> paramList = new List<object>();
            paramList.Add(LogicHandle.Direction.Left);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectEvent, paramList);
        } else if(go.name == "RightBt") {
            List<object> paramList = new List<object>();
            paramList.Add(LogicHandle.Direction.Right);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectEvent, paramList);
        } else if(go.name == "UpBt") {
            List<object> paramList = new List<object>();
            paramList.Add(LogicHandle.Direction.Up);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectEvent, paramList);
        } else if(go.name == "DownBt") {
            List<object> paramList = new List<object>();
            paramList.Add(LogicHandle.Direction.Down);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectEvent, paramList);
        } else if(go.name == "DDeleteBt") {
            // The delete button inside the arrow group removes a single line (DeleteLineEvent),
            // unlike DeleteBt, which posts DeleteLinesEvent.
            directBts.SetActive(false);
            EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DeleteLineEvent, null);
        } else if(go.name == "tween") {
            SceneController.GetInstance().IsReturnFromGame = true;
            SceneController.GetInstance().IsBuyMotor = true;
            SceneController.GetInstance().ChangeSceneLevel("MenuUI", true);
        }
    }

    /// <summary>
    /// A press on an arrow starts continuous movement in that direction and release sends
    /// Direction.None; the power button instead toggles AddPowerEvent and AddPowerOffEvent, but
    /// only while a run is playing.
    /// </summary>
    protected override void OnUIPressHandler(GameObject go, bool isPress) {
        if(isPress) {
            // The moveLine sound plays on the first press after a release and never for the power
            // button.
            if(isMoveLineSound && go.name != "AddPowerBt") {
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.moveLine);
                isMoveLineSound = false;
            }
            if(go.name == "AddPowerBt") {
                if(mLogicHandle.IsPlay) {
                    EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.AddPowerEvent, null);
                }
            } else if(go.name == "LeftBt") {
                List<object> paramList = new List<object>();
                paramList.Add(LogicHandle.Direction.Left);
                EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectPressEvent, paramList);
            } else if(go.name == "RightBt") {
                List<object> paramList = new List<object>();
                paramList.Add(LogicHandle.Direction.Right);
                EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectPressEvent, paramList);
            } else if(go.name == "UpBt") {
                List<object> paramList = new List<object>();
                paramList.Add(LogicHandle.Direction.Up);
                EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectPressEvent, paramList);
            } else if(go.name == "DownBt") {
                List<object> paramList = new List<object>();
                paramList.Add(LogicHandle.Direction.Down);
                EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectPressEvent, paramList);
            }
        } else {
            isMoveLineSound = true;
            if(go.name == "AddPowerBt") {
                if(mLogicHandle.IsPlay) {
                    EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.AddPowerOffEvent, null);
                }
            } else if(go.name == "LeftBt" || go.name == "RightBt" || go.name == "UpBt" || go.name == "DownBt") {
                List<object> paramList = new List<object>();
                paramList.Add(LogicHandle.Direction.None);
                EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectPressEvent, paramList);
            }
        }
    }

    /// <summary>
    /// Registered for the power button and all four arrows; in every case it posts Direction.None,
    /// ending a held direction when the finger starts dragging.
    /// </summary>
    protected override void OnUIDragStartHandler(GameObject go) {
        List<object> paramList = new List<object>();
        paramList.Add(LogicHandle.Direction.None);
        EventManager.getInstance().PostEvent(mLogicHandle, LogicHandle.LogicEventType.DirectPressEvent, paramList);
    }

    /// <summary>
    /// First resets all three tool buttons to the idle sprites, then highlights the selected tool,
    /// so exactly one is highlighted for Draw, Gum or Move and none for any other state.
    /// </summary>
    private void SetPenState(LogicHandle.PenState state) {
        Transform gumTrans = leftBtsTrans.FindChild("GumBt");
        Transform moveTrans = leftBtsTrans.FindChild("MoveSwitchBt");
        Transform drawTrans = leftBtsTrans.FindChild("DrawBt");
        gumTrans.GetComponent<UISprite>().spriteName = "CM_It_6";
        gumTrans.FindChild("Sp_earaser").GetComponent<UISprite>().spriteName = "CM_It_9";
        moveTrans.GetComponent<UISprite>().spriteName = "CM_It_6";
        moveTrans.FindChild("Sp_write").GetComponent<UISprite>().spriteName = "CM_It_10";
        drawTrans.GetComponent<UISprite>().spriteName = "CM_It_6";
        drawTrans.FindChild("Sp_write").GetComponent<UISprite>().spriteName = "CM_It_11";
        if(LogicHandle.PenState.Draw == state) {
            drawTrans.GetComponent<UISprite>().spriteName = "CM_It_7";
            drawTrans.FindChild("Sp_write").GetComponent<UISprite>().spriteName = "CM_It_14";
        } else if(LogicHandle.PenState.Gum == state) {
            gumTrans.GetComponent<UISprite>().spriteName = "CM_It_7";
            gumTrans.FindChild("Sp_earaser").GetComponent<UISprite>().spriteName = "CM_It_12";
        } else if(LogicHandle.PenState.Move == state) {
            moveTrans.GetComponent<UISprite>().spriteName = "CM_It_7";
            moveTrans.FindChild("Sp_write").GetComponent<UISprite>().spriteName = "CM_It_13";
        }
    }

    /// <summary>
    /// Forward mode slides the given bar in with tween group 0; reverse mode plays its group 1 and
    /// brings the restart button in with its group 0. playBt is shown in both modes and hidden
    /// again only when the reverse slide ends.
    /// </summary>
    private void PlayStartBtEffect(GameObject go, bool isReverse = false) {
        playBt.SetActive(true);
        TweenPosition[] tps = go.GetComponentsInChildren<TweenPosition>();
        if(isReverse) {
            PlayTweenGroup(go, 1);
            PlayTweenGroup(restartGo, 0);
            for(int i = 0; i < tps.Length; i++) {
                if(tps[i].tweenGroup == 1) {
                    // Attaches the callback to the first group-1 TweenPosition only; the one-shot
                    // flag removes it after it fires, so repeated plays do not stack callbacks.
                    EventDelegate.Add(tps[i].onFinished, OnPlayStartFinish, true);
                    break;
                }
            }
        } else {
            PlayTweenGroup(go, 0);
            // Only teaching steps 2, 8 and 9 created a teachGo in Start, so OnTeach is hooked only
            // for them.
            if(GameInfo.GetTeachStep() == 2 || GameInfo.GetTeachStep() == 8 || GameInfo.GetTeachStep() == 9) {
                for(int i = 0; i < tps.Length; i++) {
                    if(tps[i].tweenGroup == 0) {
                        EventDelegate.Add(tps[i].onFinished, OnTeach, true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the teaching panel after the left bar slides in; step 9 also dims the screen with Bg,
    /// pauses the logic and enables the panel's collider so its clicks reach OnClickTeach.
    /// </summary>
    private void OnTeach() {
        if(isRestart) {
            return;
        }
        teachGo.SetActive(true);
        if(GameInfo.GetTeachStep() == 9) {
            transform.FindChild("Bg").gameObject.SetActive(true);
            teachGo.transform.FindChild("Particle System").gameObject.SetActive(false);
            Transform LTObj = teachGo.transform.FindChild("LT");
            Transform RTObj = teachGo.transform.FindChild("RT");
            LTObj.gameObject.SetActive(true);
            RTObj.gameObject.SetActive(false);
            mLogicHandle.IsPause = true;
            teachGo.GetComponent<BoxCollider>().enabled = true;
            LTObj.FindChild("Lb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(15, DialogueManager.DialogueType.ID).content;
        }
    }

    private void OnPlayStartFinish() {
        playBt.SetActive(false);
    }

    /// <summary>
    /// Reuses the score block's first child: it shows "+N", then over 1 second fades from alpha 1
    /// to 0 while rising from y -100 to 0.
    /// </summary>
    private void PlayAddScoreEffect(int addScore) {
        GameObject addScoreEffectGo = scoreGo.transform.GetChild(0).gameObject;
        addScoreEffectGo.GetComponent<UILabel>().text = "+" + addScore;
        TweenAlpha ta = TweenAlpha.Begin(addScoreEffectGo, 1, 0);
        ta.from = 1;
        TweenPosition tp = TweenPosition.Begin(addScoreEffectGo, 1, Vector3.zero);
        tp.from = new Vector3(0, -100, 0);
    }

    /// <summary>
    /// Maps the trick name to a sprite and sound: back → cool, jump → good, hang → great, coaster →
    /// perfect. An unknown name keeps the previous sprite with no sound but the label is still
    /// shown.
    /// </summary>
    private void PlayCoolLabelEffect(string name) {
        UISprite coolLabelSp = coolLabel.GetComponentInChildren<UISprite>();
        switch(name) {
            case "back":
                coolLabelSp.spriteName = "cool";
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.cool);
                break;
            case "jump":
                coolLabelSp.spriteName = "good";
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.good);
                break;
            case "hang":
                coolLabelSp.spriteName = "great";
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.great);
                break;
            case "coaster":
                coolLabelSp.spriteName = "perfect";
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.perfect);
                break;
        }
        // Resizes the sprite to its new image, since the four rating images may differ in size.
        coolLabelSp.MakePixelPerfect();
        coolLabel.SetActive(true);
        PlayTweenGroup(coolLabel.gameObject, 0);
    }

    private void OnFinishCoolLabel() {
        coolLabel.SetActive(false);
    }

    /// <summary>
    /// Guarded by isNewRecord, so the label, sound and particles play once per run; RestartEvent
    /// clears the flag.
    /// </summary>
    private void PlayNewRecordEffect() {
        if(isNewRecord) {
            return;
        }
        isNewRecord = true;
        newRecordLb.SetActive(true);
        AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.newRecord);
        ParticleSystem[] pss = newRecordLb.transform.FindChild("fx_UI_NewRecord").GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem ps in pss) {
            ps.Play();
        }
        PlayTweenGroup(newRecordLb, 0);
    }
}
