/*
 * Serializable pairing of a UI Image with a sprite and a color.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct ImageColor
{
	public Image image;
	public Sprite sprite;
	public Color imageColor;
}
