// One short test a job, through the scenes that example/ builds and the commands a user types, then
// the rules those jobs rest on. The engine stand-in is global state, so the tests run one at a time.
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene with the example's own builders and the commands a user types.</summary>
public static class Scene
{
    /// <summary>
    /// Starts the scene fresh through Host, then runs the commands in order, so each test or second
    /// Play begins from a newly built scene.
    /// </summary>
    public static void Play(string scene, params string[] commands)
    {
        Host.Start(scene);
        Do(commands);
    }

    /// <summary>The game scene with another class of the same purpose, as `--use` puts it in.</summary>
    public static void PlayWith(string use, params string[] commands)
    {
        // The scene is always VelmevoScene here; only the class given in use changes.
        Host.Start("VelmevoScene", use);
        Do(commands);
    }

    public static void Do(params string[] commands)
    {
        // Every command must return an empty string from Host.Do; the first one that doesn't fails
        // the assertion and the later commands are not run.
        foreach (var command in commands) Assert.Equal("", Host.Do(command));
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Label(string name) => Find<TextMeshProUGUI>(name).text;
    /// <summary>
    /// Both properties search again on every access, so after a new Play they refer to the objects
    /// of the scene just built.
    /// </summary>
    public static PlayerItemManager ItemManager => Object.FindAnyObjectByType<PlayerItemManager>();
    public static ValuesLibrary Values => Object.FindAnyObjectByType<ValuesLibrary>();
}

public class GameTests
{
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets an empty log; the day-end and
    /// sound tests read it back.
    /// </summary>
    public GameTests() => System.Console.SetError(log);

    [Fact]
    public void MainMenuSwapsPanelsPlaysAndQuits()
    {
        Play("MainMenu", "click CreditsButton");
        Assert.Null(GameObject.Find("Menu"));
        Do("click ReturnButton");
        Assert.Null(GameObject.Find("Credits"));
        Do("click PlayButton");
        Assert.NotNull(GameObject.Find("Player"));
        // A second Play rebuilds the menu, because the first PlayButton click has already left it.
        Play("MainMenu", "click QuitButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WalkMovesAndSetsFacingAndFlags()
    {
        // A villager's Animator ahead of the player's in the scene takes none of the player's flags.
        Host.Start("MainMenu");
        // The stored builder is read first, so the wrapper calls it rather than itself and the
        // Villager exists before the scene's own objects.
        var build = Engine.scenes["VelmevoScene"];
        Engine.scenes["VelmevoScene"] = () => { new GameObject("Villager").AddComponent<Animator>(); build(); };
        Do("click PlayButton", "move 1 0 0.2");
        var player = GameObject.Find("Player");
        // The third precision argument compares to three decimal places, so a position near 1
        // still passes.
        Assert.Equal(1, player.transform.position.x, 3);
        Assert.True(player.GetComponent<Animator>().GetBool("isMovingSide"));
        Do("move 0 -1 0.2");
        Assert.Equal(-1, player.transform.position.y, 3);
        Assert.True(player.GetComponent<Animator>().GetBool("isMovingFront"));
        Assert.False(player.GetComponent<Animator>().GetBool("isMovingSide"));
        Assert.Equal(-1, player.transform.localScale.x);
    }

    [Fact]
    public void GatherFlowersForCoinsAndTreesWithTheAxe()
    {
        // One Space press clears every flower from Flower1 to Flower7.
        Play("VelmevoScene", "press Space");
        Assert.Null(GameObject.Find("Flower1"));
        Assert.Null(GameObject.Find("Flower7"));
        // Seven flowers at 2 to 4 coins each give a range of 14 to 28.
        Assert.InRange(ItemManager.money, 7 * 2, 7 * 4);
        Do("move -1 0 0.4", "press Space");
        // Without item 1 unlocked the tree survives the press; unlocking it lets the same press
        // remove the tree.
        Assert.NotNull(GameObject.Find("Tree"));
        ItemManager.UnlockItem(1);
        Do("press Space");
        Assert.Null(GameObject.Find("Tree"));
    }

    [Fact]
    public void EquipOnlyUnlockedSlotsHideThemAndCount()
    {
        Play("VelmevoScene", "press Alpha1");
        Assert.Equal(ToolType.None, ItemManager.CurrentTool);
        ItemManager.UnlockItem(0);
        ItemManager.UnlockItem(1);
        Do("press Alpha1");
        Assert.Equal(ToolType.Hoe, ItemManager.CurrentTool);
        // Equipping the hoe hides the axe's object, and H hides the hoe's object without
        // unequipping it.
        Assert.Null(GameObject.Find("Axe"));
        Do("press H");
        Assert.Null(GameObject.Find("Hoe"));
        Assert.Equal(ToolType.Hoe, ItemManager.CurrentTool);
        (ItemManager.money, ItemManager.seeds, ItemManager.crops) = (7, 3, 2);
        // The counter is read after a short wait so its text reflects the values just set.
        Do("wait 0.02");
        Assert.Equal(": 7\n \n: 3\n \n: 2", Find<Text>("Counter").text);
    }

    [Fact]
    public void ShopPausesAndSellsOnlyWhatIsAffordable()
    {
        Play("VelmevoScene", "click ShopButton");
        Assert.NotNull(GameObject.Find("ShopPanel"));
        Assert.Equal(0, Time.timeScale);
        // With no money the purchase is refused and slot 0 stays locked.
        Do("click BuyHoe");
        Assert.False(ItemManager.unlockedItems[0]);
        ItemManager.money = 12;
        // Twelve coins buy exactly the hoe and the water, leaving 0, and each purchase also equips
        // what it bought.
        Do("click BuyHoe", "click BuyWater");
        Assert.Equal(0, ItemManager.money);
        Assert.Equal(ToolType.Hoe, ItemManager.CurrentTool);
        Assert.Equal(WaterType.Water, ItemManager.CurrentWater);
        Do("click ShopButton");
        Assert.Null(GameObject.Find("ShopPanel"));
        // Closing the shop with the same button sets the time scale back from 0 to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SeedOrderByAmountWithPriceAndEasterEgg()
    {
        Play("VelmevoScene", "click ShopButton", "type AmountInput 3");
        // Three seeds of the first kind are priced at 6; picking option 1 doubles that to 12 for
        // the same amount.
        Assert.Equal("6", Label("CropsPrice"));
        ItemManager.money = 10;
        Do("click BuySeeds");
        // The money falls by the shown price, 10 - 6 = 4.
        Assert.Equal((4, 30), (ItemManager.money, ItemManager.seeds));
        Do("pick SeedDropdown 1");
        Assert.Equal("12", Label("CropsPrice"));
        Do("type AmountInput 69");
        var input = Find<TMP_InputField>("AmountInput");
        Assert.Equal(("Nice", true), (input.text, input.readOnly));
        // The shop is closed before the wait, which brings the time scale back to 1 from the 0
        // that the shop sets.
        Do("click ShopButton", "wait 5");
        Assert.Equal(("1", false), (input.text, input.readOnly));
    }

    [Fact]
    public void FarmTillSowWaterGrowAndHarvest()
    {
        Play("VelmevoScene");
        ItemManager.UnlockItem(0);
        ItemManager.UnlockCrop(0);
        ItemManager.UnlockWater(0);
        var field = Find<CropField>("Field1");
        // With hoe, crop and water unlocked, one E press takes the field from Untouched to
        // Watered.
        Do("press E");
        Assert.Equal((CropField.FieldState.Watered, 9), (field.currentState, ItemManager.seeds));
        Do("wait 5");
        Assert.Equal(CropField.FieldState.Grown, field.currentState);
        Do("press F");
        Assert.Equal(CropField.FieldState.Untouched, field.currentState);
        // Ranges cover a random yield: 2 to 3 crops, and seeds and money each gained within a
        // range of two.
        Assert.InRange(ItemManager.crops, 2, 3);
        Assert.InRange(ItemManager.seeds, 10, 11);
        Assert.InRange(ItemManager.money, 2, 3);
        ItemManager.seeds = 0;
        // With no seeds, E can only till, so the field stops at Tilled.
        Do("press E");
        Assert.Equal(CropField.FieldState.Tilled, field.currentState);
    }

    [Fact]
    public void DayEndJudgesTheHarvestAgainstTheDemand()
    {
        Play("VelmevoScene");
        ItemManager.crops = 25;
        // 301 seconds is enough to reach the end of a day.
        Do("wait 301");
        // Meeting the starting demand of 25 raises it to 32 and uses up the crops.
        Assert.Equal((32f, 0), (Values.villageDemands, ItemManager.crops));
        Assert.Contains("CURRENT CROPS 25", log.ToString());
        Assert.NotNull(GameObject.Find("DayEnd"));
        Do("click ActionButton");
        Assert.Equal("Day: 1", Label("DayLabel"));
        // The second day ends with 0 crops against a demand of 32, so the run is lost.
        Do("wait 301");
        Assert.Equal("And so, the village meets its end", Label("DayEndLabel"));
        Assert.Equal("Return To Menu", Label("ActionText"));
        Assert.Equal("villagerSad", Find<Image>("VillagerReaction").sprite.name);
        Do("click ActionButton");
        Assert.NotNull(GameObject.Find("PlayButton"));
    }

    [Fact]
    public void HudFollowsMoneyAndFoodAndPauseMenuContinuesAndLeaves()
    {
        Play("VelmevoScene", "wait 0.02");
        Assert.Equal("0", Label("CoinsLabel"));
        Do("press Space", "wait 0.02");
        Assert.Equal(ItemManager.money.ToString(), Label("CoinsLabel"));
        ItemManager.crops = 3;
        Do("wait 0.02");
        // The food label shows the crops against the day's demand, 25 on the first day.
        Assert.Equal("3/25", Label("FoodLabel"));
        Do("click ShopButton", "click PauseButton");
        Assert.NotNull(GameObject.Find("ContinueButton"));
        Do("click ContinueButton");
        Assert.Null(GameObject.Find("ContinueButton"));
        Assert.Equal(1, Time.timeScale);
        // Leaving through the pause menu while the shop has time stopped still starts the next
        // game at time scale 1.
        Play("VelmevoScene", "click ShopButton", "click PauseButton", "click MenuButton", "click PlayButton");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundsAmbienceAtStartAndAClickOnEachButton()
    {
        Play("MainMenu", "click CreditsButton", "click ReturnButton");
        var sounds = log.ToString().Split('\n').Where(line => line.StartsWith("sound: ")).ToArray();
        // Ambience plays once on start, and each of the two clicks adds one button sound.
        Assert.Equal(new[] { "sound: ambience", "sound: buttonClick", "sound: buttonClick" }, sounds);
    }

    [Fact]
    public void DropdownSampleNeedsAPickFromThePlaceholderDropdown()
    {
        Play("DropdownSample", "click Button");
        // Clicking before any pick gives the error; after option 2 is picked the text lists it.
        Assert.Equal("Error: Please make a selection", Label("Text"));
        Do("pick PlaceholderDropdown 2", "click Button");
        Assert.Equal("Selected values:\n0 - 2", Label("Text"));
    }

    [Fact]
    public void PriratorHidesItselfWhenTheSceneStartsAndShowsAfterTenSeconds()
    {
        Play("VelmevoScene");
        Assert.Null(GameObject.Find("Prirator"));
        Do("wait 10");
        Assert.NotNull(GameObject.Find("Prirator"));
    }
}
