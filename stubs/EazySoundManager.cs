// Stand-in for Eazy Sound Manager: sound output is a device, so a log line stands in for each sound.
using System.Collections.Generic;
using UnityEngine;

namespace EazyTools.SoundManager
{
    public static class SoundManager
    {
        static readonly Dictionary<int, Audio> audios = new Dictionary<int, Audio>();

        public static int PlaySound(AudioClip clip)
        {
            return Play(clip);
        }

        public static int PlayUISound(AudioClip clip)
        {
            return Play(clip);
        }

        static int Play(AudioClip clip)
        {
            int id = audios.Count + 1;
            audios[id] = new Audio(clip);
            Debug.Log("play " + clip.name);
            return id;
        }

        public static Audio GetAudio(int id)
        {
            audios.TryGetValue(id, out Audio audio);
            return audio;
        }
    }

    public class Audio
    {
        public AudioClip Clip { get; private set; }

        internal Audio(AudioClip clip)
        {
            Clip = clip;
        }

        public void Stop()
        {
            Debug.Log("stop " + Clip.name);
        }
    }
}
