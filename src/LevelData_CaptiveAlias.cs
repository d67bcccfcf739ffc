/*
 * Holds the captive-ally level's required number of surviving allies and an event for saving them
 * all.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelData_CaptiveAlias : LevelData
{
    [Tooltip("Количество пленныъ союзников, которые должны выжить после завершения миссии")]
    public int targetAliases;


    public UnityEvent OnSaveAllAliased;
 
}
