/*
 * Enumerates game types: None, then campaign, survival and Tir, numbered from zero.
 */
using UnityEngine;

public enum GameType
{
    None,
    Campagin,
    Survival,
    Tir
}
