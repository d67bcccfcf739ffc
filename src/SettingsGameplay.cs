/*
 * Sensitivity defaults and limits, an auto-aim radius, and string keys for the sensitivity, music,
 * sound, auto-aim, blood and ads settings.
 */
using UnityEngine;

public struct SettingsGameplay
{
    public const float DEFAULT_SENS = 0.1f;
    public const float MAX_SENS = 1;
    public const float RADIUS_AUTOAIM = 0.9f;
	public const string SENSEVITY = "SENSEVITY";
	public const string MUSIC_ON = "MUSIC_ON";
	public const string SOUND_ON = "SOUND_ON";
    public const string ENABLE_AUTOAIM = "ENABLE_AUTOAIM";
	public const string ENABLE_BLOOD = "ENABLE_BLOOD";
	public const string ENABLE_ADS = "ENABLE_ADS";
}
