using UnityEngine;

/// <summary>
/// Told by a laser each frame its beam ends on this object.
/// </summary>
public interface IHitReceiver
{
    void RayHit(Ray2D hit, GameObject instigator);
}
