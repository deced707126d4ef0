/*
 * Drives one farm plot through tilling, seeding, watering, growing and harvesting, showing the
 * visuals for the current stage. FieldInteractor calls Till, PlantSeed and Water, and each one
 * only advances from the stage right before it. Water then schedules Grow five seconds later. Once
 * the plot is Grown, Update lets the player harvest with F, which pays into PlayerItemManager and
 * resets the plot to Untouched.
 */
using UnityEngine;

public class CropField : MonoBehaviour
{
    int timer;
    PlayerItemManager itemMgr;
    public enum FieldState
    {
        Untouched,
        Tilled,
        Seeded,
        Watered,
        Grown

    }
    [Header("Visuals")]
    public GameObject tilledVisual;
    public GameObject seedVisual;
    public GameObject wateredVisual;
    public GameObject grownVisual;

    public LayerMask _fieldLayerMask;
    public FieldState currentState;
    void Start()
    {
        // Update reads this object's position for the harvest ray, and Harvest adds to its
        // counters.
        itemMgr = FindAnyObjectByType<PlayerItemManager>();
        timer = 0;
        UpdateVisuals();
    }
    void Update()
    {

        Debug.Log($"CropField state: {currentState}");
        // The cast starts at the player: harvesting needs this field's own collider within one unit
        // above the player while this field is Grown.
        RaycastHit2D hit = Physics2D.Raycast(itemMgr.transform.position, Vector2.up, 1, _fieldLayerMask);
        if (Input.GetKeyDown(KeyCode.F) && currentState == FieldState.Grown && hit.collider && hit.collider.gameObject == gameObject)
        {
            Harvest();
            print(currentState);
        }

    }
    public void Till()
    {
        if (currentState != FieldState.Untouched) return;
        currentState = FieldState.Tilled;
        UpdateVisuals();
    }
    public void PlantSeed()
    {
        if (currentState != FieldState.Tilled) return;
        currentState = FieldState.Seeded;
        UpdateVisuals();

    }
    public void Water()
    {
        if (currentState != FieldState.Seeded) return;
        currentState = FieldState.Watered;
        UpdateVisuals();
        FindAnyObjectByType<ShopSystem>().water -= 1;
        // Invoke counts scaled time, so growth waits while ShopSystem.OpenShop holds
        // Time.timeScale at 0. Grow checks the stage again before it advances.
        Invoke("Grow", 5f);
    }
    private void Grow()
    {
        if (currentState != FieldState.Watered) return;
        currentState = FieldState.Grown;
        UpdateVisuals();
    }
    private void UpdateVisuals()
    {
        // Seeded shows the tilled and seed visuals, Watered shows the seed and watered visuals,
        // and Untouched shows none. A missing visual is skipped.
        if (tilledVisual != null)
        {
            tilledVisual.SetActive(currentState == FieldState.Tilled ||
                currentState == FieldState.Seeded);
        }

        if (seedVisual != null)
        {
            seedVisual.SetActive(currentState == FieldState.Seeded ||
                currentState == FieldState.Watered);
        }
        if (wateredVisual != null)
        {
            wateredVisual.SetActive(currentState == FieldState.Watered);
        }
        // Without a grown visual the method returns before it logs the state.
        if (grownVisual != null)
        {
            grownVisual.SetActive(currentState == FieldState.Grown);
        }
        else
        {
            return;
        }
        Debug.Log($"CropField state: {currentState}");
    }
    public void Harvest()
    {
        // The int overload of Random.Range excludes its maximum, so crops are 2 or 3, seeds 1 or
        // 2, and money 2 or 3.
        int randomCrops = Random.Range(2, 4);
        int randomSeeds = Random.Range(1, 3);
        itemMgr.money += Random.Range(2, 4);
        itemMgr.crops += randomCrops;
        itemMgr.seeds += randomSeeds;
        currentState = FieldState.Untouched;
        UpdateVisuals();



    }
}
