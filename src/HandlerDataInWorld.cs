/*
 * Shows one world's card: each time it is enabled it resets to locked, then, if MaxLevel reaches
 * the world, shows the stars earned in its levels as a number, a fill bar and a rotated highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandlerDataInWorld : MonoBehaviour
{
    public int World;
    public GameObject ProcessObj;
    public GameObject LockObj;
    public Image ProcessImg;
    public Text CurrentStarTxt;
    public RectTransform StarLight;

    private void OnEnable()
    {
        SetDefaulState();
        CalculatorState();
    }

    private void SetDefaulState()
    {
        ProcessObj.SetActive(false);
        ProcessImg.fillAmount = 0;
        LockObj.SetActive(true);
    }

    private void CalculatorState()
    {
        // Adding 29 before integer division counts the world that holds MaxLevel; with 30 levels
        // per world, MaxLevel 31 gives 60 / 30 = 2 unlocked worlds.
        var totalWorld = (GameData.MaxLevel + 29) / Common.SizeLevelInWorld;
        if (World <= totalWorld)
        {
            ProcessObj.SetActive(true);
            LockObj.SetActive(false);

            var data = 0;
            var indexLevel = Common.SizeLevelInWorld * (World - 1) + 1;
            for (var i = indexLevel; i < indexLevel + Common.SizeLevelInWorld; i++)
                data += GameData.GetStarLevel(i);
            CurrentStarTxt.text = "" + data;

            // The fill is the star total over 90, so 45 stars gives 0.5 and turns StarLight by
            // -180 degrees.
            ProcessImg.fillAmount = data / 90f;
            StarLight.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -360f * ProcessImg.fillAmount));
        }
    }
}
