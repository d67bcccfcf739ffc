/*
 * Serializable pairing of a UI container with an inventory type.
 */
using UnityEngine;

[System.Serializable]
public struct StoreList
{
	public RectTransform container;
	public InventoryType inventoryType;
}
