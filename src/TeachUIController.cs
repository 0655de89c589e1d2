/*
 * Pages through tutorial dialogue on clicks, then hands over to the stage-selection panel.
 * touchCount starts at 1 and each click on Teach_Panel raises it. Values 2 and 3 show the matching
 * dialogue ID, and the click that reaches 4 hides this panel, shows selectStagePanel with some
 * children hidden, sets teach step 2 and fades Stage in. When the fade ends, OnTweenAlphaFinish
 * resets the stage list and may add the TeachSelectPanel prefab.
 */
using UnityEngine;

public class TeachUIController : BaseUIController {
    public GameObject selectStagePanel;
    GameObject stageGo;
    GameObject selectBikeGo;
    GameObject rewardCoinGo;
    GameObject playVidoeGo;
    GameObject sharePanelGo;

    UILabel contentLb;
    int touchCount = 1;
	void Start () {

		sharePanelGo = transform.parent.FindChild ("SharePanel").gameObject;

        selectBikeGo = selectStagePanel.transform.FindChild("SelectBike").gameObject;
        rewardCoinGo = selectStagePanel.transform.FindChild("rewardCoin").gameObject;
        playVidoeGo = selectStagePanel.transform.FindChild("playVideo").gameObject;
        stageGo = selectStagePanel.transform.FindChild("Stage").gameObject;
        touchCount = 1;

        contentLb = transform.FindChild("Button").FindChild("Label").GetComponent<UILabel>();
		contentLb.text = DialogueManager.GetInstance ().getDialogue<int> (1,DialogueManager.DialogueType.ID).content;
        AddUIClickListener(gameObject,true);
    }


    protected override void OnUIClickHandler(GameObject go) {
        if (go.name == "Teach_Panel")
        {
            if (isPlayVideo){
                return ;
            }
            touchCount++;
            if (touchCount > 3)
            {
                gameObject.SetActive(false);
                selectStagePanel.SetActive(true);
                selectBikeGo.SetActive(false);
                rewardCoinGo.SetActive(false);
                playVidoeGo.SetActive(false);
				sharePanelGo.SetActive (false);
                GameInfo.SetTeachStep(2);
                TweenAlpha tweenAlpha = TweenAlpha.Begin(stageGo,0.5f,1);
                // Registered as one-shot, so the callback runs once for this fade.
                EventDelegate.Add(tweenAlpha.onFinished, OnTweenAlphaFinish, true);
            }
            else
            {
				// The ID equals touchCount, so the second click shows ID 2 and the third shows ID
				// 3.
				contentLb.text = DialogueManager.GetInstance ().getDialogue<int> (1 + (touchCount-1),DialogueManager.DialogueType.ID).content;
            }
        }
    }

    private bool isPlayVideo = false;
    void OnTweenAlphaFinish()
    {
        Destroy(stageGo.GetComponent<TweenAlpha>());
        MUIBezierMenuList muiBezierList = stageGo.GetComponent<MUIBezierMenuList>();
        muiBezierList.ResetListGoPos();

        // The prefab is added only while the teach step is above 0 and at most 2.
        if (GameInfo.GetTeachStep() <= 2 && GameInfo.GetTeachStep() > 0)
        {
            GameObject res = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
            GameObject teachGo = GameObject.Instantiate(res);
            // The panel is placed under Stage's first child, at its origin with unit scale, so the
            // parent's transform sets its place and size.
            teachGo.transform.parent = stageGo.transform.GetChild(0);
            teachGo.transform.localPosition = Vector3.zero;
            teachGo.transform.localScale = Vector3.one;
            teachGo.name = "TeachSelectPanel";
            teachGo.SetActive(true);
            teachGo.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1f;
        }

    }
	void Update () {
	
	}
}
