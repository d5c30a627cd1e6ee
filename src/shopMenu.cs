/*
 * Builds and runs an in-app purchase store screen. Once the purchase manager is initialized,
 * demoyuBitir clears the grid under templateDir and getStore clones a gold, car or time template
 * for each matching product, wiring PointerDown on unpurchased tiles to buyGold. buyGold shows the
 * loading panel, subscribes to the purchase result and starts a purchase.
 * OnPurchaseFlowFinishedAction then grants gold, unlimited time or all cars, sends tags and shows
 * a native message. Billing initialization is retried until it connects. LateUpdate acts as a
 * watchdog that reloads the store or hides the loading panel, and the grid cell size is derived
 * from screen height.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using MadLevelManager;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using EVP;

public class shopMenu : MonoBehaviour {
    /// <summary>
    /// templateDir is the grid parent that receives the cloned tiles. loadingStore is a panel with
    /// a Text child that covers the store while products load or a purchase runs.
    /// </summary>
    public RectTransform templateGold, templateTime, templateCar, templateDir, loadingStore;
    /// <summary>
    /// Side of a square grid cell in pixels. A value of 0 means not yet computed, and Update
    /// recomputes it in that case.
    /// </summary>
    public int sizer;
    public unityAdsME myOrigin;
    /// <summary>
    /// Counted up in LateUpdate on every frame with no purchase in progress, and reset only when
    /// the watchdog reloads the store.
    /// </summary>
    public int frameCount;

    /// <summary>
    /// True from buyGold until the purchase result arrives. While set, LateUpdate does nothing, so
    /// the store is not rebuilt in the middle of a purchase.
    /// </summary>
    bool productLoad;

    /// <summary>
    /// A missing "oldPage" key also reads as empty and leads to MainMenu. Clearing the key before
    /// loading means a second Back from the next scene falls back to MainMenu.
    /// </summary>
    public void Back() {
        if (PlayerPrefs.GetString("oldPage") == string.Empty) {
            MadLevel.LoadLevelByName("MainMenu");
        } else {
            string back = PlayerPrefs.GetString("oldPage");
            PlayerPrefs.SetString("oldPage", string.Empty);
            MadLevel.LoadLevelByName(back);
        }
    }

    /// <summary>
    /// Purchases by the name of the event data's selectedObject; getStore names each tile after its
    /// product id.
    /// </summary>
    public void buyGold(BaseEventData product_id) {
        loadingStore.gameObject.SetActive(true);
        loadingStore.GetComponentInChildren<Text>().text = mainLang.gL("loadingProduct", "Please Wait...\n\n Loading Product..");
        productLoad = true;

        // The handler unsubscribes itself on its first call, so each purchase adds exactly one
        // subscription.
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.instance.Purchase(product_id.selectedObject.name);
    }

    void OnLevelWasLoaded(int level)
    {
        myOrigin = unityAdsME.origin;
    }

    public void getStore() {
        if (UM_InAppPurchaseManager.instance.IsInited) {
            // Products whose id contains none of "gold", "car" or "time" get no tile. The checks
            // run in that order, so an id containing both "gold" and "car" is treated as gold.
            foreach (UM_InAppProduct product in UM_InAppPurchaseManager.instance.InAppProducts) {
                Transform templateSpawn = null;
                bool foundMe = false;
                if (product.id.Contains("gold")) {
                    templateSpawn = templateGold;
                    // With multiPurcashe set to 1, the displayed amount is doubled. For example,
                    // id "ngold_500" with title "500 Gold (x)" becomes "1000 Gold (x)". int.Parse
                    // throws if the id does not reduce to a number once "ngold_" is removed.
                    if (PlayerPrefs.GetInt("multiPurcashe") == 1) {
                        int newgold = int.Parse(product.id.Replace("ngold_", string.Empty));
                        string newStringing = product.Title.Replace(newgold.ToString(), (newgold * 2).ToString());
                        product.Title = newStringing;
                    }
                    foundMe = true;
                } else if (product.id.Contains("car")) {
                    foundMe = true;
                    templateSpawn = templateCar;
                } else if (product.id.Contains("time")) {
                    foundMe = true;
                    templateSpawn = templateTime;
                } else {
                    foundMe = false;
                }
                if (foundMe) {
                    Transform templateHolder = Instantiate(templateSpawn.transform, Vector3.zero, new Quaternion()) as Transform;
                    templateHolder.name = product.id;
                    templateHolder.gameObject.SetActive(true);
                    string currency;
                    // USD, EUR and TRY are shown with a local symbol; any other currency shows its
                    // raw code after the price.
                    if (product.CurrencyCode == "USD") {
                        currency = "$";
                    } else if (product.CurrencyCode == "EUR") {
                        currency = "€";
                    } else if (product.CurrencyCode == "TRY") {
                        currency = "TL";
                    } else {
                        currency = product.CurrencyCode;
                    }
                    templateHolder.FindChild("Price").GetComponent<Text>().text = product.ActualPriceBrivalix + " " + currency;
                    // Only the title text before the first "(" is shown, trimmed and with "!"
                    // appended, so "1000 Gold (x)" displays as "1000 Gold!".
                    string[] titleParts = product.Title.Split('(');
                    templateHolder.FindChild("GoldCount").GetComponent<Text>().text = titleParts[0].Trim() + "!";
                    // The false argument keeps the clone's local layout values instead of
                    // preserving its world position under the grid.
                    templateHolder.SetParent(templateDir, false);
                    // Already purchased products get a non-interactable button and no trigger.
                    // Every other tile gets one new PointerDown entry that calls buyGold.
                    if (UM_InAppPurchaseManager.instance.IsProductPurchased(product.id)) {
                        Button templateHolderButton = templateHolder.gameObject.GetComponent<Button>();
                        templateHolderButton.interactable = false;
                    } else {
                        EventTrigger templateHolderTrigger = templateHolder.gameObject.GetComponent<EventTrigger>();
                        // The template may or may not already carry an EventTrigger, and its
                        // triggers list may be null, so both are created on demand before the
                        // entry is added.
                        if (templateHolderTrigger == null) {
                            templateHolderTrigger = templateHolder.gameObject.AddComponent<EventTrigger>();
                        }
                        if (templateHolderTrigger.triggers == null) {
                            templateHolderTrigger.triggers = new List<EventTrigger.Entry>();
                        }
                        EventTrigger.Entry templateHolderEntry = new EventTrigger.Entry();
                        EventTrigger.TriggerEvent templateHolderTriggerEvent = new EventTrigger.TriggerEvent();
                        UnityEngine.Events.UnityAction<BaseEventData> templateHolderSelect = (data) => { buyGold(data); };
                        templateHolderTriggerEvent.AddListener(templateHolderSelect);
                        templateHolderEntry.eventID = EventTriggerType.PointerDown;
                        templateHolderEntry.callback = templateHolderTriggerEvent;
                        templateHolderTrigger.triggers.Add(templateHolderEntry);
                    }
                }
            }
            // demoyuBitir disables the grid before a rebuild. Re-enabling it here lays out all new
            // tiles at once, and the loading panel is hidden.
            templateDir.GetComponent<GridLayoutGroup>().enabled = true;
            loadingStore.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pairs with enabledMe: on failure, enabledMe calls this again, so initialization retries
    /// immediately and repeatedly until billing connects, with no delay or retry limit.
    /// </summary>
    void cagirBeni() {
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += enabledMe;
        UM_InAppPurchaseManager.instance.Init();
    }



    /// <summary>
    /// Unsubscribes before branching so that the retry in cagirBeni does not stack a second
    /// subscription.
    /// </summary>
    void enabledMe(UM_BillingConnectionResult result) {
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= enabledMe;
        if (result.isSuccess) {
            demoyuBitir();
        } else {
            cagirBeni();
        }
    }

    /// <summary>
    /// Init is called here directly and again inside cagirBeni. The cell side is a third of the
    /// screen height minus 50, capped at 350: a height of 900 gives 250, while 1600 gives 483,
    /// capped to 350.
    /// </summary>
    void Start() {
        if (mainLang.Instance != null && loadingStore.gameObject.GetComponentInChildren<Text>() != null) {
            loadingStore.gameObject.GetComponentInChildren<Text>().text = mainLang.gL("loadingStore", "Please Wait...\n\n Loading Store..");
        }
        if (!UM_InAppPurchaseManager.instance.IsInited) {
            UM_InAppPurchaseManager.instance.Init();
            cagirBeni();
        } else {
            demoyuBitir();
        }
        sizer = (Screen.height / 3) - 50;
        if (sizer > 350) {
            sizer = 350;
        }
        templateDir.GetComponent<GridLayoutGroup>().cellSize = new Vector2(sizer, sizer);
        templateDir.GetComponent<GridLayoutGroup>().spacing = new Vector2(30, 30);
    }

    /// <summary>
    /// The title text before the first "(" names the product in both the success and failure
    /// messages. On success the ids are checked as gold, time, then car, which differs from the
    /// gold, car, time order in getStore.
    /// </summary>
    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
        string[] parametreBabe = result.product.Title.Split('(');
        if (result.isSuccess) {
            int gold = 0;
            if (result.product.id.Contains("gold")) {
                // The amount comes from the id, not the title. For example, "ngold_500" grants
                // 500, or 1000 while multiPurcashe is 1, and is passed to todayReward with a
                // second argument of 4.
                gold = int.Parse(result.product.id.Replace("ngold_", string.Empty));
                if (PlayerPrefs.GetInt("multiPurcashe") == 1) {
                    gold = gold * 2;
                }
                unityAdsME.Instance.todayReward(gold, 4);
            } else if (result.product.id.Contains("time")) {
                PlayerPrefs.SetInt("unTime", 1);
            } else if (result.product.id.Contains("car")) {
                PlayerPrefs.SetInt("fullCar", 1);
                openAllCar();
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Appending the current time to the product id gives each purchase its own tag key,
            // with the price as the value.
            dict.Add(result.product.id + "_" + DateTime.Now.ToString(), result.product.ActualPriceBrivalix);
            dict.Add("Buyer", "true");
            OneSignal.SendTags(dict);
            new MobileNativeMessage(mainLang.gL("pSuccessTop", "Purchase Successful!"), mainLang.gL("pSuccessText", "Product xx Purchase Successful!").Replace("xx", parametreBabe[0].Trim()));
        } else {
            new MobileNativeMessage(mainLang.gL("pFailedTop", "Purchase Failed!"), mainLang.gL("pFailedText", "Product xx Purchase Failed!").Replace("xx", parametreBabe[0].Trim()));
        }
        // Runs after both success and failure, so the loading panel is always hidden and the
        // LateUpdate watchdog resumes.
        loadingStore.gameObject.SetActive(false);
        productLoad = false;
    }

    /// <summary>
    /// Subscribed by demoyuBitir when the manager is not yet initialized. On failure it retries
    /// demoyuBitir after 0.5 seconds through Invoke by method name.
    /// </summary>
    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
        if (result.isSuccess) {
            demoyuBitir();
        } else {
            Invoke("demoyuBitir", 0.5f);
        }
    }

    /// <summary>
    /// Unlocks cars by setting keys "shopCar0" through "shopCar9" to 1, and sets "fullCar" again
    /// even though the purchase handler already set it.
    /// </summary>
    void openAllCar()
    {
        int carCount = 10;

        string carPref = "shopCar";
        PlayerPrefs.SetInt("fullCar", 1);
        for (int i = 0; i < carCount; i++)
        {
           PlayerPrefs.SetInt(carPref + i, 1);
        }
    }

    /// <summary>
    /// Unlike demoyuBitir, this entry point forces the loading panel visible before setting its
    /// text and reloading.
    /// </summary>
    public void demoyuBitir2() {
        loadingStore.gameObject.SetActive(true);
        loadingStore.gameObject.GetComponentInChildren<Text>().text = mainLang.gL("loadingStore", "Please Wait...\n\n Loading Store..");
        demoyuBitir();
    }

    /// <summary>
    /// Reloads the whole store. Timed offers are expired first: once the current Unix time reaches
    /// the number stored in the matching *_time string, the offer keys are deleted. Int64.Parse
    /// throws if that time string is missing or not numeric.
    /// </summary>
    public void demoyuBitir() {
        if (mainLang.Instance != null && loadingStore.gameObject.GetComponentInChildren<Text>() != null) {
            loadingStore.gameObject.GetComponentInChildren<Text>().text = mainLang.gL("loadingStore", "Please Wait...\n\n Loading Store..");
        }
        if (PlayerPrefs.HasKey("multiPurcashe")) {
            if (oneSignalService.ConvertToUnixTime(DateTime.Now) >= Int64.Parse(PlayerPrefs.GetString("multiPurcashe_time"))) {
                PlayerPrefs.DeleteKey("multiPurcashe_time");
                PlayerPrefs.DeleteKey("multiPurcashe");
            }
        }
        if (PlayerPrefs.HasKey("discount")) {
            if (oneSignalService.ConvertToUnixTime(DateTime.Now) >= Int64.Parse(PlayerPrefs.GetString("discount_time"))) {
                PlayerPrefs.DeleteKey("discount_time");
                PlayerPrefs.DeleteKey("discount");
                PlayerPrefs.DeleteKey("discount_limit");
            }
        }
        templateDir.GetComponent<GridLayoutGroup>().enabled = false;
        loadingStore.gameObject.SetActive(true);
        if (mainLang.Instance != null && loadingStore.gameObject.GetComponentInChildren<Text>() != null) {
            loadingStore.gameObject.GetComponentInChildren<Text>().text = mainLang.gL("loadingStore", "Please Wait...\n\n Loading Store..");
        }
        // When the manager is not initialized, this only subscribes and starts Init, and the store
        // is built later from OnBillingConnectFinishedAction.
        if (!UM_InAppPurchaseManager.instance.IsInited) {
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.instance.Init();
        } else {
            // Destroy takes effect at the end of the frame, so the old tiles are still children of
            // templateDir while getStore adds the new ones.
            foreach (Transform trans in templateDir) {
                Destroy(trans.gameObject);
            }
            foreach (UM_InAppProduct product in UM_InAppPurchaseManager.instance.InAppProducts) {
                // Runs for every product before getStore checks IsProductPurchased for each of
                // them.
                UM_InAppPurchaseManager.instance.DeleteNonConsumablePurchaseRecord(product);
            }
            myOrigin = unityAdsME.origin;
            getStore();
        }
    }

    void Update() {
        if (myOrigin == null) {
            // Falls back to a scene search whenever no unityAdsME has been assigned yet.
            myOrigin = FindObjectOfType(typeof(unityAdsME)) as unityAdsME;
        }
        // Recomputes the grid with the same formula as Start whenever sizer is still 0.
        if (sizer == 0) {
            sizer = (Screen.height / 3) - 50;
            if (sizer > 350) {
                sizer = 350;
            }
            templateDir.GetComponent<GridLayoutGroup>().cellSize = new Vector2(sizer, sizer);
            templateDir.GetComponent<GridLayoutGroup>().spacing = new Vector2(30, 30);
            if (mainLang.Instance != null && loadingStore.gameObject.GetComponentInChildren<Text>() != null) {
                loadingStore.gameObject.GetComponentInChildren<Text>().text = mainLang.gL("loadingStore", "Please Wait...\n\n Loading Store..");
            }
        }
    }

    void LateUpdate() {
        // frameCount also grows while the panel is hidden. If the panel reappears after more than
        // 200 frames have been counted, the reload fires on that first frame.
        if (!productLoad) {
            frameCount++;
            if (loadingStore.gameObject.activeInHierarchy && frameCount > 200) {
                demoyuBitir();
                frameCount = 0;
            }
            // Any child in the grid is taken to mean the store has loaded, so the panel is hidden
            // and the grid shown. This includes old tiles whose Destroy is still pending.
            if (templateDir.childCount > 0 && loadingStore.gameObject.activeInHierarchy) {
                loadingStore.gameObject.SetActive(false);
                templateDir.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Deactivates only this object; no scene is loaded.
    /// </summary>
    public void Cancel() {
        transform.gameObject.SetActive(false);
    }
}
