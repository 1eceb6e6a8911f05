/*
 * ScriptableObject asset that holds a serialized list of LevelObject entries, which can be
 * appended to and read back.
 */
using UnityEngine;
using System.Collections.Generic;
public class AssetLevelData : ScriptableObject
{
    [SerializeField]
    private List<LevelObject> levelObjects;

    public void Add(LevelObject levelObject)
    {
        // The list is created on first Add.
        if (levelObjects == null)
        {
            levelObjects = new List<LevelObject>();
        }
        levelObjects.Add(levelObject);
    }

    public List<LevelObject> GetAllObjects()
    {
        // Returns the stored list itself, or null if nothing was ever added.
        return levelObjects;
    }
}
