/*
 * StartWave picks the wave entry by waveNumber, then starts one coroutine per NPC type. These
 * coroutines run side by side and share one spawn-point index, so spawns cycle through the points
 * across all types. NpcsToSpawn holds the wave's total count.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sends enemy waves: each wave spawns its entry's NpcCounts of NpcTypes at the spawn points in
/// turn, NpcDelay apart. When the entries run out, the last one repeats.
/// </summary>
public class WaveManagerElsaTec : MonoBehaviour
{
    public MultiDimensionalInt[] waves;
    public Transform[] spawnPoints;

    public float delayFirstWave;
    public float delayWaves;

    [HideInInspector]
    public int waveNumber;

    private int npcsToSpawn;
    public int NpcsToSpawn
    {
        get { return npcsToSpawn; }
    }

    private int indexSpawnPoint;

    public void StartWave(float hp)
    {
        if (waves == null || waves.Length == 0)
            return;

        // Clamped to the last entry: with 3 entries, waveNumber 5 uses entry 2.
        MultiDimensionalInt wave = waves[Mathf.Min(waveNumber, waves.Length - 1)];
        waveNumber++;

        npcsToSpawn = 0;
        for (int i = 0; i < wave.NpcTypes.Length; i++)
        {
            npcsToSpawn += wave.NpcCounts[i];
            StartCoroutine(SpawnNpcs(wave.NpcTypes[i], wave.NpcCounts[i], wave.NpcDelay[i], hp));
        }
    }

    IEnumerator SpawnNpcs(GameObject npcPrefab, int count, float delay, float hp)
    {
        for (int i = 0; i < count; i++)
        {
            // The first NPC of a type spawns at once and each later one waits delay seconds, so 3
            // NPCs with delay 2 finish after 4 seconds.
            if (i > 0)
                yield return new WaitForSeconds(delay);

            Transform spawnPoint = spawnPoints[indexSpawnPoint];
            indexSpawnPoint = (indexSpawnPoint + 1) % spawnPoints.Length;

            GameObject npcObj = Instantiate(npcPrefab, spawnPoint.position, spawnPoint.rotation);
            AI npc = npcObj.GetComponent<AI>();
            if (npc != null)
                npc.hitPoints = hp;
        }
    }
}
