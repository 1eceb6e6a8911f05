using System.Collections.Generic;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    public AudioClip MusicMainMenu;
    public AudioClip MusicGamePlay;
    public AudioClip[] lstClipUI;
    public AudioClip[] lstClipEffect;
    private EazyTools.SoundManager.Audio currentAudio_Sound;
    private static Dictionary<string, int> dn;
    public static MusicManager Instance { get; set; }
    // Use this for initialization
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void PlayMusic(string BgMusic)
    {
        if (GameData.IsSoundOn == false)
        {
            return;
        }
        // One music plays at a time.
        StopMusic();
        if (BgMusic.Equals("MUSIC"))
        {
            currentAudio_Sound = SoundManager1.GetAudio(SoundManager1.PlaySound(MusicMainMenu));
        }
        else if (BgMusic.Equals("MUSIC"))
        {
            currentAudio_Sound = SoundManager1.GetAudio(SoundManager1.PlaySound(MusicGamePlay));
        }
    }

    public void StopMusic()
    {
        if (currentAudio_Sound != null)
        {
            currentAudio_Sound.Stop();
        }
    }

    public void PlayUISound(string sound)
    {
        if (GameData.IsSoundOn == false)
        {
            return;
        }
        switch (sound)
        {
            case "CLICK":
                SoundManager1.PlayUISound(lstClipUI[1]);
                break;

        }
    }

    public void PlayEffectSound(string sound)
    {
        if (GameData.IsSoundOn == false)
        {
            return;
        }
        switch (sound)
        {
            case "FAN":
                SoundManager1.PlaySound(lstClipEffect[3]);
                break;
            case "SWITCH":
                SoundManager1.PlaySound(lstClipEffect[10]);
                break;
            case "THUD-STEEL":
                SoundManager1.PlaySound(lstClipEffect[16]);
                break;
            case "STEAM":
                SoundManager1.PlaySound(lstClipEffect[9]);
                break;
            case "EXPLODE":
                SoundManager1.PlaySound(lstClipEffect[7]);
                break;
            case "SPARK":
                SoundManager1.PlaySound(lstClipEffect[8]);
                break;
            case "LOGIC":
                SoundManager1.PlaySound(lstClipEffect[18]);
                break;
            case "SHATTER":
                SoundManager1.PlaySound(lstClipEffect[1]);
                break;
            case "BURN":
                SoundManager1.PlaySound(lstClipEffect[0]);
                break;
            case "THUD-COIN":
                SoundManager1.PlaySound(lstClipEffect[12]);
                break;
            case "DOOR":
                SoundManager1.PlaySound(lstClipEffect[6]);
                break;
            case "SWORD":
                SoundManager1.PlaySound(lstClipEffect[19]);
                break;
            case "MAGNET":
                SoundManager1.PlaySound(lstClipEffect[2]);
                break;
            case "DING":
                SoundManager1.PlaySound(lstClipEffect[5]);
                break;
        }
    }

    public void StopSoundGame(int id)
    {
        SoundManager1.GetAudio(id).Stop();
    }
}
