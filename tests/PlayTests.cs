/*
 * Plays levels and menus through the host to check winning, saved progress, the win, rate and
 * pause popups, undo, effects and ads. Play sets the world and the saved level fields before
 * loading the gameplay scene; Restart quits, which saves, and starts again on the same data.
 * Several tests call GamePlayManagers.Instance.CheckGameWin directly, with CurrentStar or the
 * saved star table arranged first, to reach win outcomes that playing would take long to reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Winning and saving progress, the win and pause popups, undo, effects
// and native ads, played in the host's levels (README: levels and solutions).
public class PlayTests : HostTest
{
    // Starts a level of a world as its level-list button does.
    private static void Play(int level, int world = 1)
    {
        // The world chosen here is what the pause label and the scenery are taken from.
        Common.CurrentWorldClickToOpenLevelChoose = world;
        // Max keeps MaxLevel from going down.
        GameData.MaxLevel = Math.Max(GameData.MaxLevel, level);
        GameData.CurrentLevel = level;
        Run("load GamePlay");
    }

    // Quits and starts the game again on the same saved data.
    private void Restart()
    {
        Run("quit");
        NewRun();
    }

    [Fact]
    public void WinningLocksInputShowsStarsOneByOneAndSavesProgress()
    {
        GameData.IsCloseRatePopup = true;
        Play(4);
        Run("tap Laser", "turn Laser 45", "wait 1.5", "turn Laser -18.43", "wait 5", "tap Laser", "turn Laser -71.57", "wait 1.5", "turn Laser 18.43");
        var stars = PopupManager.Instance.PopupWin.GetComponent<WinPopup>().LstStar;
        var shown = new List<int>();
        for (var frame = 0; frame < 300; frame++)
        {
            Engine.Frame();
            // The frame is recorded each time one more star has become visible.
            if (stars.Count(s => s.gameObject.activeInHierarchy) > shown.Count)
            {
                shown.Add(frame);
            }
        }
        // The three stars appear 30 frames apart.
        Assert.Equal(new[] { 30, 30 }, new[] { shown[1] - shown[0], shown[2] - shown[1] });
        Assert.True(Shown("PopupWin") && GamePlayManagers.Instance.LockLevel.activeSelf);
        // Time stops while the win popup is open.
        Assert.Equal(0f, Time.timeScale);
        Run("tap Laser");
        Assert.True(Shown("Handle"));
        Assert.Equal(5, GameData.MaxLevel);
        // Winning level 4 with three stars saves them and unlocks level 5.
        Assert.Equal(3, GameData.GetStarLevel(4));
    }

    [Fact]
    public void RatingAndSoundKeepTheirOwnSavedSettings()
    {
        // Sound off and on again, then (next run) muted before rating.
        Run("tap Settings", "tap Sound", "tap Sound");
        Restart();
        Run("tap Settings", "tap Sound");
        Play(2);
        Assert.True(Shown("PopupRateGame"));
        Run("wait 0.3", "tap 5 Stars", "wait 0.5");
        Restart();
        // Sound was muted before rating, and that mute survives the rating and the restart.
        Assert.False(GameData.IsSoundOn);
        Play(2);
        Assert.False(Shown("PopupRateGame"));
        // Sound on and muted again after rating.
        Run("load MainMenu", "tap Settings", "tap Sound", "tap Sound");
        Restart();
        Play(2);
        // After rating, the rate popup stays closed and a later mute is saved as well.
        Assert.False(Shown("PopupRateGame") || GameData.IsSoundOn);
    }

    [Fact]
    public void TheRatePopupOpensAtEvenLevelsUntilRated()
    {
        Play(3);
        // Odd level 3 shows no rate popup.
        Assert.False(Shown("PopupRateGame"));
        Play(2);
        Assert.True(Shown("PopupRateGame"));
        Run("wait 0.3", "tap Close", "wait 0.5");
        Play(4);
        Assert.True(Shown("PopupRateGame"));
        // Even levels keep asking after Close, until an answer such as Too Bad.
        Run("wait 0.3", "tap Too Bad", "wait 0.5");
        Play(6);
        Assert.False(Shown("PopupRateGame"));
    }

    [Fact]
    public void WinningTheLastLevelOfAWorldOpensTheNextOnlyWith80Stars()
    {
        Play(5);
        var game = GamePlayManagers.Instance;
        foreach (var (level, star, opens) in new[] { (30, 3, false), (60, 1, false), (60, 2, true), (90, 1, false), (45, 0, true) })
        {
            for (var i = level - 29; i < level; i++)
            {
                // Levels level-29 to level-4 get 3 stars, 26 × 3 = 78, and the last three before
                // the level get none. Adding star gives: 60 with 1 is 79 (stays shut), 60 with 2
                // is 80 (opens), 90 with 1 is 79 (stays shut).
                GameData.SetStarLevel(i, i < level - 3 ? 3 : 0);
            }
            GameData.CurrentLevel = GameData.MaxLevel = level;
            game.CurrentStar = star;
            game.CheckGameWin();
            // Level 30 has 81 stars but opens nothing, since it is the last level of the game.
            // Level 45 is not the end of a world, so 0 stars still open the next level.
            Assert.Equal(opens, game.YouCanNextLevel);
            Assert.Equal(opens ? level + 1 : level, GameData.MaxLevel);
            // The level's own stars are saved whether or not the next level opens.
            Assert.Equal(star, GameData.GetStarLevel(level));
        }
    }

    [Fact]
    public void ReplayingAWonLevelKeepsTheBetterStarCount()
    {
        Play(5);
        GameData.MaxLevel = 8;
        GameData.SetStarLevel(5, 2);
        foreach (var (star, kept) in new[] { (1, 2), (3, 3) })
        {
            GamePlayManagers.Instance.CurrentStar = star;
            GamePlayManagers.Instance.CheckGameWin();
            // The saved count is the larger of the old one and the new one.
            Assert.Equal(kept, GameData.GetStarLevel(5));
        }
        Assert.True(GamePlayManagers.Instance.YouCanNextLevel);
        // Winning an earlier level leaves a higher MaxLevel alone.
        Assert.Equal(8, GameData.MaxLevel);
    }

    [Fact]
    public void TheWinPopupReplaysTheLevelOrGoesToTheNext()
    {
        Play(1);
        Run("tap Laser", "turn Laser 45", "wait 2.5");
        Assert.True(Shown("PopupWin"));
        Run("tap Replay");
        Assert.False(Shown("PopupWin"));
        Assert.True(Shown("Target(Clone)"));
        Assert.Equal(1, GameData.CurrentLevel);
        Run("tap Laser", "turn Laser 45", "wait 2.5", "tap Next");
        // Next moves on to level 2, which has a mirror.
        Assert.Equal(2, GameData.CurrentLevel);
        Assert.True(Shown("Mirror(Clone)") && !Shown("PopupWin"));
    }

    [Fact]
    public void NextAtTheEndOfTheGameOrOfAWorldAlertsAndCloseGoesToTheLevelList()
    {
        GameData.IsCloseRatePopup = true;
        Play(30);
        GamePlayManagers.Instance.CheckGameWin();
        Run("tap Next");
        // After the last level there is no next one, so Next asks the player to wait for release.
        Assert.True(Shown("PopupWaitForRelease"));
        Run("tap Close");
        Assert.True(Shown("ChooseLevel") && !Shown("PopupWaitForRelease"));
        Play(5);
        GameData.CurrentLevel = GameData.MaxLevel = 60;
        GamePlayManagers.Instance.CheckGameWin();
        Run("tap Next");
        // With no stars saved in world 2, the end of level 60 meets the 80-star rule, and Next
        // gives the unlock alert.
        Assert.True(Shown("PopupAlertUnlockWorld"));
        Run("tap Close");
        Assert.True(Shown("ChooseLevel") && !Shown("PopupAlertUnlockWorld"));
    }

    [Fact]
    public void PauseResumesReplaysOpensSettingsAndGoesBackToTheLevels()
    {
        Play(5);
        var game = GamePlayManagers.Instance;
        Run("tap Pause", "wait 0.3");
        Assert.True(Shown("PopupPause") && game.LockLevel.activeSelf);
        Assert.Equal("EASY - 05", Find("Map").GetComponent<Text>().text);
        Assert.Equal(0f, Time.timeScale);
        Run("tap Resume", "wait 0.5");
        Assert.False(Shown("PopupPause") || game.LockLevel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // Settings tapped while the resumed popup still closes stays open.
        Run("tap Pause", "wait 0.3", "tap Resume", "tap Settings", "wait 0.6");
        Assert.True(Shown("PopupSetting"));
        Run("tap Close", "wait 0.5", "tap Pause", "wait 0.3", "tap Replay");
        // Replay reloads the scene, so a new manager instance exists.
        Assert.NotSame(game, GamePlayManagers.Instance);
        Assert.False(Shown("PopupPause"));
        Run("wait 0.3", "tap Pause", "wait 0.3", "tap Menu");
        Assert.True(Shown("ChooseLevel"));
    }

    [Fact]
    public void ThePauseLabelNamesTheWorldAndTheLevelInTwoDigits()
    {
        Play(5);
        // The label is the world's name and the level within its world in two digits: 69 is world
        // 3's 9th level, shown as "09".
        foreach (var (world, level, label) in new[] { (2, 40, "NORMAL - 10"), (3, 69, "HARD - 09"), (4, 120, "INSANE - 30"), (1, 5, "EASY - 05") })
        {
            Common.CurrentWorldClickToOpenLevelChoose = world;
            GameData.CurrentLevel = level;
            Run("tap Pause", "wait 0.3");
            Assert.Equal(label, Find("Map").GetComponent<Text>().text);
            // Each world has its own badge sprite.
            Assert.Equal("World" + world + "Badge", Find("World").GetComponent<Image>().sprite.name);
            Run("tap Resume", "wait 0.5");
        }
    }

    [Fact]
    public void UndoPutsTheItemsBackWhileUndosRemain()
    {
        Play(5);
        var fire = Find("WoodFire(Clone)").GetComponent<TimeFireManager>();
        var ice = Find("Ice(Clone)").transform;
        Run("tap Laser", "turn Laser -45", "wait 3.5", "turn Laser 45");
        Assert.False(fire.gameObject.activeSelf);
        var undos = Common.SizeUndo;
        // Pushed aside, as the wind or a blast would.
        ice.position = new Vector3(1, 0.6f, 0);
        Run("tap Undo", "tap Yes");
        // Undo brings the burnt fire back unlit with its full time, puts the ice back at (0, 0.6)
        // and uses up one undo.
        Assert.True(fire.gameObject.activeSelf && !fire.isAction);
        Assert.Equal(fire.TimeFire, fire.timeRemain);
        Assert.Equal(new Vector3(0, 0.6f, 0), ice.position);
        Assert.Equal(undos - 1, Common.SizeUndo);
        ice.position = new Vector3(1, 0.6f, 0);
        Run("wait 0.5", "tap Undo", "tap Yes");
        Assert.Equal(new Vector3(0, 0.6f, 0), ice.position);
        Common.SizeUndo = 0;
        ice.position = new Vector3(1, 0.6f, 0);
        Run("wait 0.5", "tap Undo", "tap Yes");
        // With no undos left, Undo changes nothing.
        Assert.Equal(new Vector3(1, 0.6f, 0), ice.position);
        // A collected coin stays collected: its star and undo are not taken back.
        GameData.IsCloseRatePopup = true;
        Play(4);
        Run("wait 0.5", "tap Laser", "turn Laser 45", "wait 1.5", "tap Undo", "tap Yes", "wait 1.5");
        Assert.Equal(1, GamePlayManagers.Instance.CurrentStar);
    }

    [Fact]
    public void EffectsShowTheWorldAndRemoveThemselves()
    {
        Play(5, 2);
        var scenery = new[] { "Bg", "Planet1", "Planet2", "Planet3" }.Select(n => Find(n).GetComponent<SpriteRenderer>().sprite.name);
        // World 2 uses the scenery sprites with suffix 2.
        Assert.Equal(new[] { "Space2", "PlanetA2", "PlanetB2", "PlanetC2" }, scenery);
        Run("tap Laser", "turn Laser -45", "wait 2.5");
        var effect = Find("FireWoodEffect(Clone)");
        Assert.True(Shown("Fire") && Shown("Smoke"));
        Run("wait 1");
        // The fire goes out a second before the smoke.
        Assert.True(!Shown("Fire") && Shown("Smoke"));
        Run("wait 1");
        Assert.False(Shown("Smoke"));
        Run("wait 6");
        // Unity's bool conversion is false for a destroyed object, so this shows the effect has
        // removed itself.
        Assert.False(effect);
    }

    [Fact]
    public void MenuEffectsBlinkFlyGlowAndFloat()
    {
        var glow = Find("Glow").GetComponent<Image>();
        var alphas = new List<float>();
        for (var frame = 0; frame < 60; frame++)
        {
            Engine.Frame();
            alphas.Add(glow.color.a);
        }
        // Over 60 frames the glow runs from almost clear to almost opaque.
        Assert.True(alphas.Min() < 0.05f && alphas.Max() > 0.95f);
        Run("wait 0.6");
        var blink = Find("StarEffect").GetComponentInChildren<EffectBlink>();
        Assert.NotNull(blink);
        Run("wait 1");
        // The blink removes itself within a second.
        Assert.False(blink.gameObject.activeSelf);
        var logo = Find("Logo").GetComponent<RectTransform>().anchoredPosition;
        Run("wait 1.5");
        Assert.NotEqual(logo, Find("Logo").GetComponent<RectTransform>().anchoredPosition);
        var comet = Find("CometEffect").GetComponentInChildren<EffectCometFly>().GetComponent<RectTransform>();
        var start = comet.anchoredPosition;
        Run("wait 0.5");
        // The comet moves left and down.
        Assert.True(comet.anchoredPosition.x < start.x && comet.anchoredPosition.y < start.y);
    }

    [Fact]
    public void PopupsGrowOpenAndPauseWaitsForTheOpening()
    {
        Play(2);
        var rate = PopupManager.Instance.PopupRateGamne.GetComponent<RectTransform>();
        // The rate popup opens smaller than its final width and grows.
        Assert.True(rate.sizeDelta.x < 600);
        // The shade takes taps; behind it, Pause waits for the opening.
        var pause = Find("Pause").GetComponent<Button>().onClick;
        Run("tap Pause");
        pause.Invoke();
        // While the popup grows, a shade takes the tap on Pause, and even a direct click on Pause
        // does not open the pause popup.
        Assert.True(Shown("PopupRateGame") && !Shown("PopupPause"));
        Run("wait 0.3");
        // After 0.3 s the popup has reached its full size of 600 by 400.
        Assert.Equal(new Vector2(600, 400), rate.sizeDelta);
        Run("tap Pause");
        Assert.True(Shown("PopupRateGame") && !Shown("PopupPause"));
        pause.Invoke();
        // Once the popup is fully open, Pause replaces it with the pause popup.
        Assert.True(Shown("PopupPause") && !Shown("PopupRateGame"));
    }

    [Fact]
    public void NativeAdsOnEverySecondReplayOrAdvanceLetPlayGoOn()
    {
        GameData.IsCloseRatePopup = true;
        Play(5);
        GameData.MaxLevel = 8;
        foreach (var button in new[] { "Next", "Replay", "Next" })
        {
            GamePlayManagers.Instance.CheckGameWin();
            Run("tap " + button, "wait 0.3");
        }
        // Next, Replay and Next from level 5 end on level 7.
        Assert.Equal(7, GameData.CurrentLevel);
        Run("tap Pause", "wait 0.3", "tap Replay", "wait 0.3", "tap Pause", "wait 0.3", "tap Replay");
        Assert.True(Shown("Fan(Clone)") && !Shown("PopupPause"));
        Assert.Equal(1f, Time.timeScale);
        // Even with ads on every second replay or advance, play goes on: the pause popup is
        // closed, time runs and nothing threw.
        Assert.DoesNotContain(Engine.Logs, l => l.Contains("Exception"));
    }
}
