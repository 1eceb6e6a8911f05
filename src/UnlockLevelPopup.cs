/*
 * Unlocks the next level on click: raises GameData.MaxLevel by one, restarts the unlock timer,
 * then has LevelObj's LevelItem reset and recompute its state.
 */
using UnityEngine;

public class UnlockLevelPopup : MonoBehaviour
{
    public GameObject LevelObj;

    void Start()
    {

    }

    public void UnlockLevel()
    {
        SoundManager.PlaySound("CLICK", true);

        GameData.MaxLevel++;
        GameData.SetAgainTimeUnlockLevel();
        LevelObj.GetComponent<LevelItem>().RestartStateLevel();
        LevelObj.GetComponent<LevelItem>().CalculatorStateLevel();
    }
}
