/*
 * Animates a popup panel so it opens horizontally from zero width to Size when enabled, and
 * shrinks back to zero width when ClosePopup is called. Every tween uses SetUpdate(true), so it
 * ignores Time.timeScale and still plays while the game is paused. Common.IsFinishAnimationPopup
 * is cleared when each animation starts. Only ClosePopup sets it back to true, and it also resumes
 * time.
 */
using UnityEngine;
using System.Collections;
using EasyMobile;
using DG.Tweening;
using UnityEngine.UI;

[RequireComponent(typeof(EventFinishScalePopup))]
[RequireComponent(typeof(RectMask2D))]
public class AnimationPopupAppear : MonoBehaviour {
    public Vector2 Size;
    public RectTransform rect;

    void OnEnable()
    {
        // Collapse the width first so the tween grows from zero on every enable, even if the panel
        // was left open.
        rect.sizeDelta = new Vector2(0, Size.y);
        Common.IsFinishAnimationPopup = false;
        rect.DOSizeDelta(Size, 0.3f).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
        {       
            GetComponent<EventFinishScalePopup>().HandlerFinishScalePopup();// Scale xong rồi mới set size childrend lại delta to = 0
        });
    }
    IEnumerator IEAnimationScaleHorizontal(Vector2 Size)
    {
        yield return new WaitForSecondsRealtime(0.1f);
        rect.DOSizeDelta(Size, 0.3f).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
        {           
            this.GetComponent<EventFinishScalePopup>().HandlerFinishScalePopup();// Scale xong rồi mới set size childrend lại delta to = 0
        });
    }

    public void ClosePopup()
    {
        Common.IsFinishAnimationPopup = false;
        rect.DOSizeDelta(new Vector2(0, Size.y), 0.5f).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
        {
            Common.IsFinishAnimationPopup = true;//sau khi scale xong
            // Resumes normal game speed once the close animation has finished.
            Time.timeScale = 1;
        });
    }
}
