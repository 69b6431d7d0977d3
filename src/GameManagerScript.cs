/*
 * Holds scene-wide state and the references other scripts reach through static fields, opens and
 * closes puzzles, and wires the exit, notebook and hint buttons. Start copies each inspector field
 * into its static twin and stores this instance, so the statics are valid only after it has run.
 * Opening a puzzle disables the inventory, turns on the blur, puzzle camera and canvas, and then
 * activates the chosen puzzle object. Closing plays the camera's "EndPuzzle" animation and
 * finishes half a second later. SetLevelTarget gives the character a destination that it walks to
 * ahead of any clicked point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;

public class GameManagerScript : MonoBehaviour {
    public static GameObject puzzleLibraryBagGameObject;
    public static GameObject noteBookGlowGameObject;
    public static Button hintButton;
    public static TouchableClass curItemSelected;
    public static InventoryManagerScript inventoryManagerScript;
    public static CharacterScript characterScript;
    public static bool isInPuzzle;
    public static bool isInPuzzleRoom;
    public static bool haveLevelTarget;
    public static bool isInLevelTarget;
    public static GameObject inventoryGameObject;
    public static DialogManagerScript dialogManagerScript;
    public static CameraScript cameraScript;
    public static Text usableItemNameText;
    public static Text normalDialogText;
    public static Transform levelTargetTransform;
    public static Vector3 lastLevelTarget;
    public static GameObject puzzle10ObjectGameObject;
    public static GameObject puzzleCakeGameObject;
    public static GameObject puzzleFerGameObject;
    public static GameObject puzzleMathGameObject;
    public static GameObject puzzleLibraryGameObject;
    public static GameObject noteBookGameObject;
    public static GameObject puzzleMilkDeviceGameObject;
    public static GameObject puzzleAudioDeviceGameObject;
    public static GameObject puzzleCanvasGameObject;
    public static Camera puzzleCamera;
    public static Animator puzzleCameraAnimator;
    public static Blur cameraBlurImageEffect;
    public static Button puzzleExitButton;
    public static Button noteBookButton;

    public InventoryManagerScript _inventoryScript;
    public CharacterScript _characterScript;
    public Button _hintButton;
    public GameObject _inventoryGameObject;
    public GameObject _puzzleLibraryBagGameObject;
    public Text _normalDialogText;
    public GameObject _puzzle10ObjectGameObject;
    public GameObject _puzzleCakeGameObject;
    public GameObject _puzzleFerGameObject;
    public GameObject _puzzleMathGameObject;
    public GameObject _puzzleLibraryGameObject;
    public GameObject _puzzleMilkDeviceGameObject;
    public GameObject _puzzleAudioDeviceGameObject;
    public GameObject _noteBookGlowGameObject;
    public GameObject _puzzleCanvasGameObject;
    public Text _usableItemNameText;
    public Camera _puzzleCamera;
    public Animator _puzzleCameraAnimator;
    public CameraScript _cameraScript;
    public DialogManagerScript _dialogManagerScript;
    public Transform _levelTargetTransform;
    public Blur _cameraBlurImageEffect;
    public Button _puzzleExitButton;
    public Button _noteBookButton;
    public GameObject _noteBookGameObject;

    /// <summary>
    /// Needed by CallInvoke, because Invoke can only run on an instance.
    /// </summary>
    private static GameManagerScript instance;

    /// <summary>
    /// The item whose checkForIsInTarget flag was last set, kept so the flag can be cleared when
    /// another target replaces it.
    /// </summary>
    private static UsableItemClass lastUsableItemWitchSetTarget;
    /// <summary>
    /// True during the half second between EndPuzzle and EndPuzzlePart2; it blocks a second end
    /// request.
    /// </summary>
    private static bool isInPuzzleEnding;

    public AudioSource _writeAudioSource;
    public static AudioSource writeAudioSource;
    public Collider2D _puzzleCameraOutBoundCollider2D;
    public static Collider2D puzzleCameraOutBoundCollider2D;

    /// <summary>
    /// Set while an exit fade is running, so extra clicks on the exit button do not queue more
    /// fades.
    /// </summary>
    private bool exitButtonWasWork;

    private void Start() {
        instance = this;
        // Static fields survive scene reloads, so these flags are reset here instead of keeping
        // values from the previous scene.
        isInPuzzle = isInPuzzleEnding = false;
        puzzleCameraOutBoundCollider2D = _puzzleCameraOutBoundCollider2D;
        writeAudioSource = _writeAudioSource;
        characterScript = _characterScript;
        inventoryGameObject = _inventoryGameObject;
        hintButton = _hintButton;
        puzzleLibraryBagGameObject = _puzzleLibraryBagGameObject;
        puzzle10ObjectGameObject = _puzzle10ObjectGameObject;
        puzzleCakeGameObject = _puzzleCakeGameObject;
        cameraBlurImageEffect = _cameraBlurImageEffect;
        puzzleFerGameObject = _puzzleFerGameObject;
        puzzleMathGameObject = _puzzleMathGameObject;
        puzzleLibraryGameObject = _puzzleLibraryGameObject;
        inventoryManagerScript = _inventoryScript;
        usableItemNameText = _usableItemNameText;
        normalDialogText = _normalDialogText;
        dialogManagerScript = _dialogManagerScript;
        cameraScript = _cameraScript;
        levelTargetTransform = _levelTargetTransform;
        puzzleCamera = _puzzleCamera;
        puzzleCameraAnimator = _puzzleCameraAnimator;
        puzzleExitButton = _puzzleExitButton;
        puzzleCanvasGameObject = _puzzleCanvasGameObject;
        noteBookButton = _noteBookButton;
        noteBookGameObject = _noteBookGameObject;
        puzzleMilkDeviceGameObject = _puzzleMilkDeviceGameObject;
        puzzleAudioDeviceGameObject = _puzzleAudioDeviceGameObject;
        noteBookGlowGameObject = _noteBookGlowGameObject;

        // Inside a puzzle the exit button closes it. Outside a puzzle, in one of the five
        // puzzle-view camera states, it fades and calls the matching camera GoTo method below. In
        // any other state it does nothing.
        puzzleExitButton.onClick.AddListener(delegate () {
            if (isInPuzzle) {
                EndPuzzle();
            } else if (!exitButtonWasWork) {
                if (cameraScript.curState == CameraScript.STATE_PUZZLE_BTH_ROOM) {
                    exitButtonWasWork = true;
                    cameraScript.FadeOutIn(delegate () {
                        cameraScript.GoToHalAndKitchen();
                        exitButtonWasWork = false;
                    });
                } else if (cameraScript.curState == CameraScript.STATE_PUZZLE_MILK) {
                    exitButtonWasWork = true;
                    cameraScript.FadeOutIn(delegate () {
                        cameraScript.GoToOutHome(1);
                        exitButtonWasWork = false;
                    });
                } else if (cameraScript.curState == CameraScript.STATE_PUZZLE_MORGH) {
                    exitButtonWasWork = true;
                    cameraScript.FadeOutIn(delegate () {
                        cameraScript.GoToOutHome(1);
                        exitButtonWasWork = false;
                    });
                } else if (cameraScript.curState == CameraScript.STATE_PUZZLE_OLOOM) {
                    exitButtonWasWork = true;
                    cameraScript.FadeOutIn(delegate () {
                        cameraScript.GoToClassRoom();
                        exitButtonWasWork = false;
                    });
                } else if (cameraScript.curState == CameraScript.STATE_PUZZLE_PAINT) {
                    exitButtonWasWork = true;
                    cameraScript.FadeOutIn(delegate () {
                        cameraScript.GoToSchool();
                        exitButtonWasWork = false;
                    });
                }
            }
        });

        // Stops the character where it is, opens the notebook and sets isInPuzzleRoom, which stops
        // movement in CharacterScript.Update.
        noteBookButton.onClick.AddListener(delegate () {
            characterScript.ReverceTarget();
            noteBookGameObject.SetActive(true);
            isInPuzzleRoom = noteBookGameObject.activeSelf;
        });

        // This listener only stops the character, and only outside puzzles and puzzle rooms.
        hintButton.onClick.AddListener(delegate () {
            if (!isInPuzzle && !isInPuzzleRoom) {
                characterScript.ReverceTarget();
            }
        });
    }

    private void Update() {
        // Shows the exit button during a puzzle and in the five puzzle-view camera states, and
        // hides it otherwise; SetActive is called only when the visibility has to change.
        if (isInPuzzle || cameraScript.curState == CameraScript.STATE_PUZZLE_BTH_ROOM || cameraScript.curState == CameraScript.STATE_PUZZLE_MILK || cameraScript.curState == CameraScript.STATE_PUZZLE_MORGH || cameraScript.curState == CameraScript.STATE_PUZZLE_OLOOM || cameraScript.curState == CameraScript.STATE_PUZZLE_PAINT) {
            if (!puzzleExitButton.gameObject.activeSelf) {
                puzzleExitButton.gameObject.SetActive(true);
            }
        } else {
            if (puzzleExitButton.gameObject.activeSelf) {
                puzzleExitButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each StartOrEnd method follows one pattern. On true it calls PrePairStartPuzzle and then
    /// activates that puzzle's object, where SetActive(isStart) is always SetActive(true). On false
    /// it calls the shared EndPuzzle.
    /// </summary>
    public static void StartOrEndPuzzle10Object(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzle10ObjectGameObject.SetActive(isStart);
        } else {
            EndPuzzle();
        }
    }

    public static void StartOrEndPuzzleCake(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzleCakeGameObject.SetActive(isStart);
        } else {
            EndPuzzle();
        }
    }

    public static void StartOrEndPuzzleFer(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzleFerGameObject.SetActive(isStart);
        } else {
            EndPuzzle();
        }
    }

    public static void StartOrEndPuzzleMath(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzleMathGameObject.SetActive(isStart);
        } else {
            EndPuzzle();
        }
    }

    public static void StartOrEndPuzzleLibrary(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzleLibraryGameObject.SetActive(isStart);
            // The library puzzle also shows its bag object, which EndPuzzle hides again.
            puzzleLibraryBagGameObject.SetActive(true);
        } else {
            EndPuzzle();
        }
    }

    public static void StartOrEndPuzzleMilkDevice(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzleMilkDeviceGameObject.SetActive(isStart);
        } else {
            EndPuzzle();
        }
    }

    public static void StartOrEndPuzzleAudioDevice(bool isStart) {
        if (isStart) {
            PrePairStartPuzzle();
            puzzleAudioDeviceGameObject.SetActive(isStart);
        } else {
            EndPuzzle();
        }
    }

    /// <summary>
    /// Sets isInPuzzle, which makes CharacterScript stop reading input and MusicManagerScript
    /// switch to puzzle music. It also sends "StartPuzzle" to the puzzle camera animator.
    /// </summary>
    private static void PrePairStartPuzzle() {
        inventoryGameObject.gameObject.SetActive(false);
        isInPuzzle = true;
        cameraBlurImageEffect.enabled = true;
        puzzleCamera.gameObject.SetActive(true);
        puzzleCameraAnimator.SetTrigger("StartPuzzle");
        puzzleCanvasGameObject.SetActive(true);
    }

    /// <summary>
    /// First half of closing: hides the library bag, starts the "EndPuzzle" animation and schedules
    /// EndPuzzlePart2 in 0.5 s. Calls made while that is pending are ignored.
    /// </summary>
    private static void EndPuzzle() {
        if (!isInPuzzleEnding) {
            puzzleLibraryBagGameObject.SetActive(false);
            puzzleCameraAnimator.SetTrigger("EndPuzzle");
            CallInvoke("EndPuzzlePart2", 0.5f);
            isInPuzzleEnding = true;
        }
    }

    /// <summary>
    /// Invoke finds the method by name on the stored instance, so the string must match a
    /// GameManagerScript method exactly; a mismatch only shows up at run time.
    /// </summary>
    public static void CallInvoke(string invokeMethod, float time) {
        instance.Invoke(invokeMethod, time);
    }

    /// <summary>
    /// Runs 0.5 s after EndPuzzle. It clears isInPuzzle, restores the inventory, removes the blur,
    /// deactivates every direct child of the puzzle camera, and then hides the camera and the
    /// canvas.
    /// </summary>
    private void EndPuzzlePart2() {
        isInPuzzle = false;
        inventoryGameObject.SetActive(true);
        cameraBlurImageEffect.enabled = false;
        for (int i = 0; i < puzzleCamera.transform.childCount; i++) {
            puzzleCamera.transform.GetChild(i).gameObject.SetActive(false);
        }
        puzzleCamera.gameObject.SetActive(false);
        puzzleCanvasGameObject.SetActive(false);
        isInPuzzleEnding = false;
    }

    /// <summary>
    /// Only the last item passed here keeps checkForIsInTarget set, because the previous one is
    /// cleared first. Setting haveLevelTarget with isInLevelTarget false makes
    /// CharacterScript.GoToTarget walk to levelTargetTransform until it arrives; a click clears
    /// haveLevelTarget.
    /// </summary>
    public static void SetLevelTarget(UsableItemClass usableItem, Vector3 targetPosition) {
        if (lastUsableItemWitchSetTarget) {
            lastUsableItemWitchSetTarget.checkForIsInTarget = false;
        }
        isInLevelTarget = false;
        levelTargetTransform.position = targetPosition;
        haveLevelTarget = true;
        lastUsableItemWitchSetTarget = usableItem;
        usableItem.checkForIsInTarget = true;
    }
}
