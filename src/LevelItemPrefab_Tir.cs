/*
 * Fills one Tir entry in the level list, highlighting it when it is the selected level and showing
 * its description for the saved language.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LevelItemPrefab_Tir : LevelItemPrefab {
	public GameObject bgActive;
	public GameObject bgPassive;
	public Text levelDescription;

	public override void UpdateInfo(int _indexLevel, System.Action<int, bool> buttonCallback) {
		base.UpdateInfo(_indexLevel, buttonCallback);

		if (indexLevel == LevelManager.Instance.SelectedLevel) {
			bgActive.SetActive(true);
			bgPassive.SetActive(false);
		} else {
			bgActive.SetActive(false);
			bgPassive.SetActive(true);
		}

		string desc = LevelManager.Instance.levelStore.tirList[indexLevel].GetDescription(false);

		// A present description is wrapped in quotes; otherwise the text is set to empty so
		// nothing from an earlier call remains.
		if (!string.IsNullOrEmpty(desc)) {
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("\"{0}\"", desc);
			levelDescription.text = builder.ToString();
		} else {
			levelDescription.text = string.Empty;
		}
	}
}
