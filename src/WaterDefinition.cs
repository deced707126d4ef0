/*
 * Tags a water slot object with the water type it sets when equipped.
 */
using UnityEngine;

public class WaterDefinition : MonoBehaviour
{
    public WaterType waterType;


}
