/*
 * Holds the player's counters and three slot groups: tools, crops and water. Each group is a row
 * of slot objects with a matching array of unlocked flags. Shops call the Unlock methods, which
 * flag a slot and equip it at once, and number keys re-equip unlocked slots. Equipping shows that
 * slot's object, hides the one equipped before, and reads a definition component from the object
 * to set CurrentTool, CurrentCrop or CurrentWater. Awake must build the flag arrays before any
 * Equip or Unlock call, since those calls index them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop listing entry. ShopSystem.GiveItemToPlayer unlocks the tool slot named by slotIndex.
/// </summary>
[System.Serializable]
public class Items
{
    public string itemName;
    public int price;
    public GameObject item;
    public int slotIndex;
}
/// <summary>
/// A crop listing entry. Only ShopSystem1FromDranelor reads slotIndex; ShopSystem uses the listing
/// index as the crop slot.
/// </summary>
[System.Serializable]
public class Crops
{
    public string itemName;
    public int price;
    public GameObject item;
    public int slotIndex;
}
/// <summary>
/// A water listing entry. BuyWater uses the listing index itself as the water slot.
/// </summary>
[System.Serializable]
public class Water
{
    public string waterName;
    public int price;
    public GameObject water;
    public int slotIndex;
}

public class PlayerItemManager : MonoBehaviour
{
    [Header("Stats")]
    public int money;
    public int crops;
    public int seeds;
    public int flowers;
    public int wood;
    public int stone;
    public Text counter;


    [Header("Item Slots (Button 1,2,3)")]
    public GameObject[] itemSlots;
    /// <summary>
    /// -1 means nothing is equipped. The crop and water indices below follow the same rule.
    /// </summary>
    private int currentItemIndex = -1;
    public bool[] unlockedItems;
    public ToolType CurrentTool { get; set; }



    [Header("Crop Slots")]
    public GameObject[] cropSlots;
    private int currentCropsIndex = -1;
    public bool[] unlockedCrops;
    public CropType CurrentCrop { get; set; }
  

    [Header("Water Slots")]
    public GameObject[] waterSlots;
    private int currentWaterIndex = -1;
    public bool[] unlockedWaters;
    public WaterType CurrentWater { get; set; }





    private void Awake()
    {
        // alle Aus Items
        unlockedItems = new bool[itemSlots.Length];
        for (int i = 0; i < itemSlots.Length; i++)
        {
            unlockedItems[i] = false;
            if (itemSlots[i] != null)
                itemSlots[i].SetActive(false);
        }

        // alle Aus Crops
        unlockedCrops = new bool[cropSlots.Length];
        for (int i = 0; i < cropSlots.Length; i++)
        {
            unlockedCrops[i] = false;
            if (cropSlots[i] != null)
                cropSlots[i].SetActive(false);
        }

        // alle Aus Water
        if (waterSlots != null && waterSlots.Length > 0)
        {
            unlockedWaters = new bool[waterSlots.Length];
            for (int i = 0; i < waterSlots.Length; i++)
            {
                unlockedWaters[i] = false;
                if (waterSlots[i] != null)
                    waterSlots[i].SetActive(false);
            }
        }
        else
        {
            // An unassigned or empty water array gets an empty flag array, so every water Equip or
            // Unlock index fails its bounds check.
            unlockedWaters = new bool[0];
        }




        CurrentTool = ToolType.None;
        CurrentCrop = CropType.None;
        CurrentWater = WaterType.None;
    }

    void Start()
    {
        // Any inspector values for these three counts are overwritten with zero here.
        money = 0;
        crops = 0;
        seeds = 0;

        HideAllItems();
    }


    void Update()
    {
        if (counter != null)
        {
            // Produces money, seeds and crops, each after a colon, with a blank line between each
            // pair.
            counter.text = ": " + money.ToString() + "\n" + " \n" + ": " + seeds.ToString() +
                "\n" + " \n" + ": " + crops.ToString();
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            EquipItem(0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            EquipItem(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            EquipItem(2);
        }
        //Crop
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            // Only the first crop slot and the first water slot have keys.
            EquipCrop(0);
        }
        //Water
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            EquipWater(0);
        }


        if (Input.GetKeyDown(KeyCode.H))
        {
            // Hiding only deactivates the slot objects. The equipped indices and CurrentTool,
            // CurrentCrop and CurrentWater keep their values.
            HideAllItems();
        }
    }

    public void EquipItem(int index)
    {
        if (index < 0 || index >= unlockedItems.Length) return;
        if (!unlockedItems[index]) return;


        // The previously equipped tool object is hidden before the new one is shown.
        if (currentItemIndex != -1 && currentItemIndex >= 0 && currentItemIndex < itemSlots.Length)
        {
            itemSlots[currentItemIndex].SetActive(false);
        }

        // If the chosen slot object is missing, the old one stays hidden while the index and
        // CurrentTool stay unchanged.
        if (itemSlots[index] != null)
        {
            itemSlots[index].SetActive(true);
            currentItemIndex = index;
            UpdateCurrentTool();
        }
    }
    private void UpdateCurrentTool()
    {
        if (currentItemIndex < 0 || currentItemIndex >= itemSlots.Length)
        {
            CurrentTool = ToolType.None;
            return;
        }

        // A slot without an ItemDefinition component equips as ToolType.None.
        ItemDefinition def = itemSlots[currentItemIndex].GetComponent<ItemDefinition>();
        if (def != null)
        {
            CurrentTool = def.toolType;
            print(CurrentTool);

        }
        else
        {
            CurrentTool = ToolType.None;
        }
    }

    public void UnlockItem(int index)
    {
        if (index < 0 || index >= unlockedItems.Length) return;
        unlockedItems[index] = true;
        // Unlocking also equips, so buying a tool switches to it immediately.
        EquipItem(index);
    }

    void HideAllItems()
    {
        foreach (var slot in itemSlots)
        {
            if (slot != null)
                slot.SetActive(false);
        }

        foreach (var slot in cropSlots)
        {
            if (slot != null)
                slot.SetActive(false);
        }

        if (waterSlots != null)
        {
            foreach (var slot in waterSlots)
            {
                if (slot != null)
                    slot.SetActive(false);
            }
        }
    }

    public void EquipCrop(int index)
    {
        if (index < 0 || index >= unlockedCrops.Length) return;
        if (!unlockedCrops[index]) return;

        if (currentCropsIndex != -1 && currentCropsIndex >= 0 && currentCropsIndex < cropSlots.Length)
        {
            cropSlots[currentCropsIndex].SetActive(false);
        }

        if (cropSlots[index] != null)
        {
            cropSlots[index].SetActive(true);
            currentCropsIndex = index;
            UpdateCurrentCrop();
        }
    }
    public void UnlockCrop(int index)
    {
        if (index < 0 || index >= unlockedCrops.Length) return;
        unlockedCrops[index] = true;
        EquipCrop(index);
        // Each call adds 10 seeds, so three calls for the same slot give 30.
        seeds += 10;

    }
    private void UpdateCurrentCrop()
    {
        if (currentCropsIndex < 0 || currentCropsIndex >= cropSlots.Length)
        {
            CurrentCrop = CropType.None;
            return;
        }

        CropDefinition def = cropSlots[currentCropsIndex].GetComponent<CropDefinition>();
        if (def != null)
        {
            CurrentCrop = def.cropType;
            print(CurrentCrop);
        }
        else
        {
            CurrentCrop = CropType.None;
        }
    }





    public void EquipWater(int index)
    {
        // The null check covers an unassigned water array before the flags are indexed.
        if (waterSlots == null || index < 0 || index >= unlockedWaters.Length) return;
        if (!unlockedWaters[index]) return;

        if (currentWaterIndex != -1 && currentWaterIndex >= 0 && currentWaterIndex < waterSlots.Length)
            waterSlots[currentWaterIndex].SetActive(false);

        if (waterSlots[index] != null)
        {
            waterSlots[index].SetActive(true);
            currentWaterIndex = index;
            UpdateCurrentWater();
        }
    }

    public void UnlockWater(int index)
    {
        if (waterSlots == null || index < 0 || index >= unlockedWaters.Length) return;
        unlockedWaters[index] = true;
        EquipWater(index);
    }

    private void UpdateCurrentWater()
    {
        if (currentWaterIndex < 0 || currentWaterIndex >= waterSlots.Length)
        {
            CurrentWater = WaterType.None;
            return;
        }

        // A missing WaterDefinition leaves CurrentWater at None, and FieldInteractor then does no
        // watering.
        WaterDefinition def = waterSlots[currentWaterIndex].GetComponent<WaterDefinition>();
        if (def != null)
            CurrentWater = def.waterType;
        else
            CurrentWater = WaterType.None;
    }
}
