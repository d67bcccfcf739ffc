/*
 * Plays menu click sounds and menu music under one VOLUME_ON preference. Awake creates a sound
 * source and a looping music source that starts on a random menu track, then applies the
 * preference. When the preference is off, the AudioListener volume goes to 0, and so does the
 * music source, which ignores listener volume. NextMusic, FadeIn and FadeOut move the music volume
 * between 0 and maxMusicVolume through FadeAudio. NewAudioSource builds each child audio source.
 */
using System.Collections;
using System.Collections.Generic;
using CyneVik;
using CyneVik.GameConstructor;
using UnityEngine;

public class SoundMusicManager : SingletonPrefab<SoundMusicManager>
{
    public const string VOLUME_ON = "VOLUME_ON";

    [Header("Sound")] public float maxSoundVolume = 1f;
    public AudioClip clickMenuClip;

    private AudioSource m_audioSourceSound;

    [Header("Music")] public float maxMusicVolume = 0.6f;

    private AudioSource m_audioSourceMain;
    private AudioSource currentAudoSourceMusic;
    public float duratuinFaderEffect = 0.3f;
    private int currentIndexTrack;

    private enum Fade
    {
        In,
        Out
    }

    protected override void Awake()
    {
        base.Awake();
        SoundInit();
        MusicInit();
        UpdateVolumeStats();
    }

    private void SoundInit()
    {
        m_audioSourceSound = NewAudioSource(this.gameObject, "Sound", 500, 500, maxSoundVolume, null, false, false,
            false, false);
        m_audioSourceSound.enabled = true;
    }

    private void MusicInit()
    {
        // Int Random.Range excludes the upper bound, giving a valid index into musicMenu.
        currentIndexTrack = UnityEngine.Random.Range(0, SingletonPrefab<GameConstructor>.Instance.musicMenu.Length);
        m_audioSourceMain = NewAudioSource(this.gameObject, "Music", 500, 500, maxMusicVolume,
            SingletonPrefab<GameConstructor>.Instance.musicMenu[currentIndexTrack], true, true, true,
            false);
        m_audioSourceMain.enabled = true;

        currentAudoSourceMusic = m_audioSourceMain;
        currentAudoSourceMusic.enabled = true;
    }

    public void PlayMenuClickSound()
    {
        m_audioSourceSound.PlayOneShot(clickMenuClip);
    }

    public void UpdateVolumeStats()
    {
        bool active = PlayerPrefsX.GetBool(VOLUME_ON, true);
        AudioListener.volume = active == false ? 0 : maxSoundVolume;
        // Ignoring listener volume lets the music source use its own level, maxMusicVolume, while
        // effects follow AudioListener.volume set to maxSoundVolume.
        currentAudoSourceMusic.ignoreListenerVolume = true;
        currentAudoSourceMusic.volume = GetVolumeMusic();
        // FindObjectsOfType finds only the toggles active in loaded scenes at the moment of the
        // call.
        var volumeToggles = FindObjectsOfType<SoundMusic_SFXToggle>();
        foreach (var volumeToggle in volumeToggles)
        {
            volumeToggle.UpdateView(active);
        }
    }

    private float GetVolumeMusic()
    {
        if (PlayerPrefsX.GetBool(VOLUME_ON, true) == false)
        {
            return 0f;
        }

        return maxMusicVolume;
    }

    /// <summary>
    /// Fades out only if the current volume is at least 0.1, then advances the track with
    /// wrap-around and fades in. With the preference off, GetVolumeMusic returns 0, so the fade-in
    /// stays silent.
    /// </summary>
    public IEnumerator NextMusic()
    {
        if (currentAudoSourceMusic.volume >= 0.1)
        {
            yield return StartCoroutine(FadeAudio(duratuinFaderEffect, Fade.Out));
        }

        currentIndexTrack++;
        if (currentIndexTrack >= SingletonPrefab<GameConstructor>.Instance.musicMenu.Length)
        {
            currentIndexTrack = 0;
        }

        currentAudoSourceMusic.clip = SingletonPrefab<GameConstructor>.Instance.musicMenu[currentIndexTrack];
        currentAudoSourceMusic.Play();
        StartCoroutine(FadeAudio(duratuinFaderEffect, Fade.In));
    }

    public IEnumerator FadeIn()
    {
        // FadeIn starts only from silence and FadeOut only from full volume, and neither waits for
        // its fade to finish.
        if (currentAudoSourceMusic.volume <= 0)
        {
            StartCoroutine(FadeAudio(duratuinFaderEffect, Fade.In));
        }

        yield return null;
    }

    public IEnumerator FadeOut()
    {
        if (currentAudoSourceMusic.volume >= maxMusicVolume)
        {
            StartCoroutine(FadeAudio(duratuinFaderEffect, Fade.Out));
        }

        yield return null;
    }

    /// <summary>
    /// i runs from 0 to past 1 at a rate of 1/time per second. With time 0.3 this takes about 0.3
    /// s, around 18 frames at 60 fps. Lerp clamps i above 1, so the last frame lands exactly on the
    /// end value, which is read from the preference when the fade starts.
    /// </summary>
    IEnumerator FadeAudio(float time, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0 : GetVolumeMusic();
        float end = fadeType == Fade.In ? GetVolumeMusic() : 0f;
        float i = 0.0f;
        float step = 1.0f / time;
        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            currentAudoSourceMusic.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
    }

    /// <summary>
    /// The new object is placed at go's transform. It ends up parented under go's "All Audio
    /// Sources" child when one exists, otherwise directly under go. spatialBlend 0 makes the source
    /// fully 2D, so the distance settings do not change its loudness.
    /// </summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance,
        float volume,
        AudioClip audioClip, bool loop, bool playNow, bool playOnAwake, bool destroyAfterFinished)
    {
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.position = go.transform.position;
        audioObject.transform.rotation = go.transform.rotation;
        audioObject.transform.parent = go.transform;
        AudioSource audioSource = audioObject.AddComponent<AudioSource>();
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.volume = volume;
        audioSource.clip = audioClip;
        audioSource.loop = loop;
        audioSource.playOnAwake = playOnAwake;
        audioSource.spatialBlend = 0f;
        if (playNow)
        {
            audioSource.Play();
        }

        // With a clip, the object is destroyed after the clip's length; without one, it is
        // destroyed at once.
        if (destroyAfterFinished)
        {
            if (audioClip)
            {
                Destroy(audioObject, audioClip.length);
            }
            else
            {
                Destroy(audioObject);
            }
        }

        if (go.transform.Find("All Audio Sources"))
        {
            audioObject.transform.SetParent(go.transform.Find("All Audio Sources"));
        }
        else
        {
            audioObject.transform.SetParent(go.transform, false);
        }

        return audioSource;
    }
}
