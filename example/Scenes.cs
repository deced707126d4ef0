// The host's part of the scenes: each builder makes in code what the scene file would hold (names,
// layers, positions and field values). Clips and sprites are named blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and hands the builders to Engine.scenes. Register has to run before
/// any scene loads, because every builder reads the swap table that Register fills.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layers given to the fields, flowers, tree and stone. The masks handed to the scripts below
    /// are built from these numbers, so they have to agree.
    /// </summary>
    public const int FieldLayer = 6, FlowerLayer = 7, TreeLayer = 8, StoneLayer = 9;
    /// <summary>
    /// Serialized fields in Unity may be private, so the lookup by name also takes non-public
    /// instance fields. Static fields are never set this way.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The classes that serve the same purpose as a default one, which `--use` swaps in.</summary>
    static readonly Dictionary<string, string> purposes = new Dictionary<string, string>
    {
        { "PlayerMovement1", "PlayerMovement" },
        { "PlayerAnim", "PlayerMovement" },
        { "FieldInteractor", "FieldInteractor1" },
        { "ShopSystem1FromDranelor", "ShopSystem1" },
        { "DayNightCycleFromDranelor", "DayNightCycle" },
    };
    /// <summary>
    /// Maps a default class name to the class picked with --use. Each Register clears it, so with
    /// no --use every builder uses the defaults. With --use PlayerAnim it holds PlayerMovement →
    /// PlayerAnim.
    /// </summary>
    static readonly Dictionary<string, string> swaps = new Dictionary<string, string>();

    /// <summary>Registers the builders under the scene names, as Unity's build settings list them.</summary>
    public static void Register(IEnumerable<string> use)
    {
        swaps.Clear();
        foreach (var name in use)
        {
            // An unknown name stops Register with an ArgumentException before any scene is
            // registered, and Host turns that into exit code 2.
            if (!purposes.TryGetValue(name, out var replaced))
                throw new ArgumentException($"--use {name}: no class of that purpose; one of {string.Join(", ", purposes.Keys)}");
            // A later --use for the same purpose overwrites an earlier one, so --use
            // PlayerMovement1 --use PlayerAnim leaves PlayerAnim.
            swaps[replaced] = name;
        }
        // Registering again replaces these same three entries.
        Engine.scenes["MainMenu"] = BuildMainMenu;
        Engine.scenes["VelmevoScene"] = BuildVelmevoScene;
        Engine.scenes["DropdownSample"] = BuildDropdownSample;
    }

    /// <summary>
    /// Positions are world coordinates with z 0. Parenting does not shift them, so the field
    /// visuals are given their field's own x and y.
    /// </summary>
    static GameObject Make(string name, Component parent = null, float x = 0, float y = 0, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>Adds the component and sets its serialized fields by name before Awake, as Unity does.
    /// A name the class does not have is passed over.</summary>
    static Component Add(GameObject go, Type type, params (string name, object value)[] fields)
    {
        // While a scene builder runs, the engine holds back Awake. That means the fields set below
        // are in place before the component's Awake runs.
        var component = go.AddComponent(type);
        foreach (var (name, value) in fields)
            type.GetField(name, Fields)?.SetValue(component, value);
        return component;
    }

    static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component => (T)Add(go, typeof(T), fields);

    /// <summary>Adds the default class of a purpose, or the one `--use` put in its place.</summary>
    static Component Add(GameObject go, string type, params (string, object)[] fields) =>
        Add(go, typeof(ValuesLibrary).Assembly.GetType(swaps.GetValueOrDefault(type, type)), fields);

    /// <summary>A persistent call set in the inspector: the method is found by name.</summary>
    static UnityAction Call(Component target, string method, params object[] args) =>
        () => target.GetType().GetMethod(method).Invoke(target, args);

    static TextMeshProUGUI Label(string name, Component parent = null, string text = "")
    {
        var label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Component parent, UnityAction onClick = null)
    {
        var button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A panel hides every object parented under it, because activeInHierarchy walks up the
    /// parents. GameObject.Find and show then pass over those objects.
    /// </summary>
    static Image Panel(string name, Component parent = null, bool active = true, string sprite = null)
    {
        var image = Make(name, parent).AddComponent<Image>();
        // The sprite is a blank placeholder that carries only its name, which show prints.
        if (sprite != null) image.sprite = new Sprite { name = sprite };
        image.gameObject.SetActive(active);
        return image;
    }

    static TMP_Dropdown Dropdown(string name, Component parent, IEnumerable<string> options, TextMeshProUGUI caption, int value)
    {
        var dropdown = Make(name, parent).AddComponent<TMP_Dropdown>();
        dropdown.options = options.Select(text => new TMP_Dropdown.OptionData { text = text }).ToList();
        dropdown.captionText = caption;
        // The caption becomes the dropdown's child, so it hides along with the dropdown.
        caption.transform.parent = dropdown.transform;
        dropdown.value = value;
        return dropdown;
    }

    /// <summary>"SoundLibrary" with its two sources and every clip it names.</summary>
    static SoundLibrary Sounds()
    {
        var go = Make("SoundLibrary");
        // Each public AudioClip field of SoundLibrary gets a blank clip named after that field. A
        // sound that gets played then shows up in the log under the field's name.
        var clips = typeof(SoundLibrary).GetFields().Where(f => f.FieldType == typeof(AudioClip))
            .Select(f => (f.Name, (object)new AudioClip { name = f.Name }));
        // Both audio sources sit on the SoundLibrary object itself.
        return Add<SoundLibrary>(go, clips.Append(("ambienceSource", go.AddComponent<AudioSource>()))
            .Append(("normalSource", go.AddComponent<AudioSource>())).ToArray());
    }

    static void BuildMainMenu()
    {
        Sounds();
        var menu = Panel("Menu");
        // Credits starts hidden. The return button is its child, so it cannot be clicked until
        // Credits is shown.
        var credits = Panel("Credits", active: false);
        Add<MainMenuUI>(Make("MainMenuUI"), ("playButton", Btn("PlayButton", menu)), ("creditsButton", Btn("CreditsButton", menu)),
            ("quitButton", Btn("QuitButton", menu)), ("returnButton", Btn("ReturnButton", credits)), ("menu", menu), ("credits", credits));
    }

    static void BuildVelmevoScene()
    {
        // No fields are set here. The prices read further down are taken while the scene is still
        // being built, before this component's Awake has run, so only the values the class sets
        // itself at construction count.
        var vl = Add<ValuesLibrary>(Make("ValuesLibrary"));
        var sl = Sounds();
        // Show reads the colour filter from this ColorAdjustments to print the filter line.
        var volume = Add<Volume>(Make("Global Volume"), ("profile", new VolumeProfile()));
        volume.profile.Add<ColorAdjustments>();

        // Only the HUD starts visible. The pause panel shares the name Menu with the main menu's
        // panel, but loading a scene destroys the old objects first.
        var hud = Panel("HUD");
        var counter = Make("Counter", hud).AddComponent<Text>();
        var shopPanel = Panel("ShopPanel", active: false);
        var dayEnd = Panel("DayEnd", active: false);
        var pause = Panel("Menu", active: false);
        var actionButton = Btn("ActionButton", dayEnd);
        // Added through its purpose name, so a class chosen with --use takes the same field
        // values. Any of those fields the class lacks is passed over.
        Add(Make("DayNightCycle"), "DayNightCycle", ("vl", vl), ("sl", sl), ("globalVolume", volume), ("dayLabel", Label("DayLabel", hud, "Day: 0")),
            ("panel", hud), ("shop", shopPanel), ("dayEnd", dayEnd), ("dayEndLabel", Label("DayEndLabel", dayEnd, "The village is fed")),
            ("villagerReaction", Panel("VillagerReaction", dayEnd, sprite: "villagerHappy")), ("actionButton", actionButton),
            ("actionText", Label("ActionText", actionButton, "Next Day")), ("villagerSad", new Sprite { name = "villagerSad" }));
        Add<GameUI>(Make("GameUI"), ("menu", pause), ("continueButton", Btn("ContinueButton", pause)), ("menuButton", Btn("MenuButton", pause)),
            ("quitButton", Btn("QuitButton", pause)), ("coinsLabel", Label("CoinsLabel", hud)), ("coinsLabel2", Label("CoinsLabel2", shopPanel)),
            ("foodLabel", Label("FoodLabel", hud)));
        // No script is involved here: the listener only makes the pause panel active.
        Btn("PauseButton", hud, () => pause.gameObject.SetActive(true));

        // The engine moves the player by its Rigidbody2D's linearVelocity on each fixed step. Show
        // prints the Animator's flags that are true.
        var player = Make("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        // Each mask holds a single bit: FlowerLayer 7 gives 1 << 7 = 128, TreeLayer 8 gives 256
        // and StoneLayer 9 gives 512.
        Add(player, "PlayerMovement", ("_flowerLayerMask", (LayerMask)(1 << FlowerLayer)), ("_treeLayerMask", (LayerMask)(1 << TreeLayer)),
            ("_stoneLayerMask", (LayerMask)(1 << StoneLayer)), ("speed", 5f));
        // Each slot is a child of the player holding one definition component with its type field
        // set. The arrays below keep this order, so the tools sit at index 0 Hoe, 1 Axe and 2
        // Pickaxe, matching the slotIndex values of the shop items.
        GameObject Slot<T>(string name, string field, object value) where T : Component
        {
            var slot = Make(name, player.transform);
            Add<T>(slot, (field, value));
            return slot;
        }
        Add<PlayerItemManager>(player, ("counter", counter),
            ("itemSlots", new[] { Slot<ItemDefinition>("Hoe", "toolType", ToolType.Hoe), Slot<ItemDefinition>("Axe", "toolType", ToolType.Axe),
                Slot<ItemDefinition>("Pickaxe", "toolType", ToolType.Pickaxe) }),
            ("cropSlots", new[] { Slot<CropDefinition>("Wheat", "cropType", CropType.Wheat) }),
            ("waterSlots", new[] { Slot<WaterDefinition>("WateringCan", "waterType", WaterType.Water) }));
        // Added by purpose name, so --use FieldInteractor swaps in the other class.
        Add(player, "FieldInteractor1", ("_cropLayerMask", (LayerMask)(1 << FieldLayer)));

        // Two fields stand at (0, 1) and (3, 1) on FieldLayer, each with a collider. Each
        // CropField gets four child visuals at its own position, one for each stage.
        foreach (var (name, x) in new[] { ("Field1", 0f), ("Field2", 3f) })
        {
            var field = Make(name, null, x, 1, FieldLayer);
            field.AddComponent<BoxCollider2D>();
            Add<CropField>(field, ("tilledVisual", Make(name + "Tilled", field.transform, x, 1)), ("seedVisual", Make(name + "Seed", field.transform, x, 1)),
                ("wateredVisual", Make(name + "Watered", field.transform, x, 1)), ("grownVisual", Make(name + "Grown", field.transform, x, 1)),
                ("_fieldLayerMask", (LayerMask)(1 << FieldLayer)));
        }
        // Seven flowers run from x = -0.3 (i = 0) to 0.3 (i = 6) at y = -0.3, spaced 0.1 apart.
        // Each collider is 0.2 wide, so neighbouring flowers overlap.
        for (int i = 0; i < 7; i++)
            Make("Flower" + (i + 1), null, -0.3f + 0.1f * i, -0.3f, FlowerLayer).AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        Make("Tree", null, -2, 0, TreeLayer).AddComponent<BoxCollider2D>();
        Make("Stone", null, -2, -2, StoneLayer).AddComponent<BoxCollider2D>();

        // ShopSystem and ShopSystem1 share the Shop object and the same item and crop arrays.
        var shopObject = Make("Shop");
        // Prices come from the ValuesLibrary made above, read at build time.
        var items = new[]
        {
            new Items { itemName = "Hoe", price = vl.hoePrice, slotIndex = 0 },
            new Items { itemName = "Axe", price = vl.axePrice, slotIndex = 1 },
            new Items { itemName = "Pickaxe", price = vl.pickaxePrice, slotIndex = 2 },
        };
        var crops = new[] { new Crops { itemName = "Wheat Seeds", price = vl.wheatSeedsPrice } };
        var shop = Add<ShopSystem>(shopObject, ("itemsForSale", items), ("cropsForSale", crops), ("openedShop", shopPanel.gameObject),
            ("waterForSale", new[] { new Water { waterName = "Watering Can", price = vl.wateringCanPrice } }));
        var amount = Make("AmountInput", shopPanel).AddComponent<TMP_InputField>();
        amount.contentType = TMP_InputField.ContentType.IntegerNumber;
        // The amount box starts at 1.
        amount.text = "1";
        var seedType = Label("SeedType");
        var shop1 = Add(shopObject, "ShopSystem1", ("itemsForSale", items), ("cropsForSale", crops), ("amountInput", amount),
            ("cropsPrice", Label("CropsPrice", shopPanel)), ("seedType", seedType));
        // Seed names come from ShopSystem1's own seedPrices dictionary. This is read before its
        // Awake runs, so whatever class stands in for ShopSystem1 needs a seedPrices field that is
        // already filled at construction.
        var seedNames = ((Dictionary<string, int>)shop1.GetType().GetField("seedPrices", Fields).GetValue(shop1)).Keys;
        // Starts on the first seed name. Changing the choice calls UpdateSeed by name, and the new
        // index is not passed along.
        Dropdown("SeedDropdown", shopPanel, seedNames, seedType, 0).onValueChanged.AddListener(_ => Call(shop1, "UpdateSeed")());
        Btn("ShopButton", hud, shop.OpenShop);
        Btn("BuyHoe", shopPanel, () => shop.BuyItem(0));
        Btn("BuyAxe", shopPanel, () => shop.BuyItem(1));
        Btn("BuyPickaxe", shopPanel, () => shop.BuyItem(2));
        Btn("BuyWater", shopPanel, () => shop.BuyWater(0));
        // ShopSystem1 is only known as a Component, since --use may swap its class, so BuyCrops(0)
        // is reached by name through Call.
        Btn("BuySeeds", shopPanel, Call(shop1, "BuyCrops", 0));

        Add<Prirator>(Make("Prirator"));
    }

    /// <summary>
    /// The captions are made as top-level labels, and Dropdown then parents them under their
    /// dropdowns. The two dropdowns start at 0 and at -1.
    /// </summary>
    static void BuildDropdownSample()
    {
        var options = new[] { "Option A", "Option B", "Option C" };
        var sample = Add<DropdownSample>(Make("DropdownSample"), ("text", Label("Text")),
            ("dropdownWithoutPlaceholder", Dropdown("Dropdown", null, options, Label("DropdownLabel"), 0)),
            ("dropdownWithPlaceholder", Dropdown("PlaceholderDropdown", null, options, Label("PlaceholderLabel"), -1)));
        Btn("Button", null, sample.OnButtonClick);
    }
}
