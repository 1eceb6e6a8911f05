/*
 * Laser that fires along its transform's up axis and keeps a spawned LaserLightEffect aligned with
 * it. Each frame the effect copies this rotation and direction, and Rotation turns both transforms
 * by the same axis and angle.
 */
using UnityEngine;

public class LaserRotation : Laser
{
    public LaserLightEffect laserLightEffect;
    private LaserLightEffect laserLight;
    private Transform tfLaserLightEffetc;

    public override void Start()
    {
        base.Start();
        tfLaserLightEffetc = Instantiate(laserLightEffect, transform.position, Quaternion.Euler(transform.eulerAngles)).transform;
        laserLight = tfLaserLightEffetc.GetComponent<LaserLightEffect>();
    }

    public override void Update()
    {
        base.Update();

        // Only rotation is synced here; the effect stays at the position where it was spawned.
        tfLaserLightEffetc.eulerAngles = transform.eulerAngles;
        laserLight.RayDirection = transform.up;
      
    }

    public override void DrawRay()
    {
        base.DrawRay();

        RayCast2D(new Ray2D(transform.position, transform.up));
    }

    public void Rotation(Vector3 axis, float angle)
    {
        transform.Rotate(axis, angle);
        tfLaserLightEffetc.Rotate(axis, angle);
    }
}
