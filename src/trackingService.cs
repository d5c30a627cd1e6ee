/*
 * Runs as a singleton that persists across scenes and wraps Google Analytics, ads setup and
 * PlayerPrefs defaults. OnEnable initializes ads and seeds keys; Start opens the analytics session
 * and expires timed offers. Scene loads, focus changes, quit and finishLevel then report to the
 * tracker, calling instancer first so googleInstance is fetched if unassigned.
 */
using UnityEngine;
using System;
using MadLevelManager;

public class trackingService : MonoBehaviour {
    
    public static trackingService Instance
    {
        get; private set;
    }

    public GoogleAnalyticsV4 googleInstance;
    /// <summary>
    /// Static flag set once a focus loss has been logged. It makes each loss and regain get
    /// reported only once, in alternation.
    /// </summary>
    public static bool oldPause = false;
    public bool internetCheck = false;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            Destroy(this);
        }
    }

    void OnEnable()
    {
        UM_AdManager.Init();
        UM_AdManager.LoadInterstitialAd();
        if (!PlayerPrefs.HasKey("unTime"))
        {
            PlayerPrefs.SetInt("unTime", 0);
        }
        if (!PlayerPrefs.HasKey("freeModeGem")) {
          PlayerPrefs.SetInt("freeModeGem", 0);
        }
        // Cleared on every enable, so the store's Back falls back to MainMenu until a page is
        // stored.
        PlayerPrefs.SetString("oldPage", string.Empty);
    }

    void Start()
    {
        googleInstance.StartSession();
        googleInstance.SetOnTracker(Fields.SCREEN_NAME, MadLevel.currentLevelName);
        // Applies the same expiry rule as the store: an offer is removed once the current Unix
        // time reaches its stored *_time value, and Int64.Parse throws if that value is missing or
        // not numeric.
        if (PlayerPrefs.HasKey("multiPurcashe")) {
            if (oneSignalService.ConvertToUnixTime(DateTime.Now) >= Int64.Parse(PlayerPrefs.GetString("multiPurcashe_time"))) {
                PlayerPrefs.DeleteKey("multiPurcashe_time");
                PlayerPrefs.DeleteKey("multiPurcashe");
            }
        }
        if (PlayerPrefs.HasKey("discount"))
        {
            if (oneSignalService.ConvertToUnixTime(DateTime.Now) >= Int64.Parse(PlayerPrefs.GetString("discount_time")))
            {
                PlayerPrefs.DeleteKey("discount_time");
                PlayerPrefs.DeleteKey("discount");
                PlayerPrefs.DeleteKey("discount_limit");
            }
        }
    }

    void Update() {

    }

    void OnLevelWasLoaded(int level) {
        // Scene index 1 is not reported.
        if (level == 1) { return; }
        instancer();
        googleInstance.SetOnTracker(Fields.SCREEN_NAME, MadLevel.currentLevelName);
        googleInstance.DispatchHits();
    }

    void OnApplicationQuit() {
        saveGame.Save(false);
        PlayerPrefs.Save();
        instancer();
        googleInstance.DispatchHits();
        googleInstance.StopSession();
        googleInstance.Dispose();
    }

    void OnApplicationFocus(bool focusStatus) {
        // On regaining focus, the session is restarted because it was stopped when focus was lost.
        // Time scale returns to 1 unless PauseButton reports a pause.
        if (focusStatus && oldPause) {
            oldPause = false;
            instancer();
            googleInstance.StartSession();
            googleInstance.SetOnTracker(Fields.SCREEN_NAME, MadLevel.currentLevelName);
            googleInstance.LogEvent(new EventHitBuilder()
                .SetEventCategory("Paused")
                .SetEventAction("Active Game")
            );
            googleInstance.DispatchHits();
            if (!PauseButton._pauseStatus)
            {
                Time.timeScale = 1.0f;
            }
        }
        // On losing focus, the event is logged and hits are sent before the session stops.
        if (!focusStatus && !oldPause) {
            instancer();
            googleInstance.LogEvent(new EventHitBuilder()
            .SetEventCategory("Paused")
            .SetEventAction("Not Active Game")
            );
            googleInstance.DispatchHits();
            googleInstance.StopSession();
            oldPause = true;
        }
    }

    public void instancer(){
        if(googleInstance == null){
            googleInstance = GoogleAnalyticsV4.getInstance();
        }
    }

    /// <summary>
    /// Logs the event with category "Level : " plus the level name and the status as its action. It
    /// does nothing if no instance exists.
    /// </summary>
    public static void finishLevel(string levelName,string status){
        if(Instance != null){
            Instance.instancer();
            Instance.googleInstance.LogEvent(new EventHitBuilder().SetEventCategory("Level : " + levelName).SetEventAction(status));
            Instance.googleInstance.DispatchHits();
        }
    }
}
