/*
 * Tags an object with a tool type and its current and maximum durability.
 */
using UnityEngine;

public class ItemDefinition1 : MonoBehaviour
{
    public ToolType toolType;
    public float durability = 25f;
    public float durabilityMax = 25f;
}
