/*
 * Sets up the level's HUD: picks the background by world, shows and animates the level number
 * within its world, and opens the pause or undo popup from the matching buttons.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayUI : MonoBehaviour
{
    public Sprite[] lstBgSpr;
    public SpriteRenderer Bg;
    public Text CurrentLevelTxt;
    public GameObject UndoObj;
    public Image PauseImg;
    private void Start()
    {
        SetBackGround();

        // Converts the global level to its place in the world; with 30 levels per world, level 35
        // in world 2 becomes 5 and shows as "LEVEL 05".
        var level = GameData.CurrentLevel - (Common.CurrentWorldClickToOpenLevelChoose - 1) * Common.SizeLevelInWorld;
        if (level < 10)
        {
            CurrentLevelTxt.text = "LEVEL 0" + level;
        }
        else
        {
            CurrentLevelTxt.text = "LEVEL " + level;
        }

        // SetUpdate(true) runs these tweens on unscaled time, so they still animate while
        // timeScale is 0.
        PauseImg.DOFade(0.5f, 0.5f).SetUpdate(true);
        CurrentLevelTxt.DOFade(0f, 2f).SetUpdate(true);
        CurrentLevelTxt.GetComponent<RectTransform>().DOScale(2, 2f).SetUpdate(true);
    }

    private IEnumerator IECheckStateUndo()
    {
        yield return new WaitForSeconds(0.1f);
    }

    private void SetBackGround()
    {
        // Indexed by the world number itself, so the array needs an entry at that index.
        Bg.sprite = lstBgSpr[Common.CurrentWorldClickToOpenLevelChoose];
    }

    public void PauseGame()
    {
        // Ignored while a popup animation is still running.
        if (!Common.IsFinishAnimationPopup) return;
        Time.timeScale = 0;
        Common.IsOpenPopupInGamePlay = true;
        PauseImg.DOFade(1f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            PauseImg.DOFade(0.5f, 0.3f).SetUpdate(true);
        });
        SoundManager.PlaySound("CLICK", true);
        PopupManager.Instance.OpenPopupPause();
    }
    public void Undo()
    {
        PopupManager.Instance.OpenPopupUndo();
    }
}
