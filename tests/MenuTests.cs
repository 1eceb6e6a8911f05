/*
 * Runs the game from its main menu on saved data that each test starts fresh, and checks menus,
 * popups, saved settings, the sound log, store answers and how levels load. NewRun starts the game
 * again on the same save file, so a test that writes settings, pauses or quits, and then calls
 * NewRun checks what was saved. Store answers are delivered through Raise, which uses reflection
 * to reach the controller's private event field and call its handlers as the store callback would.
 * Sounds are checked as "play NAME" and "stop NAME" lines in Engine.Logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

// Start and saved data, home, worlds, levels, settings, sound, exit, remove ads,
// the in-app test screen and level loading.
public class MenuTests : HostTest
{
    /// <summary>
    /// Menu buttons are found by their shown names, "Level n" and "World n".
    /// </summary>
    private static LevelItem Item(int level) => Find("Level " + level).GetComponent<LevelItem>();

    private static HandlerDataInWorld World(int world) => Find("World " + world).GetComponent<HandlerDataInWorld>();

    // The store's answer that the stand-in never gives: raised from here only.
    private static void Raise(string kTEvent, string productId)
    {
        // A field-like event keeps its handlers in a private instance field of the same name,
        // which these binding flags find. Invoking that delegate calls every handler subscribed at
        // that moment; with none subscribed, GetValue gives null and the call throws.
        var field = typeof(KTInApp).GetField(kTEvent, BindingFlags.Instance | BindingFlags.NonPublic);
        ((Action<string>)field.GetValue(KTInApp.SharedController()))(productId);
    }

    private static void WinLevel1()
    {
        // Level 1 is won by turning the laser to 45 and waiting 2.5 s.
        Run("tap Play", "tap World 1", "tap Level 1", "tap Laser", "turn Laser 45", "wait 2.5");
    }

    [Fact]
    public void SettersSavedOnPauseOrQuitAreReadByTheNextRun()
    {
        // A fresh run starts at max level 1, rotate speed 5 and sound on.
        Assert.Equal((1, 5, true), (GameData.MaxLevel, GameData.CurrentSpeedRotate, GameData.IsSoundOn));
        GameData.MaxLevel = 7;
        GameData.CurrentSpeedRotate = 9;
        GameData.IsSoundOn = false;
        Engine.ApplicationPause(false);
        // Resuming from a pause writes nothing; only pausing saves.
        Assert.False(File.Exists(SavePath));
        Engine.ApplicationPause(true);
        NewRun();
        Assert.Equal((7, 9, false), (GameData.MaxLevel, GameData.CurrentSpeedRotate, GameData.IsSoundOn));
        GameData.CurrentLevel = 4;
        // Quitting saves as well, which NewRun then shows for CurrentLevel.
        Run("quit");
        NewRun();
        Assert.Equal(4, GameData.CurrentLevel);
    }

    [Fact]
    public void SplashHidesAfterAThirdOfASecond()
    {
        var splash = Find("SplashScreen").GetComponent<SpriteRenderer>();
        Engine.Wait(0.25f);
        Assert.True(splash.enabled);
        Engine.Wait(0.1f);
        // The splash is still shown at 0.25 s and hidden by 0.35 s.
        Assert.False(splash.enabled);
    }

    [Fact]
    public void PlayingLevel1ShowsTheWinAndTheNextRunHasLevel2()
    {
        WinLevel1();
        Assert.True(Shown("PopupWin"));
        var stars = PopupManager.Instance.PopupWin.GetComponent<WinPopup>().LstStar;
        // The win popup shows as many active stars as were earned.
        Assert.Equal(GamePlayManagers.Instance.CurrentStar, stars.Count(s => s.gameObject.activeSelf));
        Run("quit");
        NewRun();
        Assert.Equal(2, GameData.MaxLevel);
    }

    [Fact]
    public void HomeButtonsOpenWorldsPopupsAndStore()
    {
        Run("tap Settings");
        Assert.True(Shown("PopupSetting"));
        Run("tap Close", "wait 0.5", "tap Exit");
        Assert.True(Shown("PopupExitGame") && !Shown("PopupSetting"));
        Run("tap Close", "wait 0.5", "tap Remove Ads");
        Assert.True(Shown("PopupRemoveAds") && !Shown("PopupExitGame"));
        Run("tap Store");
        // While the remove-ads popup is open, Store opens nothing; once it is closed, the store
        // page URL is built from Application.identifier.
        Assert.False(Logged("open URL"));
        Run("tap Close", "wait 0.5", "tap Store");
        Assert.True(Logged("open URL market://details?id=" + Application.identifier));
        Run("tap Play");
        Assert.True(Shown("ChooseWorld") && !Shown("MainMenuHome"));
    }

    [Fact]
    public void UnlockedWorldShowsItsStarsAndOpensItsLevels()
    {
        GameData.MaxLevel = 31;
        GameData.SetStarLevel(30, 3);
        GameData.SetStarLevel(31, 2);
        Run("tap Play");
        Assert.Equal("3", World(1).CurrentStarTxt.text);
        Assert.Equal("2", World(2).CurrentStarTxt.text);
        // A world's bar is out of 90 stars, 30 levels of 3 each, so level 31's 2 stars fill 2/90.
        Assert.Equal(2 / 90f, World(2).ProcessImg.fillAmount, 4);
        Assert.False(World(2).LockObj.activeSelf);
        Assert.Equal("WorldUnlocked", Find("World 2").GetComponent<Image>().sprite.name);
        Run("tap World 2");
        Assert.True(Shown("ChooseLevel"));
        Assert.Equal(2, Common.CurrentWorldClickToOpenLevelChoose);
    }

    [Fact]
    public void LockedWorldOpensTheUnlockAlertOrAtTheLastLevelTheWaitForRelease()
    {
        // With 29 levels unlocked, level 30 is not yet reached, so world 2 is locked.
        GameData.MaxLevel = 29;
        Run("tap Play", "tap World 2");
        Assert.True(Shown("PopupAlertUnlockWorld") && !Shown("ChooseLevel"));
        Assert.True(World(2).LockObj.activeSelf && !World(2).ProcessObj.activeSelf);
        Assert.Equal("WorldLocked", Find("World 2").GetComponent<Image>().sprite.name);
        // At the last existing level the same tap gives the wait-for-release popup instead.
        GameData.MaxLevel = Common.CurrentLevelMax;
        Run("tap Close", "wait 0.5", "tap Back", "tap Play", "tap World 2");
        Assert.True(Shown("PopupWaitForRelease") && !Shown("ChooseLevel"));
    }

    [Fact]
    public void UnlockedLevelStartsGamePlayAtIt()
    {
        GameData.MaxLevel = 3;
        Run("tap Play", "tap World 1", "tap Level 3");
        Assert.Equal(3, GameData.CurrentLevel);
        Assert.NotNull(Find("Magnet(Clone)"));
    }

    [Fact]
    public void LevelItemsShowStarsTheCurrentLevelAndLocks()
    {
        GameData.MaxLevel = 3;
        GameData.CurrentLevel = 2;
        GameData.SetStarLevel(1, 3);
        Run("tap Play", "tap World 1");
        // The third value asserted for level 1 is an alpha of 0, so its lock is invisible.
        Assert.Equal(("ThreeStars", 0f), (Item(1).Star.sprite.name, Item(1).LockLevel.color.a));
        Assert.Equal(0, Item(2).LockLevel.color.a);
        Assert.False(Item(4).Star.gameObject.activeSelf || Item(4).LevelTxt.activeSelf);
        Assert.Equal(("LockLevel", 1f), (Item(4).LockLevel.sprite.name, Item(4).LockLevel.color.a));
        // With IsFirstOpenApp false, reopening the list marks the current level 2 with an opaque
        // CurrentLevel sprite and NoStar.
        GameData.IsFirstOpenApp = false;
        Run("tap Back", "tap World 1");
        Assert.Equal(("CurrentLevel", 1f), (Item(2).LockLevel.sprite.name, Item(2).LockLevel.color.a));
        Assert.Equal("NoStar", Item(2).Star.sprite.name);
    }

    [Fact]
    public void LevelListStartsOnThePageOfTheCurrentLevel()
    {
        GameData.MaxLevel = 45;
        Run("tap Play");
        // Pages hold ten levels of their world: level 11 is on page 1, and level 45 is world 2's
        // 15th level, so it is on page 1 too.
        foreach (var (world, level, page) in new[] { (1, 10, 0), (1, 11, 1), (1, 20, 1), (1, 21, 2), (1, 30, 2), (2, 45, 1) })
        {
            GameData.CurrentLevel = level;
            Run("tap World " + world);
            Assert.Equal(page, Find("Scroll").GetComponent<HorizontalScrollSnap>().StartingScreen);
            Run("tap Back");
        }
    }

    [Fact]
    public void NextLockedLevelWaitsFifteenMinutesThenItsUnlockOpensIt()
    {
        GameData.MaxLevel = 31;
        GameData.PreviousTimeUnlockLevel = DateTime.Now.AddMinutes(-5).ToString();
        // Level 3 of world 2 is level 33, beyond the next one, so it opens nothing.
        Run("tap Play", "tap World 2", "tap Level 3");
        Assert.False(Shown("PopupAlertWaitTimeUnlockLevel") || Shown("PopupUnlockNewLevel"));
        Run("tap Level 2");
        Assert.True(Shown("PopupAlertWaitTimeUnlockLevel"));
        // The last unlock was 5 minutes ago, so 10 of the 15 minutes remain.
        Assert.Equal("10 MINUTES TO UNLOCK LEVEL", Find("Time").GetComponent<Text>().text);
        // Once more than 15 minutes have passed, the next level offers its unlock.
        GameData.PreviousTimeUnlockLevel = DateTime.Now.AddMinutes(-65).ToString();
        Run("tap Close", "wait 0.5", "tap Level 2");
        Assert.True(Shown("PopupUnlockNewLevel") && !Shown("PopupAlertWaitTimeUnlockLevel"));
        GameData.MaxLevel = 4;
        Run("tap Close", "wait 0.5", "tap Back", "tap World 1", "tap Level 5", "tap Unlock");
        var unlocked = Find("Level 5").GetComponent<LevelItem>();
        Assert.True(unlocked.LevelTxt.activeSelf && unlocked.LockLevel.color.a == 0);
        Run("wait 0.5", "tap Level 6");
        // The unlock raises MaxLevel to 5 and starts a new 15-minute wait for level 6.
        Assert.Equal(5, GameData.MaxLevel);
        Assert.Equal("15 MINUTES TO UNLOCK LEVEL", Find("Time").GetComponent<Text>().text);
        Run("tap Close", "wait 0.5", "tap Level 5");
        Assert.Equal(5, GameData.CurrentLevel);
        // Level 5 is the one with the WoodFire.
        Assert.NotNull(Find("WoodFire(Clone)"));
    }

    [Fact]
    public void DebugLevelButtonOpensItsLevel()
    {
        Run("tap Debug Level");
        Assert.Equal(5, GameData.CurrentLevel);
        Assert.NotNull(Find("WoodFire(Clone)"));
    }

    [Fact]
    public void SettingsTurnSoundOffAndSetTheSpeedBothSaved()
    {
        Run("tap Settings", "tap Sound", "slide Speed 8");
        Assert.False(GameData.IsSoundOn);
        Assert.Equal("MusicOff", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(8, GameData.CurrentSpeedRotate);
        // Pausing saves the speed and sound set in the settings.
        Engine.ApplicationPause(true);
        NewRun();
        Run("tap Settings");
        Assert.Equal(8, Find("Speed").GetComponent<Slider>().value);
        Assert.Equal("MusicOff", Find("Sound").GetComponent<Image>().sprite.name);
        Run("tap Sound");
        Assert.True(GameData.IsSoundOn && Logged("play MENU-MUSIC"));
        Assert.Equal("MusicOn", Find("Sound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MenuMusicPlaysUntilSoundIsTurnedOffThenNothingPlays()
    {
        Assert.True(Logged("play MENU-MUSIC"));
        Run("tap Settings", "tap Sound");
        Assert.True(Logged("stop MENU-MUSIC"));
        // Clearing the log leaves only lines made after muting, so no play line may appear.
        Engine.Logs.Clear();
        Run("tap Close", "tap Play", "tap World 1", "tap Level 1", "tap Laser", "turn Laser 45");
        Assert.DoesNotContain(Engine.Logs, line => line.StartsWith("play "));
    }

    [Fact]
    public void EachEffectNamePlaysItsClip()
    {
        foreach (var name in new[] { "CLICK", "FAN", "SWITCH", "THUD-STEEL", "STEAM", "EXPLODE", "SPARK", "LOGIC", "SHATTER", "BURN", "THUD-COIN", "DOOR", "SWORD", "MAGNET", "DING" })
        {
            Engine.Logs.Clear();
            SoundManager.PlaySound(name, true);
            // Each name gives exactly one log line and nothing else.
            Assert.Equal(new[] { "play " + name }, Engine.Logs);
        }
    }

    [Fact]
    public void ExitPopupYesQuits()
    {
        Run("tap Exit");
        // Exit only opens the popup; only Yes asks to quit.
        Assert.False(Engine.QuitRequested);
        Run("tap Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RemoveAdsAsksTheStoreAndOnlyASuccessGreysTheWinAdsButton()
    {
        var answers = new List<string>();
        Action<string> answer = answers.Add;
        // The test collects the failure answers from the shared controller and unsubscribes
        // afterwards, so no handler into this list is left for later code.
        KTInApp.SharedController().KTPurchaseFailed += answer;
        KTInApp.SharedController().KTRestorePurchaseFailed += answer;
        Run("tap Remove Ads", "tap Buy", "tap Restore", "tap Close", "wait 0.5");
        KTInApp.SharedController().KTPurchaseFailed -= answer;
        KTInApp.SharedController().KTRestorePurchaseFailed -= answer;
        // A failed purchase names the product before the message; a failed restore gives the
        // message alone.
        Assert.Equal(new[] { Common.RemoveAdsId + ": no store on this machine", "no store on this machine" }, answers);
        Assert.False(GameData.IsPurchasedRemoveAds);
        WinLevel1();
        var ads = PopupManager.Instance.PopupWin.GetComponent<WinPopup>().AdsImg;
        Assert.True(ads.raycastTarget);
        Run("tap Remove Ads");
        // Success with the remove-ads product saves the flag as 1 and greys the already open win
        // popup's ads button, which then takes no taps.
        Raise("KTPurchaseSuccessful", Common.RemoveAdsId);
        Assert.Equal(1, PlayerPrefs.GetInt(Common.IsPurchasedRemoveAds));
        Assert.False(ads.raycastTarget);
        Assert.NotEqual(Color.white, ads.color);
    }

    [Fact]
    public void OnlyTheRemoveAdsProductRemovesAdsAndARestoreDoesToo()
    {
        Raise("KTPurchaseSuccessful", "other.product");
        Raise("KTRestorePurchaseSuccessful", "other.product");
        // Answers for any other product change nothing.
        Assert.False(GameData.IsPurchasedRemoveAds);
        WinLevel1();
        // In the next level, so the win popup's listener of the last one has gone with its scene.
        Run("tap Next", "tap Close", "wait 0.5", "tap Laser", "turn Laser -30");
        Raise("KTRestorePurchaseSuccessful", Common.RemoveAdsId);
        // A restore of the remove-ads product counts like a purchase.
        Assert.True(GameData.IsPurchasedRemoveAds);
        Run("wait 2.5");
        Assert.True(Shown("PopupWin"));
        // The next win popup opens with its ads button already untappable.
        Assert.False(PopupManager.Instance.PopupWin.GetComponent<WinPopup>().AdsImg.raycastTarget);
    }

    [Fact]
    public void InAppTestScreenPrintsEachAnswerOnceSetUp()
    {
        Run("load InAppTest", "wait 0.5", "tap Restore");
        // Half a second after loading, the screen is not yet set up to print answers.
        Assert.False(Logged("restore failed"));
        Run("wait 0.6", "tap Remove Ads", "tap 1200 KT", "tap Restore", "tap 550 KT");
        // Each of the three purchase buttons prints one failure.
        Assert.Equal(3, Engine.Logs.Count(line => line.StartsWith("purchase failed with error com.example.game.")));
        Assert.True(Logged("restore failed with error no store on this machine"));
        Raise("KTPurchaseSuccessful", "com.example.game.550KTions");
        Raise("KTRestorePurchaseSuccessful", "com.example.game.removeads");
        Assert.True(Logged("purchase success of com.example.game.550KTions"));
        Assert.True(Logged("restore success of com.example.game.removeads"));
    }

    [Fact]
    public void LevelBuildsItsDataUnderMapsAndLevel1TheBackupWhileShowFake()
    {
        // The game has 30 levels.
        Assert.Equal(30, Common.CurrentLevelMax);
        // Level 3's data is registered as level 1's backup; with show-fake on, level 1 is built
        // from it, magnet included.
        Engine.RegisterAsset("BackupLevel/Level1", Resources.Load<AssetLevelData>("LevelData/Level3"));
        Run("tap Play", "tap World 1", "tap Level 1");
        // The level's objects are created under Maps.
        Assert.Equal(7, Find("Maps").transform.childCount);
        Assert.Equal("Maps", Find("Magnet(Clone)").transform.parent.name);
        Assert.Equal(new Vector3(-2.5f, -2.5f, 0), Find("Magnet(Clone)").transform.position);
        GameData.IsShowFake = false;
        Run("tap Pause", "tap Replay");
        Assert.Null(Find("Magnet(Clone)"));
        // With show-fake off, Replay builds level 1 from its own data: no magnet, and the target
        // at (-2.5, 0).
        Assert.Equal(new Vector3(-2.5f, 0, 0), Find("Target(Clone)").transform.position);
        GameData.MaxLevel = 11;
        Run("tap Pause", "tap Menu", "tap Level 11");
        // Level 11, opened from the list, places its target at (-2.5, 0) as well.
        Assert.Equal(new Vector3(-2.5f, 0, 0), Find("Target(Clone)").transform.position);
    }
}
