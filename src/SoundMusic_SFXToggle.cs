/*
 * Binds a UI Toggle to the VOLUME_ON preference. Start loads the stored value into the toggle. A
 * change saves the preference, has SoundMusicManager reapply volumes and plays a click.
 * SoundMusicManager then calls UpdateView back on every toggle it finds.
 */
using CyneVik;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class SoundMusic_SFXToggle : MonoBehaviour
{
    public GameObject activePart;
    public GameObject inactivePart;

    private Toggle _toggle;

    void Start()
    {
        _toggle = GetComponent<Toggle>();
        // This is set before the listener is added, so loading the stored value neither saves it
        // back nor plays a sound.
        _toggle.isOn = PlayerPrefsX.GetBool(SoundMusicManager.VOLUME_ON, true);
        UpdateView(_toggle.isOn, false);
        _toggle.onValueChanged.AddListener(Toggle);
    }

    public void UpdateView(bool isOn, bool changeValue = true)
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

        if (changeValue)
        {
            if (_toggle == null)
            {
                _toggle = GetComponent<Toggle>();
            }

            // Unity's Toggle raises onValueChanged only when isOn actually changes. The call back
            // from UpdateVolumeStats passes the value just set, so the chain stops here.
            _toggle.isOn = isOn;
        }
    }

    void Toggle(bool isOn)
    {
        UpdateView(isOn);
        PlayerPrefsX.SetBool(SoundMusicManager.VOLUME_ON, isOn);
        SoundMusicManager.Instance.UpdateVolumeStats();
        SoundMusicManager.Instance.PlayMenuClickSound();
    }
}
