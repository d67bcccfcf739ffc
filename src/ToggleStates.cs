/*
 * Each time Switch is called, shows ChosenState while the Toggle on the same GameObject is on and
 * NormalState while it is off. Switch does nothing unless both objects are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleStates : MonoBehaviour 
{
    public GameObject NormalState;
    public GameObject ChosenState;

    private Toggle toggle;
	
    void Awake()
    {
        toggle = GetComponent<Toggle>();
    }

    public void Switch()
    {
        if(NormalState != null && ChosenState != null)
        {
            if (toggle.isOn)
            {
                ChosenState.SetActive(true);
                NormalState.SetActive(false);
            }
            else
            {
                NormalState.SetActive(true);
                ChosenState.SetActive(false);
            }
        }
    }
}
