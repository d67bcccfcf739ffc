/*
 * Sound on/off button. ToggleSound flips the stored SOUND_ON preference and has SoundManager apply
 * it. UpdateView, called by SoundManager for each registered toggle, shows activePart when sound
 * is on and inactivePart when it is off.
 */
using UnityEngine;

public class Sound_SFXToggle : MonoBehaviour 
{
    public GameObject activePart;
    public GameObject inactivePart;

	public void ToggleSound()
    {
        bool state = PlayerPrefsX.GetBool("SOUND_ON", true);
        state = !state;

        PlayerPrefsX.SetBool("SOUND_ON", state);
        SoundManager.Instance.UpdateSoundStats();

        // Played after the mixer update, so switching sound off sends this click into an already
        // muted mixer.
        SoundManager.Instance.PlayMenuClickSound();
    }

    public void UpdateView(bool isOn)
    {
        if(isOn)
        {
            activePart.SetActive(true);
            inactivePart.SetActive(false);
        }
        else
        {
            activePart.SetActive(false);
            inactivePart.SetActive(true);
        }
    }
}
