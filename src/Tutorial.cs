/*
 * Shows the tutorial overlay for the current level and advances it on each HandlerTutorial call.
 * OnEnable resets the phase to 1, hides every entry, then shows the background and the entry for
 * this level; level 1 also shows the fake or real info set, depending on GameData.IsShowFake.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject Bg;

    public GameObject InfoReal;
    public GameObject HandTouchReal;
    public GameObject HandRotateReal;

    public GameObject InfoFake;
    public GameObject HandTouchFake;
    public GameObject HandRotateFake;

    public Transform Hand;

    public GameObject[] LstTutorial;

    int phase;

    void OnEnable()
    {
        phase = 1;

        foreach (var item in LstTutorial)
        {
            item.SetActive(false);
        }

        Bg.SetActive(true);

        // Entries are indexed from zero by level, so level 1 uses entry 0 and the array needs at
        // least CurrentLevel entries.
        LstTutorial[GameData.CurrentLevel - 1].SetActive(true);

        if (GameData.CurrentLevel == 1)
        {
            if (GameData.IsShowFake)
            {
                InfoFake.SetActive(true);
            }
            else
            {
                InfoReal.SetActive(true);
            }
        }
    }

    public void HandlerTutorial()
    {
        // Level 1 has two steps: the first call swaps the touch hand for the rotate hand, the
        // second hides the rotate hand and the background; later calls change nothing, while
        // levels 2 and 3 hide the background on the first call.
        if (GameData.CurrentLevel == 1)
        {
            if (phase == 1)
            {
                phase++;

                if (GameData.IsShowFake)
                {
                    HandTouchFake.SetActive(false);
                    HandRotateFake.SetActive(true);
                }
                else
                {
                    HandTouchReal.SetActive(false);
                    HandRotateReal.SetActive(true);
                }
            }
            else if (phase == 2)
            {
                phase++;

                if (GameData.IsShowFake)
                {
                    HandRotateFake.SetActive(false);
                }
                else
                {
                    HandRotateReal.SetActive(false);
                }

                Bg.SetActive(false);
            }
        }
        else if (GameData.CurrentLevel == 2)
        {
            Bg.SetActive(false);
        }
        else if (GameData.CurrentLevel == 3)
        {
            Bg.SetActive(false);
        }
    }
}
