/*
 * Keeps the first instance alive across scenes as a singleton and destroys any later duplicate,
 * then applies saved volume settings. The "soundSettings" key drives the AudioSource on this
 * object, and the "soundSettings2" key drives the VehicleAudio of the selected car. Start applies
 * the music setting once, and each later scene load applies the car setting. The overload with no
 * arguments pauses the music and silences the car instead.
 */
using UnityEngine;
using EVP;
using UnitySampleAssets.CrossPlatformInput;

public class soundChecker : MonoBehaviour
{
    int gameSound, gameEffect;

    public static soundChecker Instance
    {
        get; private set;
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else
        {
            Destroy(gameObject);
            Destroy(this);
        }
    }

    void OnEnable()
    {
        // Seeds missing keys with 1 so later reads find a stored value.
        if (!PlayerPrefs.HasKey("gameSound"))
        {
            PlayerPrefs.SetInt("gameSound", 1);
        }
        if (!PlayerPrefs.HasKey("gameEffect"))
        {
            PlayerPrefs.SetInt("gameEffect", 1);
        }
    }

    /// <summary>
    /// The key name selects which audio to change. Any key other than the two handled strings does
    /// nothing, as does a call when no instance exists.
    /// </summary>
    public static void changeSoundStatus(string playerPrefs)
    {
        if(Instance != null){
            if(playerPrefs == "soundSettings"){
                AudioSource mainMenuMusic = Instance.GetComponent<AudioSource>();
                // A stored 0 mutes, stops and disables the music source. Disabling it means it
                // must be re-enabled before Play, which the other branch does first.
                if(PlayerPrefs.GetInt(playerPrefs) == 0){
                    mainMenuMusic.mute = true;
                    mainMenuMusic.volume = (((float)PlayerPrefs.GetInt(playerPrefs))/100.0f)/100.0f*50.0f;
                    if(mainMenuMusic.isPlaying){
                        mainMenuMusic.Stop();
                    }
                    mainMenuMusic.enabled = false;
                } else {
                    mainMenuMusic.enabled = true;
                    mainMenuMusic.mute = false;
                    // Stored values act as percentages scaled to at most half volume: 80 gives
                    // 80/100/100*50 = 0.4, and 100 gives 0.5.
                    mainMenuMusic.volume = (((float)PlayerPrefs.GetInt(playerPrefs))/100.0f)/100.0f*50.0f;
                    if(!mainMenuMusic.isPlaying){
                        mainMenuMusic.Play();
                    }
                }
            }
            // Requires a selected car, so in scenes without one this branch is skipped.
            if(playerPrefs == "soundSettings2" && InGameCarChooser.selectedCar != null){
                // carVolume is the stored value divided by 100, so a stored 80 gives 0.8.
                float carVolume = ((float)PlayerPrefs.GetInt(playerPrefs))/ 100.0f, soundSettings2 = (carVolume / 2.0f);
                if(soundSettings2 <= 0.0f){
                    soundSettings2 = 0.01f;
                }
                // A stored 0 disables the car's VehicleAudio entirely rather than setting its
                // volumes to zero.
                if (carVolume <= 0.0f)
                {
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().enabled = false;
                } else
                {
                    // Impacts, bumps and engine use 80%, 70% and 60% of carVolume/100
                    // respectively. A stored 80 gives carVolume 0.8, which yields 0.0064, 0.0056
                    // and 0.0048.
                    float impacts = ((carVolume / 100.0f) * 80.0f), 
                    bumps = (carVolume / 100.0f) * 70.0f, 
                    engine = (carVolume / 100.0f) * 60.0f;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().impacts.maxVolume = impacts;
                    // The impact minimum is the maximum divided by 1.55.
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().impacts.minVolume = impacts / 1.55f;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().engine.maxVolume = engine;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().drags.maxVolume = bumps;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().drags.scratchMaxVolume = bumps;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().wheels.bumpMaxVolume = bumps;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().wheels.skidMaxVolume = bumps;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().engineExtras.transmissionMaxVolume = bumps;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().engineExtras.turboMaxVolume = bumps;
                    InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().enabled = true;
                }
                
            }
        }
    }

    /// <summary>
    /// Pauses rather than stops, so the music keeps its position. The car check runs even when no
    /// soundChecker instance exists.
    /// </summary>
    public static void changeSoundStatus()
    {
        if (Instance != null)
        {
            AudioSource mainMenuMusic = Instance.GetComponent<AudioSource>();
            if (mainMenuMusic.isPlaying)
            {
                mainMenuMusic.Pause();
            }
        }
        if (InGameCarChooser.selectedCar != null) {
            InGameCarChooser.selectedCar.GetComponent<VehicleAudio>().enabled = false;
        }
    }

    void Start()
    {
        changeSoundStatus("soundSettings");
    }

    /// <summary>
    /// Runs on every scene load after the first, so a newly selected car gets the stored car
    /// volume.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        changeSoundStatus("soundSettings2");
    }
}
