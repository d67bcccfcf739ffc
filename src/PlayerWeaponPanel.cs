/// <summary>
/// Declares no members, so all its behavior comes from WindowPopup.
/// </summary>
public class PlayerWeaponPanel : WindowPopup
{
}
