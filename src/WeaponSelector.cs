using UnityEngine;

/// <summary>
/// Shows the preview image for the selected in-game item. It hides the image for None, sets the
/// image insets by item kind, and loads the item's sprite from the inventory manager.
/// </summary>
public class WeaponSelector : MonoBehaviour
{
    public UnityEngine.UI.Image weaponPreview;


    public void OnChangeWeapon(InGameItemType inGameType)
    {
        if (inGameType == InGameItemType.None)
            weaponPreview.gameObject.SetActive(false);
        else {
            // The three grenade types get wider side insets (120.2 instead of 43.7), which makes
            // their preview narrower.
            if (inGameType == InGameItemType.GrenadeExplosion || inGameType == InGameItemType.GrenadeFlash || inGameType == InGameItemType.GrenadeSmoke)
            {
                //== начальное смещениеs
                weaponPreview.GetComponent<RectTransform>().offsetMin = new Vector2(120.2f, 43.5f);
                // offsetMax is the upper-right corner's offset from its anchors, so negating the
                // vector gives a 120.2 inset on the right and 14.5 on the top, matching
                // offsetMin's 120.2 on the left and 43.5 on the bottom.
                weaponPreview.GetComponent<RectTransform>().offsetMax = new Vector2(120.2f, 14.5f) * -1f;

            }
            else
            {
                //== начальное смещениеs
                weaponPreview.GetComponent<RectTransform>().offsetMin = new Vector2(43.7f, 43.7f);
                weaponPreview.GetComponent<RectTransform>().offsetMax = new Vector2(43.7f, 14.7f) * -1f;
            }

            // The sprite is replaced before the image is shown, so the previous item's sprite is
            // not displayed at the new insets.
            weaponPreview.sprite = SingletonPrefab<InventoryManager>.Instance.GetSpriteForItem(inGameType);
            weaponPreview.gameObject.SetActive(true);
        }
    }

}
