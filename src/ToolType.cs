/// <summary>
/// Tools held in the player's tool slots 0-2; None while nothing is equipped.
/// </summary>
public enum ToolType
{
    None,
    Hoe,
    Axe,
    Pickaxe
}
