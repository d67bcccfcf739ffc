/*
 * Enumerates inventory slots: main, knife, pistol, grenade, body armor and head armor, plus None.
 */
using UnityEngine;

public enum InventoryType
{
    None,
    Main,
    Knife,
    Pistol,
    Grenade,
    Armor_Body,
    Armor_Head
}
