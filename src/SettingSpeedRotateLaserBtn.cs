/*
 * Keeps a slider in step with the saved rotation speed, and saves its value when the slider
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSpeedRotateLaserBtn : MonoBehaviour {
    public Slider slider;

    // Use this for initialization
    void Start () {
        slider.value = GameData.CurrentSpeedRotate;
	}
	
    void OnEnable()
    {
        slider.value = GameData.CurrentSpeedRotate;
    }

    public void OnSpeedChanged()
    {
        SoundManager.PlaySound("CLICK", true);
        // The cast drops the fraction, so 7.8 is saved as 7.
        GameData.CurrentSpeedRotate = (int)slider.value;
    }
}
