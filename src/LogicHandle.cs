/*
 * Start finds the line renderer, the camera follow, the rider and the stars and reads the bike's
 * oil before it registers with EventManager, since OnEventHandler relies on those fields. The
 * counters are the state everything shares: Update refreshes distance, stars and stunts in them
 * each frame of an unpaused run, GameScore sums them, and Restart zeroes them, puts the rider back
 * and shows again each star picked since. StartRun only resets the stunt tracking. A run ends on
 * Win, which saves the picked stars, or on a fall; both clear isPlay, so Update skips the run
 * until the next PlayEvent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of a level run. It takes the main UI's events (play, restart, pause, the pens, the
/// line nudges, the power button) and, each frame of a run, reads the rider where the physics
/// left it: distance, stars, stunts, the finish and a fall. Results go to the main UI and the
/// result screen through EventManager.
/// </summary>
public class LogicHandle : MonoBehaviour, EventListener {

	/// <summary>
	/// The int sent to OnEventHandler is cast to this enum, so each value's position matters.
	/// </summary>
	public enum LogicEventType {
		PlayEvent,
		RestartEvent,
		PauseEvent,
		DrawEvent,
		GumEvent,
		MoveSwitchEvent,
		DeleteLinesEvent,
		DeleteLineEvent,
		DirectEvent,
		DirectPressEvent,
		AddPowerEvent,
		AddPowerOffEvent,
	}

	public enum PenState {
		Draw,
		Gum,
		Move,
	}

	public enum Direction {
		None,
		Left,
		Right,
		Up,
		Down,
	}

	public MainUIController mainUI;
	public ResultUIController resultUI;

	/// <summary>
	/// A held direction moves the line this far every frame: 6 units a second at 60 frames.
	/// </summary>
	private const float moveStep = 0.1f;
	private const float starRange = 0.5f;
	private const float lineRange = 0.3f;
	private const float finishRange = 1f;
	private const float jumpTime = 0.5f;

	private LineRender mLineRender;
	private CameraFollow mCameraFollow;
	private Transform riderTrans;
	private Transform starsTrans;
	private Vector3 riderStartPos;
	private Quaternion riderStartRot;
	/// <summary>
	/// Stars hidden since the last Restart; Restart shows them again and Win saves them.
	/// </summary>
	private List<GameObject> pickedStars = new List<GameObject>();

	private float zoomCameraSize;
	private bool isPause;
	private bool isPlay;
	private bool isZoomCamera;
	private bool isPower;
	private float oil;
	private float oilMax;
	private Direction pressDirection = Direction.None;

	private int starCount;
	private int totalCount;
	private int jumpNum;
	private int hangNum;
	private int coasterNum;
	private float gameKm;

	private bool isOnLine;
	private bool isHangCounted;
	private float offLineTime;
	/// <summary>
	/// Signed degrees turned in this stay on or off a line, less whole turns scored.
	/// </summary>
	private float turnAngle;
	private float lastAngle;

	public bool IsPause {
		get { return isPause; }
		set { isPause = value; }
	}
	public bool IsPlay {
		get { return isPlay; }
	}
	public bool IsZoomCamera {
		set { isZoomCamera = value; }
	}
	/// <summary>
	/// 10 a whole unit of distance, 100 a star, 30 a jump, 30 a hang, 50 a coaster.
	/// </summary>
	public int GameScore {
		// Distance is truncated: gameKm 12.7 with 2 stars and 1 jump gives 120 + 200 + 30 = 350.
		get { return 10 * (int)gameKm + 100 * starCount + 30 * jumpNum + 30 * hangNum + 50 * coasterNum; }
	}
	public int StarCount {
		get { return starCount; }
	}
	public int TotalCount {
		get { return totalCount; }
	}
	public int JumpNum {
		get { return jumpNum; }
	}
	public int HangNum {
		get { return hangNum; }
	}
	public int CoasterNum {
		get { return coasterNum; }
	}
	public float GameKm {
		get { return gameKm; }
	}

	void Awake() {
		isZoomCamera = GameInfo.GetCameraOn() == 1;
	}

	void Start() {
		mLineRender = GetComponent<LineRender>();
		mCameraFollow = Camera.main.GetComponent<CameraFollow>();
		// The intro's zoom-out leaves the full view in ZoomCameraSize, so a run zooms back to this.
		zoomCameraSize = mCameraFollow.ZoomCameraSize;
		riderTrans = mCameraFollow.startPosGo.transform;
		riderStartPos = riderTrans.localPosition;
		riderStartRot = riderTrans.localRotation;
		starsTrans = GameObject.Find("Props").transform.FindChild("Stars");
		totalCount = starsTrans.childCount;
		Bike bike = BikeManager.GetInstance().getBike(GameInfo.GetBikeInfo(), BikeManager.BikeType.spineName);
		// No bike gives oil 0, so AddPowerEvent never turns power on.
		oilMax = bike != null ? bike.oil : 0;
		oil = oilMax;
		EventManager.getInstance().SetListenerDelegate(this);
	}

	public void ShowMainUI(bool isShow) {
		mainUI.gameObject.SetActive(isShow);
	}

	public void OnEventHandler(object o, List<object> paramList) {
		// The int in o picks the case; one outside LogicEventType matches none and is ignored.
		LogicEventType eventType = (LogicEventType)(int)o;
		switch(eventType) {
			case LogicEventType.PlayEvent:
				StartRun();
				break;
			case LogicEventType.RestartEvent:
				Restart();
				break;
			case LogicEventType.PauseEvent:
				// true resumes, false pauses.
				isPause = !(bool)paramList[0];
				break;
			case LogicEventType.DrawEvent:
				mLineRender.Pen = PenState.Draw;
				break;
			case LogicEventType.GumEvent:
				mLineRender.Pen = PenState.Gum;
				break;
			case LogicEventType.MoveSwitchEvent:
				mLineRender.Pen = PenState.Move;
				break;
			case LogicEventType.DeleteLinesEvent:
				mLineRender.DeleteLines();
				break;
			case LogicEventType.DeleteLineEvent:
				mLineRender.DeleteSelectedLine();
				break;
			case LogicEventType.DirectEvent:
				mLineRender.MoveSelectedLine(DirectionStep((Direction)paramList[0]));
				break;
			case LogicEventType.DirectPressEvent:
				pressDirection = (Direction)paramList[0];
				break;
			case LogicEventType.AddPowerEvent:
				if(isPlay && oil > 0) {
					isPower = true;
				}
				break;
			case LogicEventType.AddPowerOffEvent:
				isPower = false;
				break;
		}
	}

	private Vector2 DirectionStep(Direction direction) {
		switch(direction) {
			case Direction.Left:
				return new Vector2(-moveStep, 0);
			case Direction.Right:
				return new Vector2(moveStep, 0);
			case Direction.Up:
				return new Vector2(0, moveStep);
			case Direction.Down:
				return new Vector2(0, -moveStep);
		}
		return Vector2.zero;
	}

	private void StartRun() {
		isPlay = true;
		mLineRender.IsLineActive = false;
		// Tracking starts from the rider's current line contact and angle, so the first frame sees
		// no change of contact and no turn.
		isOnLine = mLineRender.GetLineNear(riderTrans.position, lineRange) != null;
		offLineTime = 0;
		turnAngle = 0;
		lastAngle = riderTrans.eulerAngles.z;
		// No list: the score label shows the run's score from its start.
		EventManager.getInstance().PostEvent(mainUI, MainUIController.MainUIEventType.ScoreInfo, null);
		if(isZoomCamera) {
			mCameraFollow.ZoomCameraSize = zoomCameraSize;
			mCameraFollow.PlayZoomIn(mCameraFollow.ZoomCameraSize);
			mCameraFollow.IsPlayGame = true;
		}
	}

	private void Restart() {
		isPlay = false;
		isPause = false;
		isPower = false;
		riderTrans.localPosition = riderStartPos;
		riderTrans.localRotation = riderStartRot;
		starCount = 0;
		jumpNum = 0;
		hangNum = 0;
		coasterNum = 0;
		gameKm = 0;
		isHangCounted = false;
		oil = oilMax;
		foreach(GameObject star in pickedStars) {
			star.SetActive(true);
		}
		pickedStars.Clear();
		mLineRender.IsLineActive = true;
		// The main UI lights the draw tool on restart without a DrawEvent.
		mLineRender.Pen = PenState.Draw;
		mLineRender.DropSelection();
		mCameraFollow.IsPlayGame = false;
		mCameraFollow.CancelStartAnimation();
		EventManager.getInstance().PostEvent(mainUI, MainUIController.MainUIEventType.RestartEvent, null);
	}

	void Update() {
		if(pressDirection != Direction.None) {
			mLineRender.MoveSelectedLine(DirectionStep(pressDirection));
		}
		if(!isPlay || isPause) {
			return;
		}
		UpdatePower();
		Vector3 pos = riderTrans.position;
		// ScoreInfo is posted only when this frame's distance, stars or stunts changed the score.
		int preScore = GameScore;
		// The saved local start goes through the parent into world space: start x 2 and rider x
		// 14.5 give 12.5; behind the start gives 0.
		gameKm = Mathf.Max(0, pos.x - riderTrans.parent.TransformPoint(riderStartPos).x);
		PickStars(pos);
		UpdateStunts(pos);
		if(GameScore != preScore) {
			EventManager.getInstance().PostEvent(mainUI, MainUIController.MainUIEventType.ScoreInfo, null);
		}
		// Checked first, so reaching the finish wins even below the fall line.
		if(Vector2.Distance(pos, mCameraFollow.endPosGo.transform.position) <= finishRange) {
			Win();
		} else if(pos.y < -mCameraFollow.BgSize.y) {
			isPlay = false;
			EventManager.getInstance().PostEvent(resultUI, ResultUIController.ResultEventType.LostGame, null);
		}
	}

	private void UpdatePower() {
		if(!isPower) {
			return;
		}
		// With oilMax 3 and 1.5 left, the main UI gets 0.5; oilMax 0 sends 0 instead of dividing.
		oil = Mathf.Max(0, oil - Time.deltaTime);
		List<object> paramList = new List<object>();
		paramList.Add(oilMax > 0 ? oil / oilMax : 0f);
		EventManager.getInstance().PostEvent(mainUI, MainUIController.MainUIEventType.AddPowerBt, paramList);
		if(oil <= 0) {
			isPower = false;
		}
	}

	private void PickStars(Vector3 pos) {
		for(int i = 0; i < starsTrans.childCount; i++) {
			GameObject star = starsTrans.GetChild(i).gameObject;
			// Hidden stars are skipped, so each counts once until Restart, with its own StarInfo.
			if(star.activeSelf && Vector2.Distance(pos, star.transform.position) <= starRange) {
				star.SetActive(false);
				pickedStars.Add(star);
				starCount++;
				EventManager.getInstance().PostEvent(mainUI, MainUIController.MainUIEventType.StarInfo, null);
			}
		}
	}

	/// <summary>
	/// jump: back on a line after jumpTime off every line. back: a full turn off the lines.
	/// hang: upside down on a line, once a stay. coaster: a full turn on the lines.
	/// </summary>
	private void UpdateStunts(Vector3 pos) {
		bool onLine = mLineRender.GetLineNear(pos, lineRange) != null;
		float angle = riderTrans.eulerAngles.z;
		// The change is wrapped to -180..180 so crossing 0 stays small: 350 to 10 gives -340, made
		// +20.
		float delta = angle - lastAngle;
		if(delta > 180) {
			delta -= 360;
		} else if(delta < -180) {
			delta += 360;
		}
		lastAngle = angle;
		// A change of contact starts a new stay, dropping this frame's turn and clearing the hang
		// mark.
		if(onLine != isOnLine) {
			// offLineTime is read before the reset below, so a landing after 0.5 s off every line
			// is a jump.
			if(onLine && offLineTime >= jumpTime) {
				jumpNum++;
				PostScore(30, "jump");
			}
			isOnLine = onLine;
			offLineTime = 0;
			turnAngle = 0;
			isHangCounted = false;
		} else {
			turnAngle += delta;
		}
		if(!onLine) {
			offLineTime += Time.deltaTime;
		}
		if(Mathf.Abs(turnAngle) >= 360) {
			// A whole turn either way scores and keeps the rest: 370 leaves 10, -365 leaves -5.
			turnAngle -= turnAngle > 0 ? 360 : -360;
			if(onLine) {
				coasterNum++;
				PostScore(50, "coaster");
			} else {
				// A turn off the lines is posted with no points and no counter, so GameScore is
				// unchanged.
				PostScore(0, "back");
			}
		}
		bool isUpsideDown = angle >= 135 && angle <= 225;
		if(onLine && isUpsideDown && !isHangCounted) {
			isHangCounted = true;
			hangNum++;
			PostScore(30, "hang");
		}
	}

	private void PostScore(int addScore, string stuntName) {
		List<object> paramList = new List<object>();
		paramList.Add(addScore);
		paramList.Add(stuntName);
		EventManager.getInstance().PostEvent(mainUI, MainUIController.MainUIEventType.ScoreInfo, paramList);
	}

	private void Win() {
		isPlay = false;
		isPower = false;
		foreach(GameObject star in pickedStars) {
			// The key is the level index followed by the star name, e.g. level 3 and Star1 give
			// 3Star1.
			PlayerPrefs.SetInt(Application.loadedLevel + star.name, 2);
		}
		EventManager.getInstance().PostEvent(resultUI, ResultUIController.ResultEventType.WinGame, null);
	}
}
