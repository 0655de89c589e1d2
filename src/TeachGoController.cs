/*
 * Tutorial overlay that pauses the game logic and pulses a fill on its "you" child until "ok" is
 * clicked. Start registers the click, pauses LogicHandle and starts a looping value tween from 1
 * to 0. Update copies the tween's value into the fill amount of the sprite at you/you. Clicking ok
 * hides the overlay, resumes the logic and sets teach step 9.
 */
using UnityEngine;

public class TeachGoController : BaseUIController {

    GameObject youGo;
    LogicHandle mLogicHandle;
    MUITweenValue tweenValue;
    
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float duration = 1f;
    void Start () {
        GameObject okGo = transform.FindChild("ok").gameObject;
        AddUIClickListener(okGo,true);
        PlayTweenGroup(okGo,0);
        
        
        
        GameObject mHandleGo = GameObject.Find("LogicHandler");
        
        
        mLogicHandle = mHandleGo.GetComponent<LogicHandle>();
        mLogicHandle.IsPause = true;
        youGo = transform.FindChild("you").gameObject;
        tweenValue = MUITweenValue.Begin(youGo, duration, 0f);
        tweenValue.startValue = 1f;
        tweenValue.endValue = 0f;
        tweenValue.style = MUITweenValue.Style.Loop;
        tweenValue.animationCurve = animationCurve;
        // Presetting CurveValue to the start value makes the first Update show a full fill.
        tweenValue.CurveValue = 1f;
        tweenValue.Play();
    }


    protected override void OnUIClickHandler(GameObject go) {
        if (go.name == "ok")
        {
            gameObject.SetActive(false);
            mLogicHandle.IsPause = false; 
            GameInfo.SetTeachStep(9);
        } 
    }

    void Update(){
        if (tweenValue != null) {
            youGo.transform.FindChild("you").GetComponent<UISprite>().fillAmount = tweenValue.CurveValue;
        }

    }

}
