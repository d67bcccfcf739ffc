/*
 * Enumerates menu states, from language choice through main menu, settings, level selection and
 * inventory.
 */
using UnityEngine;

public enum MenuState
{
    None,
    ChooseLanguage,
    MainMenu,
    Settings,
    SelectLevel,
    Inventory
}
