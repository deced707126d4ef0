/*
 * Runs the shop: it tracks the price of the selected seed type, copies the buy amount from an
 * input field into ValuesLibrary each frame, and toggles the shop panel while pausing time.
 * Purchases check PlayerItemManager.money, deduct the price and unlock an item or crop slot by its
 * index. The seed helpers treat PlayerItemManager.crops as the seed count.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ShopSystem1 : MonoBehaviour
{
    private ValuesLibrary vl;
    private SoundLibrary sl;

    [Header("Purchasing Seeds & Easter Egg")]
    private bool easterEggFound = false;

    [Header("Prices")]
    private Dictionary<string, int> seedPrices = new Dictionary<string, int>
    {
        { "Wheat Seeds", 2 },
        { "Carrot Seeds", 4 },
        { "Beetroot Seeds", 6 },
        { "Potato Seeds", 8 },
        { "Corn Seeds", 10 },
        { "Tomato Seeds", 12 },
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
    private bool active = false;

    [Header("ItemManager")]
    public PlayerItemManager itemManager;

    void Awake()
    {
        itemManager = FindFirstObjectByType<PlayerItemManager>();
    }
    
    void Start()
    {
        this.vl = GameObject.Find("ValuesLibrary").GetComponent<ValuesLibrary>();
        this.sl = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();

        active = false;
    }

    public void UpdateSeed()
    {
        // Looks up the label's text, e.g. "Corn Seeds" sets seedPrice to 10; text not in the table
        // keeps the previous price.
        if (seedPrices.TryGetValue(seedType.text, out int newPrice))
        {
            vl.seedPrice = newPrice;
        }

        print($"current seed: {vl.currentSeed}");
        print($"current price: {vl.seedPrice}");
    }

    void Update()
    {
        // No way bro really found the easter egg
        if (!easterEggFound && amountInput.text == "69")
        {
            // Standard content lets the field show a word, and readOnly blocks edits until
            // ReturnToNormal runs five seconds later; easterEggFound stays true, so this happens
            // once per shop object.
            amountInput.contentType = TMP_InputField.ContentType.Standard;
            amountInput.readOnly = true;
            amountInput.text = "Nice";
            easterEggFound = true;
            Invoke("ReturnToNormal", 5);
        }

        // Text that is not a whole int, such as a lone minus sign, keeps the last amount and price.
        if ((amountInput.text != "Nice") & int.TryParse(amountInput.text, out int amount))
        {
            vl.buyAmount = amount;
            // The product is computed as a long, e.g. price 12 and amount 5 shows 60, without int
            // overflow on large amounts.
            cropsPrice.text = System.Convert.ToString((long)vl.seedPrice * vl.buyAmount);
        }
    }

    void ReturnToNormal()
    {
        // Both the field and vl.buyAmount are reset, since Update skipped parsing while the text
        // read Nice.
        amountInput.text = "1";
        vl.buyAmount = 1;
        amountInput.contentType = TMP_InputField.ContentType.IntegerNumber;
        amountInput.readOnly = false;
    }

    /// <summary>
    /// Beispiel für Kauf von itemsForSale[index].
    /// Aufruf z.B. über UI-Buttons: BuyItem(0)
    /// </summary>
    public void BuyItem(int itemIndex)
    {
        // Bad indexes or a missing array return without a message.
        if (itemsForSale == null || itemIndex < 0 || itemIndex >= itemsForSale.Length)
            return;

        Items item = itemsForSale[itemIndex];

        if (!CanAfford(item.price))
        {
            Debug.Log("Nicht genug Geld!");
            return;
        }

        SpendCoins(item.price);
        GiveItemToPlayer(itemIndex); // <-- hier wird item.slotIndex genutzt
    }

    public bool CanAfford(long price)
    {
        // Takes a long so BuyCrops can pass price times amount; money equal to the price is
        // enough.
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
            // active still holds the old state: opening, with active false, shows the panel and
            // sets timeScale 0, closing restores 1; the flag flips afterwards even when openedShop
            // is null.
            Time.timeScale = active ? 1 : 0;
        }
        active = !active;
    }

    /// <summary>
    /// Wird nach Kauf aufgerufen. Nutzt itemsForSale[itemIndex].slotIndex,
    /// um im PlayerItemManager das passende Item freizuschalten.
    /// </summary>
    public void GiveItemToPlayer(int itemIndex)
    {
        if (itemsForSale == null || itemIndex < 0 || itemIndex >= itemsForSale.Length)
        {
            Debug.LogWarning("GiveItemToPlayer: ungültiger itemIndex.");
            return;
        }

        int slotIndex = itemsForSale[itemIndex].slotIndex;

        // Falls back to a scene search when no manager reference is set.
        if (itemManager != null)
        {
            itemManager.UnlockItem(slotIndex);
        }
        else
        {
            PlayerItemManager found = FindFirstObjectByType<PlayerItemManager>();
            if (found != null)
                found.UnlockItem(slotIndex);
            else
                Debug.LogWarning("GiveItemToPlayer: PlayerItemManager nicht gesetzt und nicht gefunden.");
        }
    }
    
        public void BuyCrops(int cropsIndex)
    {
        if (cropsForSale == null || cropsIndex < 0 || cropsIndex >= cropsForSale.Length)
            return;

        Crops crops = cropsForSale[cropsIndex];

        // The full cost is checked once, e.g. price 4 × amount 3 = 12 coins, then paid one unit at
        // a time, unlocking the crop slot once per unit; an amount of zero or less buys nothing.
        if (!CanAfford((long)crops.price * vl.buyAmount))
        {
            Debug.Log("Nicht genug Geld!");
            return;
        }
        for (int i = 0; i < vl.buyAmount; i++)
        {
            SpendCoins(crops.price);
            GiveCropToPlayer(cropsIndex);
        }        
    }
    
    /// <summary>
    /// Wird nach Kauf aufgerufen. Nutzt cropsForSale[cropIndex].slotIndex,
    /// um im PlayerItemManager die passende Saat freizuschalten.
    /// </summary>
    public void GiveCropToPlayer(int cropIndex)
    {
        if (cropsForSale == null || cropIndex < 0 || cropIndex >= cropsForSale.Length)
        {
            Debug.LogWarning("GiveItemToPlayer: ungültiger itemIndex.");
            return;
        }

        int slotIndex = cropsForSale[cropIndex].slotIndex;

        if (itemManager != null)
        {
            itemManager.UnlockCrop(slotIndex);
        }
        else
        {
            PlayerItemManager found = FindFirstObjectByType<PlayerItemManager>();
            if (found != null)
                found.UnlockCrop(slotIndex);
            else
                Debug.LogWarning("GiveItemToPlayer: PlayerItemManager nicht gesetzt und nicht gefunden.");
        }
    }

    // -------- Saat-Logik --------

    public bool HasSeeds()
    {
        return itemManager.crops > 0;
    }

    public void AddSeeds(int amount)
    {
        itemManager.crops+=amount;      
    }

    public bool ConsumeSeed()
    {
        // Returns false without change at zero or below, so this method never takes crops below
        // zero.
        if (itemManager.crops <= 0)
            return false;

        itemManager.crops--;        
        return true;
    }

}
