/*
 * Top bar that shows the saved clip count and the player's title, and opens the shop or title
 * panel when clicked. PlayAddNum saves the new total at once. After a one-second delay, Update
 * counts the label up over 30 frames and then snaps it to the saved value. Clicks are ignored
 * during certain tutorial steps.
 */
using UnityEngine;

public class ShareUIController : BaseUIController
{
    public GameObject stagePanel;
    public GameObject bikePanel;
    public GameObject titlePanel;
    public GameObject shopPanel;
    public GameObject manGo;

    private UILabel bottleNum;
    private UILabel titleLb;
    private UISprite titleIcon;

    /// <summary>
    /// A value of -1 means no count-up is running, 0 to 30 counts animation frames, and 31 means
    /// finished.
    /// </summary>
    private int gapTime = -1;
    /// <summary>
    /// Amount added to the label on each animation frame.
    /// </summary>
    private int gapNum;

    void Start()
    {
        bottleNum = transform.FindChild("Bottle").FindChild("Label").GetComponent<UILabel>();
        bottleNum.text = GameInfo.GetGameClips().ToString();
        AddUIClickListener(transform.FindChild("Bottle").gameObject);

        GameObject levelTilte = transform.FindChild("LevelTitle").gameObject;
        if (levelTilte)
        {
            AddUIClickListener(levelTilte);
        }
    }

    /// <summary>
    /// The title label and icon are refreshed on every enable, so a changed title level shows when
    /// the bar reappears.
    /// </summary>
    void OnEnable()
    {
        if (titleLb == null)
        {
            titleLb = transform.FindChild("LevelTitle").FindChild("TitleLabel1").GetComponent<UILabel>();
        }
        if (titleIcon == null)
        {
            titleIcon = transform.FindChild("LevelTitle").FindChild("Icon").GetComponent<UISprite>();
        }

        PlayerTitleInfo titleInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo<int>(GameInfo.GetTitleLevel(), PlayerTitleInfoManager.PlayerTitleInfoType.ID);
        titleLb.text = titleInfo.Name + DialogueManager.GetInstance().getDialogue<int>(18, DialogueManager.DialogueType.ID).content;
        titleIcon.spriteName = "Cm_HZico_" + GameInfo.GetTitleLevel();
    }

    /// <summary>
    /// Integer division: 250 gives 8 per frame, 240 over 30 frames, and the final snap adds the
    /// remaining 10; 10 gives 0, so the label jumps only at the end.
    /// </summary>
    public void PlayAddNum(int num)
    {
        gapTime = -1;
        gapNum = num / 30;
        GameInfo.SetGameClips(GameInfo.GetGameClips() + num);
        Invoke(delegate()
        {
            gapTime = 0;
        }, 1.0f); 
    }

    protected override void OnUIClickHandler(GameObject go)
    {
        if (go.name == "Bottle")
        {
            // Tutorial steps 5 to 8 block opening the shop.
            if ((GameInfo.GetTeachStep() >= 5)&&(GameInfo.GetTeachStep() <= 8))
                return;
            shopPanel.SetActive(true);
            bikePanel.SetActive(false);
            titlePanel.SetActive(false);
            stagePanel.SetActive(false);
            manGo.SetActive(false);
            transform.FindChild("LevelTitle").gameObject.SetActive(false);

            UISprite si = go.GetComponent<UISprite>();
            si.leftAnchor.absolute = 30;
            si.rightAnchor.absolute = 70;
            si.bottomAnchor.absolute = -49;
            si.topAnchor.absolute = -29;
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        }
        else if(go.name == "LevelTitle")
        {
            // Steps 6 to 8 block this click; at step 5 it is allowed and removes the
            // TeachSelectPanel child under the icon.
            if ((GameInfo.GetTeachStep() >= 6) && (GameInfo.GetTeachStep() <= 8))
                return;
            titlePanel.SetActive(true);
            SceneController.GetInstance().PreGo.SetActive(false);
            manGo.SetActive(false);
            if ((GameInfo.GetTeachStep() == 5) && (go.transform.FindChild("Icon").FindChild("TeachSelectPanel") != null))
            {
                Destroy(go.transform.FindChild("Icon").FindChild("TeachSelectPanel").gameObject);
            }
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common1);
        }
    }

    void Update()
    {
        if (gapTime < 0)
            return;
        else
        {
            // After 30 increments, one extra frame replaces the approximated label with the stored
            // count, which covers the remainder lost to division.
            if (gapTime < 30)
            {
                gapTime++;
                bottleNum.text = (int.Parse(bottleNum.text) + gapNum).ToString();
            }
            else
            {
                if (gapTime == 30)
                {
                    gapTime++;
                    bottleNum.text = GameInfo.GetGameClips().ToString();
                }
            }
        }
    }
}
