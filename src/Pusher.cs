/*
 * Moves a physics body out along its local x axis and back when triggered, ignoring triggers while
 * a move is still running. Action thrusts the body to a world point fixed in Start, and
 * BackToDefault returns it to the parent's position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pusher : MonoBehaviour,IAction
{
    private Rigidbody2D rb;
    private float angle;
    private bool isFinishAction;
    public Vector3 vectorConvert;

    void Start()
    {
        isFinishAction = true;
        rb = GetComponent<Rigidbody2D>();
        // The target is converted to world space once, so moving the object after Start does not
        // move the target.
        vectorConvert = transform.TransformPoint(new Vector3(0.6f, 0, 0));
    }

    public void Action()
    {
        if (isFinishAction)
        {
            SoundManager.PlaySound("SWORD", true);
            // Cleared here and set again only when the 1.2 s return ends, so calls to Action in
            // between do nothing.
            isFinishAction = false;
            rb.DOMove(vectorConvert, 0.2f).SetEase(Ease.InQuart).SetUpdate(UpdateType.Fixed)
                .OnComplete(() =>
                {
                    BackToDefault();
                });
        }
    }

    void BackToDefault()
    {
        rb.DOMove(transform.parent.position, 1.2f).SetEase(Ease.Linear).SetUpdate(UpdateType.Fixed)
        .OnComplete(() =>
        {
            isFinishAction = true;
        });
    }


}
