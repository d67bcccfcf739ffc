using System.Collections;
using UnityEngine;

/// <summary>
/// A bomb that counts down timeToExplode seconds of play and goes off at 0, ending the game,
/// unless the player defuses it first.
/// </summary>
public class BombDiffuseTarget : MonoBehaviour
{
    public float timeToExplode;

    private bool isDiffused;

    void Start()
    {
        StartCoroutine(CountdownExplode());
    }

    IEnumerator CountdownExplode()
    {
        while (Singleton<GameplayManager>.Instance.gameState != GameState.Play)
            yield return null;

        float timeLeft = timeToExplode;
        while (timeLeft > 0)
        {
            yield return null;
            if (Singleton<GameplayManager>.Instance.gameState == GameState.Play)
                timeLeft -= Time.deltaTime;
        }

        Singleton<SoundManager>.Instance.PlayBombBoomSound();
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
    }

    // Sent when the player uses the bomb.
    void ActivateObject()
    {
        if (isDiffused || Singleton<GameplayManager>.Instance.gameState != GameState.Play)
            return;

        isDiffused = true;
        StopAllCoroutines();

        var rules = Singleton<GameplayManager>.Instance.Rules as BaseRules_BombDiffuse;
        if (rules != null)
            rules.OnDiffuseBomb(this);
    }
}
