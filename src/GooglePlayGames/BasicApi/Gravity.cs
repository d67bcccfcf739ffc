namespace GooglePlayGames.BasicApi {

/// <summary>
/// Flags indicating how a child view should be positioned within its
/// parent view.
/// </summary>
public enum Gravity {

    /// <summary>
    /// Flags combine with OR: TOP | CENTER_HORIZONTAL gives 49.
    /// </summary>
    TOP = 48,
    BOTTOM = 80,
    LEFT = 3,
    RIGHT = 5,
    CENTER_HORIZONTAL = 1
}
}
