using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawn reuses a recycled instance of the prefab or instantiates one; Recycle puts an instance
/// the pool made back, inactive, and destroys any other object.
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    private static readonly Dictionary<GameObject, Stack<GameObject>> recycled = new Dictionary<GameObject, Stack<GameObject>>();

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return Spawn(prefab, null, position);
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent)
    {
        return Spawn(prefab, parent, parent.position);
    }

    public static T Spawn<T>(this T prefab, Transform parent) where T : Component
    {
        return Spawn(prefab.gameObject, parent).GetComponent<T>();
    }

    private static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
    {
        GameObject obj = null;
        if (recycled.TryGetValue(prefab, out var stack))
        {
            while (obj == null && stack.Count > 0)
            {
                obj = stack.Pop();
            }
        }
        if (obj == null)
        {
            obj = parent == null ? Object.Instantiate(prefab, position, prefab.transform.rotation) : Object.Instantiate(prefab, parent);
            prefabOf[obj] = prefab;
            return obj;
        }
        obj.transform.SetParent(parent);
        obj.transform.position = position;
        obj.SetActive(true);
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (obj != null && prefabOf.TryGetValue(obj, out var prefab))
        {
            obj.SetActive(false);
            if (!recycled.ContainsKey(prefab))
            {
                recycled[prefab] = new Stack<GameObject>();
            }
            recycled[prefab].Push(obj);
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        Recycle(obj.gameObject);
    }
}
