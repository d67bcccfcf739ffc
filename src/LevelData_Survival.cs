using UnityEngine;

/// <summary>
/// Survival level data: a wave manager plus starting enemy health and the increase applied per
/// level.
/// </summary>
public class LevelData_Survival : LevelData 
{
	public WaveManagerElsaTec waveManager;

	//прибавление хп врагам на каждом уровне
	public float initHpEnemy;
    public float incrementHp;
}
