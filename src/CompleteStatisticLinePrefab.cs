using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the finish and game-over tables: the stat's localized title, its count, a record
/// mark, and the background for the row's place in the table.
/// </summary>
public class CompleteStatisticLinePrefab : MonoBehaviour
{
    public Text titleText;
    public Text countText;
    public GameObject recordMark;
    public Image background;

    [Header("Backgrounds")]
    public Sprite topSprite;
    public Sprite midSprite;
    public Sprite bottomSprite;

    public void Init(CompleteStatisticLineModel model, SpriteBackgroundStatsLine backgroundLine)
    {
        titleText.text = LanguageManager.Instance.GetTextValue("Stats." + model.typeStats);
        countText.text = model.countText;
        recordMark.SetActive(model.isRecord);

        switch (backgroundLine)
        {
            case SpriteBackgroundStatsLine.Top:
                background.sprite = topSprite;
                break;
            case SpriteBackgroundStatsLine.Bottom:
                background.sprite = bottomSprite;
                break;
            default:
                background.sprite = midSprite;
                break;
        }
    }
}
