/*
 * Runs the daily loop: each frame it advances the hour shared through ValuesLibrary and tints the
 * URP color filter from day through evening to night. Once the hour reaches dayLength, EndDay
 * clears dayRunning and ShowResult checks the player's crops against the village demand. The
 * day-end screen's action button then starts the next day, or after a loss returns to the main
 * menu.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DayNightCycle : MonoBehaviour
{
    public ValuesLibrary vl;
    public SoundLibrary sl;
    public TextMeshProUGUI dayLabel;
    public TextMeshProUGUI dayEndLabel;
    public Volume globalVolume;
    public Image dayEnd;
    public Image panel;
    public Image shop;
    public Image villagerReaction;
    public Button actionButton;
    public TextMeshProUGUI actionText;
    public Sprite villagerSad;

    private Color startColor;
    private Color eveningColor;
    private Color nightColor;
    private ColorAdjustments colorAdjustments;

    public PlayerItemManager itemManager;

    private void Start()
    {
        itemManager = GameObject.FindAnyObjectByType<PlayerItemManager>();
        vl.villageDemands = 25;
        // The same button serves both outcomes, so the gameOver flag set in ShowResult decides
        // whether a press loads the main menu or starts the next day.
        actionButton.onClick.AddListener(() =>
            {
                print("Pressed action button");
                sl.normalSource.PlayOneShot(sl.buttonClick);
                if (vl.gameOver)
                {
                    SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
                    return;
                }
                dayEnd.gameObject.SetActive(false);
                panel.gameObject.SetActive(true);
                StartDay();
            }
        );
        actionButton.onClick.AddListener(() =>
            {

            }
        );
        this.vl = GameObject.Find("ValuesLibrary").GetComponent<ValuesLibrary>();
        this.sl = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();
        // Turns the configured duration into hours gained per second: dayDuration 5 gives 0.04, so
        // the 12 hours from noon to dayLength 24 take 300 seconds.
        vl.dayDuration = 0.2f / vl.dayDuration;
        // Update and StartDay write to colorAdjustments, so the volume profile needs a
        // ColorAdjustments override.
        globalVolume.profile.TryGet(out colorAdjustments);
        startColor = colorAdjustments.colorFilter.value;
        nightColor = new Color(0.33333333f, 0.29411765f, 0.54901961f);
        eveningColor = new Color(1f, 0.74509804f, 0.31764706f);
    }
    void Update()
    {
        // grauer wert ist auf beide zahlen in mathf.invers... enthalten
        float greyDividerZero = vl.dayLength / 1.3f;
        // With dayLength 24 the evening blend spans about 18.46 to 20.87 and the night blend 20.87
        // to 24; earlier hours keep the filter StartDay set.
        float greyDividerOne = vl.dayLength / 1.15f;
        var yellowColorCondition = vl.dayLength / 1.15f;

        if (vl.hour >= greyDividerZero && vl.hour < greyDividerOne)
        {
            var eveningBlend = Mathf.InverseLerp(greyDividerZero, greyDividerOne, vl.hour);
            colorAdjustments.colorFilter.value = Color.Lerp(startColor, eveningColor, eveningBlend);
        }
        else if (vl.hour >= yellowColorCondition)
        {
            var nightBlend = Mathf.InverseLerp(yellowColorCondition, vl.dayLength, vl.hour);
            colorAdjustments.colorFilter.value = Color.Lerp(eveningColor, nightColor, nightBlend);

        }

        // The hour keeps rising after the day ends; InverseLerp clamps at 1 past dayLength, so the
        // night color holds.
        vl.hour += Time.deltaTime * vl.dayDuration;

        if (vl.hour >= vl.dayLength)
        {
            // dayRunning keeps EndDay to one call per day while the hour stays past dayLength.
            if(vl.dayRunning)
            {
                print("end of day");
                EndDay();
            }
        }
    }

    void EndDay()
    {
        vl.dayRunning = false;
        ShowResult();
    }

    void StartDay()
    {
        vl.dayRunning = true;
        vl.hour = 12;
        
        colorAdjustments.colorFilter.value = startColor;
        vl.day++;
        dayLabel.text = "Day: " + vl.day.ToString();
    }

    void ShowResult()
    {
        print("CURRENT VILLAGE DEMANDS " + vl.villageDemands.ToString());
        print("CURRENT CROPS " + itemManager.crops.ToString());
        if (itemManager.crops >= vl.villageDemands)
        {   
            print("hurray you made it");
            // Math.Round rounds halves to even: 25 × 1.3 = 32.5 becomes 32, and the next success
            // gives 32 × 1.3 = 41.6, or 42.
            vl.villageDemands = (float)System.Math.Round(vl.villageDemands * vl.villageMultiplier);
            print("NEW VILLAGE DEMANDS + " + vl.villageDemands.ToString());

            itemManager.crops = 0;
            dayEnd.gameObject.SetActive(true);
            panel.gameObject.SetActive(false);
            shop.gameObject.SetActive(false);
        }
        else
        {
            print("not enough food, you lost xd");
            dayEnd.gameObject.SetActive(true);
            panel.gameObject.SetActive(false);
            shop.gameObject.SetActive(false);
            vl.gameOver = true;
            dayEndLabel.text = "And so, the village meets its end";
            villagerReaction.GetComponent<Image>().sprite = villagerSad;
            actionText.text = "Return To Menu";
        }
    }
}
