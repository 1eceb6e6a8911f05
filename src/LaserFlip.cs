/*
 * Laser whose beam runs along one of four axes of its own transform, chosen by the direction value
 * on a sibling HandlerLaserFlip. A LaserLightEffect copy spawned in Start follows its position and
 * takes the same direction on each DrawRay. Hard collisions play a thud sound.
 */
using UnityEngine;
using ObserverPattern;

public class LaserFlip : Laser
{
    private HandlerLaserFlip handlerLaserFlip;
    public LaserLightEffect laserLightEffect;
    private LaserLightEffect laserLight;
    private Transform tfLaserLightEffetc;
    private Rigidbody2D rb;
    public override void Start()
    {
        base.Start();
        rb = GetComponent<Rigidbody2D>();
        handlerLaserFlip = GetComponent<HandlerLaserFlip>();
        // The spawned effect is not parented to this object, so Update copies the position across
        // every frame.
        tfLaserLightEffetc = Instantiate(laserLightEffect, transform.position, Quaternion.Euler(transform.eulerAngles)).transform;
        laserLight = tfLaserLightEffetc.GetComponent<LaserLightEffect>();
    }
    public override void Update()
    {
        base.Update();
        tfLaserLightEffetc.transform.position = transform.position;
    }
    public override void DrawRay()
    {
        base.DrawRay();
        var dir = Vector2.zero;
        // Values 0 to 3 map to right, down, left and up of the local axes; any other value leaves
        // dir at zero.
        if (handlerLaserFlip.direction == 0)
        {
            dir = transform.right;
        }
        else if (handlerLaserFlip.direction == 1)
        {
            dir = -transform.up;
        }
        else if (handlerLaserFlip.direction == 2)
        {
            dir = -transform.right;
        }
        else if (handlerLaserFlip.direction == 3)
        {
            dir = transform.up;
        }


        RayCast2D(new Ray2D(transform.position, dir));

        laserLight.RayDirection = dir;

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        var force = 0f;
        foreach (var point in collision.contacts)
        {
            force += point.normalImpulse;
        }

        // Impulse is summed over all contacts, and the sound plays only when the total is above 1.
        if (force > 1f)
        {
            SoundManager.PlaySound("THUD-STEEL", true);
        }
    }
}
