/*
 * Sets the saved flag that records the rate prompt as closed when either rating choice is made.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class RateGamePopup : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}

    public void Rate5Star()
    {
        GameData.IsCloseRatePopup = true;
    }

    public void RateTooBad()
    {
        GameData.IsCloseRatePopup = true;
    }

    public void RateClose()
    {
        
    }
}
