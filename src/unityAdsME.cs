/*
 * Runs a rewarded-ad controller that lives across scenes. It checks Unity Ads, Chartboost and
 * Vungle, picks one ready network at random, and offers the player 150 gold through an animated
 * button. Update drives timers that call checkOperattion. The first call initializes the networks
 * through startTomeS, and later calls run getZones, which fills okService and sets adType and
 * adsView. getFreeCoin plays the chosen ad, and reward outcomes from the Unity Ads result
 * callback, Chartboost delegates and Vungle event lambdas reach the static getCoin. getCoin counts
 * the view, logs an analytics event and clears the offer state. The static origin, _this, showme
 * and waitForSync fields let these static and event paths reach the live instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine.Advertisements;


public class unityAdsME : MonoBehaviour
{
    #region Default Settings

    /// <summary>
    /// Today's date as a day-month-year string, compared with the "dateTime" PlayerPrefs entry to
    /// detect a new day; Start recomputes it.
    /// </summary>
    private string dateTime = DateTime.Now.ToString("dd-MM-yyyy");

    [Header("Default Settings")]
    public bool adsView;

    public RectTransform buttonTyper;
    public RectTransform popupTransform;

    public RectTransform topBar;
    public Text getFree;

    public bool startToMe;

	/// <summary>
	/// Network picked by getZones; typer.None means no offer. getFreeCoin branches on it, and
	/// getCoin uses it to choose which daily counter to increment.
	/// </summary>
	public typer adType;

    /// <summary>
    /// Holds typer names (via ToString) of networks found ready in the current getZones pass;
    /// cleared at the start of each pass and in getCoin, and each network is added at most once per
    /// pass.
    /// </summary>
    public List<string> okService = new List<string>();

    public trackingService trackingEvents;

    public bool debugMode;

    /// <summary>
    /// Seconds of unscaled time since the last timed checkOperattion; compared against
    /// frameLimitTemp in Update.
    /// </summary>
    private float frameCount;

    public float frameLimit = 1f;

    /// <summary>
    /// Effective polling interval: equal to frameLimit except in the game level, where it is five
    /// times frameLimit, e.g. 1 becomes 5 seconds.
    /// </summary>
    private float frameLimitTemp = 1f;

    public goldSystem myGoldSystem; 

    public bool inGameShow;

    /// <summary>
    /// True while the reward-collected popup is up; set by getCoin(true) and cleared only by
    /// getCoin(false).
    /// </summary>
    public bool popupStatus;

    public bool inGameMode;

    public Transform collectGoldText;

    public string currentLevel = string.Empty;

    public float resetTime = 25f;

    /// <summary>
    /// Countdown that forces an extra checkOperattion when it reaches zero, independent of
    /// frameCount, then restarts from resetTime.
    /// </summary>
    private float resetTimeTemp = 25f;

	/// <summary>
	/// Daily view count for Unity Ads; getZones and startTomeS use it only while it is at most 10.
	/// The Chartboost limit is 5 and the Vungle limit is 13.
	/// </summary>
	public prefList unityAdCount;

    #endregion

    #region Chartboost Settings
    [Header("ChartBoost Settings")]
    public string chartBoostAppId;
    public string chartBoostAppSig;

	public prefList chartBoostCount;
	public UnityEngine.RectTransform moreApp;

    /// <summary>
    /// Set by SetupDelegates once Chartboost reports itself initialized and cleared in OnDisable;
    /// while false, getZones requests Chartboost caches instead of offering Chartboost.
    /// </summary>
    public bool chartboostSetup;

    /// <summary>
    /// Set when Chartboost reports a completed rewarded video and reset at the start of every
    /// getZones pass; the close and dismiss handlers read it to decide between a rewarded and an
    /// unrewarded getCoin.
    /// </summary>
    public bool chartBoostComp;

    #endregion
    #region VungleSettings Settings
    [Header("VungleSettings Settings")]
    public string VungleAndroid;

    public string VungleIos;

    public prefList VungleCount;
    /// <summary>
    /// Becomes true only when Vungle raises its cached-ad event; until then getZones calls
    /// heyZapGet on each pass instead of asking Vungle for an ad.
    /// </summary>
    public static bool vungleInit = false;

    #endregion

    #region UnityAd Settings
    [Header("UnityAd Settings")]

    public string unityAdZone = "rewardedVideo";

    public string unityAdGameId = string.Empty;

    #endregion

    /// <summary>
    /// True between the Chartboost More Apps display and close callbacks; Start resets it.
    /// </summary>
    public static bool showMoreApps = false;
    #region Internal Controll
    public static unityAdsME Instance { get; private set; }

    /// <summary>
    /// Instance that getCoin and the Vungle lambdas operate on; OnEnable sets it from Instance, and
    /// targetChecker falls back to a scene search.
    /// </summary>
    public static unityAdsME origin;

    /// <summary>
    /// Game object whose parent Animator getCoin drives when it shows the reward popup.
    /// </summary>
    public static GameObject _this;

    /// <summary>
    /// True from a reward or Chartboost display until getCoin(false); while set, getZones and the
    /// button re-show in checkOperattion are blocked.
    /// </summary>
    public static bool waitForSync;

    /// <summary>
    /// Singleton kept across scenes. A duplicate created by a scene reload destroys itself before
    /// touching the static references here; its OnEnable still runs, so origin is taken from Instance.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
            Destroy(this);
            return;
        }

        // Working timers start from the inspector values; Update and OnLevelWasLoaded later reset
        // them to these same sources.
        _this = this.gameObject;
        resetTimeTemp = resetTime;
        frameLimitTemp = frameLimit;
        // Asks Chartboost to cache an interstitial for each location that lacks one. The same
        // block runs in OnEnable, Start and SetupDelegates and only acts when the SDK is
        // initialized.
        if (ChartboostSDK.CBExternal.checkInitialized())
        {
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
            }
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.GameScreen))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.GameScreen);
            }
        }
    }

    private void OnEnable()
    {
        // Runs on every enable: 30 fps with vsync off and no antialiasing, plus the screen is kept
        // awake.
        Application.targetFrameRate = 30;

        #region AD config

        QualitySettings.vSyncCount = 0;

		QualitySettings.antiAliasing = 0;

		#endregion

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		targetChecker();
		// When the main menu scene shows a sub-page, MainMenuScript.nowPage replaces the scene
		// name. For example, scene "MainMenu" with page "Shop" gives "Shop", so checkOperattion
		// then only closes offers.
		currentLevel = MadLevelManager.MadLevel.currentLevelName;
		if (currentLevel == "MainMenu" && MainMenuScript.nowPage != "MainMenu") {
			currentLevel = MainMenuScript.nowPage;
		}

		origin = Instance;

		// Delays SDK startup by 0.05 s when online and not yet started; startTomeS repeats the
		// startToMe check before initializing.
		if(internetControl.otherInternet() && !startToMe) {
			Invoke ("startTomeS", 0.05f);
		}

        if (ChartboostSDK.CBExternal.checkInitialized())
        {
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
            }
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.GameScreen))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.GameScreen);
            }
        }
	}
    #endregion

    private void Start () {
        if (ChartboostSDK.CBExternal.checkInitialized())
        {
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
            }
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.GameScreen))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.GameScreen);
            }
        }
        showMoreApps = false;
        
		dateTime = System.DateTime.Now.ToString("dd-MM-yyyy");

		// On a new day, checkReward resets the counters after 0.1 s; on the same day, each counter
		// is reloaded from its own PlayerPrefs key.
		if (dateTime != PlayerPrefs.GetString ("dateTime")) {
			Invoke("checkReward",0.1f);
		} else {
			unityAdCount.setCount (PlayerPrefs.GetInt(unityAdCount.getPref()));
			chartBoostCount.setCount (PlayerPrefs.GetInt(chartBoostCount.getPref()));
			VungleCount.setCount (PlayerPrefs.GetInt(VungleCount.getPref()));
		}
	}

	/// <summary>
	/// Rechecks the day, zeroes all three counters and stores today's date. It grants a 150 to 249
	/// gold welcome reward when "freeGold" is absent at that point, and then removes "freeGold"
	/// whichever branch ran.
	/// </summary>
	private void checkReward() {
		if (dateTime != PlayerPrefs.GetString ("dateTime")) {
			/* reset counter */
			unityAdCount.setCount (0);
			chartBoostCount.setCount (0);
			VungleCount.setCount (0);

			// do once every day
			PlayerPrefs.SetString ("dateTime", dateTime);
			if(!PlayerPrefs.HasKey("freeGold")){ /* if first install give gi and welcome */
				// Integer Random.Range excludes the upper bound, so the amount is 150 to 249.
				todayReward(UnityEngine.Random.Range (150, 250));
			}
		}
		if (PlayerPrefs.HasKey ("freeGold")) {
			PlayerPrefs.DeleteKey ("freeGold");
		}
	}



	/// <summary>
	/// Fills any null references by searching the scene; FindObjectOfType returns the first active
	/// match it finds.
	/// </summary>
	private void targetChecker() {
		if (_this == null) {
			_this = this.transform.gameObject;
		}
		
		if (myGoldSystem == null) {
				myGoldSystem = FindObjectOfType (typeof(goldSystem)) as goldSystem;
		}
		if (trackingEvents == null) {
				trackingEvents = FindObjectOfType (typeof(trackingService)) as trackingService;
		}
		if (origin == null) {
				origin = FindObjectOfType (typeof(unityAdsME)) as unityAdsME;
		}
	}

    /// <summary>
    /// Opens the shop through MainMenuScript when one is in the scene; otherwise it loads the
    /// "Shop" scene by name.
    /// </summary>
    public void heyzapTest2()
    {
        /* lets use go to store for testing */
        MainMenuScript result = FindObjectOfType(typeof(MainMenuScript)) as MainMenuScript;
        if(result == null)
        {
            MadLevelManager.MadLevel.LoadLevelByName("Shop");
       } else
        {
             result.Shop();
          }
        }


    public void getZones(){
		// No new pass while an ad is on screen, an offer is pending, a network is chosen, the
		// popup is open or a reward is waiting for sync.
		if(showme || adsView || (adType != typer.None) || popupStatus || waitForSync) {
			return;// if ad view open, no need anything
		}

        okService.Clear();
        chartBoostComp = false;


		/* Bu resetlenecek ilk degerine */
		int myGold = 0;

		inGameShow = false;

		// Vungle is queried only after it has cached an ad; before that, each pass retries its
		// initialization.
		if (vungleInit) {
			if (VungleCount.getCount () <= 13) {
				if (Vungle.isAdvertAvailable () == true) {
					okService.Add (typer.Vungle.ToString ());
				}
			}
		} else {
			heyZapGet ();
		}
		

        // If Unity Ads is not initialized, this pass only starts initialization and readiness is
        // checked on a later pass.
        if (UnityEngine.Advertisements.Advertisement.isInitialized)
        {
			if (unityAdCount.getCount () <= 10) {
				if (UnityEngine.Advertisements.Advertisement.IsReady (unityAdZone)) {
					okService.Add (typer.UnityAd.ToString ());
				}
			}
        }
        else
        {
            UnityEngine.Advertisements.Advertisement.Initialize(unityAdGameId);
        }

		// Chartboost is offered when under its daily limit with a rewarded video cached.
		// Otherwise, if setup is not done, missing ad types are requested. If the SDK is down, it
		// is initialized and the delegates are wired.
		if(ChartboostSDK.CBExternal.checkInitialized()) {
			if(chartBoostCount.getCount() <= 5 && ChartboostSDK.Chartboost.hasRewardedVideo(CBLocation.Default)) {
				okService.Add (typer.ChartBoost.ToString ());
			} else if(chartboostSetup == false) {
				if(!ChartboostSDK.Chartboost.hasRewardedVideo(CBLocation.Default)) {
					ChartboostSDK.Chartboost.cacheRewardedVideo(CBLocation.Default);
				}

				if(!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default)) {
					ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
				}

                if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.GameScreen))
                {
                    ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.GameScreen);
                }

                if (!ChartboostSDK.Chartboost.hasMoreApps(CBLocation.Default)) {
					ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
				}
			}
		} else {
			ChartboostSDK.CBExternal.init();
			if(chartboostSetup == false) {
				SetupDelegates();
			}
		}

		if (okService.Count > 0) {
			// Integer Random.Range picks each ready network with equal chance, e.g. okService
			// ["Vungle","UnityAd"] yields index 0 or 1; every network pays 150 gold.
			int randomType = UnityEngine.Random.Range (0, okService.Count);


			if (okService [randomType] == typer.ChartBoost.ToString()) {
				myGold = 150;
				adType = typer.ChartBoost;
				adsView = true;
            } else if (okService [randomType] == typer.UnityAd.ToString()) {
                myGold = 150;
                adType = typer.UnityAd;
                adsView = true;
            } else if (okService [randomType] == typer.Vungle.ToString()) {
                    myGold = 150;
                    adType = typer.Vungle;
                    adsView = true;
                }
        }
        // If the gold panel's parent is active, the button is shown with its animation. Otherwise,
        // as in the game level where OnLevelWasLoaded hides that panel, the offer is only flagged
        // with inGameShow.
        if (adsView == true && adType != typer.None){
			/* if user in game open this */
			if(myGoldSystem.transform.parent.gameObject.activeInHierarchy) {
				this.GetComponentInParent<Animator> ().SetBool ("freeCoin", true); 
				buttonTyper.gameObject.SetActive(true);
			} else {
				/* to fix empty map problem */
				myGold = 150;
				inGameShow = true;
			}
			/* Now we make animation */
			myGoldSystem.pgoldCount = myGold;
			string fixedRossa = mainLang.gL ("defaultToday", "Congratulations! You Won xx Gold!").Replace ("xx", myGold.ToString ());
			getFree.text = mainLang.gL ("freeGoldButton", "Earn Free xx Gold!").Replace ("xx", myGold.ToString ());
			collectGoldText.GetComponent<Text> ().text = fixedRossa;
		}
    }

	/// <summary>
	/// Grants gold without an ad: it shows the button and popup text, then calls getCoin(true)
	/// right away. With adType None, that call sets the popup state but skips counters and
	/// analytics. The today value picks the message; 3 derives an invitation count as golCount/150,
	/// e.g. 450 gives 3, and unlisted values keep the defaultToday text.
	/// </summary>
	public void todayReward(int golCount,int today = 0) {
			this.GetComponentInParent<Animator> ().SetBool ("freeCoin", true); 
			buttonTyper.gameObject.SetActive(true);
		myGoldSystem.pgoldCount = golCount;
		string fixedRossa = mainLang.gL ("defaultToday", "Congratulations! You Won xx Gold!").Replace ("xx", golCount.ToString ());
		if (today == 1 || today == 2) {
			fixedRossa = mainLang.gL ("oneTwoToday", "Congratulations! You Won xx Gold Gift!").Replace ("xx", golCount.ToString ());
		} else if (today == 3) {
			fixedRossa = mainLang.gL ("threeToday", "Congratulations! yy Invitations Sent! You won xx Gold Gift!").Replace ("yy", (golCount / 150).ToString ()).Replace ("xx", golCount.ToString ());
		} else if (today == 4) {
			fixedRossa = mainLang.gL ("fourToday", "Congratulations! xx was purchased!").Replace ("xx", golCount.ToString ());
		} else if (today == 0) {
			fixedRossa = mainLang.gL ("zeroToday", "Congratulations! Today Awards xx gold!").Replace ("xx", golCount.ToString ());
		}
		collectGoldText.GetComponent<Text> ().text = fixedRossa;
		getCoin (true);
		if (today == 1) {
/* do not charge for new players */
			PlayerPrefs.DeleteKey("freeGold");
		}
	}

	/// <summary>
	/// True only on the main menu while a Chartboost interstitial is cached for the default
	/// location.
	/// </summary>
	public bool getStartVideo() {
		
		if (currentLevel == "MainMenu") {/* this is not really test, we check when mainmenu load that have video ad or not*/
            if (ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default))
                return true;
        }

        return false;

	}


	/// <summary>
	/// In the shop, it only closes any offer via getCoin(false). Elsewhere, the first call runs
	/// startTomeS. Later calls run getZones when idle and at least one SDK is initialized, and
	/// outside game mode they re-show the button for a pending offer that was hidden.
	/// </summary>
	private void checkOperattion() {
		if (currentLevel != "Shop") {
			if (startToMe == false) {
				startTomeS ();
				frameCount = 0;
			} else {
					if (showme == false && adsView == false && adType == typer.None && popupStatus == false && waitForSync==false) {
						if (UnityEngine.Advertisements.Advertisement.isInitialized || ChartboostSDK.CBExternal.checkInitialized () || vungleInit) {
							getZones ();
						}
					}

					if (!inGameMode) {
						if (adType != typer.None) {
							if (adsView == true && showme == false && popupStatus == false && waitForSync==false && buttonTyper.gameObject.activeInHierarchy == false) {
								this.GetComponentInParent<Animator> ().SetBool ("freeCoin", true); 
								buttonTyper.gameObject.SetActive(true);
							}
						}
					}
				}
		} else {
			getCoin (false);
		}
		frameCount = 0;
	}

	/// <summary>
	/// Both timers stop while offline. Unscaled time keeps them running when timeScale is 0.
	/// </summary>
	private void Update() {
		if(!internetControl.otherInternet()) {
			return; /* if we don't have internet don't work for nothing */
		}
        frameCount += Time.unscaledDeltaTime;
        if (frameCount >= frameLimitTemp) {
            checkOperattion();
			frameCount = 0;
        }
        // The More Apps button appears on the main menu once Chartboost has it cached after
        // startup and is hidden on other levels; otherwise a More Apps cache is requested when
        // none is ready.
        if (currentLevel == "MainMenu" && ChartboostSDK.CBExternal.checkInitialized() && ChartboostSDK.Chartboost.hasMoreApps(CBLocation.Default) && startToMe && !moreApp.gameObject.activeSelf)
        {
            moreApp.gameObject.SetActive(true);
        } else if(currentLevel != "MainMenu" && moreApp.gameObject.activeSelf)
        {
            moreApp.gameObject.SetActive(false);
        } else if (!ChartboostSDK.Chartboost.hasMoreApps(CBLocation.Default))
        {
            ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
        }

        /* For Back Error Force Reset Time */
        resetTimeTemp -= Time.unscaledDeltaTime;
        if (resetTimeTemp <= 0)
        {
            checkOperattion();
            resetTimeTemp = resetTime;
        }
    }

	/// <summary>
	/// Runs 0.05 s after scene 0 loads once startup has happened. It shows More Apps or requests
	/// its cache, reactivates the gold panel and Animator, closes any offer state and preloads an
	/// interstitial.
	/// </summary>
	private void firstStart() {
        if (Application.loadedLevel == 0 && ChartboostSDK.CBExternal.checkInitialized() && ChartboostSDK.Chartboost.hasMoreApps(CBLocation.Default) && startToMe && !moreApp.gameObject.activeSelf)
        {
            moreApp.gameObject.SetActive(true);
        }
        else
        {
            ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
        }

        if (!myGoldSystem.transform.parent.gameObject.activeInHierarchy) { /* we can delete this line if main menu got animation && we knows not work topBar */
			myGoldSystem.transform.parent.gameObject.SetActive (true);
		}
        GetComponent<Animator>().enabled = true;
        inGameShow = false;
        getCoin (false);
        UM_AdManager.LoadInterstitialAd();
	}

    /// <summary>
    /// Every scene load clears showme and adType and recomputes currentLevel the same way OnEnable
    /// does; level numbers select the per-scene UI setup below.
    /// </summary>
    private void OnLevelWasLoaded (int level) {
		showme = false;
		adType = typer.None;
		currentLevel = MadLevelManager.MadLevel.currentLevelName;
		if (currentLevel == "MainMenu" && MainMenuScript.nowPage != "MainMenu") {
			currentLevel = MainMenuScript.nowPage;
		}

		inGameMode = false;
        // Sorting order 2 normally and 20 in the game level, so this canvas draws above canvases
        // with lower orders there.
        this.GetComponent<Canvas>().sortingOrder = 2;

		if (!topBar.gameObject.activeInHierarchy) {
			topBar.gameObject.SetActive (true); /* we make this sure if user getout ingame or open it again */
		}
		targetChecker ();

		Time.timeScale = 1f;

        frameLimitTemp = frameLimit;

        if (level != 0)
        {
            moreApp.gameObject.SetActive(false);
        }

        if (level == 0 && startToMe == true) {
			/* very first start we got this! */
			Invoke("firstStart",0.05f);
		} else if (level == 1) { /* Main menu */
			myGoldSystem.transform.parent.gameObject.SetActive (false);
			buttonTyper.gameObject.SetActive (false);
			GetComponent<Animator> ().enabled = false;

		} else if(level == 3) { /* shop */
			/* And close forced state */
			adsView = false;
			GetComponent<Animator> ().enabled = true;
			myGoldSystem.transform.parent.gameObject.SetActive (true);

		} else if(level == 2) { /* game level */
			inGameMode = true;
            // With frameLimit 1, the interval becomes 5 s and frameCount starts at 4.5, so the
            // first poll comes about 0.5 s after entering.
            frameLimitTemp = frameLimit * 5;
            frameCount = 4.5f; /* when user enter ingame, do not wait that much time for ad show up */
            this.GetComponent<Canvas>().sortingOrder = 20;
			myGoldSystem.transform.parent.gameObject.SetActive (false);
			topBar.gameObject.SetActive (false);
			buttonTyper.gameObject.SetActive (false);
		}
	}

    /// <summary>
    /// Does nothing unless GuiClassLang.replaceStatus is true. SDK initialization happens only on
    /// the first run and only for networks under their daily limits. The frameCount, startToMe,
    /// interstitial preload and getZones steps run on every call that passes the replaceStatus
    /// check.
    /// </summary>
    private void startTomeS() {
		/* make sure this not start, if init was failed for any reason */
		if (GuiClassLang.replaceStatus) {
			if (startToMe == false) {
				/* Init Start */
				if (chartBoostCount.getCount() <= 5) {
					if (!ChartboostSDK.CBExternal.checkInitialized() && ChartboostSDK.CBExternal.checkInitialized () == false) {
						ChartboostSDK.CBExternal.init ();
					}
                }
                SetupDelegates();
                    
			if (unityAdCount.getCount() <= 10) {
					if (Advertisement.isInitialized == false) {
						UnityEngine.Advertisements.Advertisement.Initialize (unityAdGameId);
					}
				}
			
			if (VungleCount.getCount () <= 13) {
				if (vungleInit == false) {
					heyZapGet ();
				}
			}
			}
			// With frameLimit 1, starting at 0.9 makes the next timed poll come about 0.1 s later
			// when reached through Invoke; checkOperattion zeroes frameCount afterwards when it is
			// the caller.
			frameCount = 0.9f; /* When user open game update ad */
			startToMe = true;
			UM_AdManager.LoadInterstitialAd ();
            getZones();
		}
	}

	/// <summary>
	/// Initializes Vungle with both platform IDs and subscribes its event lambdas; getZones calls
	/// it on each pass until vungleInit is set.
	/// </summary>
	private void heyZapGet(){
		Vungle.init (VungleAndroid, VungleIos);
		this.initializeEventHandlers ();
	}

    /// <summary>
    /// Button handler that plays the chosen network's ad. A Unity Ads result arrives in
    /// HandleShowResult. A missing Chartboost video closes the offer and returns before logging. A
    /// Vungle outcome comes from onAdViewedEvent. Each path that continues logs a zero-value event
    /// labeled with the network and hides the button.
    /// </summary>
    public void getFreeCoin()
    {
        if (adType == typer.UnityAd)
        {
			showme = true;

            ShowOptions options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };

            UnityEngine.Advertisements.Advertisement.Show(unityAdZone, options);
        } else if (adType == typer.ChartBoost)
        {
            if (Chartboost.hasRewardedVideo(CBLocation.Default)){
                Chartboost.showRewardedVideo(CBLocation.Default);
            } else
            {
                getCoin(false);
                return;
            }
        } else if (adType == typer.Vungle)
        {
			if (Vungle.isAdvertAvailable ()) {
				Vungle.playAd ();
			}
        }

		trackingEvents.instancer();

        trackingEvents.googleInstance.LogEvent(new EventHitBuilder()
  .SetEventCategory("RewardSystem")
  .SetEventAction("Gold")
  .SetEventLabel(adType.ToString())
  .SetEventValue(0));
        trackingEvents.googleInstance.DispatchHits();

        buttonTyper.gameObject.SetActive (false);
		this.GetComponentInParent<Animator> ().SetBool ("freeCoin", false);
	}

    /// <summary>
    /// Only a finished view rewards; skipped and failed views close the offer without reward.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                getCoin(true);
                break;
            case ShowResult.Skipped:
                getCoin(false);
                break;
            case ShowResult.Failed:
                getCoin(false);
                break;
        }
    }

	/// <summary>
	/// Static so SDK callbacks can call it. The true path opens the popup, sets waitForSync,
	/// increments the shown network's counter, logs pgoldCount and reads all three counters back
	/// from their PlayerPrefs keys. popupStatus and waitForSync stay set until a later
	/// getCoin(false). Both paths clear the offer state.
	/// </summary>
	public static void getCoin(bool status) {
        if (status == true)
        {
			_this.GetComponentInParent<Animator> ().SetBool ("popupStatus", true);
			origin.popupStatus = true;
			waitForSync = true;
			if (origin.adType == typer.UnityAd) {
				origin.unityAdCount.addCount ();
			} else if (origin.adType == typer.ChartBoost) {
				origin.chartBoostCount.addCount ();
			} else if (origin.adType == typer.Vungle) {
				origin.VungleCount.addCount ();
			}
			if (origin.adType != typer.None) {
				origin.trackingEvents.instancer ();
				origin.trackingEvents.googleInstance.LogEvent (new EventHitBuilder ()
					.SetEventCategory ("RewardSystem")
					.SetEventAction ("Gold")
					.SetEventLabel (origin.adType.ToString ())
					.SetEventValue (origin.myGoldSystem.pgoldCount));
				origin.trackingEvents.googleInstance.DispatchHits ();

				origin.unityAdCount.setCount (PlayerPrefs.GetInt(origin.unityAdCount.getPref ()));
				origin.chartBoostCount.setCount (PlayerPrefs.GetInt(origin.chartBoostCount.getPref ()));
				origin.VungleCount.setCount (PlayerPrefs.GetInt(origin.VungleCount.getPref ()));
			}
        }
        else
        {
			waitForSync = false;
			// In game mode, the popupStatus animator flag is left as is on the closing path; only
			// the field is cleared.
			if (!Instance.inGameMode) {
				Instance.GetComponentInParent<Animator> ().SetBool ("popupStatus", false);
			}
			origin.popupStatus = false;
		}
		origin.okService.Clear ();
		showme = false;
        origin.adType = typer.None;
		origin.adsView = false;
		origin.buttonTyper.gameObject.SetActive (false);
		origin.inGameShow = false;
	}


	/// <summary>
	/// Shows a toast only when debugMode is on for origin.
	/// </summary>
	public static void BrivalixDebug(string myMessage) {
        if (origin.debugMode)
        {
            AndroidToast.ShowToastNotification(myMessage);
        }
    }

    #region VungleSDK
    /// <summary>
    /// Rewards only on success; a failed result changes nothing.
    /// </summary>
    void OnV4VCResult(bool success,string name,int amount)
    {
        if (success)
        {
            getCoin(success);
        }
    }
    #endregion


    #region chartboost
    /// <summary>
    /// Turns on auto-caching. When the SDK is initialized, it requests missing ad types and marks
    /// setup as done; delegates are subscribed either way. Interstitial display and dismiss reuse
    /// the rewarded-video handlers, so an interstitial sets the same playing flags and rewards only
    /// if chartBoostComp is set.
    /// </summary>
    void SetupDelegates()
    {
        Chartboost.setAutoCacheAds(true);
        if (ChartboostSDK.CBExternal.checkInitialized())
        {
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
            }
            if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.GameScreen))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.GameScreen);
            }
            if (!ChartboostSDK.Chartboost.hasRewardedVideo(CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheRewardedVideo(CBLocation.Default);
            }
            if (!ChartboostSDK.Chartboost.hasMoreApps(CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
            }
            chartboostSetup = true;

        }
        
        // Set delegates
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissRewardedVideo; /* same thing */
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayRewardedVideo;

        Chartboost.didFailToLoadMoreApps  += didFailToLoadMoreApps;
        Chartboost.didCloseMoreApps       += didCloseMoreApps;
        Chartboost.didClickMoreApps       += didClickMoreApps;
        Chartboost.didCacheMoreApps       += didCacheMoreApps;
        Chartboost.didDisplayMoreApps     += didDisplayMoreApps;


		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

// Caching Callbacks
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
	}
    #region chartboostremove
    /// <summary>
    /// Unsubscribes the Chartboost handlers and clears chartboostSetup, so the next getZones pass
    /// treats Chartboost as not set up.
    /// </summary>
    void OnDisable () {
        // Remove event handlers
		Chartboost.didFailToLoadMoreApps  -= didFailToLoadMoreApps;
		Chartboost.didCloseMoreApps       -= didCloseMoreApps;
		Chartboost.didClickMoreApps       -= didClickMoreApps;
		Chartboost.didCacheMoreApps       -= didCacheMoreApps;
		Chartboost.didDisplayMoreApps     -= didDisplayMoreApps;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		 Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.didDisplayInterstitial -= didDisplayRewardedVideo;

		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissRewardedVideo;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		
		chartboostSetup = false;
	}
    #endregion
// Video
	void didDisplayRewardedVideo( CBLocation location ) {
		showme = true;
		adsView = true;
		waitForSync = true;
	}

	void didFailToLoadInterstitial( CBLocation location, CBImpressionError error ) {
		if(!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.Default)) {
			ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
		}
        if (!ChartboostSDK.Chartboost.hasInterstitial(CBLocation.GameScreen))
        {
            ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.GameScreen);
        }
    }
	
	void didFailToLoadMoreApps( CBLocation location, CBImpressionError error ) {
		ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
		moreApp.gameObject.SetActive(false);
	}

	void didCloseMoreApps( CBLocation location ) {
		trackingEvents.instancer();
		trackingEvents.googleInstance.LogEvent (new EventHitBuilder()
			.SetEventCategory ("MoreApp")
			.SetEventAction ("Close")
			.SetEventLabel("ChartBoost")
			.SetEventValue (0));

        showMoreApps = false;
    }

	void didClickMoreApps( CBLocation location ) {
		trackingEvents.instancer();
		trackingEvents.googleInstance.LogEvent (new EventHitBuilder()
			.SetEventCategory ("MoreApp")
			.SetEventAction ("Click")
			.SetEventLabel("ChartBoost")
			.SetEventValue (0));
	}

	void didDisplayMoreApps( CBLocation location ) {
		trackingEvents.instancer();
		trackingEvents.googleInstance.LogEvent (new EventHitBuilder()
			.SetEventCategory ("MoreApp")
			.SetEventAction ("Open")
			.SetEventLabel("ChartBoost")
			.SetEventValue (0));
        showMoreApps = true;
    }

	/// <summary>
	/// A dismiss rewards only after completion; an incomplete view is closed by
	/// didCloseRewardedVideo.
	/// </summary>
	void didDismissRewardedVideo( CBLocation location ) {
		if(chartBoostComp) {
			getCoin(true);
		}
	}

	/// <summary>
	/// For example, a fully watched video has already set chartBoostComp and gets getCoin(true),
	/// while one closed early gets getCoin(false).
	/// </summary>
	void didCloseRewardedVideo( CBLocation location ) {
		if(chartBoostComp) {
			getCoin(true);
		} else {
			getCoin(false);
		}
	}

	/// <summary>
	/// Re-caches the same location and restores normal time scale after the interstitial.
	/// </summary>
	void didCloseInterstitial( CBLocation location ) {
		ChartboostSDK.Chartboost.cacheInterstitial(location);
		Time.timeScale = 1f;
    }
	
	/// <summary>
	/// Marks the view as complete for the close and dismiss handlers, and requests the next video
	/// right away.
	/// </summary>
	void didCompleteRewardedVideo( CBLocation location, int reward ) {
		chartBoostComp = true;
		ChartboostSDK.Chartboost.cacheRewardedVideo(CBLocation.Default);
	}

	/// <summary>
	/// The button is shown only when the cache finishes while on the main menu.
	/// </summary>
	void didCacheMoreApps( CBLocation location ) {
		if(currentLevel == "MainMenu") {
			moreApp.gameObject.SetActive(true);
		}
	}

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        ChartboostSDK.Chartboost.cacheRewardedVideo(CBLocation.Default);
    }
    #region chartboostmore
        /// <summary>
        /// Shows More Apps if cached; otherwise it requests a cache and hides the button until
        /// didCacheMoreApps shows it again.
        /// </summary>
        public void showMoreapp()
    {
        if (Chartboost.hasMoreApps(CBLocation.Default))
        {
            Chartboost.showMoreApps(CBLocation.Default);
        } else
        {
            ChartboostSDK.Chartboost.cacheMoreApps(CBLocation.Default);
            moreApp.gameObject.SetActive(false);
        }
    }
    #endregion
    void didCacheRewardedVideo(CBLocation location) {
	}

    void didCacheInterstitial(CBLocation location) {
	}

    #endregion
    #region vungle

    /// <summary>
    /// True while an ad is on screen. getFreeCoin, the Vungle start event and the Chartboost
    /// display handler set it; getCoin and OnLevelWasLoaded clear it.
    /// </summary>
    public static bool showme = false;
    //this must be initialized
    private void initializeEventHandlers()
    {
        // The start event marks the ad as playing. A view rewards only when the watched time
        // reaches the full duration, e.g. 29.5 of 30 s gives nothing. The cached-ad event enables
        // Vungle in getZones.
        Vungle.onAdStartedEvent += () =>
        {
            showme = true;
            origin.adsView = true;
        };

        Vungle.onAdEndedEvent += () =>
        {
        };

        Vungle.onAdViewedEvent += (double timeWatched, double totalDuration) =>
        {
            if (timeWatched >= totalDuration)
            {
                getCoin(true);
                //reward the user for watching the ad to completion
            }
        };
        Vungle.onCachedAdAvailableEvent += () =>
        {
            vungleInit = true;
        };
    }
    #endregion
}
