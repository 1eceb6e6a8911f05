/*
 * On Action, swings the rigidbody to a target angle over Speed seconds with a sword sound. It then
 * waits one second and rotates back to its starting angle over three seconds. isFinishAction makes
 * further Action calls do nothing until that return finishes, and Start derives both angles from
 * the initial z rotation.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PoppedUp : MonoBehaviour,IAction {

    public bool IsPoppedUpRight;
    private Rigidbody2D rb;
    private float angle;
    private bool isFinishAction;
    public float AngleThrow;
    private float angleOld;
    private bool isThrown = false;
    private float time;
    public float Speed;
    // Use this for initialization
    void Start () {
        isThrown = false;
        float angl = this.transform.localEulerAngles.z;
        // Euler z comes back in the 0 to 360 range; angles above 180 become negative, e.g. 350
        // becomes -10.
        if(angl > 180)
        {
            angl = angl - 360;
        }
        if (IsPoppedUpRight)
        {
            angleOld = angl;
            // A right swing turns clockwise: with angleOld -10 and AngleThrow 90, angle is -100,
            // while the left branch would give 80.
            angle = -(AngleThrow - angleOld);
        }
        else
        {
            angleOld = angl;
            angle = angleOld + AngleThrow;
        }
        isFinishAction = true;
        rb = GetComponent<Rigidbody2D>();
    }
    public void Action()
    {
        if (isFinishAction)
        {
            isThrown = true;
            isFinishAction = false;
            SoundManager.PlaySound("SWORD", true);
            rb.DORotate(angle, Speed).SetUpdate(UpdateType.Fixed).SetEase(Ease.InQuint).OnComplete(() =>
            {
                 StartCoroutine(IEBackToDefault());
             });
        }        
    }
    IEnumerator IEBackToDefault()
    {
        yield return new WaitForSeconds(1);
        rb.DORotate(angleOld, 3).SetUpdate(UpdateType.Fixed).SetEase(Ease.Linear).OnComplete(() =>
        {
            isFinishAction = true;
        });
    }

}
