/*
 * Shows the sound setting as an on or off sprite and toggles it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingMusicBtn : MonoBehaviour {
    public Image Bg;
    public Sprite MusicOn;
    public Sprite MusicOff;
    // Use this for initialization
    void Start () {
        ChangeStateBtn();
    }

    void OnEnable()
    {
        // Refreshing again on enable keeps the sprite in step with changes made while the button
        // was hidden.
        ChangeStateBtn();
    }

    void ChangeStateBtn()
    {
        if (GameData.IsSoundOn)
        {
            Bg.sprite = MusicOn;
        }
        else
        {
            Bg.sprite = MusicOff;
        }
    }

    public void ToggleMussic()
    {
        GameData.IsSoundOn = !GameData.IsSoundOn;
        if (GameData.IsSoundOn)
        {
            // The click plays only when turning sound on, after the flag has been set.
            SoundManager.PlaySound("CLICK", true);
            SoundManager.PlayMusic("MUSIC");
        }
        else
        {
            SoundManager.StopMusic();
        }

        ChangeStateBtn();
    }
}
