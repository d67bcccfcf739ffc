/*
 * Four string constants for player, hostage, enemy and alias, each set to its capitalized name.
 */
using UnityEngine;

public struct GameTags
{
	public const string PLAYER = "Player";
    public const string HOSTAGE = "Hostage";
    public const string ENEMY = "Enemy";
	public const string ALIAS = "Alias";
}
