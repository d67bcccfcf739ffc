/*
 * Scene helpers. The AddChild overloads parent an existing transform, a clone of a prefab, a
 * Resources asset loaded by path, or a new object with a new component; the GameObject overloads
 * all end in the Transform overload, which resets the local pose. SetPosition copies a target
 * world position but keeps the axes selected in an AxisIgnore mask.
 */
using UnityEngine;

public class SupportTools
{
    /// <summary>
    /// Flags, so axes can be combined: IgnoreX | IgnoreZ is 5.
    /// </summary>
    [System.Flags]
    public enum AxisIgnore
    {
        IgnoreX = 1 << 0, // the "0" denotes the first "slot", because one often starts counting from zero.
        IgnoreY = 1 << 1,
        IgnoreZ = 1 << 2,
    }

    /// <summary>
    /// After reparenting, a RectTransform child gets anchoredPosition zero and any other child gets
    /// localPosition zero. In both cases rotation is reset to identity and scale to one.
    /// </summary>
    public static GameObject AddChild(Transform parent, Transform child)
    {
        RectTransform rtChild = child.GetComponent<RectTransform>();
        child.SetParent(parent);

        if (rtChild)
            rtChild.anchoredPosition = Vector2.zero;
        else
            child.localPosition = Vector3.zero;

        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;

        return child.gameObject;
    }

    public static GameObject AddChild(GameObject parent, GameObject child)
    {
        // Only the clone is parented; the prefab passed in is never moved.
        GameObject clone = GameObject.Instantiate(child);
        return AddChild(parent.transform, clone.transform);
    }

    public static T AddChild<T>(GameObject parent, GameObject child) where T : Component
    {
        return AddChild(parent, child).GetComponent<T>();
    }

    public static T AddChild<T>(GameObject parent, string path) where T : Component
    {
        GameObject go = SupportTools.AddChild(parent, Resources.Load(path) as GameObject);
        return go.GetComponent<T>();
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject();
        T result = go.AddComponent<T>();
        AddChild(parent.transform, go.transform);
        return result;
    }

    /// <summary>
    /// Each axis whose flag is set keeps the object's current world value. Example: ignore =
    /// IgnoreY and position (1,2,3) on an object at (0,9,0) gives (1,9,3).
    /// </summary>
    public static void SetPosition(GameObject o, Vector3 position, AxisIgnore ignore, bool useRigibody = false)
    {
        Vector3 tmp = o.transform.position;

        if ((ignore & AxisIgnore.IgnoreX) == 0)
        {
            tmp.x = position.x;
        }
        if ((ignore & AxisIgnore.IgnoreY) == 0)
        {
            tmp.y = position.y;
        }
        if ((ignore & AxisIgnore.IgnoreZ) == 0)
        {
            tmp.z = position.z;
        }

        o.transform.position = tmp;
    }

}
