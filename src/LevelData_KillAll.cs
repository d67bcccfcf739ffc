/*
 * Adds nothing to LevelData; the base fields alone describe this kind of level.
 */
using UnityEngine;

public class LevelData_KillAll : LevelData
{

}
