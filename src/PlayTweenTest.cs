using UnityEngine;

/// <summary>
/// Click test: a click on this object plays its own tween group.
/// </summary>
public class PlayTweenTest :BaseUIController {

	// Use this for initialization
	void Start () {
		AddUIClickListener(gameObject);
	}

	protected override void OnUIClickHandler (GameObject go){
		PlayTweenGroup(go);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
