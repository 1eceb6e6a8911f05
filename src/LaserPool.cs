/*
 * Laser that casts along a RayDirection assigned from outside and clears its line to a single
 * origin point whenever it is re-enabled.
 */
using UnityEngine;

public class LaserPool : Laser
{
    public override void Start()
    {
        base.Start();
    }

    void OnEnable()
    {
        if (lineRenderer != null)
        {
            lineRenderer.positionCount = 1;
            lineRenderer.SetPosition(0, Vector3.zero);
        }
    }

    public override void DrawRay()
    {
        base.DrawRay();

        RayCast2D(new Ray2D(transform.position, RayDirection));
    }
}
