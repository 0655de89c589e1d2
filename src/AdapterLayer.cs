/*
 * Places a sprite's transform against the view's edge: its position is offset by the sprite's
 * texture size from the left or right edge, and up from the bottom edge.
 */
using UnityEngine;

public class AdapterLayer : MonoBehaviour {

	private float mRatio;
	private float mCameraSize=5.4f;
	
	void Start () {
		
	}

	void FitTransfromPosition(Transform trans,bool isLeft=true){
		if (trans==null) {
			return;
		}
		if(isLeft){
			Rect spriteRect = trans.GetComponent<SpriteRenderer>().sprite.textureRect;
			// Texture pixels divided by 100 give world units; the left edge is at
			// -mCameraSize*mRatio and the bottom at -mCameraSize.
			trans.localPosition=new Vector3(spriteRect.width/100-mCameraSize*mRatio,spriteRect.height/100-mCameraSize,0);
		}else{
			Rect spriteRect  = trans.GetComponent<SpriteRenderer>().sprite.textureRect;
			trans.localPosition=new Vector3(mCameraSize*mRatio-spriteRect.width/100,spriteRect.height/100-mCameraSize,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
