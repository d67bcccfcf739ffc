/*
 * Serializable group of references to the menu windows and the info popup, so each one can be
 * assigned in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct MenuWindows
{
    public ChooseLanguageWindow ChooseLanguageWindow;
    public MainMenuWindow MainMenuWindow;
    public SelectLevelWindow SelectLevelWindow;
    public SettingsWindow SettingsWindow;
    public InventoryWindow InventoryWindow;
    public InventoryStoreWindow InventoryStoreWindow;
    public InventoryItemInfoWindow InventoryItemInfoWindow;
    public InfoPanelPopup InfoPanelPopup;
}
