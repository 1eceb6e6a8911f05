/*
 * Laser subclass used as a glow layer. It casts along a RayDirection set by its owner and never
 * raises hit events. When pulseLength and pulseWidth are both positive, it pulses the line's alpha
 * between 1 and 1 - pulseWidth, taking pulseLength seconds each way.
 */
using UnityEngine;

public class LaserLightEffect : Laser
{
    [SerializeField]
    private Color outerColor = Color.cyan;
    [Range(0, 1)]
    public float pulseWidth = 0f;
    [Range(0, 5)]
    public float pulseLength = 0f;

    float sourceAlpha = 1f;
    float goalAlpha;
    private float lastColorChangeTime;
    private LineRenderer laserLightEffect;
    void OnEnable()
    {
        // On re-enable, the line collapses to one point at the origin, so an old path is not shown
        // before the next DrawRay.
        if (lineRenderer != null)
        {
            lineRenderer.positionCount = 1;
            lineRenderer.SetPosition(0, Vector3.zero);
        }
    }

    public override void Start()
    {
        base.Start();
        // Set after base.Start so this copy only draws and never calls receivers or posts events.
        IsNotRayHitEvent = true;
        laserLightEffect = GetComponent<LineRenderer>();
    }

    public override void DrawRay()
    {
        base.DrawRay();

        RayCast2D(new Ray2D(transform.position, RayDirection));
    }

    public override void Update()
    {
        base.Update();

        if (laserLightEffect == null)
        {
            return;
        }
        Color color = outerColor;
        if (pulseLength > 0f && pulseWidth > 0f)
        {
            // Whichever end is lower is pinned to 1 - pulseWidth every frame, so pulseWidth 0.3
            // gives a low end of 0.7, and changes to pulseWidth apply at once.
            if (goalAlpha > sourceAlpha)
            {
                sourceAlpha = 1f - pulseWidth;
            }
            else
            {
                goalAlpha = 1f - pulseWidth;
            }

            float f = (Time.time - lastColorChangeTime) / pulseLength;
            f = Mathf.Clamp01(f);
            color.a = Mathf.Lerp(sourceAlpha, goalAlpha, f);
            // At the end of each half-cycle the two ends swap and the timer restarts; with
            // pulseLength 2, alpha goes from 1 to 0.7 in two seconds and back in two more.
            if (f == 1f)
            {
                lastColorChangeTime = Time.time;
                float oldSourceAlpha = sourceAlpha;
                sourceAlpha = goalAlpha;
                goalAlpha = oldSourceAlpha;
            }
        }

        laserLightEffect.startColor = color;
        laserLightEffect.endColor = color;
    }
}
