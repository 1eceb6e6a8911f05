/*
 * Runs the level-complete popup. SetDefaultState hides and resets the stars and greys out the
 * remove-ads button once it is bought. SetStar then shows the earned stars one every half second.
 * Replay and NextLevel reload the gameplay scene, sometimes showing a native ad first.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ObserverPattern;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinPopup : MonoBehaviour
{
    public RectTransform[] LstStar;
    public Vector2[] lstPositionStar;
    public Image AdsImg;
    /// <summary>
    /// Starts at 1 and ads show only on even values, so the first NextLevel skips the ad and raises
    /// the count to 2.
    /// </summary>
    private int endgameCount =1;
    void Start()
    {
        SetStateRemoveAds();
    }
    public void SetStateRemoveAds()
    {
        if (GameData.IsPurchasedRemoveAds)
        {
            // Greyed and excluded from raycasts so the button stops reacting once remove-ads is
            // owned.
            AdsImg.color = new Color(0.5568628f, 0.4862745f, 0.4862745f, 1f);
            AdsImg.raycastTarget = false;
        }
    }
    private void OnEnable()
    {
    }

    public void SetStar()
    {
        StartCoroutine(this.IESetStar());
    }

    private IEnumerator IESetStar()
    {
        // Realtime waits keep this going while Time.timeScale is 0; CurrentStar must not exceed
        // LstStar's length.
        for(int i =0; i < GamePlayManagers.Instance.CurrentStar; i++)
        {
            this.AnimationStarYellow(i);
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    public void SetDefaultState()
    {
        this.RegisterListener(EventID.Buy_RemoveAds_Successful, (param) =>
        {
            SetStateRemoveAds();
        });
        SetStateRemoveAds();
        // Assumes at least three stars, each reset large, transparent and hidden so
        // AnimationStarYellow can grow it in.
        for (int i = 0; i < 3; i++)
        {
            LstStar[i].sizeDelta = new Vector2(300f, 300f);
            LstStar[i].anchoredPosition = new Vector2(0, -23);
            LstStar[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            LstStar[i].gameObject.SetActive(false);
        }

        this.CheckStateAdsStore();
    }

    private void CheckStateAdsStore()
    {
    }
    private void AnimationStarYellow(int index)
    {
        LstStar[index].gameObject.SetActive(true);
        // Star 1 keeps the centre position from SetDefaultState; the others fly to their
        // lstPositionStar entry.
        if(index != 1)
        {
            LstStar[index].DOAnchorPos(lstPositionStar[index], 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
        }
        // SetUpdate(true) runs the fade and the shrink from 300 to 120 on unscaled time.
        LstStar[index].GetComponent<Image>().DOFade(1, 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
        LstStar[index].DOSizeDelta(new Vector2(120, 120), 0.5f).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {

        });
    }

    public void Replay()
    {
        SoundManager.PlaySound("CLICK", true);
        PopupManager.Instance.ResetStatePopup();
        // Replay leaves endgameCount unchanged, so it repeats the same ad decision.
        if(endgameCount % 2 == 0) NativeAds.display();
        SceneManager.LoadScene("GamePlay");
    }

    private void EmptyCallback()
    {

    }

    public void NextLevel()
    {
        SoundManager.PlaySound("CLICK", true);
        if (GamePlayManagers.Instance.YouCanNextLevel)
        {
            if (endgameCount % 2 == 0) NativeAds.display();
            endgameCount++;
            GameData.CurrentLevel++;
            PopupManager.Instance.ResetStatePopup();
            SceneManager.LoadScene("GamePlay");
        }
        else
        {
            Common.StatePopup = PopupState.ALERT_NEW_WORLD_FROM_GAMEPLAY;
            // At the last level the wait-for-release popup opens; otherwise the unlock-world alert
            // does.
            if (GameData.CurrentLevel == Common.CurrentLevelMax)
            {
                PopupManager.Instance.OpenPopupWaitRelease();
            }
            else
            {
                PopupManager.Instance.OpenPopupAlertUnlockWorld();
            }
        }
    }
}
