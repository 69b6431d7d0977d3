/*
 * Drives the main menu. Start reads the saved sound preference, adapts the play button to whether
 * save state 0 is active, and wires each button's click handler. Update maps Escape to closing the
 * topmost open layer. The side menu, information panel, new-game dialog and exit dialog are
 * GameObjects whose active flags act as state shared between the click handlers and the Escape
 * handling. Sound state is stored in PlayerPrefs under "soundIsOn" and pushed to the menu music
 * controller by setting its soundTurnChanged flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstMenuScript : MonoBehaviour
{
    public GameObject informationPanel;
    public Button settingButton;
    public Button sideMenuCloseButton;
    public Button informationButton;
    public Button informationSiteButton;
    public Button soundButton;
    public Button playButton;
    public Button newGameButton;
    public Button starButton;
    public Button gamePadButton;
    public GameObject exitDialogGameObject;
    public Button exitDialogOkButton;
    public Button exitDialogNoButton;
    public GameObject newGameDialogGameObject;
    public Button newGameDialogOkButton;
    public Button newGameDialogNoButton;
    public Sprite bigStartNewGameButtonSprite;
    public Animator sideMenuAnimator;
    public Sprite soundButtonSprite;
    public Sprite soundMuteButtonSprite;
    public TurnSoundOnOrOffControllerScript menuMusicTurnSoundOnOrOfControllerScript;

    private bool sideMenuIsOpen;
    private bool soundIsOn;

    private void Start()
    {
        // A missing key defaults to 1, so sound starts on for a first run; any stored value other
        // than 1 counts as off.
        soundIsOn = PlayerPrefs.GetInt("soundIsOn", 1) == 1;
        FixSoundButton();

        // Without an active save there is nothing to continue, so the play button takes the
        // start-new-game sprite and the separate new-game button is hidden.
        if (!SaveManagerScript.IsActivateState(0))
        {
            playButton.image.sprite = bigStartNewGameButtonSprite;
            newGameButton.gameObject.SetActive(false);
        }

        // Showing the close button here matters because Update reads its active flag to decide
        // whether the side menu is open.
        settingButton.onClick.AddListener(delegate
        {
            sideMenuAnimator.SetTrigger("Open");
            sideMenuIsOpen = true;
            sideMenuCloseButton.gameObject.SetActive(true);
        });

        sideMenuCloseButton.onClick.AddListener(delegate
        {
            // Closing takes two steps when the information panel is up: the first press hides only
            // the panel, and a second press closes the side menu.
            if (!informationPanel.activeSelf)
            {
                sideMenuAnimator.SetTrigger("Close");
                sideMenuIsOpen = false;
                sideMenuCloseButton.gameObject.SetActive(false);
            }
            else
            {
                informationPanel.SetActive(false);
            }
        });

        informationButton.onClick.AddListener(delegate
        {
            informationPanel.SetActive(true);
        });

        informationSiteButton.onClick.AddListener(delegate
        {
            Application.OpenURL("http://studio.example");
        });

        gamePadButton.onClick.AddListener(delegate
        {
            Application.OpenURL("http://studio.example/View/89/%D8%A8%D8%A7%D8%B2%DB%8C");
        });

        starButton.onClick.AddListener(delegate
        {
            Application.OpenURL("https://cafebazaar.ir/app/com.example.mahdiyar");
        });

        // The toggle flips the flag, persists it as 1 or 0, refreshes the sprite, and then flags
        // the music controller to reapply the setting.
        soundButton.onClick.AddListener(delegate
        {
            soundIsOn = !soundIsOn;
            PlayerPrefs.SetInt("soundIsOn", soundIsOn ? 1 : 0);
            FixSoundButton();
            menuMusicTurnSoundOnOrOfControllerScript.soundTurnChanged = true;
        });

        // With an active save the game level loads directly; otherwise play begins through the
        // intro video level.
        playButton.onClick.AddListener(delegate
        {
            if (SaveManagerScript.IsActivateState(0))
                LoadingLevelManagerScript.LoadLevel("GameLevel");
            else
                LoadingLevelManagerScript.LoadLevel("StartVideoLevel");
        });

        newGameButton.onClick.AddListener(delegate {
            newGameDialogGameObject.SetActive(true);
        });

        exitDialogOkButton.onClick.AddListener(delegate {

            Application.Quit();
        });

        exitDialogNoButton.onClick.AddListener(delegate {

            exitDialogGameObject.gameObject.SetActive(false);
        });


        newGameDialogOkButton.onClick.AddListener(delegate {

            // DeleteAll removes every PlayerPrefs key, including soundIsOn, so the sound
            // preference also falls back to its default of on.
            PlayerPrefs.DeleteAll();

            LoadingLevelManagerScript.LoadLevel("StartVideoLevel");
        });

        newGameDialogNoButton.onClick.AddListener(delegate
        {

            newGameDialogGameObject.SetActive(false);
        });
    }

    private void Update()
    {
        // Each press closes one layer in priority order: the side menu when the information panel
        // is hidden, then the information panel, then the new-game dialog. With nothing open, the
        // press toggles the exit dialog, so a second press hides it again.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (!informationPanel.activeSelf && sideMenuCloseButton.gameObject.activeSelf)
            {
                sideMenuAnimator.SetTrigger("Close");
                sideMenuIsOpen = false;
                sideMenuCloseButton.gameObject.SetActive(false);
            }
            else if (sideMenuCloseButton.gameObject.activeSelf && informationPanel.activeSelf)
            {
                informationPanel.SetActive(false);
            }
            else if(newGameDialogGameObject.activeSelf)
            {
                newGameDialogGameObject.SetActive(false);
            }
            else
            {
                exitDialogGameObject.SetActive(!exitDialogGameObject.activeSelf);
            }
        }
    }

    /// <summary>
    /// The sprite is not bound to soundIsOn, so this must run after every change to the flag.
    /// </summary>
    private void FixSoundButton()
    {
        if (soundIsOn)
        {
            soundButton.image.sprite = soundButtonSprite;
        }
        else
        {
            soundButton.image.sprite = soundMuteButtonSprite;
        }
    }
}
