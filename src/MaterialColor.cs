/*
 * Serializable pairing of a material with a color and a texture.
 */
using UnityEngine;

[System.Serializable]
public struct MaterialColor
{
	public Material material;
	public Color materialColor;
	public Texture2D texture;
}
