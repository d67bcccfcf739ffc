/*
 * Writes localized labels and the current stat values from a PlayerStatsModel into UI Text fields;
 * a null model leaves the texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class PlayerStatsView : MonoBehaviour 
{
    #region Player stats

    public Text hpPlayerTitleText;
    public Text hpPlayerText;

    [Space(5)]
    public Text armorPlayerTitleText;
    public Text armorPlayerText;

    [Space(5)]
    public Text weightEquipsTitleText;
    public Text weightEquipsText;

    #endregion

    public void UpdateView(PlayerStatsModel model)
    {
        if (model != null)
        {
            hpPlayerTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Player.HP"));
            // HP is rounded to a whole number, while armor and weight below are printed with
            // default float formatting, so 12.5 stays 12.5.
            hpPlayerText.text = Mathf.RoundToInt(model.playerHp).ToString();
            armorPlayerTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Player.AP"));
            armorPlayerText.text = model.playerArmor.ToString();
            weightEquipsTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Player.Weight"));
            weightEquipsText.text = model.playerEquipWeights.ToString();
        }
    }
}
