/*
 * Tags a scene object with the CropType it stands for.
 */
using UnityEngine;

public class CropDefinition : MonoBehaviour
{
    public CropType cropType;
}
