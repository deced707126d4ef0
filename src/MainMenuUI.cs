/*
 * Drives the main menu: play loads the game scene by name, quit closes the application, and the
 * credits and return buttons both toggle between the menu and credits panels. Every button plays
 * the click sound first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class MainMenuUI : MonoBehaviour
{
    private SoundLibrary sl;
    public Button playButton;
    public Button creditsButton;
    public Button quitButton;
    public Button returnButton;
    public Image menu;
    public Image credits;

    void Start()
    {
        // Found by object name, so the menu scene needs a GameObject called SoundLibrary.
        this.sl = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();

        playButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("loading the game");
                SceneManager.LoadScene("VelmevoScene", LoadSceneMode.Single);

            }
        );

        creditsButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("switching from menu to credits");
                ChangePanel();
            }
        );

        quitButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("exiting the game");
                Application.Quit();
            }
        );

        returnButton.onClick.AddListener(() =>
            {
                sl.normalSource.PlayOneShot(sl.buttonClick);
                print("switching from credits to menu");
                ChangePanel();
            }
        );
    }

    void ChangePanel()
    {
        // Credits always take the opposite of the menu's old state, so after any toggle exactly
        // one panel shows.
        var state = menu.gameObject.activeSelf;
        menu.gameObject.SetActive(!state);
        credits.gameObject.SetActive(state);
    }
}
