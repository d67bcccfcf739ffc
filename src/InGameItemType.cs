/*
 * Item kinds with explicit numeric values: weapons, grenades and armor tiers run from 1 to 17,
 * None is 0, and AmmoForAll stands apart at 99.
 */
using UnityEngine;

public enum InGameItemType
{
    None = 0,
    AmmoForAll = 99,

    Knife = 1,

    M1911 = 2,
    Shotgun = 3,

    MP5 = 4,
    AK47 = 5,
    M16 = 6,
    SniperRiffle = 7,

    GrenadeExplosion = 8,
    GrenadeSmoke = 9, 
    GrenadeFlash = 10,

    ArmorBodyT1 = 11,
    ArmorBodyT2 = 12,
    ArmorBodyT3 = 13,
    ArmorBodyT4 = 14,

    ArmorHeadT1 = 15,
	ArmorHeadT2 = 16,
	ArmorHeadT3 = 17
}
