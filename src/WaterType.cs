/// <summary>
/// Water held in the player's water slots; None while nothing is equipped.
/// </summary>
public enum WaterType
{
    None,
    Water
}
