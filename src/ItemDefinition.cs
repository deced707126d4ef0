/*
 * Tags an item slot object with the tool type it grants when equipped.
 */
using UnityEngine;

public class ItemDefinition : MonoBehaviour
{
    public ToolType toolType;
}
