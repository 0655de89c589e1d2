/*
 * Turns a dragged target into a two-position switch that rests at local x -42 (off) or 42 (on).
 * OnPress records the touch and builds a camera-facing plane through the hit point, and OnDrag
 * projects the touch onto that plane and moves the target by the change. Every frame Update stores
 * the target's local x in PosX and calls SwitchAnimation, which after a released drag tweens the
 * target to the side it lies on and reports the state to switchListener. OnClick flips a resting
 * switch to the other end.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour
{
    /// <summary>
    /// Receives the switch's own GameObject, with true when it goes to the on side and false for
    /// off.
    /// </summary>
    public delegate void SwitchListener( GameObject go , bool on );
    public Transform target;
    public AnimationCurve SwitchAnimationCurve = null;
    /// <summary>
    /// offSnapCount and onSnapCount are set to 1 on each press and only a value of 1 fires the
    /// tween and listener, so each side snaps and notifies once per release.
    /// </summary>
    float offSnapCount = 1 ;
    float onSnapCount = 1 ;
    float PosX ;
    
    Plane mPlane;
    Vector3 mTargetPos;
    Vector3 mLastPos;
    int mTouchID;
    bool mStarted;
    bool mPressed;
    bool isDrag = false;

    public SwitchListener switchListener ; 

    void OnPress (bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            if (pressed)
            {
                isDrag = false;
                offSnapCount = 1 ;
                onSnapCount = 1 ;
                // Only the first of overlapping presses takes over, and its touch ID is the one
                // that later drags and the release must match.
                if ( !mPressed )
                {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    mStarted = false;

                    // Create the plane to drag along
                    Transform trans = UICamera.currentCamera.transform;
                    mPlane = new Plane(trans.rotation * Vector3.back, UICamera.lastHit.point);
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID )
            {
                mPressed = false ;
            }
        }
    }
    
    void OnDrag (Vector2 delta)
    {
        if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            isDrag = true ;
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;
    
            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;
    
                // mLastPos still holds a point from an earlier drag, so the first event of a drag
                // only records the position and moves nothing.
                if (!mStarted)
                {
                    mStarted = true;
                    offset = Vector3.zero;
                }
                if ( offset.x != 0 || offset.y != 0 )
                {
                    offset = target.InverseTransformDirection(offset);
                    offset = target.TransformDirection(offset);
                    // Zeroing the world y component keeps the target from moving vertically while
                    // it is dragged.
                    offset[1] = 0f ;
                }
                Move(offset);
            }
        }
    }
    void Move (Vector3 worldDelta)
    {
        target.position += worldDelta ;
    }

    void SwitchAnimation()
    {
        // Snapping waits until the press ends and runs only after a drag, so a plain click is left
        // to OnClick. At exactly x 0, neither branch runs and the target stays where it was
        // released.
        if ( !mPressed && isDrag  )
        {
            if ( PosX < 0 )
            {
                if ( offSnapCount == 1 )
                {
                    TweenPosition tween = TweenPosition.Begin(target.gameObject,0.15f,new Vector3(-42,0,0));
                    tween.animationCurve = SwitchAnimationCurve ;
                    if ( switchListener != null )
                    {
                        switchListener( gameObject , false );
                    }
                }
                // The count keeps rising each frame after release, so only the first frame matches
                // 1 until the next press resets it.
                offSnapCount ++ ;
                
            }else if ( PosX > 0 )
            {
                if ( onSnapCount == 1 )
                {
                    TweenPosition tween = TweenPosition.Begin(target.gameObject,0.15f,new Vector3(42,0,0));
                    tween.animationCurve = SwitchAnimationCurve ;
                    if ( switchListener != null )
                    {
                        switchListener( gameObject , true );
                    }
                }
                onSnapCount ++ ;
            }
            
        }
        
        // Clamps drag overshoot to the ends, and because the whole vector is replaced, y and z are
        // also set to 0.
        if (target.transform.localPosition.x < -42)
        {
          target.transform.localPosition = new Vector3(-42, 0, 0);
        }
        if (target.transform.localPosition.x > 42)
        {
            target.transform.localPosition = new Vector3(42, 0, 0);
        }
    }
    
    void OnClick()
    {
        // The int cast truncates, so only a target resting at an end matches. During a tween, x
        // -30.5 gives -30, and the click is ignored.
        if ( (int)PosX == -42 )
        {
            TweenPosition tween = TweenPosition.Begin(target.gameObject,0.3f,new Vector3(42,0,0));
            tween.animationCurve = SwitchAnimationCurve ;
            if ( switchListener != null )
            {
                switchListener( gameObject , true );
            }
        }else if ( (int)PosX == 42 )
        {
            TweenPosition tween = TweenPosition.Begin(target.gameObject,0.3f,new Vector3(-42,0,0));
            tween.animationCurve = SwitchAnimationCurve ;
            if ( switchListener != null )
            {
                switchListener( gameObject , false );
            }
        }
    }

    
    void Update()
    {
        PosX = target.transform.localPosition.x ;
        SwitchAnimation(); 
    }

}
