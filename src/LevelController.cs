/*
 * Scene singleton that rebuilds the level on Awake. Clear replaces any "Maps" object with a fresh
 * empty one. LoadMap then loads the AssetLevelData resource for the level number and instantiates
 * each stored object under that parent, with its saved position, scale and rotation. Nothing is
 * loaded while Common.IsDebug is true.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	public static LevelController Instance { get; set; }
	// Use this for initialization
	void Awake () {
		if (Instance == null) {
			Instance = this;

		} else {
			Destroy (gameObject);
		}
        LoadMap(GameData.CurrentLevel);
    }
    private GameObject parentGameObject;
    private int currLevel;
    public void LoadMap(int level)
    {
        if(Common.IsDebug == false)
        {
            // Clear must run first because it also creates the parent that every spawned object is
            // attached to below.
            Clear();
            var path = "LevelData/Level" + level;
            // Only level 1 can come from the BackupLevel folder, and only when GameData.IsShowFake
            // is set; level 5, for instance, always loads "LevelData/Level5".
            if (level == 1)
            {
                if (GameData.IsShowFake)
                {
                    path = "BackupLevel/Level" + level;
                }
                else
                {
                    path = "LevelData/Level" + level;
                }
            }

            var map = Resources.Load<AssetLevelData>(path);

            foreach (var obj in map.GetAllObjects())
            {
                var instance = Instantiate(obj.prefab);
                instance.transform.position = obj.position;
                instance.transform.localScale = obj.scale;
                instance.transform.eulerAngles = obj.rotation;
                instance.transform.parent = parentGameObject.transform;
            }
        } 
    }

    public void Clear()
    {
        parentGameObject = GameObject.Find("Maps");
        if (parentGameObject != null)
        {
            Destroy(parentGameObject);
        }
        parentGameObject = new GameObject("Maps");
    }
}
