/*
 * Enumerates minimap marker kinds; MinimapManager and MarkerMap choose prefabs and rotation by
 * these values.
 */
using UnityEngine;

public enum TypeMinimapMarker
{
	None,
	Player,
	Alias,
	Hostage,
	Bomb,
	WeapontTarget,
	Enemy,
	EnemyVIP,
	AliasCapative
}
