/*
 * Vector extension that drops z, plus a transform extension that copies another transform's world
 * position, rotation and local scale and returns the changed transform for chaining.
 */
using UnityEngine;

public static class ConvertHelper
{
    public static Vector2 ConvertToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static Transform ConvertToTransform(this Transform Origin , Transform TargetTf)
    {
        Origin.position = TargetTf.position;
        Origin.rotation = TargetTf.rotation;
        // This copies local scale, not world scale, so the sizes match only when both transforms
        // have parents with the same scale.
        Origin.localScale = TargetTf.localScale;
        return Origin;
    }
}
