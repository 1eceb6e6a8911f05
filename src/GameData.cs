/*
 * Keeps the player's progress, settings and ad-related values in static fields that mirror Unity
 * PlayerPrefs, so any script can read them without holding a reference. A single persistent
 * instance loads every value from PlayerPrefs in Awake through GetAllData. Each property setter
 * writes the new value to both the static field and its PlayerPrefs key at once. Booleans are
 * stored as 1 or 0 integers, and per-level star counts live under keys built by appending the
 * level number to one prefix. Pending writes are flushed to disk when the application pauses.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Serialization;
using UnityEngine.UI; /// <summary>
                      /// 
                      /// All infomation save in here
                      /// 
                      /// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves, so this refers to the
    /// object that loaded the data.
    /// </summary>
    public static GameData Instance { get; set; }
    public bool ActiveDebug;

    /// <summary>
    /// Public backing fields; assigning them directly skips the PlayerPrefs write, so only the
    /// properties or the Set methods persist a change.
    /// </summary>
    public static int _CurrentLevel;
    public static int _MaxLevel;
    public static int _CurrentSpeedRotate;
    private static bool _IsSoundOn;
    private static bool _IsFirstOpenApp;
    private static string _PreviousTimeUnlockLevel;

    private static string _BannerId;
    private static string _InterstitialId;
    private static string _RewardId;
    public static int _CountTimeiOS;
    public static int _CountTimeAndroid;

    private static bool _IsCloseRatePopup;
    private static bool _IsPurchasedRemoveAds;
    public static int _CountTimesPlayGame;

    private static bool _IsAppearTutorial1;
    private static bool _IsAppearTutorial2;
    private static bool _IsAppearTutorial3;

    private static bool _IsShowFake;

    private static string _DataAsJson;
    public static JsonData jsonData;
    public static Sprite[] lstSpriteJsonData;

    /// <summary>
    /// Every property below follows the same write-through pattern: the getter returns the static
    /// field and the setter updates both it and its PlayerPrefs key, leaving the disk flush to
    /// PlayerPrefs.Save.
    /// </summary>
    public static int CurrentLevel
    {
        get { return _CurrentLevel; }
        set
        {
            _CurrentLevel = value;
            PlayerPrefs.SetInt(Common.CurrentLevel, value);
        }
    }

    public static int MaxLevel
    {
        get { return _MaxLevel; }
        set
        {
            _MaxLevel = value;
            PlayerPrefs.SetInt(Common.MaxLevel, value);
        }
    }

    public static int CurrentSpeedRotate
    {
        get { return _CurrentSpeedRotate; }
        set
        {
            _CurrentSpeedRotate = value;
            PlayerPrefs.SetInt(Common.CurrentSpeedRotate, value);
        }
    }


    public static bool IsSoundOn
    {
        get { return _IsSoundOn; }
        set
        {
            _IsSoundOn = value;
            PlayerPrefs.SetInt(Common.IsSoundOn, value ? 1 : 0);
        }
    }


    public static bool IsFirstOpenApp
    {
        get { return _IsFirstOpenApp; }
        set
        {
            _IsFirstOpenApp = value;
            PlayerPrefs.SetInt(Common.IsFirstOpenApp, value ? 1 : 0);
        }
    }

    public static string PreviousTimeUnlockLevel
    {
        get { return _PreviousTimeUnlockLevel; }
        set
        {
            _PreviousTimeUnlockLevel = value;
            PlayerPrefs.SetString(Common.PreviousTimeUnlockLevel, value);
        }
    }

    #region ADS

    public static string BannerId
    {
        get { return _BannerId; }
        set
        {
            _BannerId = value;
            PlayerPrefs.SetString(Common.BannerID, value);
        }
    }

    public static string InterstitialId
    {
        get { return _InterstitialId; }
        set
        {
            _InterstitialId = value;
            PlayerPrefs.SetString(Common.InterstitialID, value);
        }
    }

    public static string RewardId
    {
        get { return _RewardId; }
        set
        {
            _RewardId = value;
            PlayerPrefs.SetString(Common.RewardID, value);
        }
    }

    public static int CountTimeiOS
    {
        get { return _CountTimeiOS; }
        set
        {
            _CountTimeiOS = value;
            PlayerPrefs.SetInt(Common.CountTimeIOS, value);
        }
    }

    public static int CountTimeAndroid
    {
        get { return _CountTimeAndroid; }
        set
        {
            _CountTimeAndroid = value;
            PlayerPrefs.SetInt(Common.CountTime_Android, value);
        }
    }

    #endregion

    #region Other

    public static bool IsCloseRatePopup
    {
        get { return _IsCloseRatePopup; }
        set
        {
            _IsCloseRatePopup = value;
            PlayerPrefs.SetInt(Common.IsCloseRatePopup, value ? 1 : 0);
        }
    }

    public static bool IsPurchasedRemoveAds
    {
        get { return _IsPurchasedRemoveAds; }
        set
        {
            _IsPurchasedRemoveAds = value;
            PlayerPrefs.SetInt(Common.IsPurchasedRemoveAds, value ? 1 : 0);
        }
    }

    public static int CountTimesPlayGame
    {
        get { return _CountTimesPlayGame; }
        set
        {
            _CountTimesPlayGame = value;
            PlayerPrefs.SetInt(Common.CountTimesPlayGame, value);
        }
    }

    public static bool IsAppearTutorial1
    {
        get { return _IsAppearTutorial1; }
        set
        {
            _IsAppearTutorial1 = value;
            PlayerPrefs.SetInt(Common.IsAppearTutorial1, value ? 1 : 0);
        }
    }

    public static bool IsAppearTutorial2
    {
        get { return _IsAppearTutorial2; }
        set
        {
            _IsAppearTutorial2 = value;
            PlayerPrefs.SetInt(Common.IsAppearTutorial2, value ? 1 : 0);
        }
    }

    public static bool IsAppearTutorial3
    {
        get { return _IsAppearTutorial3; }
        set
        {
            _IsAppearTutorial3 = value;
            PlayerPrefs.SetInt(Common.IsAppearTutorial3, value ? 1 : 0);
        }
    }

    public static bool IsShowFake
    {
        get { return _IsShowFake; }
        set
        {
            _IsShowFake = value;
            PlayerPrefs.SetInt(Common.IsShowFake, value ? 1 : 0);
        }
    }

    public static string DataAsJson
    {
        get { return _DataAsJson; }
        set
        {
            _DataAsJson = value;
            PlayerPrefs.SetString(Common.DataAsJson, value);
        }
    }

    #endregion

    private void Awake()
    {
        // A second GameData, for example from reloading the scene that holds one, is destroyed so
        // the statics are not loaded again and Instance keeps pointing at the surviving object.
        if (Instance != null)
            Destroy(gameObject);
        else
        {
            Instance = this;
            GetAllData();
            // Keeps this object alive across scene loads, so Awake and GetAllData run once per
            // session.
            DontDestroyOnLoad(this);
        }
    }

    private void Start()
    {
    }


    /// <summary>
    /// Fills every static field from PlayerPrefs; until this runs the fields hold C# defaults (0,
    /// false, null) rather than the defaults given in each Get method.
    /// </summary>
    private void GetAllData()
    {
        GetCurrentLevel();
        GetMaxLevel();
        GetCurrentSpeedRotate();
        GetIsSoundOn();
        GetIsFirstOpenApp();
        GetPreviousTimeUnlockLevel();
        GetDataAds();
        GetIsCloseRatePopup();
        GetIsPurchasedRemoveAds();
        GetCountTimesPlayGame();
        GetIsAppearTutorial1();
        GetIsAppearTutorial2();
        GetIsAppearTutorial3();
        GetIsUserLevelOrigin();
        GetDataAsJson();
        GetDataAdsStore();
    }

    /// <summary>
    /// Sets the level count to the number of assets under Resources/LevelData and records 3 stars
    /// for each level 1..MaxLevel; the count goes only into the backing field, so it is not saved,
    /// while the stars are.
    /// </summary>
    private void ForDebug()
    {
        _MaxLevel = Resources.LoadAll("LevelData").Length;
        for (var i = 1; i <= _MaxLevel; i++) PlayerPrefs.SetInt(Common.StarLevel + i, 3);
    }

    #region GET

    private void GetCurrentLevel()
    {
        // Without a saved value the current level starts at 0, while MaxLevel below starts at 1.
        _CurrentLevel = PlayerPrefs.GetInt(Common.CurrentLevel, 0);
    }

    public static void SetCurrentLevel(int level)
    {
        _CurrentLevel = level;
        PlayerPrefs.SetInt(Common.CurrentLevel, level);
    }

    private void GetMaxLevel()
    {
        _MaxLevel = PlayerPrefs.GetInt(Common.MaxLevel, 1);
    }

    public static void SetMaxLevel(int level)
    {
        _MaxLevel = level;
        PlayerPrefs.SetInt(Common.MaxLevel, level);
    }

    private void GetCurrentSpeedRotate()
    {
        // Rotation speed defaults to 5 when nothing has been saved.
        _CurrentSpeedRotate = PlayerPrefs.GetInt(Common.CurrentSpeedRotate, 5);
    }


    private void GetIsSoundOn()
    {
        // Sound and first-open flags default to true when the key is missing, because the default
        // 1 compares equal to 1.
        _IsSoundOn = PlayerPrefs.GetInt(Common.IsSoundOn, 1) == 1;
    }

    private void GetIsFirstOpenApp()
    {
        _IsFirstOpenApp = PlayerPrefs.GetInt(Common.IsFirstOpenApp, 1) == 1;
    }

    private void GetIsAppearTutorial1()
    {
        // Tutorial flags default to false, so each tutorial counts as not yet shown.
        _IsAppearTutorial1 = PlayerPrefs.GetInt(Common.IsAppearTutorial1, 0) == 1;
    }

    private void GetIsAppearTutorial2()
    {
        _IsAppearTutorial2 = PlayerPrefs.GetInt(Common.IsAppearTutorial2, 0) == 1;
    }

    private void GetIsAppearTutorial3()
    {
        _IsAppearTutorial3 = PlayerPrefs.GetInt(Common.IsAppearTutorial3, 0) == 1;
    }

    private void GetIsUserLevelOrigin()
    {
        // Defaults to true when the key has never been written.
        _IsShowFake = PlayerPrefs.GetInt(Common.IsShowFake, 1) == 1;
    }

    public static int GetStarLevel(int level)
    {
        // The key is the StarLevel prefix with the level number appended, so level 7 reads prefix
        // + "7"; a level never scored reads 0.
        return PlayerPrefs.GetInt(Common.StarLevel + level, 0);
    }

    /// <summary>
    /// Loads the time of the last level unlock; on first run, when GetString returns an empty
    /// string, it stores a time 20 minutes in the past so TimeUnlockNewLevel starts at 20 instead
    /// of 0.
    /// </summary>
    public static void GetPreviousTimeUnlockLevel()
    {
        _PreviousTimeUnlockLevel = PlayerPrefs.GetString(Common.PreviousTimeUnlockLevel);
        if (_PreviousTimeUnlockLevel.Equals(string.Empty))
        {
            // The value is DateTime text in the device's current format, and TimeUnlockNewLevel
            // reads it back with DateTime.Parse, so anything stored under this key must parse that
            // way.
            _PreviousTimeUnlockLevel = DateTime.Now.AddMinutes(-20).ToString();
            PlayerPrefs.SetString(Common.PreviousTimeUnlockLevel, _PreviousTimeUnlockLevel);
        }
    }

    /// <summary>
    /// Resets the unlock clock to now, so TimeUnlockNewLevel counts from zero again.
    /// </summary>
    public static void SetAgainTimeUnlockLevel()
    {
        _PreviousTimeUnlockLevel = DateTime.Now.ToString();
        PlayerPrefs.SetString(Common.PreviousTimeUnlockLevel, DateTime.Now.ToString());
    }

    /// <summary>
    /// Whole minutes since the stored unlock time, truncated by the int cast: 20 minutes 50 seconds
    /// gives 20. Requires GetPreviousTimeUnlockLevel, run from Awake, to have filled the field,
    /// since DateTime.Parse throws on null.
    /// </summary>
    public static int TimeUnlockNewLevel()
    {
        return (int)DateTime.Now.Subtract(DateTime.Parse(PreviousTimeUnlockLevel)).TotalMinutes;
    }

    #endregion

    #region SET

    /// <summary>
    /// Overwrites the stored stars for the level unconditionally; callers that want to keep the
    /// best result compare with GetStarLevel first.
    /// </summary>
    public static void SetStarLevel(int level, int star)
    {
        PlayerPrefs.SetInt(Common.StarLevel + level, star);
    }

    #endregion

    #region REQUEST ADS

    private void GetBannerID()
    {
    }


    private void GetInstertitialID()
    {
    }

    private void GetRewardID()
    {
    }

    private void GetCountTimeiOS()
    {
        // Falls back to the Common constant of the matching name when no count has been saved; the
        // Android counter below works the same way.
        _CountTimeiOS = PlayerPrefs.GetInt(Common.CountTimeIOS, Common.CountTimeiOS);
    }

    private void GetCountTimeAndroid()
    {
        _CountTimeAndroid = PlayerPrefs.GetInt(Common.CountTime_Android, Common.CountTimeAndroid);
    }

    /// <summary>
    /// Loads the ad-related values; the iOS and Android counters come from PlayerPrefs with Common
    /// defaults.
    /// </summary>
    private void GetDataAds()
    {
        GetBannerID();
        GetInstertitialID();
        GetRewardID();
        GetCountTimeiOS();
        GetCountTimeAndroid();
    }

    #endregion


    private void GetIsCloseRatePopup()
    {
        _IsCloseRatePopup = PlayerPrefs.GetInt(Common.IsCloseRatePopup, 0) == 1;
    }

    private void GetIsPurchasedRemoveAds()
    {
        // Both flags default to false, so the rate popup may appear and ads are not treated as
        // removed.
        _IsPurchasedRemoveAds = PlayerPrefs.GetInt(Common.IsPurchasedRemoveAds, 0) == 1;
    }

    private void GetCountTimesPlayGame()
    {
        // The play count starts at 0 when nothing is saved.
        _CountTimesPlayGame = PlayerPrefs.GetInt(Common.CountTimesPlayGame, 0);
    }

    private void GetDataAsJson()
    {
        // Reads an empty string when no JSON has been stored.
        _DataAsJson = PlayerPrefs.GetString(Common.DataAsJson, string.Empty);
    }

    private void GetDataAdsStore()
    {
    }

    /// <summary>
    /// Downloads an image with WWW and, if a texture arrives, turns the whole texture into a sprite
    /// pivoted at its bottom-left corner, stored at index numads; lstSpriteJsonData must already
    /// hold at least numads + 1 slots.
    /// </summary>
    private IEnumerator IEGetIcon(string url, int numads)
    {
        var www = new WWW(url);
        yield return www;
        if (www.texture != null)
            lstSpriteJsonData[numads] = Sprite.Create(www.texture,
                new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
    }

    private string GetUrlJsonData()
    {
        Debug.LogError("GetUrlJsonData");
        Debug.LogError("UNITY_EDITOR");
        // Builds a path inside the project's StreamingAssets folder from Application.dataPath.
        return Application.dataPath + "/StreamingAssets/AdsStore.json";
    }


    private void OnApplicationPause(bool pause)
    {
        // Flushes the PlayerPrefs writes made by the setters when the app goes to the background,
        // so they survive if the process is then killed.
        if (pause) PlayerPrefs.Save();
    }
}
