/*
 * Drains a fire timer while a ray keeps hitting this object and refills it slowly otherwise; when
 * the timer reaches zero, the IAction on the same object runs. A trigger tagged LaserHit sets
 * isRayhitting, which pauses the refill.
 */
using System.Collections;
using UnityEngine;

public class TimeFireManager : MonoBehaviour, IHitReceiver
{
    public float TimeFire;
    [HideInInspector]
    public float timeRemain;
    [HideInInspector]
    public bool isAction;
    [HideInInspector]
    public bool isRayhitting;

    int id_sound;

    void Start()
    {
        timeRemain = TimeFire;
        isAction = false;
    }
    void Update()
    {
        if (isRayhitting) return;

        if (timeRemain < TimeFire)
        {
            // Refill runs at a fifth of real time: with TimeFire 2, an empty timer needs 10
            // seconds to fill.
            timeRemain += Time.deltaTime * 0.2f;
        }
    }
    public void Fire()
    {
        if (isAction) return;

        SoundManager.PlaySound("SPARK", true);

        // Each call drains one frame's time, so with one hit per frame and TimeFire 2, about 2
        // seconds of steady hits trigger the action.
        timeRemain -= Time.deltaTime;

        if (timeRemain <= 0)
        {
            // Setting isAction makes every later call return early, so Action runs once.
            isAction = true;
            IAction action = GetComponent<IAction>();
            if (action != null)
            {
                action.Action();
            }
        }
    }
    public void RayHit(Ray2D hit, GameObject instigator)
    {
        Fire();  
    }
    IEnumerator CheckRayOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(.1f);

            isRayhitting = false;
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (isRayhitting) return;

        string tagObject = collision.tag;

        if (tagObject.Equals("LaserHit"))
        {
            isRayhitting = true;
        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag.Equals("LaserHit"))
        {
            isRayhitting = false;
        }
    }
}
