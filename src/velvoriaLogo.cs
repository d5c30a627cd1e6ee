/*
 * Keeps a single persistent logo object that plays its intro once the splash screen ends. After
 * about 200 frames it asks for a start video, and it hides itself once getStartVideo returns true.
 */
using UnityEngine;
using ChartboostSDK;

public class velvoriaLogo : MonoBehaviour
{
    public unityAdsME adHelper;

    public bool logoStart;
    public bool adShow;
    public int frameCount;

    public static velvoriaLogo Instance { get; private set; }

    void Awake()
    {
        // The first instance survives scene loads, and any later one destroys its own object.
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

        adHelper = FindObjectOfType(typeof(unityAdsME)) as unityAdsME;
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isShowingSplashScreen)
        {
            return;
        }

        if (!Application.isShowingSplashScreen && !logoStart)
        {
            this.logoStart = true;
            this.GetComponent<Animator>().SetTrigger("getIntro");
        }
        else if (adShow)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            if (logoStart)
            {
                frameCount += 1;
            }

            // Retries every 200 frames, because the counter resets after each request until
            // getStartVideo returns true.
            if (this.adHelper != null && CBExternal.checkInitialized() && this.logoStart && !adShow && this.frameCount > 200)
            {
                adShow = unityAdsME.Instance.getStartVideo();
                this.frameCount = 0;
            }
        }
    }
}
