/*
 * Enumerates character kinds: player, alias, hostage, enemy and captive alias, plus None.
 */
using UnityEngine;

public enum TypeNPC
{
	None,
	Player,
	Alias,
	Hostage,
	Enemy,
	AliasCaptive
}
