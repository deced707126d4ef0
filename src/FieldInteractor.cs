/*
 * Lets the player act on a plot above them with E, choosing the action from the tool, crop and
 * water equipped in PlayerItemManager.
 */
using UnityEngine;

public class FieldInteractor : MonoBehaviour
{
    public PlayerItemManager itemManager;
    public ShopSystem shop;
    [SerializeField] private LayerMask _cropLayerMask;


    public float interactRange = 1.0f;

    void Start()
    {
        itemManager = FindAnyObjectByType<PlayerItemManager>();
        shop = FindAnyObjectByType<ShopSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            TryInteract();
        }

    }
    private void TryInteract()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up, interactRange, _cropLayerMask);
        if (!hit) return;

        CropField field = hit.collider.GetComponent<CropField>();
        if (field == null) return;

        print(itemManager.CurrentTool);

        // The three checks run one after another on a single press. With the hoe, wheat and water
        // all equipped, an Untouched plot is tilled, seeded and watered at once.
        if (itemManager.CurrentTool == ToolType.Hoe)
        {


            field.Till();

        }
        if (itemManager.CurrentCrop == CropType.Wheat && field.currentState == CropField.FieldState.Tilled)
        {


            // A seed is taken from the shop's count before planting. When none are left, nothing
            // is planted and watering is skipped as well.
            if (!shop.ConsumeSeed())
            {
                Debug.Log("Keine Seeds mehr!");
                return;
            }

            field.PlantSeed();
        }

        if (itemManager.CurrentWater == WaterType.Water)
        {
            if (field.currentState != CropField.FieldState.Seeded) return;

            field.Water();
            return;
        }
    }

}
