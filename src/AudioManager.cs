/*
 * Keeps one source for looping music and one for effects, each with its own mute rule. Effect mute
 * is a flag taken from the saved sound setting in Start, so muted effects are never started. Music
 * mute is the source's own flag: muting stops the track, and unmuting restarts the current clip.
 * Clips are loaded from Resources once and then served from a cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and sound effects loaded from Resources/Audio by name. Instance is set in Awake.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;

    public AudioSource musicSource;
    public AudioSource effectSource;

    bool effectMute;
    /// <summary>
    /// Cache of loaded clips by name. A name that fails to load is also stored, as null, so it is
    /// not loaded again.
    /// </summary>
    Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public static AudioManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Read in Start rather than Awake, so the saved user data is fetched only after every
        // object's Awake has run.
        effectMute = !ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().soundEnabled;
    }

    AudioClip GetClip(string clipName)
    {
        AudioClip clip;
        if (!clips.TryGetValue(clipName, out clip))
        {
            clip = Resources.Load<AudioClip>("Audio/" + clipName);
            clips[clipName] = clip;
        }
        return clip;
    }

    public void PlayAudioEffect(string clipName, bool loop)
    {
        // While effects are muted, the clip and loop setting of the effect source are left as they
        // were.
        if (effectMute)
        {
            return;
        }
        effectSource.loop = loop;
        effectSource.clip = GetClip(clipName);
        effectSource.Play();
    }

    public void PlayAudioMusic(string clipName)
    {
        musicSource.loop = true;
        musicSource.clip = GetClip(clipName);
        // A muted source still gets the new clip, so a later SetAudioMusicMute(false) starts this
        // track.
        if (!musicSource.mute)
        {
            musicSource.Play();
        }
    }

    public void SetAudioMusicMute(bool mute)
    {
        musicSource.mute = mute;
        if (mute)
        {
            musicSource.Stop();
        }
        else if (musicSource.clip != null && !musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }

    public void SetAudioEffectMute(bool mute)
    {
        effectMute = mute;
    }
}
