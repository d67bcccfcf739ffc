/*
 * Switch for music. ToggleMusic flips the stored MUSIC_ON preference and has MusicManager reapply
 * it, and MusicManager in turn calls UpdateView to show the matching on or off part.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music_SFXToggle : MonoBehaviour
{
    public GameObject activePart;
    public GameObject inactivePart;

    public void ToggleMusic()
    {
        bool active = PlayerPrefsX.GetBool("MUSIC_ON", true);
        active = !active;
        PlayerPrefsX.SetBool("MUSIC_ON", active);
        MusicManager.Instance.UpdateMusicStatus();
        SoundManager.Instance.PlayMenuClickSound();
    }

    public void UpdateView(bool isOn)
    {
        if (isOn)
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
