using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start scene's component: marks the game as running and opens the main menu. Also loads a
/// level's scene and starts that level once the scene is in.
/// </summary>
public class LoadingGameSceneManager : MonoBehaviour
{
    private void Start()
    {
        // SocialManager's launch counter counts only while the game is marked as running.
        PlayerPrefsX.SetBool(Vars.RUN_GAME, true);
        SceneManager.LoadScene(1);
    }

    public static void LoadScene(string sceneName)
    {
        // Removed first, so two loads in a row still start the level once.
        SceneManager.sceneLoaded -= OnLevelSceneLoaded;
        SceneManager.sceneLoaded += OnLevelSceneLoaded;
        SceneManager.LoadScene(sceneName);
    }

    private static void OnLevelSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SceneManager.sceneLoaded -= OnLevelSceneLoaded;

        LevelData levelData = FindObjectOfType<LevelData>();
        if (levelData != null)
            levelData.OnLevelStartAfterFade();
    }
}
