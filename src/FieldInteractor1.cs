/*
 * Works the crop field directly above the player when E is pressed: a short upward raycast on the
 * crop layer finds a CropField, and the tool, crop and water selections in PlayerItemManager
 * decide whether it is tilled, seeded or watered. Planting spends one seed through
 * ShopSystem.ConsumeSeed.
 */
using UnityEngine;

public class FieldInteractor1 : MonoBehaviour
{
    public PlayerItemManager itemManager;
    public ShopSystem shop;

    public float interactRange = 1f;
    [SerializeField]
    private LayerMask _cropLayerMask;

    
    private void Start()
    {
        itemManager = GameObject.FindAnyObjectByType<PlayerItemManager>();
        shop = GameObject.FindAnyObjectByType<ShopSystem>();
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            TryInteract();
        }
    }

    void TryInteract()
    {
        // Casts straight up whatever way the player faces, within interactRange.
        RaycastHit2D hit = Physics2D.Raycast(
            transform.position,
            Vector2.up,
            interactRange,
            _cropLayerMask
        );

        if (!hit)
            return;

        CropField crop = hit.collider.GetComponent<CropField>();
        if (crop == null)
            return;

        print(itemManager.CurrentTool);
        // The three checks are not exclusive, so one press can apply several actions in turn, each
        // seeing the field state the one before left.
        if (itemManager.CurrentTool == ToolType.Hoe)

        {
            crop.Till();
        }
        if (itemManager.CurrentCrop == CropType.Wheat && crop.currentState == CropField.FieldState.Tilled)
        {
            if (!shop.ConsumeSeed())
            {
                Debug.Log("Keine Seeds mehr!");
            }
            else
            {
                crop.PlantSeed();
            }
        }
       
        if (itemManager.CurrentWater == WaterType.Water)
        {
            if (crop.currentState != CropField.FieldState.Seeded)
                return;

            crop.Water();
        }

    }

}
