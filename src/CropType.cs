/// <summary>
/// Seeds held in the player's crop slots; None while nothing is equipped.
/// </summary>
public enum CropType
{
    None,
    Wheat
}
