using UnityEngine;

/// <summary>
/// Constants are baked into each use at compile time, so any change needs dependents rebuilt.
/// </summary>
public struct GameSettings
{
    public const float MAX_HP = 100f;
    public const float MAX_AP = 100f;
    public const float DEFAULT_STAMINA = 100;
	public const float durationStamina = 7;
	public const float incrDurationStamina = 0.2f; // 20%
    public const float SPRINT_THRESHOLD = 0.9f;     // Stand for forward axis value, character's forward axis stay at 0.9...1, that's running state
    public const float MAX_SPRINT_SPEED = 9f;
    public const float MIN_SPRINT_SPEED = 5f;
    public const float MAX_WEIGHT_EQUIP = 70f;
    public const bool LOCK_CURSOR = false;
    public const int GRENADE_DETONATE_TIME = 3;

    public const int MAX_STARS_FOR_LEVEL = 5;
}
