/*
 * Shows tutorial tips at positions taken from pointPos, indexed by tipIndex. When tipIndex is
 * below 3, Start pauses LogicHandle and listens for clicks on this object. Each click moves to the
 * next tip, switching from the LT marker to RT at index 2. Past index 2, a click resumes the
 * logic, hides this panel and the main UI background, and sets teach step 0. Otherwise the
 * collider is disabled, so no clicks arrive.
 */
using UnityEngine;

public class TeachTipController : BaseUIController {

    public int tipIndex;
    public Vector3[] pointPos ;

    GameObject LTGo;
    GameObject RTGo;
    LogicHandle mLogicHandle;
	void Start () {
        LTGo = transform.FindChild("LT").gameObject;
        RTGo = transform.FindChild("RT").gameObject;
        LTGo.SetActive(true);
        RTGo.SetActive(false);
        LTGo.transform.localPosition = pointPos[tipIndex];

		LTGo.transform.FindChild ("Lb").GetComponent<UILabel> ().text = DialogueManager.GetInstance ().getDialogue<int> (1,DialogueManager.DialogueType.ID).content;

        // mLogicHandle is set only in this branch, which is also the only one that registers
        // clicks, so the click handler can rely on it.
        if (tipIndex < 3)
        {



            GameObject mHandleGo = GameObject.Find("LogicHandler");
          
            mLogicHandle = mHandleGo.GetComponent<LogicHandle>();
            mLogicHandle.IsPause = true;
            AddUIClickListener(gameObject, true);
        } else
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }


    protected override void OnUIClickHandler(GameObject go) {
        if (go.name == "TeachInfoPanel") {
            tipIndex++;
            if (tipIndex > 2)
            {    
                mLogicHandle.IsPause = false;   
                gameObject.SetActive(false);
                transform.parent.FindChild("MainUIPanel").FindChild("Bg").gameObject.SetActive(false);
                GameInfo.SetTeachStep(0);
            }
            else if (tipIndex == 2) {
				LTGo.SetActive(false);
				RTGo.SetActive(true);
				RTGo.transform.localPosition = pointPos[tipIndex];
				RTGo.transform.FindChild ("Lb").GetComponent<UILabel> ().text = DialogueManager.GetInstance ().getDialogue<int> (1,DialogueManager.DialogueType.ID).content;
            }

            else {
				LTGo.transform.localPosition = pointPos[tipIndex];
				LTGo.transform.FindChild ("Lb").GetComponent<UILabel> ().text = DialogueManager.GetInstance ().getDialogue<int> (1,DialogueManager.DialogueType.ID).content;
            }
        }
    }
    void Update () {
	}
}
