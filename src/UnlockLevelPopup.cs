using UnityEngine;

public class UnlockLevelPopup : MonoBehaviour
{
    void Start()
    {

    }

    public void UnlockLevel()
    {
        SoundManager.PlaySound("CLICK", true);

        GameData.MaxLevel++;
        GameData.SetAgainTimeUnlockLevel();
    }
}
