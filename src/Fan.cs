/*
 * Toggles a fan with each Action call. Switching it on plays the fan sound and activates the wind
 * area. FixedUpdate then ramps the wind force linearly from 0 to ForceWind over TimeMaxSpeed
 * seconds, spinning the propeller and tilting the wind effect up to 20 degrees. Switching it off
 * runs the same timer back down, and at zero the force is cleared and the wind object is
 * deactivated, which makes FixedUpdate return early until the next Action.
 */
using UnityEngine;

public class Fan : MonoBehaviour, IAction
{
    private bool isRotating;   public Transform Propeller;
    public float SpeedRotate;
    float acceleration;
    public AreaEffector2D Wind;
    public bool IsFanRight;
    public float ForceWind;
    public float TimeMaxSpeed;
    private float timeRemain;
    private Transform EffectWind;

    // Use this for initialization
    void Start()
    {
        isRotating = false;
        acceleration = 0;
        timeRemain = 0;
        // The wind object must have at least one child, or GetChild throws here.
        EffectWind = Wind.transform.GetChild(0);
    }

    public void Action()
    {
        ControlFan();
    }

    void ControlFan()
    {

        isRotating = !isRotating;
        if(isRotating)
        {
            SoundManager.PlaySound(Common.SoundFan, true);
            Wind.gameObject.SetActive(true);
        }
    }
    void FixedUpdate()
    {
        if (!Wind.gameObject.activeSelf)
            return;
        if (isRotating)
        {
            // The timer can overshoot TimeMaxSpeed by one step, but Lerp clamps its factor at 1,
            // so full force holds. Example: with TimeMaxSpeed 2 and ForceWind 10, acceleration is
            // 5 after 1 s.
            if (timeRemain <= TimeMaxSpeed)
            {
                timeRemain += Time.fixedDeltaTime;
                acceleration = Mathf.Lerp(0, ForceWind, (timeRemain) / TimeMaxSpeed);
                if (IsFanRight)
                {
                    EffectWind.rotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0, 20, (timeRemain) / TimeMaxSpeed), 0));
                }
                else
                {
                    EffectWind.rotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0, -20, (timeRemain) / TimeMaxSpeed), 0));
                }
            }
            // acceleration scales the spin, so the propeller is still at 0 and turns at
            // SpeedRotate times ForceWind degrees per second at full power.
            Propeller.Rotate(0, 0, SpeedRotate * Time.fixedDeltaTime * acceleration);
            ChangeWindSpeed(acceleration);
        }
        else
        {
            // Turning the fan off partway through the ramp counts down from the current timer, so
            // spin-down lasts as long as the spin-up had run.
            if (timeRemain > 0)
            {
                timeRemain -= Time.fixedDeltaTime;
                acceleration = Mathf.Lerp(0, ForceWind, (timeRemain) / TimeMaxSpeed);
                if (IsFanRight)
                {
                    EffectWind.rotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0, 20, (timeRemain) / TimeMaxSpeed), 0));
                }
                else
                {
                    EffectWind.rotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0, -20, (timeRemain) / TimeMaxSpeed), 0));
                }
                Propeller.Rotate(0, 0, SpeedRotate * Time.fixedDeltaTime * acceleration);
                ChangeWindSpeed(acceleration);
            }
            else
            {
                timeRemain = 0;
                Wind.forceMagnitude = 0;
                acceleration = 0;
                Wind.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A left-facing fan negates the magnitude to push the opposite way along the effector's force
    /// direction; the variation is always half the magnitude, with the same sign.
    /// </summary>
    void ChangeWindSpeed(float acceleration)
    {
        if (IsFanRight)
        {
            Wind.forceMagnitude = (acceleration);
            Wind.forceVariation = (acceleration * 0.5f);
        }
        else
        {
            Wind.forceMagnitude = (-acceleration);
            Wind.forceVariation = (-acceleration * 0.5f);
        }

    }

}
