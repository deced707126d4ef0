// The rules and branches that the jobs rest on and that a job test does not take.
using TMPro;
using UnityEngine;
using Xunit;
using static Scene;

public class RuleTests
{
    /// <summary>
    /// Console errors go to a writer that is never read, so the game's log output stays out of the
    /// test output.
    /// </summary>
    public RuleTests() => System.Console.SetError(new System.IO.StringWriter());

    [Fact]
    public void CropFieldIgnoresStepsOutOfOrder()
    {
        Play("VelmevoScene");
        var field = Find<CropField>("Field1");
        // Sowing and watering an untouched field change nothing, and watering a tilled field
        // without seed leaves it tilled.
        field.PlantSeed();
        field.Water();
        Assert.Equal(CropField.FieldState.Untouched, field.currentState);
        field.Till();
        field.Water();
        field.Till();
        Assert.Equal(CropField.FieldState.Tilled, field.currentState);
    }

    [Fact]
    public void HarvestTakesOnlyTheFieldAboveThePlayer()
    {
        Play("VelmevoScene");
        var (near, far) = (Find<CropField>("Field1"), Find<CropField>("Field2"));
        foreach (var field in new[] { near, far })
        {
            field.Till();
            field.PlantSeed();
            field.Water();
        }
        // Both fields grow, but one F press harvests only the near field, leaving the far one
        // Grown.
        Do("wait 5", "press F");
        Assert.Equal((CropField.FieldState.Untouched, CropField.FieldState.Grown), (near.currentState, far.currentState));
        // Moving right brings the player under the far field, so the second press harvests it.
        Do("move 1 0 0.6", "press F");
        Assert.Equal(CropField.FieldState.Untouched, far.currentState);
    }

    [Fact]
    public void SecondGoodDayRaisesTheDemandFrom32To42()
    {
        Play("VelmevoScene");
        Values.villageDemands = 32;
        ItemManager.crops = 32;
        Do("wait 301");
        // A day that meets a demand of 32 raises it by 10.
        Assert.Equal(42f, Values.villageDemands);
    }

    [Fact]
    public void PlayerMovement1CountsFlowersAndWoodInsteadOfCoins()
    {
        PlayWith("PlayerMovement1", "press Space");
        // With this class, flowers and wood are counted as items instead of being sold for coins.
        Assert.Equal((7, 0), (ItemManager.flowers, ItemManager.money));
        ItemManager.UnlockItem(1);
        Do("move -1 0 0.25", "press Space");
        Assert.Equal((1, 0), (ItemManager.wood, ItemManager.money));
    }

    [Fact]
    public void DranelorDayClockStartsTheNextDayOrEndsTheRun()
    {
        // Sixty-five seconds end a day of this clock, and with no crops set the next day still
        // starts.
        PlayWith("DayNightCycleFromDranelor", "wait 65");
        Assert.Equal("Day: 1", Label("DayLabel"));
        // Setting a demand of 1 with no crops ends the run at the next day end, returning to the
        // main menu.
        Object.FindAnyObjectByType<DayNightCycleFromDranelor>().villageDemands = 1;
        Do("wait 65");
        Assert.NotNull(GameObject.Find("PlayButton"));
    }

    [Fact]
    public void AmountInputTakesNoLetters()
    {
        Play("VelmevoScene", "click ShopButton", "type AmountInput 3x");
        // The integer input drops the letter, so the price is computed for 3 seeds and reads 6.
        Assert.Equal("3", Find<TMP_InputField>("AmountInput").text);
        Assert.Equal("6", Label("CropsPrice"));
    }
}
