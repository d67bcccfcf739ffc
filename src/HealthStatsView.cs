using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//*A class that represents quantities in Stat in the form of a view.
public class HealthStatsView : MonoBehaviour {
	public Text valueText;//*A reference to the text object for which the current value of the stat will be output.
	public Slider hpSlider;//*A reference value to the slider of the object that shows the degree of the current value of the stat.

	//*A method to change the text and slider to stat's current value when the current value of stat changes.
	public void OnChange(float value) {
		// RoundToInt rounds halves to even, so 2.5 shows as 2.
		hpSlider.value = Mathf.RoundToInt(value);
		// The text is read back from the slider, so it shows the value after the slider clamps it
		// to its min and max.
		valueText.text = hpSlider.value.ToString();
	}
}
