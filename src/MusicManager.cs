/*
 * Plays a playlist of menu tracks starting from a random one, and applies the music on/off
 * setting. Awake picks tracks only in scenes with build index 0 to 2 and creates the music source
 * routed to musicMixer. Start plays a random track and then checks once per second to move on when
 * it ends. UpdateMusicStatus turns the MUSIC_ON preference into a mixer volume and redraws every
 * toggle listed in toggleSpriteses.
 */
using CyneVik.GameConstructor;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MusicManager : Singleton<MusicManager>
{
    public AudioMixerGroup musicMixer;

    public Music_SFXToggle[] toggleSpriteses;
    private AudioSource m_audioSourceMain;
    private AudioSource currentAudoSourceMusic;

    private int currentIndex = 0;
    private AudioClip[] tracks;


    private void Awake()
    {
        // In later scenes tracks stays null, so Start plays nothing and never schedules the
        // playlist check.
        if (SceneManager.GetActiveScene().buildIndex <= 2)
        {
            tracks = SingletonPrefab<GameConstructor>.Instance.musicMenu;
        }

        m_audioSourceMain = SoundManager.NewAudioSource(this.gameObject, "Music", 500, 500, 1, null, false, false, false,
            false);
        m_audioSourceMain.enabled = true;
        m_audioSourceMain.outputAudioMixerGroup = musicMixer;
    }


    void Start()
    {
        currentAudoSourceMusic = m_audioSourceMain;
        currentAudoSourceMusic.enabled = true;
        UpdateMusicStatus();
        if (tracks != null && tracks.Length > 0)
        {
            // Random.Range with int bounds excludes the maximum, so the index is always within the
            // array.
            currentIndex = UnityEngine.Random.Range(0, tracks.Length);
            m_audioSourceMain.clip = tracks[currentIndex];
            m_audioSourceMain.Play();
            InvokeRepeating("ControlPlayList", 1, 1);
        }
    }

    /// <summary>
    /// This is invoked every second. When the clip has stopped it advances and wraps around; for
    /// example, with 3 tracks, index 2 moves to 0.
    /// </summary>
    private void ControlPlayList()
    {
        if (tracks != null && tracks.Length > 0)
        {
            if (!m_audioSourceMain.isPlaying)
            {
                currentIndex++;
                if (currentIndex >= tracks.Length)
                {
                    currentIndex = 0;
                }

                m_audioSourceMain.clip = tracks[currentIndex];
                m_audioSourceMain.Play();
            }
        }
    }

    public void UpdateMusicStatus()
    {
        bool active = PlayerPrefsX.GetBool("MUSIC_ON", true);
        float volume;
        if (active)
        {
            volume = AudioMixerVars.MUSIC_NORMAL;
        }
        else
        {
            volume = AudioMixerVars.MUTE;
        }

        // This sets the exposed mixer parameter instead of the source volume, so everything routed
        // through musicMixer is muted or restored together.
        musicMixer.audioMixer.SetFloat(AudioMixerVars.KEY_MUSIC_VOLUME, volume);
        for (int i = 0; i < toggleSpriteses.Length; i++)
        {
            toggleSpriteses[i].UpdateView(active);
        }
    }

    public void SetMainMusic()
    {
    }
}
