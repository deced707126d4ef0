/*
 * Sells tools, crops and water for money held on PlayerItemManager, and keeps the seed and water
 * counts used while farming. Each Buy method checks the listing index and the price against money,
 * deducts the price, and hands over through a Give method. The Give method unlocks and equips a
 * slot on the item manager, falling back to a scene search if the reference is null. OpenShop
 * toggles the shop panel and pauses or resumes game time. FieldInteractor takes seeds through
 * ConsumeSeed, and CropField subtracts from water directly.
 */
using JetBrains.Annotations;
using UnityEngine;

public class ShopSystem : MonoBehaviour
{
    [Header("Shop")]
    public Items[] itemsForSale;
    public Crops[] cropsForSale;
    public Water[] waterForSale;

    [Header("UI")]
    public GameObject openedShop;
    [Header("Water System")]
    bool active;
    public int water;
    public int waterPackAmount = 5;
    public int waterPrice = 10;

    [Header("ItemManager")]
    public PlayerItemManager itemManager;

    void Awake()
    {
        itemManager = FindAnyObjectByType<PlayerItemManager>();
    }
    void Start()
    {
        active = false;

    }


    void Update()
    {

    }

    public void BuyItem(int itemIndex)
    {
        if (itemsForSale == null || itemIndex < 0 || itemIndex >= itemsForSale.Length) return;
        Items item = itemsForSale[itemIndex];

        if (!CanAfford(item.price))
        {
            Debug.Log("Nicht genug Geld!");
            return;
        }

        SpendCoins(item.price);
        GiveItemToPlayer(itemIndex);
    }

    public bool CanAfford(int price)
    {
        // Money equal to the price is enough, so 10 money buys an item priced at 10.
        return itemManager.money >= price;
    }
    public void SpendCoins(int amount)
    {
        itemManager.money -= amount;
    }

    public void AddCoins(int amount)
    {
        itemManager.money += amount;
    }
    public void OpenShop()
    {
        if (openedShop != null)
        {
            openedShop.SetActive(!active);


            // Uses the state from before the flip: opening sets the time scale to 0, which also
            // stops physics steps and Invoke timers, and closing sets it to 1.
            Time.timeScale = active ? 1 : 0;
        }

        // The flag flips even without a panel, so open and close calls keep alternating.
        active = !active;

    }
    public void GiveItemToPlayer(int itemIndex)
    {
        if (itemsForSale == null || itemIndex < 0 || itemIndex >= itemsForSale.Length)
        {
            Debug.LogWarning("GiveItemToPlayer: ungültiger itemIndex.");
            return;
        }

        // The listing's slotIndex picks the tool slot, so the listing order and the slot order may
        // differ.
        int slotToUnlock = itemsForSale[itemIndex].slotIndex;

        if (itemManager != null)
        {
            itemManager.UnlockItem(slotToUnlock);
        }
        else
        {

            PlayerItemManager pim = FindFirstObjectByType<PlayerItemManager>();
            if (pim != null)
                pim.UnlockItem(slotToUnlock);
            else

                Debug.LogWarning("GiveItemToPlayer: PlayerItemManager nicht gesetzt und nicht gefunden.");
        }
    }





    public void BuyCrops(int cropsIndex)
    {
        if (cropsForSale == null || cropsIndex < 0 || cropsIndex >= cropsForSale.Length) return;
        Crops crop = cropsForSale[cropsIndex];

        if (!CanAfford(crop.price))
        {
            Debug.Log("Nicht genug Geld!");
            return;
        }

        SpendCoins(crop.price);
        GiveCropToPlayer(cropsIndex);
    }




    public void GiveCropToPlayer(int cropIndex)
    {
        if (cropsForSale == null || cropIndex < 0 || cropIndex >= cropsForSale.Length) return;

        if (itemManager != null)
        {
            // Here the listing index itself is the crop slot. UnlockCrop also grants 10 seeds.
            itemManager.UnlockCrop(cropIndex);
        }
        else
        {

            PlayerItemManager pim = FindFirstObjectByType<PlayerItemManager>();
            if (pim != null)
                pim.UnlockCrop(cropIndex);
            else

                Debug.LogWarning("GiveItemToPlayer: PlayerItemManager nicht gesetzt und nicht gefunden.");
        }
    }





    public bool HasSeeds()
    {
        return itemManager.seeds > 0;
    }


    public void AddSeeds(int amount)
    {
        itemManager.seeds += amount;
    }


    public bool ConsumeSeed()
    {
        // Returns false at zero or below without using a seed, so the caller can skip planting.
        if (itemManager.seeds <= 0) return false;
        itemManager.seeds -= 1;
        return true;
    }




    public bool HasWater()
    {
        return water > 0;
    }


    public void AddWater(int amount)
    {
        water += amount;
    }


    public bool ConsumeWater()
    {
        if (water <= 0) return false;
        water -= 1;
        return true;
    }
    public void BuyWater(int waterIndex)
    {
        if (waterForSale == null || waterIndex < 0 || waterIndex >= waterForSale.Length) return;
        Water w = waterForSale[waterIndex];

        if (!CanAfford(w.price))
        {
            Debug.Log("Nicht genug Geld!");
            return;
        }

        SpendCoins(w.price);
        GiveWaterToPlayer(waterIndex);
    }


    public void GiveWaterToPlayer(int waterSlotIndex)
    {
        if (itemManager != null)
        {
            // There is no range check here; UnlockWater ignores indices outside its flag array.
            itemManager.UnlockWater(waterSlotIndex);
        }
        else
        {
            PlayerItemManager pim = FindFirstObjectByType<PlayerItemManager>();
            if (pim != null)
                pim.UnlockWater(waterSlotIndex);
            else
                Debug.LogWarning("GiveWaterToPlayer: PlayerItemManager nicht gesetzt und nicht gefunden.");
        }
    }
}
