/*
 * Gives static access to the AudioSource of the object whose Awake has run; myAudio stays unset
 * until then. Stored volumes default to 0.7 and replace the 0.75 initializers.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [HideInInspector]
    public static AudioSource myAudio;
    [HideInInspector]
    public static float soundsVolume = 0.75f;
    [HideInInspector]
    public static float musicVolume = 0.75f;
    [HideInInspector]
    public static float pitch = 1;

    private static AudioClip delayedClip;

    void Awake()
    {
        myAudio = audio;
        soundsVolume = PlayerPrefs.GetFloat("SoundVolume", 0.7f);
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.7f);
        myAudio.volume = musicVolume;
    }

    public static void PlayMusic()
    {
        myAudio.volume = musicVolume;
        myAudio.Play();
    }

    public static void StopMusic()
    {
        myAudio.Stop();
    }
    public static void PlayOneShot(AudioClip sound, float volume)
    {
        // The requested volume is scaled by the sound setting, so 0.5 with soundsVolume 0.7 plays
        // at 0.35.
        myAudio.PlayOneShot(sound, volume * soundsVolume);
    }
    public static void PlayOneShot(AudioClip sound)
    {
        myAudio.PlayOneShot(sound, soundsVolume);
    }
    public static void Pitch(float newPitch)
    {
        myAudio.pitch = newPitch;
    }


}
