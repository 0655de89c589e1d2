/*
 * Runs a level's opening camera sequence, then keeps the camera inside the background. Awake
 * derives the background half-size from the level's camera config and the screen aspect. Start
 * pans from endPosGo to startPosGo, pauses, then zooms out to the full background with one packed
 * tween that Update applies and clamps through FitScreenSize. IsStartTween stays true until that
 * zoom ends or CancelStartAnimation runs, and while IsPlayGame is set the camera locks onto
 * startPosGo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// 相机跟随主角
public class CameraFollow : MonoBehaviour
{
	public GameObject startPosGo,endPosGo;
    //=======位置和缩放 设定参数
	private bool isStartTween=false;
	public bool IsStartTween{
		get{return isStartTween;}
	}
	MUITweenVector3 tweenValue;

	LogicHandle mLogicHandle;
    public AnimationCurve m_moveCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float m_moveDelay = 2f;

    public AnimationCurve m_zoomCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float m_zoomDelay = 2f;
    private float m_pageTweenDuration = 0.3f;
	private Vector2 bgSize=Vector2.zero;
	public Vector2 BgSize{
		get{return bgSize;}
	}

    private float zoomCameraSize = 2f;
	public float ZoomCameraSize{
		get{return zoomCameraSize;}
		set{zoomCameraSize=value;}
	}
	private bool isPlayGame=false;
	public bool IsPlayGame{
		set{isPlayGame=value;}
		get{return isPlayGame;}
	}
	void Awake() {
		SceneController.GetInstance();
		float width=Screen.width;
		float height=Screen.height;
		float ratio=width/height;
		//-----------------设置背景------------------
		string levelStr=SceneManager.GetActiveScene().name;
		// Everything from index 5 of the scene name must parse as an integer, e.g. "Level12" gives
		// 12; otherwise int.Parse throws.
		int level=int.Parse(levelStr.Substring(5));
		if(level>40&&level<46){
			CameraConfig cc=CameraConfigManager.GetInstance().getCameraConfig(level,CameraConfigManager.CameraConfigType.level);
			// cameraType 0–3 picks the background half-width, and the half-height is that width
			// divided by the aspect, so a 1920x1080 screen with type 0 gives (5.33, 3.0); any
			// other type leaves bgSize zero.
			switch(cc.cameraType){
			case 0:
				bgSize=new Vector2(5.33f,5.33f/ratio);
				break;
			case 1:
				bgSize=new Vector2(6.76f,6.76f/ratio);
				break;
			case 2:
				bgSize=new Vector2(8.18f,8.18f/ratio);
				break;
			case 3:
				bgSize=new Vector2(9.6f,9.6f/ratio);
				break;
			}
		}else{
			CameraConfig cc=CameraConfigManager.GetInstance().getCameraConfig(level,CameraConfigManager.CameraConfigType.level);
			switch(cc.cameraType){
			case 0:
				bgSize=new Vector2(5.33f,5.33f/ratio);
				break;
			case 1:
				bgSize=new Vector2(6.76f,6.76f/ratio);
				break;
			case 2:
				bgSize=new Vector2(8.18f,8.18f/ratio);
				break;
			case 3:
				bgSize=new Vector2(9.6f,9.6f/ratio);
				break;
			}
		}
	}
	void Start () {
		GameObject logic=GameObject.Find("LogicHandler");
		mLogicHandle=logic.GetComponent<LogicHandle>();
		PlayStartAnimation();
		isStartTween=true;
		logic.GetComponent<LineRender>().IsLineActive=false;
	}
	public void PlayStartAnimation (){
		// The size is set first because FitScreenSize derives its clamp bounds from Camera.main's
		// current orthographic size.
		gameObject.GetComponent<Camera> ().orthographicSize = zoomCameraSize;
		Vector3 localPosEnd=endPosGo.transform.localPosition;
		// Both pan targets are clamped at the zoomed-in size, so the pan stays inside the
		// background.
		localPosEnd=FitScreenSize(localPosEnd);
		Vector3 localPosStart=startPosGo.transform.localPosition*startPosGo.transform.parent.localScale.x;
		localPosStart=FitScreenSize(localPosStart);
		gameObject.transform.localPosition = new Vector3(localPosEnd.x, localPosEnd.y, -10);
		// The target passed to Begin is overwritten by from/to; the pan starts after 1 s and calls
		// OnMoveFinish once.
		TweenPosition tp = TweenPosition.Begin (gameObject, m_moveDelay, Vector3.zero);
		tp.delay = 1f;
		tp.from = new Vector3 (localPosEnd.x, localPosEnd.y, -10);
		tp.to =new Vector3(localPosStart.x,
			localPosStart.y, -10);
        tp.animationCurve = m_moveCurve;
        EventDelegate.Add(tp.onFinished, OnMoveFinish, true);
	}
	void OnMoveFinish(){
		// It is invoked by name so that CancelStartAnimation can stop it with CancelInvoke before
		// it fires.
		Invoke ("PlayZoomOut",1f);
	}
	public void PlayZoomOut (){
		tweenValue = MUITweenVector3.Begin (gameObject, m_zoomDelay, Vector3.zero);
		// One Vector3 carries the size in x and the camera's x,y in y,z; Update unpacks it, ending
		// at the full background height centred on the origin.
		tweenValue.startValue = new Vector3 (zoomCameraSize, gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
		tweenValue.endValue = new Vector3 (bgSize.y, 0, 0);
		tweenValue.animationCurve = m_zoomCurve;
		tweenValue.Play ();
		EventDelegate.Add (tweenValue.onFinished,OnZoomOutFinish,true);
	}
	private void OnZoomOutFinish(){
		mLogicHandle.ShowMainUI (true);
		isStartTween=false;
		mLogicHandle.GetComponent<LineRender>().IsLineActive=true;
	}
	/// <summary>
	/// Zero, the default, jumps to the full background and shows the main UI; any other value only
	/// sets that size.
	/// </summary>
	public void CancelStartAnimation(float value=0){
		CancelInvoke ("PlayZoomOut");
		gameObject.GetComponent<TweenPosition> ().enabled = false;
		if(tweenValue){
			tweenValue.isStart = false;
		}
		transform.localPosition = new Vector3 (0, 0, -10);
		if(value!=0){
			gameObject.GetComponent<Camera> ().orthographicSize = value;
		}else{
			gameObject.GetComponent<Camera> ().orthographicSize = bgSize.y;
			mLogicHandle.ShowMainUI (true);
		}
		tweenValue = null;
		isStartTween = false;
	}
	/// <summary>
	/// Zooms at the centre from the full background to cameraSize; it has no finish callback, so
	/// IsStartTween is unchanged.
	/// </summary>
	public void PlayZoomIn (float cameraSize){
		tweenValue = MUITweenVector3.Begin (gameObject, m_zoomDelay, Vector3.zero);
		tweenValue.startValue = new Vector3 (bgSize.y, 0, 0);
		tweenValue.endValue = new Vector3 ( cameraSize, 0, 0);
		tweenValue.animationCurve = m_zoomCurve;
		tweenValue.Play ();
	}
	private float GetCameraZoomRatio(){
		float cameraSize=Camera.main.orthographicSize;
		float ratio=cameraSize/bgSize.y;
		return ratio;
	}
	/// <summary>
	/// The bounds keep the visible half-extents inside bgSize: with bgSize (5.33, 3.0) and size 2,
	/// the visible area is (3.55, 2.0), so x is clamped to ±1.78 and y to ±1.
	/// </summary>
	public Vector3 FitScreenSize(Vector3 pos){
		float ratio=GetCameraZoomRatio();
		Vector2 zoomBgSize=bgSize*ratio;
		float minCameraX=zoomBgSize.x-bgSize.x;
		float minCameraY=zoomBgSize.y-bgSize.y;
		float maxCameraY=bgSize.y-zoomBgSize.y;
		float maxCameraX=bgSize.x-zoomBgSize.x;
		if(pos.x<minCameraX){
			pos=new Vector3(minCameraX,pos.y,pos.z);
		}
		if(pos.x>maxCameraX){
			pos=new Vector3(maxCameraX,pos.y,pos.z);
		}
		if(pos.y<minCameraY){
			pos=new Vector3(pos.x,minCameraY,pos.z);
		}
		if(pos.y>maxCameraY){
			pos=new Vector3(pos.x,maxCameraY,pos.z);
		}
		return pos;
	}
	void Update () {
		if(tweenValue){
			// Frames whose packed size is not positive are skipped, so the orthographic size never
			// becomes zero or negative.
			if (tweenValue.CurveValue.x>0) {
				zoomCameraSize=tweenValue.CurveValue.x;
				gameObject.GetComponent<Camera>().orthographicSize=	zoomCameraSize;
				Vector3 localPosEnd=new Vector3(tweenValue.CurveValue.y,tweenValue.CurveValue.z,-10);
				localPosEnd=FitScreenSize(localPosEnd);
				transform.localPosition =new Vector3( localPosEnd.x,localPosEnd.y, -10);
			}
		}
		// This runs after the tween step, so while IsPlayGame is set the startPosGo lock overrides
		// any tweened position.
		if(isPlayGame){
			Vector3 localPosStart=startPosGo.transform.localPosition*startPosGo.transform.parent.localScale.x;
			localPosStart=FitScreenSize(localPosStart);
			transform.localPosition =new Vector3(localPosStart.x,localPosStart.y, -10);
		}
	}
}
