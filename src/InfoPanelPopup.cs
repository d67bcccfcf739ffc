/*
 * Shows a localized message looked up by key, by default "Inventory.HaventMoney", and fires the
 * animator's "Show" trigger.
 */
using CyneVik.GameConstructor;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class InfoPanelPopup : MonoBehaviour
{
    public Animator anim;
    public Text descriptionText;

    public void ShowPopup(string textKey = "Inventory.HaventMoney")
    {
        descriptionText.text = LanguageManager.Instance.GetTextValue(textKey);
        anim.SetTrigger("Show");
    }
}
