/*
 * Runs the in-game pause popup: SetupStatePopup shows the current world's sprite and a level label
 * with a difficulty prefix. Each button handler plays a click sound, then reloads gameplay,
 * returns to the main menu, opens settings or unpauses. Awake exposes the component through a
 * static Instance.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class PausePopup : MonoBehaviour
{
    public Sprite[] lstWorldSpr;
    public Image CurrentWorldImg;
    public Text CurrentMap;
    private int restartCount = 1;
    public static PausePopup Instance
    {
        get;
        set;
    }
    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
    }
    public void SetupStatePopup()
    {
        string prefix = string.Empty;
        // The world number indexes the sprite array directly, so the array needs an entry at that
        // index; worlds other than 1 to 4 keep an empty prefix.
        CurrentWorldImg.sprite = lstWorldSpr[Common.CurrentWorldClickToOpenLevelChoose];
        if(Common.CurrentWorldClickToOpenLevelChoose == 1)
        {
            prefix = "EASY - ";
        }
        else if(Common.CurrentWorldClickToOpenLevelChoose == 2)
        {
            prefix = "NORMAL - ";
        }
        else if (Common.CurrentWorldClickToOpenLevelChoose == 3)
        {
            prefix = "HARD - ";
        }
        else if (Common.CurrentWorldClickToOpenLevelChoose == 4)
        {
            prefix = "INSANE - ";
        }
        // Gives the level number within its world; e.g. with 20 levels per world, world 2 and
        // CurrentLevel 23 give 3, shown as NORMAL - 03.
        int indexLevel = GameData.CurrentLevel - (Common.CurrentWorldClickToOpenLevelChoose - 1) * Common.SizeLevelInWorld;
        if (indexLevel < 10)
        {
            CurrentMap.text = prefix + "0" + indexLevel;
        }
        else
        {
            CurrentMap.text = prefix + indexLevel;
        }
    }
    public void Replay()
    {
        SoundManager.PlaySound("CLICK", true);
        PopupManager.Instance.ResetStatePopup();
        SceneManager.LoadScene("GamePlay");
        // restartCount starts at 1, so the ad shows on the second, fourth and later even-numbered
        // replays.
        if (restartCount % 2 == 0)
        {
            NativeAds.display();
        }
        restartCount++;
    }

    void EmptyCallback()
    {
    }
    public void SettingGame()
    {
        SoundManager.PlaySound("CLICK", true);
        PopupManager.Instance.OpenPopuSetting();
    }
    public void BackToMenu()
    {
        SoundManager.PlaySound("CLICK", true);
        Common.BackToFromGamePlay = true;
        PopupManager.Instance.ResetStatePopup();
        SceneManager.LoadScene("MainMenu");
    }
    public void Resume()
    {
        // Restoring time scale 1 lets time-scaled gameplay updates run again after the pause.
        Time.timeScale = 1;
        Common.IsOpenPopupInGamePlay = false;
        SoundManager.PlaySound("CLICK", true);
        GamePlayManagers.Instance.LockLevel.SetActive(false);
    }
}
