/*
 * Serializable data holders: a drop prefab with a 0–100 chance, and a named preset grouping
 * material colors, image colors and objects.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct ChanceDrop
{
    public GameObject drop;
    [Range(0, 100)]
    public int chance;
}


[System.Serializable]
public struct ColorizedPreset
{
	public string name;
	public MaterialColor[] materialColors;
	public ImageColor[] images;
	public Object[] replacesAtlases;
}
