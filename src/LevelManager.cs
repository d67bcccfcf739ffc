/*
 * Keeps the player's mode and level progress in PlayerPrefsX and looks up level data in the
 * LevelStore lists. The static GameType chooses which list CountLevel, SelectedLevelStoreData and
 * SelectedLevel use. It is also part of most saved keys, so each mode keeps its own selected
 * level, unlock flags, scores, stars and records. Per-level keys join a prefix, the enum name and
 * an index, such as "STARS_LEVEL_PREFIX_Campagin2" for the stars of campaign index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : SingletonPrefab<LevelManager> {
	public const string GAME_TYPE = "GameType";
	public LevelStore levelStore;

	// Тип игрового процесса
	public static GameType GameType {
		get {
			// A missing value reads as 0, which is cast to the enum member whose value is 0.
			return (GameType)PlayerPrefsX.GetInt(GAME_TYPE, 0);
		}
		set {
			PlayerPrefsX.SetInt(GAME_TYPE, (int)value);
		}
	}

	// Нажатый уровень для запуска
	public int SelectedLevel {
		// The stored index is clamped to the current mode's level count; with 5 levels, a stored 7
		// reads as 4.
		get { return Mathf.Clamp(PlayerPrefsX.GetInt("selectedLevel" + GameType, 0), 0, CountLevel - 1); }
		set { PlayerPrefs.SetInt("selectedLevel" + GameType, Mathf.Clamp(value, 0, CountLevel - 1)); }
	}

	public int NextLevel {
		// The last level has no successor and maps to itself: with 5 levels, a selected 4 gives 4.
		get { return Mathf.Clamp(SelectedLevel + 1, 0, CountLevel - 1); }
	}

	// Всего уровней
	public int CountLevel {
		get {
			switch (GameType) {
				case GameType.Survival:
					return levelStore.survivalList.Count;
				case GameType.Tir:
					return levelStore.tirList.Count;
				default:
					return levelStore.campaginList.Count;
			}
		}
	}

	// Вернуть данные по выбранному уровню
	public LevelStoreData SelectedLevelStoreData {
		get {
			switch (GameType) {
				case GameType.Survival:
					return levelStore.survivalList [SelectedLevel];
				case GameType.Tir:
					return levelStore.tirList [SelectedLevel];
			default:
				return levelStore.campaginList [SelectedLevel];
			}
		}
	}

	// Рекордное время зачистки уровня
	public float RecordTimeLevel {
		get {
			// Survival and Tir keep one record per mode whatever the level, while the campaign
			// keeps one per level; -1 means no record has been saved yet.
			return (GameType == GameType.Survival || GameType == GameType.Tir) ? PlayerPrefsX.GetFloat("RECORD_TIME_LEVEL_PREFIX" + GameType, -1f) : PlayerPrefsX.GetFloat("RECORD_TIME_LEVEL_PREFIX" + GameType + SelectedLevel, -1f);
		}
		set {
			if (GameType == GameType.Survival || GameType == GameType.Tir) {
				PlayerPrefsX.SetFloat("RECORD_TIME_LEVEL_PREFIX" + GameType, value);
			} else {
				PlayerPrefsX.SetFloat("RECORD_TIME_LEVEL_PREFIX" + GameType + SelectedLevel, value);
			}
		}
	}

	// Рекордный показатель по количеству убийств врагов
	public float RecordKillingEnemies {
		get {
			// Uses the same key split as RecordTimeLevel, but reads 0 when nothing is saved.
			return (GameType == GameType.Survival || GameType == GameType.Tir) ? PlayerPrefsX.GetFloat("RECORD_KILLING_ENEMIES_LEVEL_PREFIX" + GameType, 0f) : PlayerPrefsX.GetFloat("RECORD_KILLING_ENEMIES_LEVEL_PREFIX" + GameType + SelectedLevel, 0f);
		}
		set {
			if (GameType == GameType.Survival || GameType == GameType.Tir) {
				PlayerPrefsX.SetFloat("RECORD_KILLING_ENEMIES_LEVEL_PREFIX" + GameType, value);
			} else {
				PlayerPrefsX.SetFloat("RECORD_KILLING_ENEMIES_LEVEL_PREFIX" + GameType + SelectedLevel, value);
			}
		}
	}

	public int GetCountLevelsBy(GameType gameType) {
		switch (gameType) {
			case GameType.Survival:
				return levelStore.survivalList.Count;
			case GameType.Tir:
				return levelStore.tirList.Count;
			default:
				return levelStore.campaginList.Count;
		}
	}

	// Загрузка мэйн меню
	public static void LoadMainMenu() {
		// The flag tells MenuManager.Start to open the main menu instead of the language choice;
		// scene 1 is loaded by build index.
		PlayerPrefsX.SetBool("EXIT_FROM_GAME", true);
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}

	// Загрузка выбранного уровня из списка уровней
	public void LoadSelectedLevel() {
		LoadingGameSceneManager.LoadScene(SelectedLevelStoreData.sceneName);
	}

	// Разблокировать уровень
	public void UnlockLevel(int numberSelectedLevel) {
		PlayerPrefsX.SetBool("UNLOCK_PREFIX_LEVEL" + GameType.ToString() + numberSelectedLevel, true);
	}

	// Разблокировать уровень по его типу (для нулевого уровня)
	public void UnlockLevel(GameType _gameType, int numberSelectedLevel) {
		PlayerPrefsX.SetBool("UNLOCK_PREFIX_LEVEL" + _gameType.ToString() + numberSelectedLevel, true);
	}

	// Проверка был ли разблокирован данный уровень
	public bool IsUnlockedLevel(int numberLevel) {
		if (GameType == GameType.Campagin) {
			// Index 0 and entries marked unlockedAlways are written as unlocked on every check, so
			// they never read as locked. Any other index outside campaginList makes the list
			// indexer throw.
			if (numberLevel == 0 || levelStore.campaginList [numberLevel].unlockedAlways) {
				UnlockLevel(numberLevel);
			}
			return PlayerPrefsX.GetBool("UNLOCK_PREFIX_LEVEL" + GameType.ToString() + numberLevel, false);
		} else {
			// Other modes have no locks.
			return true;
		}
	}

	// Разблокировать следующий уровень
	public void UnlockNextLevel() {
		UnlockLevel(NextLevel);
	}

	// Записать счет игрока для определенного уровня
	public void SetScoreForLevel(float totalRewarded) {
		// Saved under the selected level of the current mode; GetScoreForLevel reads the same key
		// for any index and mode.
		PlayerPrefsX.SetFloat("SCORE_LEVEL_PREFIX_" + GameType.ToString() + SelectedLevel, totalRewarded);
	}

	// Выставить количество звезд за пройденный уровень
	public void SetStarsForLevel(int countStars) {
		PlayerPrefsX.SetInt("STARS_LEVEL_PREFIX_" + GameType + SelectedLevel, countStars);
	}

	// Получить счет на определенном уровне
	public float GetScoreForLevel(int indexLevel, GameType _gameType) {
		return PlayerPrefsX.GetFloat("SCORE_LEVEL_PREFIX_" + _gameType.ToString() + indexLevel, 0);
	}

	// Получить количество звезд на уровне
	public float GetStarsForLevel(int indexLevel, GameType _gameType) {
		return PlayerPrefsX.GetInt("STARS_LEVEL_PREFIX_" + _gameType.ToString() + indexLevel, 0);
	}
}
