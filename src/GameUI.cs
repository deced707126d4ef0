/*
 * Wires the pause menu's buttons, each playing the click sound first: continue hides the menu and
 * sets time back to normal speed, menu loads the main menu scene, and quit closes the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// In-game HUD and pause menu. Labels are rewritten every frame from the PlayerItemManager and
/// ValuesLibrary.
/// </summary>
public class GameUI : MonoBehaviour
{
    private ValuesLibrary vl;
    private SoundLibrary sl;
    private PlayerItemManager itemManager;
    public Image menu;
    public Image durabilityBar;
    public GameObject durability;
    public Button continueButton;
    public Button menuButton;
    public Button quitButton;
    public TextMeshProUGUI coinsLabel;
    public TextMeshProUGUI coinsLabel2;
    public TextMeshProUGUI foodLabel;

    void Start()
    {
        // Both objects are found by name, so the scene needs GameObjects called exactly
        // ValuesLibrary and SoundLibrary, each with that component.
        this.vl = GameObject.Find("ValuesLibrary").GetComponent<ValuesLibrary>();
        this.sl = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();
        itemManager = FindAnyObjectByType<PlayerItemManager>();

        continueButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("game continued and unpaused");
                menu.gameObject.SetActive(false);
                // Pausing works through Time.timeScale, so 1 resumes time-scaled updates and
                // physics.
                Time.timeScale = 1;
            }
        );

        menuButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("loading main menu");
                // The time scale outlasts the scene, so a game left while paused would start frozen.
                Time.timeScale = 1;
                SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
            }
        );

        quitButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("exiting the game");
                Application.Quit();
            }
        );
    }

    void Update()
    {
        coinsLabel.text = itemManager.money.ToString();
        coinsLabel2.text = itemManager.money.ToString();
        // Shows crops against the current demand, e.g. 12/25; a whole float demand prints with no
        // decimals.
        foodLabel.text = string.Format("{0}/{1}",  itemManager.crops, vl.villageDemands);
    }
}
