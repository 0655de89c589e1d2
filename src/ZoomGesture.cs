/*
 * Pans and pinch-zooms the camera object through TouchManager pinch, drag and tap events, all of
 * them ignored while IsZoom is false. Pinching changes Camera.main's orthographic size within 2 to
 * maxLimit + 0.7 and moves the camera so the pinch point stays in place. On release, a size
 * outside 2.7 to maxLimit is eased back by a MUITweenValue that Update applies each frame, with
 * isZoomTween blocking gestures meanwhile. Dragging moves the camera by pixel deltas converted to
 * world units, damps moves past the edges, can fling on release, and then tweens the position back
 * inside the FitScreenSize bounds.
 */
using UnityEngine;

public class ZoomGesture : MonoBehaviour {


    Vector2 cameraPoint;
    Vector2 multiTouchPoint;
    Vector2 mDelta;
    float pixelPerUnit = 50f;
    float scaleFactor;
    float preScale;
    float maxLimit;
    float designScale = 5.4f;
    float dragStart;
    Vector2 picSize;
    bool isZoom = true;
    public bool IsZoom{
        get{
            return isZoom;
        }
        set{
            isZoom = value;
        }
    }
    CameraFollow cameraFollow;
    MUITweenValue tweenValue;
    TweenPosition tweenPos;
    bool isZoomTween = false;
    bool isEdge = false;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    void Start () {
        GameObject fgo = GameObject.Find("FingerGestures");
        cameraFollow = gameObject.GetComponent<CameraFollow>();
        // maxLimit starts equal to designScale, so FitScreenSize caps its ratio at 1.
        designScale = cameraFollow.BgSize.y;
        maxLimit = designScale;
        fgo.GetComponent<TouchManager>().onPinchHandle += OnGesturePinchHandler;
        fgo.GetComponent<TouchManager>().onDragHandle += OnGestureDragHandler;

        fgo.GetComponent<TouchManager>().onTapHandle += OnGestureTapHandler;

        float aspect = (float)Screen.width / Screen.height;
        // For example, a 1080 px tall screen with designScale 5.4 gives a scaleFactor of 2.
        scaleFactor = Screen.height / (designScale * 100);
        float height = Camera.main.orthographicSize;
        picSize = new Vector2(Screen.width / 2, Screen.height / 2);
        cameraPoint = Vector2.zero;
    }


    void OnGestureTapHandler(TapGesture gesture) {
        if (!isZoom)
            return;
        Vector2 touchPos = gesture.Position - picSize;
        touchPos = touchPos / pixelPerUnit;
        touchPos = touchPos * designScale * 100 / Screen.height;
    }


    void OnGestureDragHandler(DragGesture gesture) {
        if (!isZoom)
            return;
        if (isZoomTween)
            return;
        switch (gesture.Phase) {
            case ContinuousGesturePhase.Started:
                mDelta = Vector2.zero;
                dragStart = Time.timeSinceLevelLoad;
                isEdge = false;
                break;
            case ContinuousGesturePhase.Updated:
                float ratio = GetCameraZoomRatio();
                Vector3 pos = transform.localPosition;



                // Pixels become world units scaled by zoom: a 100 px drag with scaleFactor 2 moves
                // 1 unit at ratio 1, and half a unit at ratio 0.5.
                Vector2 deltaMove = new Vector2(gesture.DeltaMove.x / (pixelPerUnit * scaleFactor) * ratio, gesture.DeltaMove.y / (pixelPerUnit * scaleFactor) * ratio);
                Vector3 preDragpos = pos - new Vector3(deltaMove.x, deltaMove.y, 0f);
                // Only the dominant axis is checked. If the move would leave the bounds, it is cut
                // to 10%, and isEdge blocks a fling on release.
                if (Mathf.Abs(deltaMove.x) > Mathf.Abs(deltaMove.y)) {
                    if (preDragpos.x != FitScreenSize(preDragpos).x) {
                        isEdge = true;
                        deltaMove.x *= 0.1f;
                    }
                }
                if (Mathf.Abs(deltaMove.y) > Mathf.Abs(deltaMove.x)) {
                    if (preDragpos.y != FitScreenSize(preDragpos).y) {
                        isEdge = true;
                        deltaMove.y *= 0.1f;
                    }
                }
                pos -= new Vector3(deltaMove.x, deltaMove.y, 0f);
                mDelta += deltaMove;

                transform.localPosition = pos;


                break;
            case ContinuousGesturePhase.Ended:
                float dragTime = Time.timeSinceLevelLoad - dragStart;

                float dragDis = Vector2.Distance(mDelta, Vector2.zero);
                // dragDis becomes the average speed in units per second: mDelta (3,0) over 0.2 s
                // gives 15, which is above the fling threshold of 10.
                dragDis /= dragTime;
                if (dragDis > 10f && !isEdge) {
                    // Continuing that example, the offset is 3*15*0.05 = 2.25, which is then
                    // scaled down to length 2.
                    Vector3 lastDragPos = new Vector3(mDelta.x * dragDis * 0.05f, mDelta.y * dragDis * 0.05f, 0f);
                    float tempDis = Vector3.Distance(lastDragPos, Vector3.zero);
                    if (tempDis > 2f) {
                        lastDragPos *= 2f / tempDis;
                    }

                    // Subtracting, as in the Updated phase, keeps the fling going the same way,
                    // and the finish callback then pulls the camera inside the bounds.
                    tweenPos = TweenPosition.Begin(gameObject, 0.4f, transform.localPosition - lastDragPos);
                    tweenPos.animationCurve = animationCurve;
                    EventDelegate.Add(tweenPos.onFinished, OnTweenPosFinish);
                    tweenPos.delay = 0f;

                }
                else {
                    OnTweenPosFinish();
                }

                break;
        }
    }
    void OnTweenPosFinish() {
        Vector3 pos = FitScreenSize(transform.localPosition);
        // Only an out-of-bounds position gets the 0.05 s correction tween.
        if (!pos.Equals(transform.localPosition))
            TweenPosition.Begin(gameObject, 0.05f, pos).delay = 0f;
    }

    void OnGesturePinchHandler(PinchGesture gesture) {

        if (!isZoom)
            return;
        if (isZoomTween)
            return;
        Vector2 multiTouchCenter = gesture.Position - picSize;
        // The finger centre relative to the screen centre, in pixels divided by pixelPerUnit.
        multiTouchCenter /= pixelPerUnit;

        switch (gesture.Phase) {
            case ContinuousGesturePhase.Started:
                preScale = Camera.main.orthographicSize;
                cameraPoint = transform.localPosition;
                break;
            case ContinuousGesturePhase.Updated:
                float curScale = Camera.main.orthographicSize;
                curScale -= gesture.Delta * 0.01f;

                // If the size is already at a limit and the pinch pushes further, it returns
                // early, so the camera is neither resized nor moved.
                if (Camera.main.orthographicSize == 2f && curScale < 2f || Camera.main.orthographicSize == maxLimit + 0.7f && curScale > maxLimit + 0.7f)
                    return;
                // With maxLimit 5.4, the size stays within [2, 6.1].
                curScale = Mathf.Clamp(curScale, 2f, maxLimit + 0.7f);
                Camera.main.orthographicSize = curScale;
                // Scaled by preScale * 100 / Screen.height, so preScale 5.4 on a 1080 px screen
                // halves the offset.
                multiTouchCenter *= preScale * 100 / Screen.height;
                multiTouchPoint = multiTouchCenter;
                SetCameraPosition(multiTouchCenter);

                break;

            case ContinuousGesturePhase.Ended:
                // Sizes from 2 up to 2.7 ease up to 2.7, and sizes above maxLimit ease down to it,
                // both over 0.2 s.
                if (Camera.main.orthographicSize < 2.7f){
                    tweenValue = MUITweenValue.Begin(gameObject, 0.2f, 2.7f);
                    // The start value and CurveValue are set to the current size, so the first
                    // Update of the tween does not jump.
                    tweenValue.startValue = Camera.main.orthographicSize;
                    tweenValue.CurveValue = Camera.main.orthographicSize;
                    EventDelegate.Add(tweenValue.onFinished, OnZoomResetFinish, true);
                    isZoomTween = true;
                    tweenValue.Play();
                }
                else if (Camera.main.orthographicSize > maxLimit)
                {
                    tweenValue = MUITweenValue.Begin(gameObject, 0.2f, maxLimit);
                    tweenValue.startValue = Camera.main.orthographicSize;
                    tweenValue.CurveValue = Camera.main.orthographicSize;
                    EventDelegate.Add(tweenValue.onFinished, OnZoomResetFinish, true);
                    isZoomTween = true;
                    tweenValue.Play();
                }
                break;
        }
    }

    void SetCameraPosition(Vector2 pos) {

        // The camera moves by (1 - size/preScale) of the pinch offset from its start position:
        // offset (2,0), preScale 4 and size 2 give ratio 0.5 and a shift of (1,0) toward the
        // fingers.
        float ratio = Camera.main.orthographicSize / preScale;

        pos *= 1 - ratio;

        float x = pos.x + cameraPoint.x;
        float y = pos.y + cameraPoint.y;
        transform.localPosition = FitScreenSize(new Vector3(x, y, -10));

    }

    void OnZoomResetFinish() {
        // The tween reaches its end after this frame's Update, so its last value is applied here.
        Update();
        // Clearing tweenValue stops Update from driving the size and position, and clearing
        // isZoomTween lets gestures through again.
        tweenValue = null;
        isZoomTween = false;
    }

    float GetCameraZoomRatio() {
        float size = Camera.main.orthographicSize;
        // For example, size 2.7 with designScale 5.4 gives 0.5.
        float ratio = size / designScale;
        return ratio;
    }



    Vector3 FitScreenSize(Vector3 pos) {
        Vector2 bgSize = cameraFollow.BgSize;
		float ratio = GetCameraZoomRatio ();
        // Sizes above maxLimit, which reach up to maxLimit + 0.7 during a pinch, are bounded as if
        // at maxLimit, which keeps min from exceeding max.
        if (ratio > maxLimit / designScale)
            ratio = maxLimit / designScale;
        // x stays in [BgSize.x*(ratio-1), BgSize.x*(1-ratio)], and y likewise with BgSize.y.
        // For example, BgSize (10,5.4) at ratio 0.5 allows x in [-5,5] and y in [-2.7,2.7]. At
        // ratio 1 both ranges are 0, so the camera is centred.
        Vector2 zoomBgSize = bgSize * ratio;
        float minX = zoomBgSize.x - bgSize.x;
        float minY = zoomBgSize.y - bgSize.y;
        float maxY = bgSize.y - zoomBgSize.y;
        float maxX = bgSize.x - zoomBgSize.x;

        if (pos.x < minX) {
            pos = new Vector3(minX, pos.y, pos.z);
        }
        if (pos.x > maxX) {
            pos = new Vector3(maxX, pos.y, pos.z);
        }
        if (pos.y < minY) {
            pos = new Vector3(pos.x, minY, pos.z);
        }
        if (pos.y > maxY) {
            pos = new Vector3(pos.x, maxY, pos.z);
        }

        return pos;
    }

    void Update () {
        // Runs only while a zoom-reset tween exists, re-applying the pinch-point shift, the
        // tweened size and the bounds each frame.
        if (tweenValue) {
            SetCameraPosition(multiTouchPoint);
            Camera.main.orthographicSize = tweenValue.CurveValue;
            transform.localPosition = FitScreenSize(transform.localPosition);
            
        }
    }
    
}
