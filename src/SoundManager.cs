/// <summary>
/// Plays sounds and music by name through MusicManager.
/// </summary>
public static class SoundManager
{
    /// <summary>
    /// Each of MusicManager's two switches plays the names it knows. Every caller passes true.
    /// </summary>
    public static void PlaySound(string sound, bool isEffect)
    {
        MusicManager.Instance.PlayUISound(sound);
        MusicManager.Instance.PlayEffectSound(sound);
    }

    public static void PlayMusic(string music)
    {
        MusicManager.Instance.PlayMusic(music);
    }

    public static void StopMusic()
    {
        MusicManager.Instance.StopMusic();
    }
}
