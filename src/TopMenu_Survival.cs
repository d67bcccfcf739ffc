using UnityEngine.UI;

/// <summary>
/// Survival HUD: the wave number, enemies left in the wave and the time to the next wave.
/// </summary>
public class TopMenu_Survival : TopMenu
{
    public Text waveText;
    public Text enemiesText;
    public Text timeText;

    public void UpdateInfo(int waveNumber, int enemiesLeft, float timeToNextWave)
    {
        waveText.text = waveNumber.ToString();
        enemiesText.text = enemiesLeft.ToString();
        SetTime(timeText, timeToNextWave);
    }
}
