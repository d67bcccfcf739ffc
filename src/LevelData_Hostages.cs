/*
 * Holds the hostage hand-in zone and the number of hostages the level targets.
 */
using UnityEngine;

public class LevelData_Hostages : LevelData
{
    public HostageSavingZone savingZone;
    public int targetHostages;
}
