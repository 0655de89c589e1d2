/*
 * Persistent controller that initializes the config managers and saved defaults, owns the
 * background-music AudioSource, and carries small pieces of state between scenes. GetInstance
 * lazily creates the host object, and Awake runs InitData at that moment. Start then marks the
 * object to survive scene loads. PlayTransitAudio fades the volume out, swaps the clip in
 * OnTransitAudioFinish, then fades it back in, while Update copies the tween value into the
 * volume. mBuyState is a shared purchase status that shop code writes and polls each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Purchase status shared with the shop UI; None means no purchase is pending.
    /// </summary>
    public enum BuyState
    {
        None = 0,
        Buying,
        Transaction,
        Success,
        Fail,
    }

    /// <summary>
    /// When true, InitData wipes all PlayerPrefs on startup.
    /// </summary>
    public bool isClearData = false;
    /// <summary>
    /// Length of each half of the music crossfade, so a full PlayTransitAudio takes twice this.
    /// </summary>
    public float transitDuration = 1.0f;

    private string sceneLevel = string.Empty;
    private string content = string.Empty;

    private bool isReturnFromGame = false;
    private bool isFirstEnter = false;
    private bool isBuyMotor = false;
    private string audioName;

    private AudioSource audioSource;
    /// <summary>
    /// Non-null only while a fade is running; Update uses it as the signal to drive the volume.
    /// </summary>
    private MUITweenValue tweenValue;
    private GameObject preGo;

    private Dictionary<string, AudioClip> audioclipDic = new Dictionary<string, AudioClip>();
    BuyState mBuyState = BuyState.None;

    private static SceneController mInstance = null;
    public string Content
    {
        set { content = value; }
    }
    public string SceneLevel
    {
        get { return sceneLevel; }
    }
    public bool IsReturnFromGame
    {
        get { return isReturnFromGame; }
        set { isReturnFromGame = value; }
    }
    public bool IsFirstEnter
    {
        get { return isFirstEnter; }
        set { isFirstEnter = value; }
    }
    public bool IsBuyMotor
    {
        get { return isBuyMotor; }
        set { isBuyMotor = value; }
    }
    public GameObject PreGo
    {
        get { return preGo; }
        set { preGo = value; }
    }
    
    public BuyState GetBuyState
    {
        get { return mBuyState; }
        set{ mBuyState = value; }
    }

    public static SceneController GetInstance()
    {
        // AddComponent runs Awake at once, so InitData has finished before the new instance is
        // returned.
        if (mInstance == null)
        {
            GameObject go = new GameObject();
            mInstance = go.AddComponent<SceneController>();
            go.name = "SceneController";
        }
        return mInstance;
    }

    private void Awake()
    {
        InitData();

        Debug.Log(Application.dataPath);
    }

    private void Start()
    {
        // Keeps the music source and the stored state alive across the SceneManager.LoadScene
        // calls in ChangeSceneLevel.
        DontDestroyOnLoad(gameObject);
        // An instance placed in a scene registers itself here unless GetInstance already created
        // one.
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    private void InitData()
    {
        BikeManager.GetInstance().Init();
        FashionManager.GetInstance().Init();
        PetManager.GetInstance().Init();
        DialogueManager.GetInstance().Init();
        ActionConfigManager.GetInstance().Init();
        StageHideInfoManager.GetInstance().Init();
        PlayerTitleInfoManager.GetInstance().Init();
        CameraConfigManager.GetInstance().Init();
        SoundConfigManager.GetInstance().Init();
        LoadingTipsManager.GetInstance().Init();
        ResultTipsManager.GetInstance().Init();

        // The wipe runs after the managers load and before the checks below, so the starting bike
        // and fashion are written again right after it.
        if (isClearData)
            PlayerPrefs.DeleteAll();
        // An empty stored selection means first run or wiped data: bike1 is selected and recorded
        // as owned.
        if (GameInfo.GetBikeInfo() == string.Empty)
        {
            GameInfo.SetBikeInfo("bike1");
            GameInfo.SetIsBuyBike("bike1", 1);
        }
        if (GameInfo.GetFashionInfo() == string.Empty)
        {
            GameInfo.SetFashionInfo("fashion_1");
            GameInfo.SetIsBuyBike("fashion_1", 1);
        }
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();
        // A music setting of 1 enables the source; any other value disables it, so nothing is
        // heard until PlayBgMusic enables it.
        if (GameInfo.GetMusicOn() == 1)
            audioSource.enabled = true;
        else
            audioSource.enabled = false;

        // Clips are cached by key; ChangeAudioSource accepts only these seven keys, and any other
        // name throws KeyNotFoundException from the lookup.
        audioclipDic["loginBg"] = Resources.Load<AudioClip>("Audio/loginBg");
        audioclipDic["menuBg"] = Resources.Load<AudioClip>("Audio/menuBg");
        audioclipDic["blueBg"] = Resources.Load<AudioClip>("Audio/blueBg");
        audioclipDic["pinkBg"] = Resources.Load<AudioClip>("Audio/pinkBg");
        audioclipDic["redBg"] = Resources.Load<AudioClip>("Audio/redBg");
        audioclipDic["win"] = Resources.Load<AudioClip>("Audio/win");
        audioclipDic["win2"] = Resources.Load<AudioClip>("Audio/win2");
    }

    public void ChangeAudioSource(string name, bool loop = true)
    {
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioclipDic[name];
        audioSource.loop = loop;
        audioSource.Play();
    }

    public void PlayTransitAudio(string name)
    {
        audioName = name;
        // Fade-out tweens from 1 to 0, with CurveValue seeded to the starting volume; the handler
        // is added as one-shot so it fires only for this tween.
        tweenValue = MUITweenValue.Begin(gameObject, transitDuration, 0.0f);
        tweenValue.startValue = 1;
        tweenValue.endValue = 0;
        tweenValue.CurveValue = 1;
        tweenValue.Play();
        EventDelegate.Add(tweenValue.onFinished, OnTransitAudioFinish, true);
    }

    private void OnTransitAudioFinish()
    {
        // Fade-in swaps the clip at zero volume, then tweens back to 1; OnAudioFinish clears
        // tweenValue so Update stops setting the volume.
        tweenValue = MUITweenValue.Begin(gameObject, transitDuration, 1.0f);
        tweenValue.startValue = 0;
        tweenValue.endValue = 1;
        tweenValue.CurveValue = 0;
        tweenValue.Play();
        ChangeAudioSource(audioName);
        EventDelegate.Add(tweenValue.onFinished, OnAudioFinish, true);
    }

    private void OnAudioFinish()
    {
        tweenValue = null;
    }

    public void ChangeSceneLevel(string level, bool isAsync = true)
    {
        // The async path stores the target in sceneLevel, readable through SceneLevel, and loads
        // loadingScene; the target itself is not loaded here.
        if (isAsync)
        {
            sceneLevel = level;
            SceneManager.LoadScene("loadingScene");
        }
        else
        {
            SceneManager.LoadScene(level);
        }
    }

    public void PlayBgMusic()
    {
        if (GameInfo.GetMusicOn() == 1)
            audioSource.enabled = true;
    }

    public void StopBgMusic()
    {
        // Disables the source only when the music setting is 0, so with music on this call leaves
        // playback running.
        if (GameInfo.GetMusicOn() == 0)
            audioSource.enabled = false;
    }

    private void Update()
    {
        // While a fade runs, the volume follows the tween each frame; a disabled source keeps its
        // volume untouched.
        if (tweenValue != null)
        {  
            if (audioSource.enabled)
                audioSource.volume = tweenValue.CurveValue;
            else
                return;
        }
    }

    void OnGUI()
    {
        // Draws the text set through Content in a 100x20 box at the top-right corner on every GUI
        // pass.
        GUI.Label(new Rect(Screen.width - 100, 10, 100, 20), content);
    }

    #region Iap
    /// <summary>
    /// Each callback here maps to a BuyState: SuccessTransaction gives Success, HaveBuying gives
    /// Transaction, and the others, RestoreTransaction included, give Fail; the string argument is
    /// ignored.
    /// </summary>
    void InvalidProductCallback(string s)
    {
        Debug.Log("InvalidProductCallback");
        mBuyState = BuyState.Fail;
    }

    void RequestFail(string s)
    {
        Debug.Log("RequestFail");
        mBuyState = BuyState.Fail;
    }

    void SuccessTransaction(string s)
    {
        Debug.Log("SuccessTransaction");
        mBuyState = BuyState.Success;
    }

    void FailedTransaction(string s)
    {
        Debug.Log("FailedTransaction");
        mBuyState = BuyState.Fail;
    }

    void RestoreTransaction(string s)
    {
        Debug.Log("RestoreTransaction");
        mBuyState = BuyState.Fail;
    }

    void HaveBuying(string s)
    {
        Debug.Log("HaveBuying");
        mBuyState = BuyState.Transaction;
    }
    #endregion
    /// <summary>
    /// Local current time; the shop's ad cooldown is stored and computed against it.
    /// </summary>
    public System.DateTime DataStandardTime()
    {
       return System.DateTime.Now;
    }
}
