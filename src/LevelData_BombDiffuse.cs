/*
 * Holds the bombs of a defusal level; the rules treat the array's length as the number to defuse.
 */
using UnityEngine;

public class LevelData_BombDiffuse : LevelData
{
    public BombDiffuseTarget[] bombDiffuseTargets;
}
