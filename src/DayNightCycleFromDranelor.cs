/*
 * Keeps a day clock and tint entirely in its own fields: while dayRunning, each frame advances the
 * hour and blends the URP color filter from the start color to evening and then night. At
 * dayLength EndDay stops the clock and ShowResult compares foodAmount with villageDemands, then
 * five seconds later either starts the next day or loads the main menu.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using TMPro;

public class DayNightCycleFromDranelor : MonoBehaviour
{
    public float hour = 12f;
    public float dayDuration = 1f;
    float dayLength = 24f;
    public bool dayRunning = true;
    public TextMeshProUGUI dayLabel;
    public int day;

    private Color startColor;
    private Color eveningColor;
    private Color nightColor;

    public Volume globalVolume;

    private UnityEngine.Rendering.Universal.ColorAdjustments colorAdjustments;

    public float foodAmount;
    public float villageDemands;

    private void Start()
    {
        // Hours gained per second: the default dayDuration 1 gives 0.2, so noon to 24 takes 60
        // seconds.
        dayDuration = 0.2f / dayDuration;
        globalVolume.profile.TryGet(out colorAdjustments);
        startColor = colorAdjustments.colorFilter.value;
        nightColor = new Color(0.33333333f, 0.29411765f, 0.54901961f);
        eveningColor = new Color(1f, 0.74509804f, 0.31764706f);
    }
    void Update()
    {
        // grauer wert ist auf beide zahlen in mathf.invers... enthalten
        float greyDividerZero = dayLength / 1.3f;
        float greyDividerOne = dayLength / 1.15f;
        var yellowColorCondition = dayLength / 1.15f;

        if (hour >= greyDividerZero && hour < greyDividerOne)
        {
            var eveningBlend = Mathf.InverseLerp(greyDividerZero, greyDividerOne, hour);
            colorAdjustments.colorFilter.value = Color.Lerp(startColor, eveningColor, eveningBlend);
        }
        else if (hour >= yellowColorCondition)
        {
            var nightBlend = Mathf.InverseLerp(yellowColorCondition, dayLength, hour);
            colorAdjustments.colorFilter.value = Color.Lerp(eveningColor, nightColor, nightBlend);

        }

        // The clock only advances while dayRunning, so after EndDay the hour stops just past
        // dayLength until StartDay resets it to noon.
        if (dayRunning)
        {
            hour += Time.deltaTime * dayDuration;

            if (hour >= dayLength)
            {
                print("end of day");
                EndDay();
            }
        }
    }

    void EndDay()
    {
        dayRunning = false;
        ShowResult();
    }

    void StartDay()
    {
        hour = 12;
        dayRunning = true;
        colorAdjustments.colorFilter.value = startColor;
        day++;
        dayLabel.text = "Day: " + day.ToString();
    }

    void GameOver()
    {
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
    }

    void ShowResult()
    {
        if (foodAmount >= villageDemands)
        {
            print("hurray you made it");
            // Invoke finds StartDay and GameOver by their string names, so renaming either method
            // silently stops the delayed call.
            Invoke("StartDay", 5);
        }
        else
        {
            print("not enough food, you lost xd");
            Invoke("GameOver", 5);
        }
    }
}
