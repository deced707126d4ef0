using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// In-game HUD and pause menu. Labels are rewritten every frame from ValuesLibrary.
/// </summary>
public class GameUI : MonoBehaviour
{
    private ValuesLibrary vl;
    private SoundLibrary sl;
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
        this.vl = GameObject.Find("ValuesLibrary").GetComponent<ValuesLibrary>();
        this.sl = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();

        continueButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("game continued and unpaused");
                menu.gameObject.SetActive(false);
                // Sets time back to normal, undoing the pause that stopped the day clock.
                Time.timeScale = 1;
            }
        );

        menuButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("loading main menu");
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
        coinsLabel.text = vl.coins.ToString();
        coinsLabel2.text = vl.coins.ToString();
        // Shows vl.crops, while the day's result is judged on the item manager's crop count.
        foodLabel.text = string.Format("{0}/{1}",  vl.crops, vl.villageDemands);
    }
}
