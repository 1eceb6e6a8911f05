/*
 * Keeps one persistent set of game popups across scenes and shows at most one of them at a time
 * over a dimmed background. Every Open method follows the same order: hide everything with
 * ResetStatePopup, fade the background in, then activate the requested popup and, for some,
 * initialise its component. ClosePopup reverses this, restores time scale and unlocks the level.
 * The first instance also sets up the in-app store for the remove-ads product and records a
 * successful purchase or restore in GameData.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class PopupManager : MonoBehaviour
{
    public Image BgPopup;
    public GameObject PopupExitGame, PopupSetting, PopupPause, PopupWin,
        PopupAlertUnlockWorld, PopupUnlockNewLevel, PopupAlertWaitTimeUnlockLevel, PopupUndo,PopupRateGamne,PopupRemoveAds,
        PopupWaitForRelease;

    public static PopupManager Instance { get; set; }

    // Use this for initialization
    void Awake()
    {
        // A second copy, for example one created when a scene loads again, destroys itself, so the
        // store is initialised and its handlers subscribed only once.
        if(Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            KTInApp.SharedController().InitializeInApps(new[] { Common.RemoveAdsId }, new[] { "Remove Ads" }, true, true);
            KTInApp.SharedController().KTPurchaseSuccessful += BuyRemoveAdsSuccessful;
            KTInApp.SharedController().KTRestorePurchaseSuccessful += BuyRemoveAdsSuccessful;
        }
    }

    /// <summary>
    /// Shared handler for both purchase and restore; any other product ID is ignored, otherwise the
    /// flag is saved and listeners are told through the event system.
    /// </summary>
    void BuyRemoveAdsSuccessful(string productId)
    {
        if (productId != Common.RemoveAdsId)
        {
            return;
        }
        GameData.IsPurchasedRemoveAds = true;
        this.PostEvent(EventID.Buy_RemoveAds_Successful);
    }

    void Start()
    {
        ResetStatePopup();
    }

    /// <summary>
    /// Hides the background and all eleven popups without animation; the Open methods call this
    /// first so two popups never show together.
    /// </summary>
    public void ResetStatePopup()
    {
        BgPopup.gameObject.SetActive(false);
        PopupExitGame.gameObject.SetActive(false);
        PopupSetting.gameObject.SetActive(false);
        PopupPause.gameObject.SetActive(false);
        PopupWin.gameObject.SetActive(false);
        PopupAlertUnlockWorld.gameObject.SetActive(false);
        PopupUnlockNewLevel.gameObject.SetActive(false);
        PopupAlertWaitTimeUnlockLevel.gameObject.SetActive(false);
        PopupUndo.gameObject.SetActive(false);
        PopupRateGamne.gameObject.SetActive(false);
        PopupRemoveAds.gameObject.SetActive(false);
        PopupWaitForRelease.gameObject.SetActive(false);
    }

    void AnimationBgPopup()
    {
        BgPopup.gameObject.SetActive(true);
        // A closing fade still running would hide this popup when it ends.
        BgPopup.DOKill();
        // SetUpdate(true) makes the fade run on unscaled time, so it still plays when the game is
        // paused with timeScale at zero.
        BgPopup.DOFade(0.8f, 0.6f).SetUpdate(true);
    }

    public void OpenPopupExitGame()
    {
        SoundManager.PlaySound("CLICK", true);
        ResetStatePopup();
        AnimationBgPopup();
        PopupExitGame.gameObject.SetActive(true);
    }

    public void OpenPopuSetting()
    {
        SoundManager.PlaySound("CLICK", true);
        ResetStatePopup();
        AnimationBgPopup();
        PopupSetting.gameObject.SetActive(true);
    }

    public void OpenPopupPause()
    {
        // Activates LockLevel before the popup opens; ClosePopup deactivates it again.
        GamePlayManagers.Instance.LockLevel.SetActive(true);
        ResetStatePopup();
        AnimationBgPopup();
        PopupPause.gameObject.SetActive(true);
        // SetupStatePopup is called after activation, so the PausePopup component is already on an
        // active object.
        PopupPause.GetComponentInParent<PausePopup>().SetupStatePopup();
    }

    public void OpenPopupWin()
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupWin.SetActive(true);
        PopupWin.GetComponentInParent<WinPopup>().SetDefaultState();
    }

    public void OpenPopupAlertUnlockWorld()
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupAlertUnlockWorld.gameObject.SetActive(true);
    }

    public void OpenPopupAlertWaitTimeUnlockLevel()
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupAlertWaitTimeUnlockLevel.gameObject.SetActive(true);
    }

    public void OpenPopupUndo()
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupUndo.gameObject.SetActive(true);
    }

    public void OpenPopupRateGame()
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupRateGamne.gameObject.SetActive(true);
    }

    public void OpenPopupRemoveAds()
    {
        SoundManager.PlaySound("CLICK", true);
        ResetStatePopup();
        AnimationBgPopup();
        PopupRemoveAds.gameObject.SetActive(true);
    }

    public void OpenPopupUnlockNewLevel(GameObject obj)
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupUnlockNewLevel.gameObject.SetActive(true);
        // The level object is handed to the popup after it becomes active, for UnlockLevelPopup to
        // use.
        PopupUnlockNewLevel.GetComponent<UnlockLevelPopup>().LevelObj = obj;
    }

    public void OpenPopupWaitRelease()
    {
        ResetStatePopup();
        AnimationBgPopup();
        PopupWaitForRelease.gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        SoundManager.PlaySound("CLICK", true);
        Common.IsOpenPopupInGamePlay = false;
        // Resets timeScale to 1 whichever popup is closing, so a paused game resumes.
        Time.timeScale = 1f;
        if(GamePlayManagers.Instance != null)
        {
            GamePlayManagers.Instance.LockLevel.SetActive(false);
        }
        // Closing the new-world alert opened from gameplay skips the fade and loads MainMenu at
        // once, after setting BackToFromGamePlay.
        if(Common.StatePopup == PopupState.ALERT_NEW_WORLD_FROM_GAMEPLAY)
        {
            Common.BackToFromGamePlay = true;
            Instance.ResetStatePopup();
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            // Otherwise the background fades out over 0.5 s of unscaled time and only then is
            // everything hidden, so the popup stays visible during the fade.
            BgPopup.DOFade(0, 0.5f).SetUpdate(true)
            .OnComplete(() =>
            {
                BgPopup.gameObject.SetActive(false);
                ResetStatePopup();
            });
        }
        // Runs right after the fade starts or the scene load is requested, so the state is already
        // NONE before the fade completes.
        Common.StatePopup = PopupState.NONE;
    }

    public void HandlerUndo()
    {
        SoundManager.PlaySound("CLICK", true);
        GamePlayManagers.Instance.HandlerUndoGame();
    }

    public void QuitApplication()
    {
        SoundManager.PlaySound("CLICK", true);
        Application.Quit();
    }
    //*****************IAP BỎ QUẢNG CÁO*******************//
    public void RemoveAdsIap()
    {
        KTInApp.SharedController().Purchase(Common.RemoveAdsId, null);
    }

    public void RestoreAds()
    {
        KTInApp.SharedController().RestorePurchases();
    }
}
