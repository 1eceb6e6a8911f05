/*
 * Main-menu controller and scene singleton. Awake turns debug off, sets a 60 fps target and the
 * MENU state, and stores the level count. OnEnable then shows either the home panel or, when
 * returning from gameplay, the level list. Each Open method turns on exactly one of the home,
 * world and level panels and passes a pair to AnimationFadeBetweenScene. That method cross-fades
 * their CanvasGroups over two seconds, but only when ActiveAnimFade is set. Level buttons read
 * LstStar, LockLevel and CurrentLevel through Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ObserverPattern;
using EazyTools.SoundManager;
using DG.Tweening;

public class MainMenu : MonoBehaviour {
    public GameObject MainMenuHome;
    public GameObject ChooseWorld;
    public GameObject ChooseLevel;
    public Sprite[] LstStar;
    public Sprite LockLevel;
    public Sprite CurrentLevel;

    public string myPath;

    public bool ActiveAnimFade = false;

    public static MainMenu Instance { get; set; }
    void Awake()
    {
        Instance = this;
        Common.IsDebug = false;
        Application.targetFrameRate = 60;
        Common.StateGame = GameState.MENU;
        CalculatorMaxLevel();
    }

    private void CalculatorMaxLevel()
    {
        // The level count is the number of assets under the LevelData resources folder.
        Common.CurrentLevelMax = Resources.LoadAll("LevelData").Length;
    }
	// Use this for initialization
	void Start () {
        SoundManager.PlayMusic("MUSIC");

        if (Common.IsFirstOpenGame)
        {
            Common.IsFirstOpenGame = false;
            // The launch counter goes up once per process, because IsFirstOpenGame is cleared
            // first.
            GameData.CountTimesPlayGame++;
            if (GameData.CountTimesPlayGame % 10 == 0)
            {
            }
        }
    }
    void OnEnable()
    {
        Time.timeScale = 1;
        if (!Common.BackToFromGamePlay)
        {
            OpenMainMenuHome();
        }
        else
        {
            OpenChooseLevel();
            // OpenChooseLevel reads BackToFromGamePlay to skip its fade, so the flag is cleared
            // only after that call.
            Common.BackToFromGamePlay = false;
        }

    }

    public void OpenMainMenuHome()
    {
        SoundManager.PlaySound("CLICK", true);
        MainMenuHome.SetActive(true);
        ChooseWorld.SetActive(false);
        ChooseLevel.SetActive(false);
        AnimationFadeBetweenScene(ChooseWorld, MainMenuHome);
    }

    public void OpenChooseWorld()
    {
        SoundManager.PlaySound("CLICK", true);
        MainMenuHome.SetActive(false);
        ChooseWorld.SetActive(true);
        ChooseLevel.SetActive(false);

        AnimationFadeBetweenScene(MainMenuHome, ChooseWorld);

    }

    public void OpenChooseLevel()
    {
        MainMenuHome.SetActive(false);
        ChooseWorld.SetActive(false);
        ChooseLevel.SetActive(true);
        if (!Common.BackToFromGamePlay)
        {
            AnimationFadeBetweenScene(ChooseWorld, ChooseLevel);
        }
    }

    void AnimationFadeBetweenScene(GameObject origin, GameObject target)
    {
        CanvasGroup from = origin.GetComponent<CanvasGroup>();
        CanvasGroup to = target.GetComponent<CanvasGroup>();
        // DOKill stops fades still running, so a quick switch does not leave both groups mid-fade;
        // both are then reset to fully visible, which is the final state when animation is off.
        from.DOKill();
        to.DOKill();
        from.alpha = 1;
        to.alpha = 1;
        if (ActiveAnimFade == false) return;
        to.alpha = 0;
        from.DOFade(0F, 2F);
        to.DOFade(1, 2);
    }
}
