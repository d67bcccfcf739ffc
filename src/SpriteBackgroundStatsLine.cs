/*
 * Enumerates background positions for a stats line: None, Top, Mid and Bottom.
 */
using UnityEngine;

public enum SpriteBackgroundStatsLine
{
	None,
	Top,
	Mid,
	Bottom
}
