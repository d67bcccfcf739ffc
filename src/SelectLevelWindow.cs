/*
 * Builds the level list each time the window opens: one row per level of the current game type,
 * cloned from that type's prefab, each told its index and given a click handler. A click stores
 * the level as LevelManager's selected level and refreshes every row and the survival records. The
 * start button loads the selected level only if the mode has levels and that level is unlocked.
 * The inventory and back buttons close the window and hand control to the menu's state change.
 */
using System.Collections.Generic;
using CyneVik.ActionShooter;
using UnityEngine;

/// <summary>
/// Lists the levels of the current mode, one row each from that mode's row prefab; a row click
/// selects its level. Survival also shows the mode's records.
/// </summary>
public class SelectLevelWindow : WindowPopup
{
    [Header("Rows")]
    public RectTransform container;
    public LevelItemPrefab_Campagin levelItemCampagin;
    public LevelItemPrefab_Survival levelItemSurvival;
    public LevelItemPrefab_Tir levelItemTir;
    [Space]
    public SurvivalStatistics SurvivalStatistics;

    /// <summary>
    /// Rows made by the last BuildRows, in level order; a row's list index is the level index
    /// passed to UpdateInfo.
    /// </summary>
    private readonly List<LevelItemPrefab> rows = new List<LevelItemPrefab>();

    // Same mode-to-list mapping as LevelManager.CountLevel: anything else reads as the campaign.
    private LevelItemPrefab RowPrefab
    {
        get
        {
            switch (LevelManager.GameType)
            {
                case GameType.Survival:
                    return levelItemSurvival;
                case GameType.Tir:
                    return levelItemTir;
                default:
                    return levelItemCampagin;
            }
        }
    }

    public override void OpenWindow()
    {
        BuildRows();
        base.OpenWindow();
    }

    private void BuildRows()
    {
        // The container is cleared and the list emptied first, so reopening gives one row per
        // level instead of adding to the old set.
        container.ClearTransform();
        rows.Clear();

        LevelItemPrefab prefab = RowPrefab;
        int countLevel = SingletonPrefab<LevelManager>.Instance.CountLevel;

        for (int i = 0; i < countLevel; i++)
        {
            rows.Add(Instantiate(prefab, container, false));
        }

        UpdateRows();
    }

    private void UpdateRows()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].UpdateInfo(i, OnLevelClick);
        }

        // The records panel shows only in survival and follows the selected level.
        bool isSurvival = LevelManager.GameType == GameType.Survival;
        SurvivalStatistics.gameObject.SetActive(isSurvival);

        if (isSurvival)
            SurvivalStatistics.UpdateInfo(SingletonPrefab<LevelManager>.Instance.SelectedLevel);
    }

    // A locked level can be selected too; Button_StartLevel refuses to start it.
    private void OnLevelClick(int indexLevel, bool isUnlocked)
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        SingletonPrefab<LevelManager>.Instance.SelectedLevel = indexLevel;
        UpdateRows();
    }

    public void Button_StartLevel()
    {
        LevelManager levelManager = SingletonPrefab<LevelManager>.Instance;

        // A CountLevel of 0 means nothing to start, so the unlock check on SelectedLevel is
        // skipped.
        if (levelManager.CountLevel > 0 && levelManager.IsUnlockedLevel(levelManager.SelectedLevel))
        {
            Singleton<SoundManager>.Instance.PlayStartLevelSound();

            CloseWindow();
            levelManager.LoadSelectedLevel();
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayMenuClickSound();
        }
    }

    public void Button_Inventory()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        Singleton<MenuManager>.Instance.ChangeState(MenuState.Inventory);
    }

    public void Button_Back()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        Singleton<MenuManager>.Instance.ChangeState(MenuState.MainMenu);
    }
}
