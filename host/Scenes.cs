// Stand-in for the scenes made in the Unity editor, built in code; art and sounds are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The scenes made in the editor, built in code: objects, their serialized fields and the
/// buttons' wiring.
/// </summary>
public static partial class Host
{
    /// <summary>
    /// Lasers made by Beam mask to 1 &lt;&lt; ItemLayer, so beams hit only objects on this layer,
    /// and Pf makes the colliders of objects on any other layer triggers.
    /// </summary>
    const int ItemLayer = 8;
    /// <summary>
    /// This is Unity's built-in Ignore Raycast layer; the background, the laser handle, block
    /// points and hit sparks sit on it.
    /// </summary>
    const int IgnoreLayer = 2;

    /// <summary>
    /// SetParent with worldPositionStays false, followed by localPosition, places x, y and z
    /// relative to the parent; with no parent they are world coordinates.
    /// </summary>
    static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent, false);
        }
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Ui adds a RectTransform, and Show prints no position or angle for an object whose transform
    /// is one.
    /// </summary>
    static GameObject Ui(string name, Transform parent)
    {
        var g = Go(name, parent);
        g.AddComponent<RectTransform>();
        return g;
    }

    /// <summary>
    /// Every sprite is the same blank 1x1 texture with its pivot at the corner. Only the name tells
    /// sprites apart, and that name is what Show prints in brackets.
    /// </summary>
    static Sprite S(string name)
    {
        var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        s.name = name;
        return s;
    }

    // Sprites named by a pattern, e.g. "Bg{0}" gives Bg0, Bg1, ...
    static Sprite[] Sprites(string pattern, int n)
    {
        var a = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            a[i] = S(string.Format(pattern, i));
        }
        return a;
    }

    /// <summary>
    /// This makes one clip per space-separated name, in the string's order: "POPUP CLICK" gives two
    /// clips, with POPUP at index 0.
    /// </summary>
    static AudioClip[] Clips(string names)
    {
        return Array.ConvertAll(names.Split(' '), n => new AudioClip(n));
    }

    static SpriteRenderer Sr(GameObject g, string sprite)
    {
        var r = g.AddComponent<SpriteRenderer>();
        r.sprite = S(sprite);
        return r;
    }

    /// <summary>
    /// Without a sprite name the image gets no sprite, and Show prints no bracket for it.
    /// </summary>
    static Image Img(string name, Transform parent, string sprite = null)
    {
        var i = Go(name, parent).AddComponent<Image>();
        if (sprite != null)
        {
            i.sprite = S(sprite);
        }
        return i;
    }

    static Text Txt(string name, Transform parent, string text)
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, Action click, string sprite = "Button")
    {
        var b = Img(name, parent, sprite).gameObject.AddComponent<Button>();
        // The listener calls click only when the button is clicked, so click may be a lambda that
        // reads a variable assigned after the button is made, as with the menu and level items
        // below.
        b.onClick.AddListener(() => click());
        return b;
    }

    static GameObject Panel(string name, Transform parent, string sprite)
    {
        var g = Img(name, parent, sprite).gameObject;
        g.AddComponent<CanvasGroup>();
        return g;
    }

    static BoxCollider2D Box(GameObject g, float w, float h, float x = 0, float y = 0, bool trigger = false)
    {
        var b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        b.offset = new Vector2(x, y);
        b.isTrigger = trigger;
        return b;
    }

    // Sets a serialized field, private ones too.
    static void Set(object o, string field, object value)
    {
        // Walking up the base types is needed because GetField does not return private fields
        // declared on a base class. If no type has the field, nothing is set and no error is
        // raised.
        for (var t = o.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
            {
                f.SetValue(o, value);
                return;
            }
        }
    }

    static void MainMenuScene()
    {
        // This tells Step to run the second frame after the scene is built.
        loaded = true;
        Go("GameData", null).AddComponent<GameData>();
        var mu = Go("MusicManager", null).AddComponent<MusicManager>();
        // Each of these clip lists holds a single name, so index 0 is the only clip.
        mu.MusicMainMenu = Clips("MENU-MUSIC")[0];
        mu.MusicGamePlay = Clips("GAME-MUSIC")[0];
        mu.lstClipUI = Clips("POPUP CLICK");
        // Indices as MusicManager's switch reads them.
        mu.lstClipEffect = Clips("BURN SHATTER MAGNET FAN WORMHOLE DING DOOR EXPLODE SPARK STEAM SWITCH BOUNCE "
            + "THUD-COIN WIN STAR POP THUD-STEEL WIND LOGIC SWORD");
        Popups();
        var splash = Go("SplashScreen", null);
        Sr(splash, "Splash");
        splash.AddComponent<SplashScreen>();

        var m = Ui("MainMenu", null).AddComponent<MainMenu>();
        // Index 0 is NoStar and index 3 is ThreeStars.
        m.LstStar = new[] { S("NoStar"), S("OneStar"), S("TwoStars"), S("ThreeStars") };
        m.LockLevel = S("LockLevel");
        m.CurrentLevel = S("CurrentLevel");

        var home = Panel("MainMenuHome", m.transform, "HomeBg");
        var h = home.transform;
        var mh = home.AddComponent<MainMenuHome>();
        m.MainMenuHome = home;
        Img("Logo", h, "Logo").gameObject.AddComponent<MoveAroundAnimation>();
        // Play also carries AnimationZoomInOut, so Tap runs ZoomIn and ZoomOut on it before the
        // click.
        var play = Btn("Play", h, m.OpenChooseWorld, "PlayButton").gameObject;
        play.AddComponent<StartGameBtnEffect>().EffectOrange = Img("Glow", play.transform, "OrangeGlow");
        play.AddComponent<AnimationZoomInOut>();
        Btn("Settings", h, mh.OpenSettingPopup);
        Btn("Exit", h, mh.OpenExitPopup);
        Btn("Remove Ads", h, mh.OpenRemovesAdsPopup);
        Btn("Store", h, mh.OpenStore);
        // ml is declared null first so the click lambda can capture it; the component is added
        // after the button exists.
        MenuLevel ml = null;
        ml = Btn("Debug Level", h, () => ml.OpenLevel()).gameObject.AddComponent<MenuLevel>();
        // The debug button opens level 5.
        ml.Level = 5;

        var worlds = Panel("ChooseWorld", m.transform, "WorldsBg");
        var cw = worlds.AddComponent<ChooseWorld>();
        m.ChooseWorld = worlds;
        cw.SprBgUnlock = S("WorldUnlocked");
        cw.LstImgBgUnlock = new Image[5];
        // Slot 0 holds the panel's own background and slots 1 to 4 hold the world buttons' images,
        // so index n matches world n.
        cw.LstImgBgUnlock[0] = worlds.GetComponent<Image>();
        for (int n = 1; n <= 4; n++)
        {
            // A for loop has a single n shared by every iteration, and it is left at 5 after the
            // loop. Copying it into k gives each button its own world, so "World 2" opens world 2
            // rather than 5.
            int k = n;
            var wb = Btn("World " + n, worlds.transform, () => cw.OpenWorld(k), "WorldLocked");
            cw.LstImgBgUnlock[n] = wb.GetComponent<Image>();
            var hd = wb.gameObject.AddComponent<HandlerDataInWorld>();
            hd.World = n;
            hd.ProcessObj = Ui("Progress", wb.transform);
            hd.ProcessImg = Img("Bar", hd.ProcessObj.transform, "ProgressBar");
            hd.CurrentStarTxt = Txt("Stars", hd.ProcessObj.transform, "0");
            hd.StarLight = Img("StarLight", hd.ProcessObj.transform, "StarLight").GetComponent<RectTransform>();
            hd.LockObj = Img("Lock", wb.transform, "Padlock").gameObject;
        }
        Btn("Back", worlds.transform, m.OpenMainMenuHome);
        // The panel is hidden at start, and Find skips inactive objects, so its buttons can't be
        // tapped until something shows the panel.
        worlds.SetActive(false);

        var levels = Panel("ChooseLevel", m.transform, "LevelsBg");
        var sl = levels.AddComponent<SelectLevel>();
        m.ChooseLevel = levels;
        var scroll = Ui("Scroll", levels.transform);
        sl.HorizontalControl = scroll.AddComponent<HorizontalScrollSnap>();
        var content = Ui("Content", scroll.transform);
        sl.RtfContent = content.GetComponent<RectTransform>();
        // Thirty buttons, tapped by name as "Level 1" to "Level 30"; li is captured in the same
        // way as ml above.
        for (int n = 1; n <= 30; n++)
        {
            LevelItem li = null;
            var lb = Btn("Level " + n, content.transform, () => li.PlayGame(), "LevelButton");
            li = lb.gameObject.AddComponent<LevelItem>();
            li.Level = n;
            li.Star = Img("Star", lb.transform);
            li.LockLevel = Img("Lock", lb.transform);
            li.LevelTxt = Txt("Number", lb.transform, n.ToString()).gameObject;
        }
        Btn("Back", levels.transform, m.OpenChooseWorld);
        levels.SetActive(false);

        // The menu's stars use the StarBlink prefabs, every 1.5 seconds.
        Stars(Ui("StarEffect", null), false, 1.5f);
        // Comets fly in pixels, as under a camera canvas, and go back to the pool past the left and bottom edges.
        var comets = Ui("CometEffect", null);
        // At a scale of 0.01, 100 pixels make one world unit.
        comets.transform.localScale = Vector3.one * 0.01f;
        comets.AddComponent<CometEffect>().Comet = P["Comet"];
        var edge = Ui("CometEdge", comets.transform);
        // The two trigger boxes meet at the lower-left corner. The first spans x -600 to -500 and
        // y -400 to 600, the second spans x -600 to 1000 and y -400 to -300, in the panel's
        // pixels.
        Box(edge, 100, 1000, -550, 100, true);
        Box(edge, 1600, 100, 200, -350, true);
    }

    /// <summary>
    /// gamePlay chooses the Twinkle prefabs, whose EffectBlink has PosX 4 and PosY 3, over the UI
    /// StarBlink ones, and every goes to TimeRandom. Both fields are written through Set, which
    /// also reaches private fields.
    /// </summary>
    static void Stars(GameObject g, bool gamePlay, float every)
    {
        var se = g.AddComponent<StarEffect>();
        se.LstStarEffect = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            se.LstStarEffect[i] = P[(gamePlay ? "Twinkle" : "StarBlink") + i];
        }
        Set(se, "TimeRandom", every);
        Set(se, "IsGamePlay", gamePlay);
    }

    // PopupManager with its eleven popups, kept across loads by its own Awake.
    static void Popups()
    {
        var p = Ui("PopupManager", null).AddComponent<PopupManager>();
        p.BgPopup = Img("BgPopup", p.transform, "PopupShade");
        // The shade starts hidden; Tap treats the screen as covered whenever the shade is active.
        p.BgPopup.gameObject.SetActive(false);

        // Each popup is a hidden, titled child of the manager, sized 600 by 400. When close is
        // set, its Close button runs before, then the popup's closing animation, then the
        // manager's ClosePopup, in that order.
        GameObject Pop(string name, string title, bool close = true, Action before = null)
        {
            var g = Go(name, p.transform);
            var a = g.AddComponent<AnimationPopupAppear>();
            a.rect = g.GetComponent<RectTransform>();
            a.Size = new Vector2(600, 400);
            Txt("Title", g.transform, title);
            if (close)
            {
                Btn("Close", g.transform, () =>
                {
                    before?.Invoke();
                    a.ClosePopup();
                    p.ClosePopup();
                });
            }
            g.SetActive(false);
            return g;
        }

        p.PopupExitGame = Pop("PopupExitGame", "QUIT THE GAME?");
        Btn("Yes", p.PopupExitGame.transform, p.QuitApplication);

        var set = p.PopupSetting = Pop("PopupSetting", "SETTINGS");
        SettingMusicBtn smb = null;
        // smb is captured in the same way as ml and li, and added after its button.
        var sound = Btn("Sound", set.transform, () => smb.ToggleMussic(), "MusicOn");
        smb = sound.gameObject.AddComponent<SettingMusicBtn>();
        smb.Bg = sound.GetComponent<Image>();
        smb.MusicOn = S("MusicOn");
        smb.MusicOff = S("MusicOff");
        var speed = Ui("Speed", set.transform);
        var slider = speed.AddComponent<Slider>();
        // The speed runs from 1 to 10, so "slide Speed 4" sets the value to 4. The listener
        // ignores the value passed in, and the component keeps the slider itself.
        slider.minValue = 1;
        slider.maxValue = 10;
        var ssb = speed.AddComponent<SettingSpeedRotateLaserBtn>();
        ssb.slider = slider;
        slider.onValueChanged.AddListener(v => ssb.OnSpeedChanged());

        // This popup has no Close button; Resume calls PausePopup.Resume and then closes through
        // the manager.
        var pause = p.PopupPause = Pop("PopupPause", "PAUSED", false);
        var pp = pause.AddComponent<PausePopup>();
        pp.lstWorldSpr = Sprites("World{0}Badge", 5);
        pp.CurrentWorldImg = Img("World", pause.transform);
        pp.CurrentMap = Txt("Map", pause.transform, "");
        Btn("Resume", pause.transform, () =>
        {
            pp.Resume();
            p.ClosePopup();
        });
        Btn("Replay", pause.transform, pp.Replay);
        Btn("Settings", pause.transform, pp.SettingGame);
        Btn("Menu", pause.transform, pp.BackToMenu);

        // The win popup also has no Close button, so Replay and Next are the ways out.
        var win = p.PopupWin = Pop("PopupWin", "LEVEL COMPLETE", false);
        var wp = win.AddComponent<WinPopup>();
        wp.LstStar = new RectTransform[3];
        for (int i = 0; i < 3; i++)
        {
            wp.LstStar[i] = Img("Star " + (i + 1), win.transform, "StarYellow").GetComponent<RectTransform>();
        }
        // The outer stars sit 150 left and right of the centre at height 0, and the middle one
        // sits 23 lower. Position i pairs with LstStar[i].
        wp.lstPositionStar = new[] { new Vector2(-150, 0), new Vector2(0, -23), new Vector2(150, 0) };
        wp.AdsImg = Btn("Remove Ads", win.transform, p.OpenPopupRemoveAds, "NoAds").GetComponent<Image>();
        Btn("Replay", win.transform, wp.Replay);
        Btn("Next", win.transform, wp.NextLevel);

        // These alerts have only a title and a Close button.
        p.PopupAlertUnlockWorld = Pop("PopupAlertUnlockWorld", "GET 80 STARS IN THIS WORLD TO OPEN THE NEXT");
        var unlock = p.PopupUnlockNewLevel = Pop("PopupUnlockNewLevel", "UNLOCK THIS LEVEL?");
        var ul = unlock.AddComponent<UnlockLevelPopup>();
        Btn("Unlock", unlock.transform, () =>
        {
            ul.UnlockLevel();
            p.ClosePopup();
        });
        var wait = p.PopupAlertWaitTimeUnlockLevel = Pop("PopupAlertWaitTimeUnlockLevel", "PLEASE WAIT");
        wait.AddComponent<WaitTimePopup>().TimeTxt = Txt("Time", wait.transform, "");
        var undo = p.PopupUndo = Pop("PopupUndo", "UNDO YOUR MOVES?");
        Btn("Yes", undo.transform, () =>
        {
            p.HandlerUndo();
            p.ClosePopup();
        });
        RateGamePopup rg = null;
        // The before action uses rg, but it runs only when Close is clicked, by which time rg has
        // been assigned.
        var rate = p.PopupRateGamne = Pop("PopupRateGame", "ENJOYING THE GAME?", true, () => rg.RateClose());
        rg = rate.AddComponent<RateGamePopup>();
        Btn("5 Stars", rate.transform, () =>
        {
            rg.Rate5Star();
            p.ClosePopup();
        });
        Btn("Too Bad", rate.transform, () =>
        {
            rg.RateTooBad();
            p.ClosePopup();
        });
        var ads = p.PopupRemoveAds = Pop("PopupRemoveAds", "REMOVE ADS");
        Btn("Buy", ads.transform, p.RemoveAdsIap);
        Btn("Restore", ads.transform, p.RestoreAds);
        p.PopupWaitForRelease = Pop("PopupWaitForRelease", "NEW LEVELS ARE COMING SOON");
    }

    static void GamePlayScene()
    {
        // This scene gets the same extra frame as the menu.
        loaded = true;
        // The camera stands at z -10 and carries the MainCamera tag, which is the tag Camera.main
        // looks for.
        var cam = Go("Main Camera", null, 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        var gm = Go("GamePlayManagers", null).AddComponent<GamePlayManagers>();
        // These pools and effects point at the prefabs under the inactive Prefabs root, not at
        // copies of them.
        gm.laserPool = P["LaserPool"].GetComponent<LaserPool>();
        gm.laserLightEffectPool = P["LaserLightEffect"].GetComponent<LaserLightEffect>();
        gm.FireWoodEffect = P["FireWoodEffect"];
        gm.ThroughtCosmicEffect = P["ThroughCosmicEffect"];
        gm.IceSmokeEffect = P["IceSmokeEffect"];
        gm.ExplosionEffect = P["ExplosionEffect"];

        // At z -5 the tutorial lies between the camera and the items at z 0.
        var tut = gm.Tutorial = Go("Tutorial", gm.transform, 0, 0, -5);
        var t = tut.AddComponent<Tutorial>();
        t.Bg = Go("TutorialBg", tut.transform);
        Sr(t.Bg, "TutorialShade");
        // Three steps, all hidden at first.
        t.LstTutorial = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            t.LstTutorial[i] = Go("Step " + (i + 1), t.Bg.transform);
            Sr(t.LstTutorial[i], "TutorialStep" + (i + 1));
            t.LstTutorial[i].SetActive(false);
        }
        // Level 1's hints: touch the laser, then turn its handle.
        GameObject Info(string name, out GameObject touch, out GameObject rotate)
        {
            // Both hint sets hang under step 1, each with its touch hand shown and its rotate hand
            // hidden; the out parameters write the two hands into the tutorial's fields.
            var g = Go(name, t.LstTutorial[0].transform);
            touch = Go("HandTouch", g.transform);
            Sr(touch, "HandTouch");
            rotate = Go("HandRotate", g.transform);
            Sr(rotate, "HandRotate");
            rotate.SetActive(false);
            g.SetActive(false);
            return g;
        }
        t.InfoReal = Info("InfoReal", out t.HandTouchReal, out t.HandRotateReal);
        t.InfoFake = Info("InfoFake", out t.HandTouchFake, out t.HandRotateFake);
        t.Hand = Go("Hand", t.Bg.transform).transform;
        Sr(t.Hand.gameObject, "Hand");
        tut.SetActive(false);
        // While up, it takes every press on the level.
        gm.LockLevel = Go("LockLevel", gm.transform, 0, 0, -100);
        // A 40 by 40 box at z -100, nearest the camera, covers the whole play area.
        Box(gm.LockLevel, 40, 40);
        gm.LockLevel.SetActive(false);

        Go("LevelController", null).AddComponent<LevelController>();

        // The backgrounds at z 20 lie farthest back, and each list holds five sprites with
        // suffixes 0 to 4.
        var bm = Go("BackgroundManager", null, 0, 0, 20).AddComponent<BackgroundManager>();
        bm.LstBg = Sprites("Space{0}", 5);
        bm.LstPlanet1 = Sprites("PlanetA{0}", 5);
        bm.LstPlanet2 = Sprites("PlanetB{0}", 5);
        bm.LstPlanet3 = Sprites("PlanetC{0}", 5);
        bm.Bg = Go("Bg", bm.transform).AddComponent<SpriteRenderer>();
        bm.Planet1 = Go("Planet1", bm.transform, -3, 2).AddComponent<SpriteRenderer>();
        bm.Planet2 = Go("Planet2", bm.transform, 3, -2).AddComponent<SpriteRenderer>();
        bm.Planet3 = Go("Planet3", bm.transform, 3.5f, 2.5f).AddComponent<SpriteRenderer>();
        // The play stars use the Twinkle prefabs, every 2 seconds, at z 15.
        Stars(Go("StarEffect", null, 0, 0, 15), true, 2);

        // Taps that hit nothing else land here and hide the laser handles.
        var bg = Go("Background", null, 0, 4.5f, 10);
        // Being on the ignore layer lets beams pass through the background.
        bg.layer = IgnoreLayer;
        // The object sits at y 4.5 and the box is offset by -4.5, so the collider is centred at
        // world y 0; at 40 by 40 it covers the play area behind the items, at z 10.
        Box(bg, 40, 40, 0, -4.5f);
        bg.AddComponent<EventTouchBackground>();

        var ui = Ui("GamePlayUI", null).AddComponent<GamePlayUI>();
        ui.lstBgSpr = Sprites("Frame{0}", 5);
        // The frame sits at z 18, between the stars at 15 and the backgrounds at 20.
        ui.Bg = Go("Frame", ui.transform, 0, 0, 18).AddComponent<SpriteRenderer>();
        ui.CurrentLevelTxt = Txt("LevelTitle", ui.transform, "");
        // Pause and Undo are tapped by those names; the UI keeps the pause button's image and the
        // undo button's object.
        ui.PauseImg = Btn("Pause", ui.transform, ui.PauseGame, "PauseIcon").GetComponent<Image>();
        ui.UndoObj = Btn("Undo", ui.transform, ui.Undo, "UndoIcon").gameObject;
    }
}
