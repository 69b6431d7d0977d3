/*
 * Runs the in-game pause menu. Opening saves GameManagerScript.isInPuzzleRoom and forces it true
 * while the menu is up. Closing restores the saved value and calls the character's ReverceTarget,
 * so Open and Close are meant to alternate. The close button's active flag records whether the
 * menu is open, and Escape toggles based on it. The sound toggle persists to PlayerPrefs and
 * notifies the sound controllers found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PuaseMenuScript : MonoBehaviour
{
    public Button pauseButton;
    public Button menuButton;
    public Button soundButton;
    public Button questionButton;
    public Button closeMenuButton;
    public Sprite soundButtonSprite;
    public Sprite soundMuteButtonSprite;
    public Button helpImageButton;
    public Animator sideMenuAnimator;

    private TurnSoundOnOrOffControllerScript[] turnSoundOnOrOffControllerScripts;
    private bool soundIsOn;
    private bool lastIsInPuzzleRoomValue;

    private void Start()
    {
        soundIsOn = PlayerPrefs.GetInt("soundIsOn", 1) == 1;
        FixSoundButton();

        // FindObjectsOfType returns active objects only, and the search is repeated on each toggle
        // so that controllers active since Start are included.
        turnSoundOnOrOffControllerScripts = FindObjectsOfType<TurnSoundOnOrOffControllerScript>();

        pauseButton.onClick.AddListener(delegate
        {
            OpenPauseMenu();
        });

        menuButton.onClick.AddListener(delegate
        {
            LoadingLevelManagerScript.LoadLevel("MenuLevel");
        });

        soundButton.onClick.AddListener(delegate
        {
            turnSoundOnOrOffControllerScripts = FindObjectsOfType<TurnSoundOnOrOffControllerScript>();
            soundIsOn = !soundIsOn;

            PlayerPrefs.SetInt("soundIsOn", soundIsOn? 1: 0);
            FixSoundButton();

            for (int i = 0; i < turnSoundOnOrOffControllerScripts.Length; i++)
            {
                turnSoundOnOrOffControllerScripts[i].soundTurnChanged = true;
            }
        });

        closeMenuButton.onClick.AddListener(delegate
        {
            ClosePauseMenu();
        });

        questionButton.onClick.AddListener(delegate
        {
            helpImageButton.gameObject.SetActive(true);
        });

        helpImageButton.onClick.AddListener(delegate
        {
            ClosePauseMenu();
        });
    }

    private void Update()
    {
        // The close button's visibility decides the direction, so one Escape press either opens or
        // closes, never both.
        if (Input.GetKeyDown(KeyCode.Escape) && !closeMenuButton.gameObject.activeSelf)
        {
            OpenPauseMenu();
        }

        else if (Input.GetKeyDown(KeyCode.Escape) && closeMenuButton.gameObject.activeSelf)
        {
            ClosePauseMenu();
        }
    }

    void ClosePauseMenu()
    {
        // With the help image showing, closing only hides the image and leaves the game state
        // alone. The menu itself closes on the next call, which is how tapping the help image
        // dismisses just the image.
        if (helpImageButton.gameObject.activeSelf)
        {
            helpImageButton.gameObject.SetActive(false);
            return;
        }

        GameManagerScript.isInPuzzleRoom = lastIsInPuzzleRoomValue;
        GameManagerScript.characterScript.ReverceTarget();
        sideMenuAnimator.SetTrigger("Close");
        closeMenuButton.gameObject.SetActive(false);
    }

    void OpenPauseMenu()
    {
        // The value must be saved before it is overwritten with true; otherwise closing would
        // restore true.
        lastIsInPuzzleRoomValue = GameManagerScript.isInPuzzleRoom;
        sideMenuAnimator.SetTrigger("Open");
        GameManagerScript.isInPuzzleRoom = true;
        closeMenuButton.gameObject.SetActive(true);
    }

    void FixSoundButton()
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
