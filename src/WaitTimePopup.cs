/*
 * Each time it is enabled, shows the minutes left before a new level unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitTimePopup : MonoBehaviour
{
    public Text TimeTxt;

    void OnEnable()
    {
        TimeTxt.text = Common.TimeUnlockNewLevel - GameData.TimeUnlockNewLevel() + " MINUTES TO UNLOCK LEVEL";
    }
}
