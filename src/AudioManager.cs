#region Using Declarations

using UnityEngine;

#endregion

/// <summary>
/// Mutes and plays the game's sound through the AudioSource on its object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public bool AudioMute { get; private set; }

    public void SwitchOnOffMusic(bool mute = true)
    {
        AudioMute = mute;
        GetComponent<AudioSource>().mute = mute;
    }

    public void Play(AudioClip clip)
    {
        if (!AudioMute)
            GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
