using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// Plays music and sound effects as the settings allow. There is no audio device here: it logs
/// what it plays.
/// </summary>
public class SoundManager : SingletonScript<SoundManager>
{
    private string music;
    private bool musicOn;

    public void PlayEffect(string name, bool loop)
    {
        if (GameContext.Instance.setting_sound)
            Debug.Log("sound: " + name);
    }

    public void PlayEffect(string name, Vector3 pos)
    {
        PlayEffect(name, false);
    }

    /// <summary>
    /// The music plays from the next frame on while the music setting is on.
    /// </summary>
    public void PlayMusic(string name)
    {
        if (name != music)
        {
            music = name;
            musicOn = false;
        }
    }

    public void StopMusic(string name)
    {
        if (name != music)
            return;
        if (musicOn)
            Debug.Log("music stopped: " + name);
        music = null;
        musicOn = false;
    }

    // Follows the music setting, which the options panel changes at any time.
    private void Update()
    {
        bool on = music != null && GameContext.Instance.setting_music;
        if (on != musicOn)
        {
            musicOn = on;
            Debug.Log((on ? "music: " : "music stopped: ") + music);
        }
    }
}
