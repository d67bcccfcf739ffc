using System.Collections;
using UnityEngine;

/// <summary>
/// A place where the player plants a bomb; once planted, timeExplode counts down during play and
/// the bomb goes off at 0, ending the game.
/// </summary>
public class BombPlantedTarget : MonoBehaviour
{
    public float timeExplode;

    private bool isPlanted;

    // Sent when the player uses the bomb place.
    void ActivateObject()
    {
        if (isPlanted || Singleton<GameplayManager>.Instance.gameState != GameState.Play)
            return;

        isPlanted = true;
        var rules = Singleton<GameplayManager>.Instance.Rules as BaseRules_BombPlant;
        if (rules != null)
            rules.OnPlantBomb(this);

        StartCoroutine(CountdownExplode());
    }

    IEnumerator CountdownExplode()
    {
        while (timeExplode > 0)
        {
            yield return null;
            if (Singleton<GameplayManager>.Instance.gameState == GameState.Play)
                timeExplode -= Time.deltaTime;
        }
        timeExplode = 0;

        Singleton<SoundManager>.Instance.PlayBombBoomSound();
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
    }
}
