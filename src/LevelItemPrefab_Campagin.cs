/*
 * Fills one campaign entry in the level list. It shows either the lock overlay or the star panel,
 * highlights the entry when it is the selected level, writes a localized mission title with the
 * number indexLevel + 1 followed by the quoted description, and lights as many star icons as the
 * saved star count.
 */
using System;
using System.Text;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LevelItemPrefab_Campagin : LevelItemPrefab {
	public GameObject starsPanel;
	public GameObject lockedPart;
	public GameObject unlockedPart;
	public GameObject bgActive;
	public GameObject bgPassive;
	public Text levelDescription;
	public GameObject[] stars;

	public override void UpdateInfo(int _indexLevel, Action<int, bool> buttonCallback) {
		base.UpdateInfo(_indexLevel, buttonCallback);
		unlockedPart.SetActive(true);

		// IsUnlockedLevel reads the lock for the saved GameType, so it reports locks only while
		// that type is Campagin; other types always read as unlocked.
		if (LevelManager.Instance.IsUnlockedLevel(indexLevel)) {
			lockedPart.SetActive(false);
			starsPanel.SetActive(true);
		} else {
			lockedPart.SetActive(true);
			starsPanel.SetActive(false);
		}

		if (indexLevel == LevelManager.Instance.SelectedLevel) {
			bgActive.SetActive(true);
			bgPassive.SetActive(false);
		} else {
			bgActive.SetActive(false);
			bgPassive.SetActive(true);
		}

		StringBuilder builder = new StringBuilder();
		builder.AppendFormat("{0}: {1} \r\n", LanguageManager.Instance.GetTextValue("Menu.Mission"), indexLevel + 1);
		string allDesc = LevelManager.Instance.levelStore.campaginList[indexLevel].GetDescription(false);

		if (!string.IsNullOrEmpty(allDesc)) {
			builder.AppendFormat("\"{0}\"", allDesc);
		}

		levelDescription.text = builder.ToString();

		float count = LevelManager.Instance.GetStarsForLevel(indexLevel, GameType.Campagin);

		// Icon i shows when i < count; for example, 2 saved stars with 3 icons light the first
		// two.
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(i < count);
		}
	}
}
