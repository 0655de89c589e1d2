/*
 * Registers the rank screen's backBt, FindBt and LookFriend children for click handling through
 * the base controller when the screen starts.
 */
using UnityEngine;

public class RankUIController : BaseUIController{

	public GameObject stageUI;

	private Transform rankListTrans;
	private Transform listFrameTrans;
	private Transform scrollViewTrans;
	private bool isFriendRank;
	private int curLevel;

	void Start(){
		AddUIClickListener(transform.FindChild("backBt").gameObject);
		AddUIClickListener(transform.FindChild("FindBt").gameObject);
		AddUIClickListener(transform.FindChild("LookFriend").gameObject);
	}
}
