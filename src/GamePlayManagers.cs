/*
 * Runs one level. On Start it resets time scale and popup state, finds the cosmic exit and door,
 * registers laser and win events, and links each active-item button to the map object after it. It
 * may also show the rate popup or a first-time tutorial. Laser events from the observer system
 * spawn or recycle a cloned laser at the cosmic exit. GameWin events count down the targets found
 * at start until the last one opens the win popup and updates progress in GameData, and undo
 * restores every ItemForUndo found at start.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ObserverPattern;
using UnityEngine;

using Random = UnityEngine.Random;

/// <summary>
/// 
/// Manager all thing in GamePlay
/// 
/// </summary>
public class GamePlayManagers : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each new instance, so it points at the manager of the level loaded most
    /// recently.
    /// </summary>
    public static GamePlayManagers Instance { get; set; }
    public LaserPool laserPool;
    public LaserLightEffect laserLightEffectPool;
    private LaserLightEffect laserLight;

    [HideInInspector]
    public CosmicExit CosmicExit;

    [HideInInspector]
    public CosmicDoor CosmicDoor;

    private Transform mapstf;

    public GameObject FireWoodEffect;
    public GameObject ThroughtCosmicEffect;
    public GameObject IceSmokeEffect;
    public GameObject ExplosionEffect;
    public int CurrentStar;
    public bool YouCanNextLevel;

    public List<ItemForUndo> lstItemUndo;
    public GameObject Tutorial;
    public GameObject LockLevel;

    private int current_Laser_Cosmic;
    private int num_Target;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Instance = this;
        Application.targetFrameRate = 60;
        Common.StateGame = GameState.GAMEPLAY;
        current_Laser_Cosmic = 0;
    }

    private void Start()
    {
        Common.StatePopup = PopupState.NONE;
        Time.timeScale = 1;
        CurrentStar = 0;
        // Assigning through the property persists false, so reaching gameplay once marks the app
        // as no longer first-opened.
        GameData.IsFirstOpenApp = false;
        Common.IsOpenPopupInGamePlay = false;
        Time.timeScale = 1;

        CosmicExit = FindObjectOfType<CosmicExit>();
        CosmicDoor = FindObjectOfType<CosmicDoor>();
        RegisterEvent();
        var obj = GameObject.Find("Maps");
        if (obj != null) mapstf = obj.transform;
        StartCoroutine(IEHandlerLstBtnActiveItem());

        // The rate check runs only until the player has closed that popup.
        if (!GameData.IsCloseRatePopup)
        {
            CheckOpenPopupRateGame();
        }

        // Tutorials exist for levels 1 to 3; each shows once, and its flag is saved as shown
        // before the panel opens.
        if (GameData.CurrentLevel < 4)
        {
            if (GameData.CurrentLevel == 1 && !GameData.IsAppearTutorial1 ||
                GameData.CurrentLevel == 2 && !GameData.IsAppearTutorial2 ||
                GameData.CurrentLevel == 3 && !GameData.IsAppearTutorial3)
            {
                if (GameData.CurrentLevel == 1)
                {
                    GameData.IsAppearTutorial1 = true;
                }
                else if (GameData.CurrentLevel == 2)
                {
                    GameData.IsAppearTutorial2 = true;
                }
                else if (GameData.CurrentLevel == 3)
                {
                    GameData.IsAppearTutorial3 = true;
                }

                Tutorial.SetActive(true);
            }
        }

        // Counted once at start; CheckGameWin decrements it per GameWin event, so targets that
        // appear later are not counted.
        num_Target = FindObjectsOfType<Target>().Length;
        SaveItemUndo();
    }

    private void RegisterEvent()
    {
        this.RegisterListener(EventID.Laser_Hit_Cosmic, (param) => EventLaserHitCosmic(param));
        this.RegisterListener(EventID.Laser_Exit_Cosmic, (param) => EventLaserExitCosmic(param));

        this.RegisterListener(EventID.GameWin, (param) => CheckGameWin());
    }

    /// <summary>
    /// Snapshot of the ItemForUndo objects active at Start; FindObjectsOfType skips inactive
    /// objects, so those are never undone.
    /// </summary>
    private void SaveItemUndo()
    {
        lstItemUndo = new List<ItemForUndo>();
        var arrItem = FindObjectsOfType<ItemForUndo>();
        foreach (var item in arrItem) lstItemUndo.Add(item);
    }

    /// <summary>
    /// Each undo moves every item back and uses one of the undos counted in Common.SizeUndo; with
    /// none left, nothing happens.
    /// </summary>
    public void HandlerUndoGame()
    {
        if (Common.SizeUndo > 0)
        {
            foreach (var item in lstItemUndo) item.UndoItem();

            Common.SizeUndo--;
        }
    }

    #region Event

    private void EventLaserHitCosmic(object message)
    {
        // Each hit bumps the counter, which EventLaserExitCosmic resets to 0.
        current_Laser_Cosmic++;
        if (CosmicExit == null)
        {
            return;
        }

        if (message is GameDataMessenger)
        {
            GameDataMessenger msg = message as GameDataMessenger;
            // A laser spawned from the pool carries LaserPool, so clones are ignored here and
            // cannot spawn further clones.
            if (msg.instigator.GetComponent<LaserPool>()) return;
            var LaserCS = msg.instigator.GetComponent<Laser>();

            // The first hit spawns one laser and one light effect at the exit for this source
            // laser; later hits reuse them and only update their direction.
            if (LaserCS.LaserClone == null)
            {
                LaserCS.LaserClone = laserPool.Spawn(CosmicExit.transform);
                LaserCS.LaserLightEffectClone = laserLightEffectPool.Spawn(CosmicExit.transform);
            }

            if (LaserCS.LaserClone != null)
            {
                LaserCS.LaserClone.RayDirection = msg.Direction;
                LaserCS.LaserLightEffectClone.RayDirection = msg.Direction;
            }
        }
    }

    private void EventLaserExitCosmic(object message)
    {
        current_Laser_Cosmic = 0;
        if (CosmicExit == null)
        {
            return;
        }

        if (message is GameDataMessenger)
        {
            GameDataMessenger msg = message as GameDataMessenger;
            var LaserCS = msg.instigator.GetComponent<Laser>();

            if (LaserCS.LaserClone != null)
            {
                // The hit effect is recycled before the clone that owns it, and the source laser's
                // reflection count is reset so the next pass starts fresh.
                LaserCS.LaserClone.hitEffectClone.Recycle();
                LaserCS.LaserClone.hitEffectClone = null;
                LaserCS.LaserClone.Recycle();
                LaserCS.LaserClone = null;
                LaserCS.Count_Reflection = 0;
            }

            if (LaserCS.LaserLightEffectClone != null)
            {
                LaserCS.LaserLightEffectClone.Recycle();
                LaserCS.LaserLightEffectClone = null;
            }
        }
    }

    #endregion

    /// <summary>
    /// Waits 0.2 s of scaled time, then pairs each button with the Maps child one index after its
    /// own sibling index; a button at index 4 controls child 5. Needs the Maps object to exist.
    /// </summary>
    private IEnumerator IEHandlerLstBtnActiveItem()
    {
        yield return new WaitForSeconds(0.2f);
        var lstBtnActive = FindObjectsOfType<ButtonActiveItem>();
        foreach (var btn in lstBtnActive)
        {
            var ItemActive = mapstf.GetChild(btn.transform.GetSiblingIndex() + 1);
            btn.ItemActive = ItemActive;
        }
    }

    /// <summary>
    /// With 3 targets, the first two GameWin events only bring num_Target down to 1 and the third
    /// opens the win popup; with 0 or 1 target the first event wins at once.
    /// </summary>
    public void CheckGameWin()
    {
        if (num_Target > 1)
        {
            num_Target--;
            return;
        }

        Instance.LockLevel.SetActive(true);
        Common.IsOpenPopupInGamePlay = true;
        // Time stops for the popup, so tweens that must still play need unscaled time.
        Time.timeScale = 0;

        // Beating the newest unlocked level may unlock the next; a replayed earlier level can
        // always advance. If CurrentLevel exceeds MaxLevel neither branch runs and YouCanNextLevel
        // keeps its old value.
        if (GameData.CurrentLevel == GameData.MaxLevel)
        {
            if (GameData.CurrentLevel != Common.CurrentLevelMax && GameData.CurrentLevel < Common.SizeLevel)
            {
                CheckStateMaxLevelInWorld(GameData.CurrentLevel);
            }
            else
            {
                // At the last level there is no next level, but a better star score is still kept.
                YouCanNextLevel = false;
                if (GameData.GetStarLevel(GameData.CurrentLevel) < CurrentStar)
                {
                    GameData.SetStarLevel(GameData.CurrentLevel, CurrentStar);
                }
            }
        }
        else if (GameData.CurrentLevel < GameData.MaxLevel)
        {
            YouCanNextLevel = true;
            if (GameData.GetStarLevel(GameData.CurrentLevel) < CurrentStar)
            {
                GameData.SetStarLevel(GameData.CurrentLevel, CurrentStar);
            }
        }

        PopupManager.Instance.OpenPopupWin();
    }

    /// <summary>
    /// Always saves this run's stars, then unlocks the next level; at levels 30, 60, 90 and 120 it
    /// unlocks only if the stars of the last Common.SizeLevelInWorld levels, counting down from
    /// level, reach Common.LevelUnlockNextWorld.
    /// </summary>
    private void CheckStateMaxLevelInWorld(int level)
    {
        GameData.SetStarLevel(GameData.CurrentLevel, CurrentStar);
        if (level == 30 || level == 60 || level == 90 || level == 120)
        {
            var totalStar = 0;
            for (var i = level; i > level - Common.SizeLevelInWorld; i--) totalStar += GameData.GetStarLevel(i);

            if (totalStar >= Common.LevelUnlockNextWorld)
            {
                YouCanNextLevel = true;
                GameData.MaxLevel++;
            }
            else
            {
                YouCanNextLevel = false;
            }
        }
        else
        {
            YouCanNextLevel = true;
            GameData.MaxLevel++;
        }
    }

    private void CheckOpenPopupRateGame()
    {
        // Offers the rating popup on even levels only, so on 2 and 4 but not 3.
        if (GameData.CurrentLevel % 2 == 0)
        {
            PopupManager.Instance.OpenPopupRateGame();
        }
    }
}
