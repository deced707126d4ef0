/*
 * Scene-wide state that other components find by the object name ValuesLibrary: day progress,
 * village demand and its growth factor, shop amounts and prices.
 */
using UnityEngine;

/// <summary>
/// Database for values
/// </summary>

public class ValuesLibrary : MonoBehaviour
{
    public int day;
    public bool gameOver;
    public int coins = 420;
    public int crops = 5;
    public float villageDemands = 25;
    public float villageMultiplier = 1.3f;

    public float hour = 12f;
    /// <summary>
    /// Set as a duration here; DayNightCycle.Start replaces it with 0.2 divided by itself, the
    /// hours gained per second.
    /// </summary>
    public float dayDuration = 5f;
    public float dayLength = 24f;
    public bool dayRunning = true;

    public int buyAmount = 1;
    public int seedPrice = 2;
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

    public string currentSeed = "Wheat Seeds";
}
