/*
 * Serializable record of a prefab plus the position, Euler rotation and local scale of a
 * transform. Create captures these values, and CreateInstance replays them on a new, unparented
 * copy of the prefab.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LevelObject
{
    public GameObject prefab;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;

    public static LevelObject Create(GameObject prefab, Transform data)
    {
        return new LevelObject
        {
            prefab = prefab,
            position = data.position,
            rotation = data.eulerAngles,
            scale = data.localScale
        };
    }

    public void CreateInstance()
    {
        GameObject item = UnityEngine.Object.Instantiate(prefab);
        item.transform.position = position;
        item.transform.eulerAngles = rotation;
        item.transform.localScale = scale;
    }
}
