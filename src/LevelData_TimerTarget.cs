/*
 * Holds a level's survival time and the wave manager that spawns its enemies.
 */
using UnityEngine;

public class LevelData_TimerTarget : LevelData
{
	public float totalTimeAlive;
	//== управлятор волн
	public WaveManagerElsaTec waveManager;
}
