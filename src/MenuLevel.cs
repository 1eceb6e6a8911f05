/*
 * Loads the GamePlay scene asynchronously for level World * Common.SizeLevelInWorld + Level; world
 * 1, slot 4 and size 20 give level 24.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuLevel : MonoBehaviour {

    public int World;
    public int Level;
	public void OpenLevel () {
        GameData.CurrentLevel = World * Common.SizeLevelInWorld + Level;
        SceneManager.LoadSceneAsync("GamePlay");
    }

}
