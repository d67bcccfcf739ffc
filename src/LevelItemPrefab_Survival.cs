/*
 * Fills one survival entry in the level list. It highlights the entry when it is the selected
 * level, shows its unquoted description for the saved language, and shows the best score saved for
 * that index in Survival mode, printed with float ToString.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelItemPrefab_Survival : LevelItemPrefab {
	public GameObject bgActive;
	public GameObject bgPassive;
	public Text levelDescription;
	public Text levelScore;

	public override void UpdateInfo(int _indexLevel, Action<int, bool> buttonCallback) {
		base.UpdateInfo(_indexLevel, buttonCallback);

		if (indexLevel == LevelManager.Instance.SelectedLevel) {
			bgActive.SetActive(true);
			bgPassive.SetActive(false);
		} else {
			bgActive.SetActive(false);
			bgPassive.SetActive(true);
		}

		levelDescription.text = LevelManager.Instance.levelStore.survivalList[indexLevel].GetDescription(false);
		levelScore.text = LevelManager.Instance.GetScoreForLevel(indexLevel, GameType.Survival).ToString();
	}
}
