/*
 * Runs the level-select screen, whose scroll snap has three pages of ten levels each. Each time
 * the screen is enabled, it resets the scroll and opens on the page holding the current level.
 * When the screen is disabled, it picks a different random page as the next starting page. After
 * each snap finishes, the content position sets Common.IsPage1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObserverPattern;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;
using DG.Tweening;

public class SelectLevel : MonoBehaviour
{
    public static SelectLevel Instance { get; set; }
    public RectTransform RtfContent;
    public HorizontalScrollSnap HorizontalControl;
    private bool isSliding;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        isSliding = false;
        Common.IsPage1 = true;
        this.RegisterListener(EventID.Finish_Scroll_Snap, (param) => EventFinishScrollSnap());
    }

    void OnEnable()
    {
        Common.StateGame = GameState.MENU;
        isSliding = false;
        Common.IsPage1 = true;
        RtfContent.anchoredPosition = Vector2.zero;
        StartCoroutine(IEHandlerGridLevel());
    }

    void OnDisable()
    {
        SetAgainStartingScreen();
    }

    void SetAgainStartingScreen()
    {
        // Recurses until the pick differs from the current StartingScreen; a current value outside
        // 0–2 is replaced on the first try.
        int r = Random.Range(0, 3);
        if (r == HorizontalControl.StartingScreen)
        {
            SetAgainStartingScreen();
            return;
        }
        HorizontalControl.StartingScreen = r;
    }

    IEnumerator IEHandlerGridLevel()
    {
        // StartingScreen is set while the snap component is switched off, and the component is
        // enabled again 0.1 seconds later.
        HorizontalControl.StartingScreen = CalculatorCurrentPage();
        HorizontalControl.enabled = false;
        yield return new WaitForSeconds(0.1f);
        HorizontalControl.enabled = true;
    }

    int CalculatorCurrentPage()
    {
        // Position of the current level within the world chosen on the menu; levels 11–20 there
        // give page 1, 21–30 give page 2, others page 0.
        int levelCurrentOfWorldCurrent = GameData.CurrentLevel - (Common.CurrentWorldClickToOpenLevelChoose - 1) * Common.SizeLevelInWorld;
        if (levelCurrentOfWorldCurrent <= 30 && levelCurrentOfWorldCurrent > 20)
        {
            return 2;
        }
        if (levelCurrentOfWorldCurrent <= 20 && levelCurrentOfWorldCurrent > 10)
        {
            return 1 ;
        }
        return 0;
    }

    void EventFinishScrollSnap()
    {
        // Any content x offset beyond −800 counts as off the first page.
        if (RtfContent.anchoredPosition.x < -800)
        {
            Common.IsPage1 = false;
        }
        else
        {
            Common.IsPage1 = true;
        }
    }

    public void NextPage()
    {

    }

    public void BackPage()
    {

    }
}
