/*
 * Keeps game progress in two stores: PlayerPrefs with the MadLevelProfile level data, and a
 * BinaryFormatter file, DefaultProfile.dat, under persistentDataPath. The Game struct mirrors the
 * preferences; each of its save methods writes its fields to the store and reloads them, and each
 * load method reads them back. The saveGame singleton survives scene loads. Save refreshes a Game
 * from the stores, encrypts its level string and gold with EncryptedXmlSerializer and writes the
 * file. Load decrypts the file and, when its gold differs from PlayerPrefs, pushes the file's
 * values into the stores; otherwise it refreshes from them.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using MadLevelManager;

[System.Serializable]
public struct Game
{
    /// <summary>
    /// Serialized MadLevelProfile data; it is encrypted only inside the saved file.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public string levelMenu;
   
    [SerializeField]
    public string gold;
    [SerializeField]
    public int unTime;
    [SerializeField]
    public int fullCar;
    [SerializeField]
    public int freeModeGem;
    [SerializeField]
    public int firstPlay;
    [SerializeField]
    public int firstSettings;
    //Ayarlar
    [SerializeField]
    public int controllerSettings;
    [SerializeField]
    public int soundSettings;
    [SerializeField]
    public int soundSettings2;
    [SerializeField]
    public int facebookLogin;
    /// <summary>
    /// Save does not copy this into the file, so it lives only in PlayerPrefs.
    /// </summary>
    [SerializeField]
    public string clientID;


    [SerializeField]
    public List<Car> carList;
    
    //SaveMethods
    public void saveall()
    {
        saveLevels();
        saveCars();
        saveOthers();
    }
    
    public void loadall()
    {
        loadLevels();
        loadCars();
        loadOthers();
    }


    //Save inner methods
    public void saveOthers()
    {
        PlayerPrefs.SetInt("unTime", this.unTime);
        // int.Parse throws if gold is null or not an integer string, so gold must hold plain
        // digits here.
        PlayerPrefs.SetInt("PlayerGold", int.Parse(this.gold));
        PlayerPrefs.SetInt("fullCar", this.fullCar);
        PlayerPrefs.SetInt("freeModeGem", this.freeModeGem);
        PlayerPrefs.SetInt("firstPlay", this.firstPlay);
        PlayerPrefs.SetInt("controllerSettings", this.controllerSettings);
        PlayerPrefs.SetInt("soundSettings", this.soundSettings);
        PlayerPrefs.SetInt("soundSettings2", this.soundSettings2);
        PlayerPrefs.SetInt("firstSettings", this.firstSettings);
        PlayerPrefs.SetInt("facebookLogin", this.facebookLogin);

        // Reloading makes the struct match what was stored and fills clientID.
        loadOthers();
    }

    //Load Inner Methods
    public void loadOthers()
    {
        this.unTime = PlayerPrefs.GetInt("unTime");
        this.gold = PlayerPrefs.GetInt("PlayerGold").ToString();
        this.fullCar = PlayerPrefs.GetInt("fullCar");
        this.freeModeGem = PlayerPrefs.GetInt("freeModeGem");
        this.firstPlay = PlayerPrefs.GetInt("firstPlay");
        this.controllerSettings = PlayerPrefs.GetInt("controllerSettings");
        this.soundSettings = PlayerPrefs.GetInt("soundSettings");
        this.soundSettings2 = PlayerPrefs.GetInt("soundSettings2");
        this.firstSettings = PlayerPrefs.GetInt("firstSettings");
        this.facebookLogin = PlayerPrefs.GetInt("facebookLogin");
        // "null" is the default that marks a missing clientID. A new one is a random number from 0
        // to 99,999,999 and is stored at once, so later loads keep it.
        this.clientID = PlayerPrefs.GetString("clientID", "null");
        if(this.clientID == "null")
        {
            this.clientID = UnityEngine.Random.Range(0, 100000000).ToString();
            PlayerPrefs.SetString("clientID", this.clientID);
        }
    }

    public void saveLevels()
    {
        // The string replaces the current profile, which is then saved and read back.
        MadLevelProfile.LoadProfileFromString(this.levelMenu);
        MadLevelProfile.Save();
        loadLevels();
    }

    public void loadLevels()
    {
        this.levelMenu = MadLevelProfile.SaveProfileToString();
    }

    //Save cars PlayerPrefs - serial
    public void saveCars()
    {
        // Each car's status goes under its CarName key. The list is then rebuilt from the keys
        // shopCar0 to shopCar9, so cars with other names drop out of the list while their keys
        // stay.
        foreach (Car tempCar in this.carList)
        {
            PlayerPrefs.SetInt(tempCar.CarName, tempCar.carStatus);
        }
        this.carList.Clear();
        loadCars();
    }

    //Load cars PlayerPrefs - serial
    public void loadCars()
    {
        List<Car> loadedCars = new List<Car>();
        // Missing keys are skipped: with only shopCar0 and shopCar3 present, the list holds two
        // cars.
        for (int i = 0; i < 10; i++)
        {
            if (PlayerPrefs.HasKey("shopCar" + i))
            {
                Car tempCar = new Car();
                tempCar.CarName = "shopCar" + i;
                tempCar.carStatus = PlayerPrefs.GetInt("shopCar" + i);
                loadedCars.Add(tempCar);
            }
        }
        this.carList.Clear();
        this.carList = loadedCars;
    }
}

public class saveGame : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; the static Save and Load depend on it.
    /// </summary>
    public static saveGame Instance { get; private set; }
    public Game gameDetail;
    public GameObject saveLoading;

    public string directory;       
    public string savep;

    //encrypt
    public string password = "YOUR_ENCRYPTION_PASSWORD";


    void Awake()
    {
        directory = Application.persistentDataPath;
        savep = directory + "/DefaultProfile.dat";


        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        //Singleton pattern..
        if (Instance == null)
        {
            // The first instance persists across scenes; later ones destroy themselves and return
            // before the key is set again.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            //object already saved.. Destroyed
            Destroy(gameObject);
            Destroy(this);
            return;
        }

        // The key has to be in place before Save or Load encrypts or decrypts.
        EncryptedXmlSerializer.PrivateKey = password;
    }

    void Start()
    {
        // The profile is registered before Load so that loadLevels reads it.
        MadLevelProfile.RegisterProfile("DefaultProfile");
        Load();
    }

    public static void Save(bool loadType = false)
    {
        try
        {
            // An empty file is created so that FileMode.Open below can open it.
            if (!File.Exists(Instance.savep))
            {
                Stream stream = File.Create(Instance.savep);
                stream.Close();
            }

            // Refreshes gameDetail from PlayerPrefs and the level profile, so the file reflects
            // the current state.
            Instance.gameDetail.loadall();

            // A separate struct takes the encrypted strings, so gameDetail keeps its plain values;
            // carList is the same list object.
            Game gameData = new Game();
            gameData.levelMenu = EncryptedXmlSerializer.EncryptData(Instance.gameDetail.levelMenu);
            gameData.gold = EncryptedXmlSerializer.EncryptData(Instance.gameDetail.gold);
            gameData.unTime = Instance.gameDetail.unTime;
            gameData.fullCar = Instance.gameDetail.fullCar;
            gameData.freeModeGem = Instance.gameDetail.freeModeGem;
            gameData.carList = Instance.gameDetail.carList;
            gameData.firstSettings = Instance.gameDetail.firstSettings;
            gameData.firstPlay = Instance.gameDetail.firstPlay;
            gameData.soundSettings = Instance.gameDetail.soundSettings;
            gameData.soundSettings2 = Instance.gameDetail.soundSettings2;
            gameData.controllerSettings = Instance.gameDetail.controllerSettings;
            gameData.facebookLogin = Instance.gameDetail.facebookLogin;

            BinaryFormatter bf = new BinaryFormatter();
            Stream file = new FileStream(Instance.savep, FileMode.Open);
            bf.Serialize(file, gameData);
            file.Close();
        }

        catch (IOException) { }
        // With loadType true, the file just written is read back through Load.
        if (loadType)
            Load();
    }

    public static void Load()
    {
        if (File.Exists(Instance.savep))
        {
            FileInfo fi = new FileInfo(Instance.savep);
            // An empty file, as left by a save that created it but did not write it, is written
            // now and then loaded.
            if (fi.Length < 1)
            {
                Save(true);
                return;
            }
            Game gameData = new Game();
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                using (Stream file = File.Open(Instance.savep, FileMode.Open))
                {
                    gameData = (Game)bf.Deserialize(file);

                    // Reverses the encryption that Save applied to these two fields.
                    gameData.levelMenu = EncryptedXmlSerializer.DecryptData(gameData.levelMenu);
                    gameData.gold = EncryptedXmlSerializer.DecryptData(gameData.gold);
                }

            }
            catch (IOException) { }

            // A file that could not be read leaves gold unset, and PlayerPrefs are kept.
            if (gameData.gold != null && int.Parse(gameData.gold) != PlayerPrefs.GetInt("PlayerGold")) //The save object is from older one.. PP 0
            {
                // Example: file gold of 500 against PlayerPrefs gold of 0 makes the file's values
                // replace gameDetail, and saveall writes them into PlayerPrefs, the level profile
                // and the car keys.
                Instance.gameDetail = gameData;
                Instance.gameDetail.saveall();
            }
            else
            {
                // Matching gold means the stores already agree, so gameDetail is refreshed from
                // them.
                Instance.gameDetail.loadall(); // It was already from a new one..
            }
            // The loading object is hidden only on the path that reads an existing, non-empty
            // file.
            Instance.saveLoading.SetActive(false);
        }
        else
            Save(true);
    }

    public void deneme() //Test method
    {
        // Reruns Load on demand.
        Load();
    }
}
