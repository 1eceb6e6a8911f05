/*
 * Level-select button. On enable it first resets to a locked look, then works out its global level
 * number from the selected world and its own slot. If that level is reached, it shows the level
 * text, the earned star sprite and a current-level marker. Clicking plays a reached level; for the
 * level right after GameData.MaxLevel, it opens either a wait popup or an unlock popup, depending
 * on the elapsed unlock time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelItem : MonoBehaviour
{
    public int Level;
    public UnityEngine.UI.Image Star;
    public UnityEngine.UI.Image LockLevel;
    public int calculatorLevel;

    public GameObject LevelTxt;

    void OnEnable()
    {
        RestartStateLevel();
        CalculatorStateLevel();
    }

    public void RestartStateLevel()
    {
        Star.sprite = MainMenu.Instance.LstStar[0];
        // Example: world 2, Common.SizeLevelInWorld 20 and slot Level 3 give (2 - 1) * 20 + 3 =
        // 23.
        calculatorLevel = (Common.CurrentWorldClickToOpenLevelChoose - 1) * Common.SizeLevelInWorld + Level;

        LockLevel.sprite = MainMenu.Instance.LockLevel;
        // The lock image is moved to last sibling so it draws over the button; the current-level
        // marker below is moved first so it sits behind.
        LockLevel.GetComponent<RectTransform>().SetAsLastSibling();
        LockLevel.SetNativeSize();

        LevelTxt.SetActive(false);
        Star.gameObject.SetActive(false);

        LockLevel.color = new Color(1, 1, 1, 1);
    }

    public void CalculatorStateLevel()
    {
        // Levels past MaxLevel keep the locked state set by RestartStateLevel.
        if (calculatorLevel > GameData.MaxLevel)
        {
            return;
        }
        Star.gameObject.SetActive(true);
        LevelTxt.SetActive(true);

        Star.sprite = MainMenu.Instance.LstStar[GameData.GetStarLevel(calculatorLevel)];

        if (GameData.CurrentLevel == calculatorLevel)
        {
            // On first launch the current level shows no marker, like other reached levels.
            if (GameData.IsFirstOpenApp == true)
            {
                LockLevel.color = new Color(1, 1, 1, 0);
            }
            else
            {
                LockLevel.sprite = MainMenu.Instance.CurrentLevel;
                LockLevel.SetNativeSize();
                LockLevel.GetComponent<RectTransform>().SetAsFirstSibling();
            }

        }
        else
        {
            LockLevel.color = new Color(1, 1, 1, 0);
        }
    }

    public void PlayGame()
    {
        SoundManager.PlaySound("CLICK", true);

        if (calculatorLevel > GameData.MaxLevel)
        {
            // Only MaxLevel + 1 reacts; levels further ahead get just the click sound. While
            // GameData.TimeUnlockNewLevel() is below Common.TimeUnlockNewLevel the wait popup
            // opens; otherwise the unlock popup receives this item.
            if (calculatorLevel == GameData.MaxLevel + 1 && GameData.TimeUnlockNewLevel() < Common.TimeUnlockNewLevel)
            {
                PopupManager.Instance.OpenPopupAlertWaitTimeUnlockLevel();
            }
            else if (calculatorLevel == GameData.MaxLevel + 1)
            {
                PopupManager.Instance.OpenPopupUnlockNewLevel(gameObject);
            }

        }
        else
        {
            GameData.CurrentLevel = calculatorLevel;
            UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
        }

    }
}
