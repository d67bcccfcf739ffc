using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows stamina on a slider and as rounded text, scaling an absolute value into the slider's own
/// range.
/// </summary>
public class StaminaStatsView : MonoBehaviour
{
    public Slider staminaSlider;
    public Text staminaTextValue;

    public void OnChange(float absValue, float staminaMax)
    {
        // For example, stamina 30 of 60 on a slider with maxValue 100 gives 50. Negative results
        // are raised to 0.
        float value = Mathf.Max(0, staminaSlider.maxValue * absValue / staminaMax);
        staminaSlider.value = value;
        // The text shows the scaled slider value rounded to a whole number, not the raw stamina.
        staminaTextValue.text = Mathf.Round(value).ToString();
    }
}
