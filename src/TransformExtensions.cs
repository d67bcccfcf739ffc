/// <summary>
/// Converts points between a transform's local and world space using only its world position and
/// rotation, ignoring scale. Example: at (1,0,0) with scale 2 and no rotation, local (1,0,0) maps
/// to (2,0,0), not (3,0,0).
/// </summary>
public static class TransformExtensions
{
    public static UnityEngine.Vector3 TransformPointUnscaled(this UnityEngine.Transform transform, UnityEngine.Vector3 position)
    {
        var localToWorldMatrix = UnityEngine.Matrix4x4.TRS(transform.position, transform.rotation, UnityEngine.Vector3.one);
        return localToWorldMatrix.MultiplyPoint3x4(position);
    }

    public static UnityEngine.Vector3 InverseTransformPointUnscaled(this UnityEngine.Transform transform, UnityEngine.Vector3 position)
    {
        var worldToLocalMatrix = UnityEngine.Matrix4x4.TRS(transform.position, transform.rotation, UnityEngine.Vector3.one).inverse;
        return worldToLocalMatrix.MultiplyPoint3x4(position);
    }
}
