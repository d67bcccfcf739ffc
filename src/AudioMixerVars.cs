/*
 * Audio constants: a mute level, and a key and a normal level each for sound and music.
 */
using UnityEngine;

public struct AudioMixerVars
{ 
	public const float MUTE = -80f;
	public const string KEY_SOUND_VOLUME = "soundVolume";
	public const float SOUND_NORMAL = 4f;
	public const string KEY_MUSIC_VOLUME = "musicVolume";
	public const float MUSIC_NORMAL = -11f;
}
