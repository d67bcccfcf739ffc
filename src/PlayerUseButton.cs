using UnityEngine;

/// <summary>
/// Holds the two visual states of the use button.
/// </summary>
public class PlayerUseButton : MonoBehaviour
{
    public GameObject normalPart, pressedPart;
}
