/*
 * Animates a change of the rider's outfit or bike. ChangeFashion and ChangeMotor slide the rider
 * right by moveDis while a tween fades the shader "_Alpha" from 1 to 0. OnMotorDissapear then
 * swaps the Spine data, jumps to the left of initPosition and slides back while fading in.
 * OnMotorDisplayFinish sets the stand pose and raises onChangeEnd. A null nextSpineName marks an
 * outfit change to nextSkinName; otherwise the bike changes, and Update copies the fade value into
 * all three materials each frame.
 */
using UnityEngine;

public class ChangeMan : MonoBehaviour {
    public delegate void ChangeEndDelegate();
    public ChangeMan.ChangeEndDelegate onChangeEnd;
	public ChangeBike motorBike;

	private GameObject useCarPartcleGo;
	private Animator buyMotorEffect;

	SkeletonAnimation manSkeAni;
	SkeletonAnimation motorSkeAni;
	SkeletonAnimation legSkeAni;

	public AnimationCurve moveCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	private Vector3 initPosition=new Vector3(-130,-155,320);
	private float duration=0.5f;
	private int moveDis=200;
	private string nextSpineName,currentSpineName,nextSkinName;
	private MUITweenValue motorTween;
	void Start () {
		buyMotorEffect=transform.FindChild ("fx_ui_getBike").GetComponent<Animator> ();
		useCarPartcleGo = transform.FindChild ("fx_ui_usecar").gameObject;
		manSkeAni=gameObject.GetComponent<SkeletonAnimation>();
		legSkeAni = transform.FindChild ("leg").GetComponent<SkeletonAnimation> ();
		motorSkeAni=motorBike.GetComponent<SkeletonAnimation>();
		ChangeFashionQuick (GameInfo.GetFashionInfo());
		// The aspect maps 4:3 to 0 and about 1.78 to 1, so y runs from -173 to about -155, with
		// Lerp clamping outside that range; this replaces the field's initial value and sets z to
		// 0.
		float ratio=(float)Screen.width/Screen.height-1.33f;
		ratio/=0.45f;
		initPosition = new Vector3(-130, Mathf.Lerp(-173,-155,ratio), 0);
	}
	/// <summary>
	/// Applies the saved outfit and bike at once, with no tween.
	/// </summary>
	public void ChangeMotorQuick(){
		ChangeFashionQuick (GameInfo.GetFashionInfo());
		motorBike.InitMotorBike ();
		motorBike.ChangeMotorBike (GameInfo.GetBikeInfo ());
	}
	private void ChangeFashionQuick(string path){
		SkeletonDataAsset sda=Resources.Load<SkeletonDataAsset>("SpineResource/Man/"+path+"_SkeletonData");
		manSkeAni.skeletonDataAsset=sda;
		manSkeAni.Reset();
		//腿
		SkeletonDataAsset sdal=Resources.Load<SkeletonDataAsset>("SpineResource/Man/"+path+"_leg_SkeletonData");
		legSkeAni.skeletonDataAsset=sdal;
		legSkeAni.Reset();
	}
	public void ChangeFashion(string skinName,string preSkinName){
		// Nulling both spine names marks an outfit change; PlayMotorRun then falls back to the
		// saved bike for the run animation.
		nextSpineName = null;
        currentSpineName = null;
		nextSkinName = skinName;
		if(preSkinName==null){
			preSkinName=skinName;
		}

        motorTween = MUITweenValue.Begin(gameObject, duration, 0f);
        motorTween.startValue = 1f;
        motorTween.endValue = 0f;
        motorTween.CurveValue = 1f;
        motorTween.PlayForward();

        PlayMotorRun();
        TweenPosition tp =TweenPosition.Begin(gameObject, duration,Vector3.one);
        tp.from = initPosition;
        tp.to = initPosition + new Vector3(moveDis, 0, 0);
        tp.animationCurve = moveCurve;
        EventDelegate.Add(tp.onFinished, OnMotorDissapear, true);
    }
	public void ChangeMotor(string spineName,string preSpineName){
		nextSpineName = spineName;
		if(preSpineName==null){
			preSpineName=spineName;
		}
		// The outgoing bike's name drives the run animation while it slides away.
		currentSpineName = preSpineName;

		motorTween = MUITweenValue.Begin (gameObject, duration, 0);
		motorTween.startValue = 1;
		motorTween.endValue = 0; 
		motorTween.CurveValue=1;
		motorTween.PlayForward ();

        PlayMotorRun();
        TweenPosition tp =TweenPosition.Begin(gameObject, duration,Vector3.one);
        tp.from = initPosition;
        tp.to = initPosition + new Vector3(moveDis, 0, 0);
        tp.animationCurve = moveCurve;
        EventDelegate.Add(tp.onFinished, OnMotorDissapear, true);
	}
	public void PlayBuyEffect(){
		// The "play" bool is set here and cleared 0.2 s later by StopPlay, so the animator sees a
		// brief pulse.
		buyMotorEffect.SetBool ("play", true);
		Invoke ("StopPlay",0.2f);
		ParticleSystem[] particleArr=buyMotorEffect.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleArr){
			ps.Play ();
		}
	}
	public void PlayUseEffect(){
		ParticleSystem[] particleArr=useCarPartcleGo.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleArr){
			ps.Play ();
		}
	}
	private void StopPlay(){
		buyMotorEffect.SetBool("play", false);
	}
	public void PlayMotorRun(){
		// A null name means no bike swap is under way, so the saved bike picks the run animation;
		// the leg copies the body's animation name.
		if(currentSpineName==null){
			currentSpineName=GameInfo.GetBikeInfo();
		}
		string bikeName=currentSpineName;
		manSkeAni.AnimationName=ActionConfigManager.GetInstance().getActionConfig(bikeName,ActionConfigManager.ActionConfigType.level).run;
		legSkeAni.AnimationName=manSkeAni.AnimationName;
		string curBikeName=motorSkeAni.skeletonDataAsset.name;
		curBikeName=curBikeName.Substring(0,curBikeName.Length-13);//SkeletonData
		motorSkeAni.AnimationName="run";
	}
	public void PlayMotorStand(){
		// The stand pose uses the incoming bike, falling back to the saved one.
		if(nextSpineName==null){
			nextSpineName=GameInfo.GetBikeInfo();
		}
        string bikeName =nextSpineName;
		manSkeAni.AnimationName=ActionConfigManager.GetInstance().getActionConfig(bikeName,ActionConfigManager.ActionConfigType.level).stand;
		legSkeAni.AnimationName=manSkeAni.AnimationName;
		string curBikeName=motorSkeAni.skeletonDataAsset.name;
		curBikeName=curBikeName.Substring(0,curBikeName.Length-13);//SkeletonData
		motorSkeAni.AnimationName="stand";
	}
	private void OnMotorDissapear(){
		//set spine renderer alpha
		ResetSpineAlpha();
		//man position
		transform.localPosition=initPosition-new Vector3(moveDis,0,0);
		//TweenPosition
		TweenPosition tp1 = TweenPosition.Begin(gameObject, duration, Vector3.one);
		tp1.from = initPosition-new Vector3(moveDis,0,0);
		tp1.to = initPosition ;
		tp1.animationCurve = moveCurve;
		EventDelegate.Add(tp1.onFinished, OnMotorDisplayFinish, true);

		//st alpha tween
		motorTween = null;
		motorTween = MUITweenValue.Begin (gameObject, duration, 0);
		motorTween.startValue = 0;
		motorTween.endValue = 1; 
		motorTween.CurveValue=0;
		motorTween.PlayForward ();
		// Assets are swapped before PlayMotorRun so the run animation plays on the new skeleton;
		// currentSpineName follows the new bike for later runs.
		if(nextSpineName==null){
			ChangeFashionQuick(nextSkinName);
		}else{
		//change bikeSpine
			motorBike.ChangeMotorBike(nextSpineName);
			currentSpineName=nextSpineName;
		}
		//play run
		PlayMotorRun();
	}
	private void ResetSpineAlpha(){
		// Restores full opacity on the shared materials before the swap.
		motorSkeAni.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha",1);
		manSkeAni.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha",1);
		legSkeAni.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha",1);
	}
	private void OnMotorDisplayFinish(){
		PlayMotorStand();
		// Raised only after the rider has slid back to initPosition and stands.
		if(onChangeEnd!=null){
			onChangeEnd.Invoke();
		}
	}
	void Update () {
		//update spine alpha  
		if (motorTween) 
		{
			float alpha=motorTween.CurveValue; 
			// These writes go to sharedMaterial, so every renderer using these materials fades
			// together.
			manSkeAni.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha",alpha);
			legSkeAni.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha",alpha);
			motorSkeAni.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha",alpha);
		}
	}
}
