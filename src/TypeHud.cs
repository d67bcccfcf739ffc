/// <summary>
/// Enumerates HUD change directions: None, Increasing or Decreasing.
/// </summary>
public enum TypeHud
{
    None,
    Increasing,
    Decreasing
}
