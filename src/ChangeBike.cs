/*
 * Swaps a bike's Spine skeleton and keeps the rider in step. InitMotorBike finds the rider's body
 * and leg skeletons, whether the parent is named "man" or has a "man" child, then applies the
 * saved bike. ChangeMotorBike loads the new data and sets matching stand animations.
 */
using UnityEngine;

public class ChangeBike : MonoBehaviour {
    SkeletonAnimation motorSkeAni;
	SkeletonAnimation manSkeAni;
	SkeletonAnimation legSkeAni;
	void Start () {
        InitMotorBike();
	}
	
	void Update () {

	}
	public void InitMotorBike(){
		motorSkeAni=gameObject.GetComponent<SkeletonAnimation>();

		if(transform.parent.name=="man"){
			manSkeAni=transform.parent.GetComponent<SkeletonAnimation>();
			legSkeAni = transform.parent.FindChild ("leg").GetComponent<SkeletonAnimation> ();
		}else if(transform.parent.FindChild("man")!=null){
			manSkeAni=transform.parent.FindChild("man").GetComponent<SkeletonAnimation>();
			legSkeAni = transform.parent.FindChild ("man").FindChild("leg").GetComponent<SkeletonAnimation> ();
		}else{
			manSkeAni=null;
			legSkeAni = null;
		}

		//使用信息换骨骼，初始化摩托车
		string currentBike=GameInfo.GetBikeInfo();
		// An empty saved bike leaves the skeleton data already assigned.
		if(currentBike!=string.Empty){
            ChangeMotorBike(currentBike);
		}
	}
    public void ChangeMotorBike(string path)
    {
        SkeletonDataAsset sda=Resources.Load<SkeletonDataAsset>("SpineResource/Bike/"+path+"_SkeletonData");
        motorSkeAni.skeletonDataAsset=sda;
        motorSkeAni.Reset();
        // With no rider found, only the bike changes; the rider's stand animation comes from the
        // action config for that bike name.
        if(manSkeAni){
            manSkeAni.AnimationName=ActionConfigManager.GetInstance().getActionConfig(path,ActionConfigManager.ActionConfigType.level).stand;
            legSkeAni.AnimationName=manSkeAni.AnimationName;
        }
        motorSkeAni.AnimationName="stand";
    }
}
