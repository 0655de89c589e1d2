/*
 * Shop panel with a rewarded-ad slot (Shop01) and five consumable in-app purchase slots (Shop02 to
 * Shop06). A click starts an ad or a purchase and shows the loading overlay. The ad callback and
 * the Unity IAP listener methods report their outcome only by writing SceneController's shared
 * BuyState. Update polls that state each frame to show the warning or the reward, and it credits
 * clips through ShareUIController.PlayAddNum. A finished ad starts a 90-minute cooldown, saved in
 * GameInfo as a 't'-separated time string, which RefreshTime re-reads and counts down once a
 * minute.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;


public class ShopUIController : BaseUIController, IStoreListener
{
    public GameObject stageUI;
    public UIPanel sharePanel;
    public GameObject man;
    private GameObject getItemGo;
    private GameObject loadingGo;
    private GameObject warningGo;

    // buyshoplist 1
    private UILabel timeLb;
    /// <summary>
    /// True while the ad slot is on cooldown; Shop01 clicks are ignored while it is set.
    /// </summary>
    private bool isInvaild = false;

    // have been ad, and get the kind of shop item in the scene
    private int shopIndex;

    // iap labale
    private UILabel iapLb;

    // is buying or buying successful
    private bool isBuying = false;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Product IDs; each buy slot passes one of these with its slot index, and ProcessPurchase
    /// matches them by ordinal comparison.
    /// </summary>
    public static string kProductIDConsumable10 = "dream.gold10";
    public static string kProductIDConsumable33 = "dream.gold33";
    public static string kProductIDConsumable75 = "dream.gold75";
    public static string kProductIDConsumable250 = "dream.gold250";
    public static string kProductIDConsumable650 = "dream.gold650";

    /// <summary>
    /// Set true only by OnInitialized; until then ClickBuyBt shows the warning instead of buying.
    /// </summary>
    bool isIapInit = false;
    void Start()
    {
        loadingGo = transform.FindChild("Loading").gameObject;
        warningGo = transform.FindChild("warning").gameObject;
        iapLb = transform.Find("Title").Find("Info").GetComponent<UILabel>();
        // getItemGo is already assigned here because Unity runs OnEnable before Start.
        AddUIClickListener(getItemGo, false);
        AddUIClickListener(warningGo, false);

        Transform shopListTs = transform.FindChild("ShopList");
        timeLb = shopListTs.FindChild("Shop01").FindChild("lb_money").GetComponent<UILabel>();
        // OnEnable may already have run RefreshTime and written a running countdown; this check
        // keeps that text from being overwritten with the idle label.
        if (!isInvaild)
        {
            timeLb.text = DialogueManager.GetInstance().getDialogue<int>(31, DialogueManager.DialogueType.ID).content;
        }
        // Static labels are filled from dialogue entries by ID.
        transform.FindChild("Title").FindChild("Info").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(32, DialogueManager.DialogueType.ID).content;
        shopListTs.FindChild("Shop02").FindChild("lb_money").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(33, DialogueManager.DialogueType.ID).content;
        shopListTs.FindChild("Shop03").FindChild("lb_money").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(34, DialogueManager.DialogueType.ID).content;
        shopListTs.FindChild("Shop04").FindChild("lb_money").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(35, DialogueManager.DialogueType.ID).content;
        shopListTs.FindChild("Shop05").FindChild("lb_money").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(36, DialogueManager.DialogueType.ID).content;
        shopListTs.FindChild("Shop06").FindChild("lb_money").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(37, DialogueManager.DialogueType.ID).content;

        transform.FindChild("warning").FindChild("Info (1)").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(38, DialogueManager.DialogueType.ID).content;
        transform.FindChild("warning").FindChild("Info (2)").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(39, DialogueManager.DialogueType.ID).content;

        shopListTs.FindChild("Shop01").FindChild("Num").FindChild("sp_num").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue<int>(64, DialogueManager.DialogueType.ID).content;

        // Registers Shop01 through Shop06; these names must match the branches in
        // OnUIClickHandler.
        for (int i = 0; i < 6; i++)
        {
            string name = "Shop0" + (i + 1);
            AddUIClickListener(shopListTs.FindChild(name).gameObject);
        }

        AddUIClickListener(transform.FindChild("Return").FindChild("back").gameObject);

        // Runs only when no static controller exists yet, so reopening the shop after a successful
        // initialization reuses it.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    void OnEnable()
    {
        // Looked up lazily because OnEnable runs before Start and again on every re-enable.
        if (getItemGo == null)
            getItemGo = transform.FindChild("GetItem").gameObject;
        getItemGo.SetActive(false);
        PlayTweenGroup(gameObject, 0);

        // An empty stored time means no ad reward has been granted; otherwise the cooldown state
        // and label are restored from it.
        if (GameInfo.GetVideoShopTime() != string.Empty)
            RefreshTime();
    }

    // show ad
    public void ShowRewardedAd()
    {
        // When no ad is ready, Fail is set at once, so Update shows the warning in place of the
        // loading overlay.
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(null, options);
        }
        else
        {
            iapLb.text = "ShowRewardedAd Fail";
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
        }
    }

    void HandleShowResult(ShowResult result)
    {
        // Only Finished grants the reward: Success lets Update credit 5 clips through shopIndex 1,
        // and the cooldown starts. Skipped and Failed both set Fail.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                SceneController.GetInstance().GetBuyState = SceneController.BuyState.Success;

                StartTimeOut();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                iapLb.text = "HandleShowResult Skipped Fail";
                SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                iapLb.text = "HandleShowResult Failed Fail";
                SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
                break;
        }
    }

    void StartTimeOut()
    {
        // Darkens every sprite under Shop01 to show that it is unavailable.
        UISprite[] uiSprites = transform.FindChild("ShopList").FindChild("Shop01").GetComponentsInChildren<UISprite>();
        foreach (UISprite uiSp in uiSprites)
        {
            uiSp.color = Color.black;
        }
        DateTime timeNow = SceneController.GetInstance().DataStandardTime();
        // The cooldown is 1.5 hours, or 90 minutes, which matches the 01:30 label written below.
        timeNow = timeNow.AddHours(1.5f);
        // Saved as year, month, day, hour and minute joined by 't'; RefreshTime splits on the same
        // character and parses the five fields.
        GameInfo.SetVideoShopTime(timeNow.Year + "t" + timeNow.Month + "t" + timeNow.Day + "t" + timeNow.Hour + "t" + timeNow.Minute);
        timeLb.text = "01:30";
        isInvaild = true;
        // Starts the once-a-minute refresh of the countdown.
        Invoke(RefreshTime, 60);
    }

    void RefreshTime()
    {
        // Can run from OnEnable before Start has looked up timeLb.
        if (timeLb == null)
        {
            Transform shopListTs = transform.FindChild("ShopList");
            timeLb = shopListTs.FindChild("Shop01").FindChild("lb_money").GetComponent<UILabel>();
        }

        DateTime timeNow = SceneController.GetInstance().DataStandardTime();
        // Needs the stored string to hold five numeric fields; int.Parse throws otherwise.
        string[] longTime = GameInfo.GetVideoShopTime().Split('t');
        int year = int.Parse(longTime[0]);
        int month = int.Parse(longTime[1]);
        int day = int.Parse(longTime[2]);
        int hour = int.Parse(longTime[3]);
        int minute = int.Parse(longTime[4]);

        // A later year or month first resets the slot to available; the minute difference below
        // still decides the final state.
        if (timeNow.Year > year)
        {
            SetShop01State(Color.white, false);
        }
        else if (timeNow.Month > month)
        {
            SetShop01State(Color.white, false);
        }

        // Both times are cut to the minute, so the difference is the number of whole minutes
        // remaining.
        int time = (int)(new DateTime(year, month, day, hour, minute, 0)
            - new DateTime(timeNow.Year, timeNow.Month, timeNow.Day, timeNow.Hour, timeNow.Minute, 0)).TotalMinutes;
        if (time > 0)
        {
            SetShop01State(Color.black, true);
            // Formats hours and two-digit minutes: 90 gives 01:30, 65 gives 01:05, and 9 gives
            // 00:09.
            timeLb.text = "0" + time / 60 + ":" + (time % 60 > 9 ? "" + time % 60 : "0" + time % 60);
            // Schedules itself again with a delay of 60 while time remains.
            Invoke(RefreshTime, 60);
        }
        else
        {
            // Zero or negative time left: the slot is restored to white and becomes clickable.
            SetShop01State(Color.white, false);
        }
    }

    /// <summary>
    /// The color and the flag change together, so Shop01's look matches whether its clicks are
    /// blocked.
    /// </summary>
    void SetShop01State(Color color, bool value)
    {
        isInvaild = value;
        UISprite[] uiSprites = transform.FindChild("ShopList").FindChild("Shop01").GetComponentsInChildren<UISprite>();
        foreach (UISprite uiSp in uiSprites)
        {
            uiSp.color = color;
        }
    }

    protected override void OnUIClickHandler(GameObject go)
    {
        // The click sound plays for every button, including clicks that are then ignored.
        AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);

        if (go.name == "Shop01")
        {
            // Blocked during the cooldown and while another ad or purchase is pending.
            if (isInvaild)
                return;

            if (isBuying)
                return;

            ShowRewardedAd();
            // If ShowRewardedAd failed at once, Update hides this overlay again on the next frame
            // and shows the warning.
            loadingGo.SetActive(true);
            // shopIndex tells Update which reward to grant when Success arrives.
            shopIndex = 1;

            isBuying = true;
        }
        else if (go.name == "Shop02")
        {
            // Each buy slot passes its product ID and its index, and the index later selects the
            // reward amount.
            ClickBuyBt(kProductIDConsumable10, 2);
        }
        else if (go.name == "Shop03")
        {
            ClickBuyBt(kProductIDConsumable33, 3);
        }
        else if (go.name == "Shop04")
        {
            ClickBuyBt(kProductIDConsumable75, 4);
        }
        else if (go.name == "Shop05")
        {
            ClickBuyBt(kProductIDConsumable250, 5);
        }
        else if (go.name == "Shop06")
        {
            ClickBuyBt(kProductIDConsumable650, 6);
        }
        else if (go.name == "back")
        {
            // Leaving is blocked while any state other than None is set, including a Fail that has
            // not been dismissed.
            if (SceneController.GetInstance().GetBuyState != SceneController.BuyState.None)
                return;
            gameObject.SetActive(false);
            stageUI.SetActive(true);
            man.SetActive(true);
            man.GetComponent<ChangeMan>().ChangeMotorQuick();
        }
        else if (go.name == "GetItem")
        {
            // Undoes the depth raise made in Update when the reward was shown, and ends the
            // purchase so other slots can be clicked.
            sharePanel.depth = 4;
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.None;
            getItemGo.SetActive(false);
            isBuying = false;
        }
        else if (go.name == "warning")
        {
            // Resetting to None stops Update from reopening the warning every frame.
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.None;
            warningGo.SetActive(false);
            isBuying = false;
        }
    }

    // for iap
    void ClickBuyBt(string productID, int index)
    {
        if (!isIapInit)
        {
            // The warning is shown without setting Fail, so it closes only through its own click.
            warningGo.SetActive(true);
            return;
        }

        if (isBuying)
            return;

        // Buying is set before BuyProductID, so a failure reported inside that call overwrites it
        // with Fail.
        SceneController.GetInstance().GetBuyState = SceneController.BuyState.Buying;
        BuyProductID(productID);
        loadingGo.SetActive(true);
        shopIndex = index;

        isBuying = true;
    }

    void Update()
    {
        // Polled every frame: on Fail the overlay stays hidden and the warning stays shown until
        // the warning click resets the state.
        if (SceneController.GetInstance().GetBuyState == SceneController.BuyState.Fail)
        {
            loadingGo.SetActive(false);
            warningGo.SetActive(true);
        }
        else if (SceneController.GetInstance().GetBuyState == SceneController.BuyState.Success)
        {
            // Success is handled once, because the state is set back to None at the end; isBuying
            // stays true until GetItem is clicked.
            loadingGo.SetActive(false);
            getItemGo.SetActive(true);
            UISprite sk = getItemGo.transform.FindChild("Icon").GetComponent<UISprite>();
            sk.MakePixelPerfect();
            UILabel lb = sk.transform.FindChild("Label").GetComponent<UILabel>();

            // gold item add
            sharePanel.depth = 10;
            PlayTweenGroup(sharePanel.transform.FindChild("Bottle").gameObject, 8);
            AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.getMoney);

            // The amount comes from shopIndex set at click time, not from the product
            // ProcessPurchase matched; slot 1 is the ad reward of 5, and any other index shows no
            // amount and credits nothing.
            switch (shopIndex)
            {
                case 1:
                    sk.spriteName = "Mo_shop_G1";
                    lb.text = "x5";
                    sharePanel.GetComponent<ShareUIController>().PlayAddNum(5);
                    break;
                case 2:
                    sk.spriteName = "Mo_shop_G1";
                    lb.text = "x10";
                    sharePanel.GetComponent<ShareUIController>().PlayAddNum(10);
                    break;
                case 3:
                    sk.spriteName = "Mo_shop_G2";
                    lb.text = "x33";
                    sharePanel.GetComponent<ShareUIController>().PlayAddNum(33);
                    break;
                case 4:
                    sk.spriteName = "Mo_shop_G3";
                    lb.text = "x75";
                    sharePanel.GetComponent<ShareUIController>().PlayAddNum(75);
                    break;
                case 5:
                    sk.spriteName = "Mo_shop_G4";
                    lb.text = "x250";
                    sharePanel.GetComponent<ShareUIController>().PlayAddNum(250);
                    break;
                case 6:
                    sk.spriteName = "Mo_shop_G5";
                    lb.text = "x650";
                    sharePanel.GetComponent<ShareUIController>().PlayAddNum(650);
                    break;
            }
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.None;
        }
    }

    #region iap
    /// <summary>
    /// Registers the five consumables, each mapped to the same ID for the Google Play store, and
    /// starts asynchronous initialization; the result arrives in OnInitialized or
    /// OnInitializeFailed.
    /// </summary>
    void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Cleared so that buy clicks show the warning until initialization reports success.
        isIapInit = false;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDConsumable10, ProductType.Consumable, new IDs() { { "dream.gold10", GooglePlay.Name } });
        builder.AddProduct(kProductIDConsumable33, ProductType.Consumable, new IDs() { { "dream.gold33", GooglePlay.Name } });
        builder.AddProduct(kProductIDConsumable75, ProductType.Consumable, new IDs() { { "dream.gold75", GooglePlay.Name } });
        builder.AddProduct(kProductIDConsumable250, ProductType.Consumable, new IDs() { { "dream.gold250", GooglePlay.Name } });
        builder.AddProduct(kProductIDConsumable650, ProductType.Consumable, new IDs() { { "dream.gold650", GooglePlay.Name } });
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, so either being null means
        // initialization has not succeeded.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed, which set
                // the shared state.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                iapLb.text = "BuyProductID: FAIL. Not purchasing product";
                SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            iapLb.text = "BuyProductID FAIL. Not initialized.";
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // The controller and extensions go into static fields, so later Start calls skip
        // InitializePurchasing.
        isIapInit = true;
        Debug.Log("OnInitialized: PASS");
        iapLb.text = "OnInitialized: PASS";
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The controllers stay null, so the next Start tries InitializePurchasing again.
        isIapInit = false;
        iapLb.text = "OnInitializeFailed InitializationFailureReason:" + error;
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Any of the five known IDs counts as Success without recording which one; Update picks
        // the reward from shopIndex.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable10, StringComparison.Ordinal))
        {
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Success;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable33, StringComparison.Ordinal))
        {
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Success;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable75, StringComparison.Ordinal))
        {
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Success;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable250, StringComparison.Ordinal))
        {
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Success;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable650, StringComparison.Ordinal))
        {
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Success;
        }
        else
        {
            iapLb.text = "ProcessPurchase: FAIL. Unrecognized product";
            SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned from every branch, including the one for an unrecognized product.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        iapLb.text = "OnPurchaseFailed: FAIL. Product";
        // Fail makes Update hide the loading overlay and show the warning.
        SceneController.GetInstance().GetBuyState = SceneController.BuyState.Fail;
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    #endregion
}
