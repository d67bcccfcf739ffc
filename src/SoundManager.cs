/*
 * Scene-wide 2D sound player, reached through Singleton<SoundManager>.Instance. Awake creates one
 * child AudioSource routed into soundMixer, and each Play method fires a one-shot clip on it, so
 * sounds that overlap do not cut each other off. The SOUND_ON preference, on by default, is
 * applied in Start and on each UpdateSoundStats call by setting the mixer volume parameter and
 * refreshing every registered Sound_SFXToggle view.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SoundManager : Singleton<SoundManager>
{
    public AudioMixerGroup soundMixer;

    [Header("Sounds")]
    public AudioClip clickMenuClip;
    public AudioClip clickStartLevel;
    public AudioClip buyClip;
    public AudioClip bombBoom;
    public AudioClip winClip;
    public AudioClip[] hitsEnemySound;
    public AudioClip loseClip;

    /// <summary>
    /// The single source that every Play method uses.
    /// </summary>
    private AudioSource m_audioSourceMain;

    [Space]
    public Sound_SFXToggle[] sfxToggles;

    void Awake()
    {
        // Distances of 500, volume 1, no clip, no looping, no autoplay, and never destroyed. The
        // mixer group is assigned afterwards because NewAudioSource does not set an output.
        m_audioSourceMain = NewAudioSource(gameObject, "Sound", 500, 500, 1, null, false, false, false, false);
        m_audioSourceMain.enabled = true;
        m_audioSourceMain.outputAudioMixerGroup = soundMixer;
    }

    void Start()
    {
        UpdateSoundStats();
    }

    public void PlayMenuClickSound()
    {
        m_audioSourceMain.PlayOneShot(clickMenuClip);
    }

    public void PlayStartLevelSound()
    {
        m_audioSourceMain.PlayOneShot(clickStartLevel);
    }

    public void PlayBombBoomSound()
    {
        m_audioSourceMain.PlayOneShot(bombBoom);
    }

    public void PlayBuySound()
    {
        m_audioSourceMain.PlayOneShot(buyClip);
    }

    public void PlayWinSound()
    {
        m_audioSourceMain.PlayOneShot(winClip);
    }

    public void PlayEnemyHitsSound()
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays within
        // 0..Length-1.
        int index = UnityEngine.Random.Range(0, hitsEnemySound.Length);
        m_audioSourceMain.PlayOneShot(hitsEnemySound[index]);
    }

    public void PlayLoseSound()
    {
        m_audioSourceMain.PlayOneShot(loseClip);
    }

    public void UpdateSoundStats()
    {
        // Sound counts as on when the preference has never been written.
        bool soundState = PlayerPrefsX.GetBool("SOUND_ON", true);

        soundMixer.audioMixer.SetFloat(AudioMixerVars.KEY_SOUND_VOLUME, soundState ? AudioMixerVars.SOUND_NORMAL : AudioMixerVars.MUTE);

        for (int i = 0; i < sfxToggles.Length; i++)
        {
            sfxToggles[i].UpdateView(soundState);
        }
    }

    /// <summary>
    /// Creates a child GameObject at go's position and rotation holding an AudioSource with
    /// spatialBlend 0, which makes it a 2D source. With destroyAfterFinished, the object is
    /// destroyed after the clip's length, or at once when there is no clip. The new object ends up
    /// under a child of go named "All Audio Sources" when one exists, and directly under go
    /// otherwise.
    /// </summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool playOnAwake, bool destroyAfterFinished)
    {
        var newAudioSource = new GameObject(audioName);
        newAudioSource.transform.position = go.transform.position;
        newAudioSource.transform.rotation = go.transform.rotation;
        newAudioSource.transform.parent = go.transform;

        AudioSource audioSource = newAudioSource.AddComponent<AudioSource>();
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.volume = volume;
        audioSource.clip = audioClip;
        audioSource.loop = loop;
        audioSource.playOnAwake = playOnAwake;
        audioSource.spatialBlend = 0f;

        if (playNow)
            audioSource.Play();

        if (destroyAfterFinished)
        {
            if (audioClip != null)
                Destroy(newAudioSource, audioClip.length);
            else
                Destroy(newAudioSource);
        }

        if (go.transform.Find("All Audio Sources"))
            newAudioSource.transform.SetParent(go.transform.Find("All Audio Sources"));
        else
            newAudioSource.transform.SetParent(go.transform, false);

        return audioSource;
    }
}
