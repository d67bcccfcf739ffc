// Stand-in for the Unity engine: audio clips, sources, listener, high-pass filter and mixers; plain, with no drawing, sound output or physics simulation.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        public AudioClip() { }

        /// <summary>
        /// Settable here, unlike Unity, where length is read-only and comes from the clip data.
        /// </summary>
        public float length { get => m_Length; set => m_Length = value; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_MinDistance = 1f;
        [SerializeField] private float m_MaxDistance = 500f;
        [SerializeField] private float m_SpatialBlend;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private bool m_IgnoreListenerVolume;
        [SerializeField] private AudioMixerGroup m_OutputAudioMixerGroup;

        bool m_Playing;
        float m_PlayStart;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float minDistance { get => m_MinDistance; set => m_MinDistance = value; }
        public float maxDistance { get => m_MaxDistance; set => m_MaxDistance = value; }
        public float spatialBlend { get => m_SpatialBlend; set => m_SpatialBlend = Mathf.Clamp01(value); }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public bool ignoreListenerVolume { get => m_IgnoreListenerVolume; set => m_IgnoreListenerVolume = value; }
        public AudioMixerGroup outputAudioMixerGroup { get => m_OutputAudioMixerGroup; set => m_OutputAudioMixerGroup = value; }

        /// <summary>
        /// Estimated from unscaled time, unlike Unity: a 2 s clip played at 10 s reads false from
        /// 12 s; a looping one stays true.
        /// </summary>
        public bool isPlaying =>
            m_Playing && m_Clip != null && (m_Loop || Time.unscaledTime - m_PlayStart < m_Clip.length);

        public void Play()
        {
            if (m_Clip == null) { m_Playing = false; return; }
            m_Playing = true;
            m_PlayStart = Time.unscaledTime;
            UnityHost.Remember("sound", m_Clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) UnityHost.Remember("sound", clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioHighPassFilter : Behaviour
    {
        [SerializeField] private float m_CutoffFrequency = 5000f;
        [SerializeField] private float m_HighpassResonanceQ = 1f;

        public float cutoffFrequency { get => m_CutoffFrequency; set => m_CutoffFrequency = value; }
        public float highpassResonanceQ { get => m_HighpassResonanceQ; set => m_HighpassResonanceQ = value; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Exposed = new Dictionary<string, float>();

        public AudioMixer() { }

        /// <summary>
        /// Any non-null name is taken here, unlike Unity, where SetFloat returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { if (name == null) return false; m_Exposed[name] = value; return true; }
        public bool GetFloat(string name, out float value) { value = 0f; return name != null && m_Exposed.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        [SerializeField] private AudioMixer m_AudioMixer;

        public AudioMixerGroup() { }

        public AudioMixer audioMixer { get => m_AudioMixer; set => m_AudioMixer = value; }
    }
}
