/*
 * Persistent singleton that maps sound names to serialized clips and plays them through
 * EazyTools.SoundManager. It does nothing while GameData.IsSoundOn is false. Music keeps a handle
 * to the current Audio, so starting new music stops the old one. UI and effect sounds are
 * fire-and-forget, and StopSoundGame stops any audio by the id the library returned.
 */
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
        // Any later instance destroys its own object, so the first one, kept across scene loads,
        // stays the only Instance.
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
            // The id returned by PlaySound is turned into an Audio handle so StopMusic can stop
            // this track later.
            currentAudio_Sound = EazyTools.SoundManager.SoundManager.GetAudio(EazyTools.SoundManager.SoundManager.PlaySound(MusicMainMenu));
        }
        else if (BgMusic.Equals("MUSIC"))
        {
            currentAudio_Sound = EazyTools.SoundManager.SoundManager.GetAudio(EazyTools.SoundManager.SoundManager.PlaySound(MusicGamePlay));
        }
    }

    public void StopMusic()
    {
        // The handle is null until music has actually started, so this check keeps the first call
        // from failing.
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
        // Only "CLICK" is mapped, to lstClipUI[1]; any other name plays nothing.
        switch (sound)
        {
            case "CLICK":
                EazyTools.SoundManager.SoundManager.PlayUISound(lstClipUI[1]);
                break;

        }
    }

    public void PlayEffectSound(string sound)
    {
        if (GameData.IsSoundOn == false)
        {
            return;
        }
        // Each name picks a fixed index into lstClipEffect, up to 19, so the serialized array
        // needs at least 20 clips in this order; an unknown name plays nothing.
        switch (sound)
        {
            case "FAN":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[3]);
                break;
            case "SWITCH":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[10]);
                break;
            case "THUD-STEEL":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[16]);
                break;
            case "STEAM":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[9]);
                break;
            case "EXPLODE":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[7]);
                break;
            case "SPARK":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[8]);
                break;
            case "LOGIC":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[18]);
                break;
            case "SHATTER":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[1]);
                break;
            case "BURN":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[0]);
                break;
            case "THUD-COIN":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[12]);
                break;
            case "DOOR":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[6]);
                break;
            case "SWORD":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[19]);
                break;
            case "MAGNET":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[2]);
                break;
            case "DING":
                EazyTools.SoundManager.SoundManager.PlaySound(lstClipEffect[5]);
                break;
        }
    }

    public void StopSoundGame(int id)
    {
        // id must be one returned by the library's PlaySound, since GetAudio looks up the Audio by
        // that id.
        EazyTools.SoundManager.SoundManager.GetAudio(id).Stop();
    }
}
