/*
 * Runs a seed shop whose unit price follows the selected seed label and whose quantity comes from
 * a text input. It also offers the same tool purchase and panel toggle as ShopSystem. UpdateSeed
 * sets the unit price, Update parses the quantity every frame and shows the total, and BuyCrops
 * checks the total against money before charging and unlocking once per unit. One input value
 * shows a short joke message and locks the field, then restores it after five seconds.
 */
using System;
using TMPro;
using UnityEngine;
using System.Collections.Generic;

public class ShopSystem1FromDranelor : MonoBehaviour
{
    [Header("Purchasing Seeds & Easter Egg")]
    string currentSeed = "Wheat Seeds";
    public int buyAmount = 1;
    bool easterEggFound = false;

    [Header("Prices")]
    int seedPrice = 2;
    public int wheatSeedsPrice = 2;
    public int carrotSeedsPrice = 4;
    public int beetrootSeedsPrice = 6;
    public int potatoSeedsPrice = 8;
    public int cornSeedsPrice = 10;
    public int tomatoSeedsPrice = 12;
    public int wateringCanPrice = 4;
    public int hoePrice = 8;
    public int axePrice = 16;
    public int pickaxePrice = 32;

    /// <summary>
    /// The keys must match the seedType label text exactly for UpdateSeed to find a price.
    /// </summary>
    Dictionary<string, int> seedPrices = new Dictionary<string, int>
 {
     {"Wheat Seeds", 2},
     {"Carrot Seeds", 4},
     {"Beetroot Seeds", 6},
     {"Potato Seeds", 8},
     {"Corn Seeds", 10},
     {"Tomato Seeds", 12}
 };

    [Header("Shop")]
    public Items[] itemsForSale;
    public Crops[] cropsForSale;


    [Header("UI")]
    public GameObject openedShop;
    public TMP_InputField amountInput;
    public TextMeshProUGUI cropsPrice;
    public TextMeshProUGUI seedType;


    [Header("stats")]
    bool active;


    [Header("ItemManager")]
    public PlayerItemManager itemManager;
    void Awake()
    {
        itemManager = FindFirstObjectByType<PlayerItemManager>();
    }
    void Start()
    {
        active = false;

    }
    public void UpdateSeed()
    {
        // Label text that is not a key leaves the previous price in place.
        if (seedPrices.TryGetValue(seedType.text, out int newPrice))
        {
            seedPrice = newPrice;
        }

        print("current seed: " + currentSeed);
        print($"current price: {seedPrice}");
    }
    void Update()
    {
        // The flag makes this run only once for this component. Swapping the text means the check
        // no longer matches on later frames.
        if (!easterEggFound && amountInput.text == "69")
        {
            amountInput.contentType = TMP_InputField.ContentType.Standard; 
            amountInput.readOnly = true;   
            amountInput.text = "Nice";     
            easterEggFound = true;
            // Invoke counts scaled time, so if OpenShop has paused time, the reset waits until
            // time resumes.
            Invoke("ReturnToNormal", 5);

        }
        // The price label follows seedPrice times buyAmount every frame: a price of 4 with input 3
        // shows 12. Text that is not a whole int, such as a lone minus sign, keeps the last values.
        if (amountInput.text != "Nice" & int.TryParse(amountInput.text, out int amount))
        {
            print("if schleife funktioniert:" + amountInput.text);

            buyAmount = amount;
            cropsPrice.text = Convert.ToString((long)seedPrice * buyAmount);
        }
    }
    void ReturnToNormal()
    {
        // Restores integer-only editing and a quantity of 1, so the next Update shows the price
        // for one unit.
        amountInput.text = "1";
        buyAmount = 1;
        amountInput.contentType = TMP_InputField.ContentType.IntegerNumber;
        amountInput.readOnly = false;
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

    public bool CanAfford(long price)
    {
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


            // Same toggle as ShopSystem: opening sets the time scale to 0 and closing sets it to
            // 1, using the state from before the flip.
            Time.timeScale = active ? 1 : 0;
        }

        active = !active;

    }
    public void GiveItemToPlayer(int itemIndex)
    {
        if (itemsForSale == null || itemIndex < 0 || itemIndex >= itemsForSale.Length)
        {
            Debug.LogWarning("GiveItemToPlayer: ungültiger itemIndex.");
            return;
        }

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

        // The total is computed as a long, so a large quantity cannot wrap an int: a price of 4
        // with a quantity of 3 is checked against 12.
        if (!CanAfford((long)crop.price * buyAmount))
        {
            Debug.Log("Nicht genug Geld!");
            return;
        }

        // Each unit charges the price and calls UnlockCrop again, so 3 units at price 4 cost 12
        // and grant 30 seeds. A quantity of 0 or less buys nothing.
        for (int i = 0; i < buyAmount; i++)
        {
            SpendCoins(crop.price);
            GiveCropToPlayer(cropsIndex);
        }

            
    }




    public void GiveCropToPlayer(int cropIndex)
    {
        

        if (cropsForSale == null || cropIndex < 0 || cropIndex >= cropsForSale.Length)
        {
            Debug.LogWarning("GiveItemToPlayer: ungültiger itemIndex.");
            return;
        }



        // Unlike ShopSystem, the listing's slotIndex picks the crop slot.
        int slotToUnlock = cropsForSale[cropIndex].slotIndex;

        if (itemManager != null)
        {
            itemManager.UnlockCrop(slotToUnlock);
        }
        else
        {

            PlayerItemManager pim = FindFirstObjectByType<PlayerItemManager>();
            if (pim != null)
                pim.UnlockCrop(slotToUnlock);
            else

                Debug.LogWarning("GiveItemToPlayer: PlayerItemManager nicht gesetzt und nicht gefunden.");
        }
    }



    /// <summary>
    /// These seed helpers count against the item manager's crops counter, not its seeds counter.
    /// </summary>
    public bool HasSeeds()
    {
        return itemManager.crops > 0;
    }


    public void AddSeeds(int amount)
    {
        itemManager.crops += amount;
    }


    public bool ConsumeSeed()
    {
        if (itemManager.crops <= 0) return false;
        itemManager.crops -= 1;
        return true;
    }

}
