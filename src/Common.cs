/*
 * Holds game-wide static state, tuning values, save-data key strings and sound names that other
 * components read straight from the type, as the elevators do when they pass SoundDing to
 * SoundManager.PlaySound. None of it needs an instance, so every scene shares the same values. It
 * also offers a blocking connectivity check: IsInternetConnection fetches a page through
 * GetHtmlFromUri, which yields the first 80 characters of a 2xx response or an empty string, and
 * then looks for a marker inside those characters.
 */
using System;
 
using System.Net;
using System.IO; 
using ObserverPattern;
using UnityEngine;

public class Common : MonoBehaviour
{
    public static int CurrentLevelMax;
    public static bool IsOpenPopupInGamePlay;
    public static bool BackToFromGamePlay;
    public static bool IsFirstOpenLevelSelect;
    public static PopupState StatePopup;
    public const string RemoveAdsId = "lazervsalien.removeads";
    #region Config 
    public static int SizeLevel = 119;
    public static int SizeLevelInWorld = 30;
    public static int LevelUnlockNextWorld = 80;
    public static int TimeUnlockNewLevel = 15; //minute
    public static int SizeUndo = 15;
    public static bool IsPage1 = true;
    public static bool IsFinishAnimationPopup = true;
    public static string PreivousTimeViewInterstitialAds = string.Empty;
    /// <summary>
    /// The game starts in the menu state; because the field is static, it keeps its last value
    /// across scene loads until some code sets it again.
    /// </summary>
    public static GameState StateGame = GameState.MENU;
    public static bool IsFirstOpenGame = true;
    public static string BannerId = "ca-app-pub-0000000000000000/0000000000";
    public static string InterstitialId= "ca-app-pub-0000000000000000/0000000001";
    public static string RewardId= "ca-app-pub-0000000000000000/0000000002";
    public static int CountTimeAndroid = 20;
    public static int CountTimeiOS = 20;

    #endregion
    #region key save data

    public static string CurrentLevel = "CURRENT_LEVEL";
    public static string Level = "LEVEL";
    public static string World = "WORLD";
    public static string MaxLevel = "MAX_LEVEL";
    public static string StarLevel = "MAX_LEVEL";
    public static string CurrentSpeedRotate = "CURRENT_SPEED_ROTATE";
    public static string CosmicDoor = "CosmicDoor";
    public static string IsSoundOn = "Is_Sound_On";
    public static string IsAppearTutorial1 = "Is_Appear_Tutorial1";
    public static string IsAppearTutorial2 = "Is_Appear_Tutorial2";
    public static string IsAppearTutorial3 = "Is_Appear_Tutorial3";
    public static string IsShowFake = "Is_Use_Level_Origin";
    public static string IsCloseRatePopup = "Is_Close_Rate_Popup";
    public static string IsPurchasedRemoveAds = "Is_Purchased_RemoveAds";
    public static string IsFirstOpenApp = "IS_FIRST_OPEN_APP";
    public static string PreviousTimeUnlockLevel = "Previous_Time_Unlock_Level";
    public static string BannerID = "Banner_ID";
    public static string DataAsJson = "Data_As_Json";
    public static string InterstitialID = "Interstitial_ID";
    public static string RewardID = "Reward_ID";
    public static string CountTimeIOS = "CountTime_IOS";
    public static string CountTime_Android = "CountTime_android";
    public static string CountTimesPlayGame = "Count_Times_Play_Game";
    #endregion

    #region Sound
    public const string MainMenuBgMusic = "MUSIC";
    public const string GamePlayBgMusic = "MUSIC";
    #endregion

    #region Effect sound

    public const string SoundClick = "CLICK";
    public const string SoundFan = "FAN";
    public const string SoundThudSteel = "THUD-STEEL";
    public const string SoundThudCoin = "THUD-COIN";
    public const string SoundSwitch = "SWITCH";
    public const string SoundSteam = "STEAM";
    public const string SoundExplosion = "EXPLODE";
    public const string SoundSpark = "SPARK";
    public const string SoundBurn = "BURN";
    public const string SoundLogic = "LOGIC";
    public const string SoundShatter = "SHATTER";
    public const string SoundDoor = "DOOR";
    public const string SoundPusher = "SWORD";
    public const string SoundMagnet = "MAGNET";
    public const string SoundDing = "DING";
    public const string SoundWormHole = "WORMHOLE";
    public const string SoundBounce = "BOUNCE";
    #endregion

    public static int Count_Laser;
    public static int CurrentLevelClickToPlay;
    public static int CurrentWorldClickToOpenLevelChoose = 1;
    public static void setBannerID(string ID)
    {

    }
    public static void setFullID(string ID)
    {
    }
    public static void setRewardID(string ID)
    {
    }
    public static void setCountTimeShowAd(int ID)
    {
        Common.CountTimeAndroid = ID;
      
    }
    /// <summary>
    /// Sends a synchronous request to the given URI and returns the first 80 characters of the
    /// body; a status outside the success range gives an empty string, and any exception while
    /// getting or reading the response also gives an empty string.
    /// </summary>
    public static string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Codes 200 through 298 count as success; anything else leaves html empty, which
                // IsInternetConnection reads as offline.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document
                        char[] cs = new char[80];
                        // One Read may return fewer than 80 characters; the unfilled slots stay
                        // '\0' and are still appended below, so any non-empty result is exactly 80
                        // characters long.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            // Catches network failures and timeouts, and also the WebException that GetResponse
            // throws for many error statuses before the status check is reached.
            return string.Empty;
        }
        return html;
    }
    public static bool IsInternetConnection()
    {
        // Blocks the calling thread until the request finishes or fails, so calling this during a
        // frame stalls that frame.
        string HtmlText = GetHtmlFromUri("http://google.com");
        if (HtmlText == string.Empty)
        {
            // Empty means the request threw or came back with a non-2xx status.
            return false;
        }
        else if (!HtmlText.Contains("schema.org/WebPage"))
        {
            // The marker must appear within the 80 characters fetched; if it appears later in the
            // page, the check reports no connection.
            return false;
        }
        else
        {
            return true;
        }
    }

    public static bool IsDebug = true;
}
