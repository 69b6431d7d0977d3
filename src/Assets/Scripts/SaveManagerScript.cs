/*
 * Stores story progress as numbered states in PlayerPrefs and rebuilds the scene from them on
 * start. Each state index has inspector arrays of objects to hide and to show, and Start copies
 * them to statics so the static ActivateState can reach them from any item script. If state 0 is
 * complete, the camera and character are restored from saved keys; otherwise the game opens in
 * GoToMahdiyarRoom with the character hidden. States are then replayed in order until the first
 * incomplete one, and item scripts advance the story by calling ActivateState.
 */
using UnityEngine;

public class SaveManagerScript : MonoBehaviour {

    /*
     * به دلیل نداشتن سیستم سیو لود
     * به ناچار به این صورت عمل کردیم
     */


    public static string IS_STATE_COMPLATE_VLNAME = "isStateComplate";

    /// <summary>
    /// Static so ActivateState can use it; state 4 sets its IsCorrect bool.
    /// </summary>
    public static Animator cowAnimator;



    /// <summary>
    /// State 0 only activates objects and has no hide list.
    /// </summary>
    public GameObject[] _state0GameObjects;//state ==> 0
    static GameObject[] state0GameObjects;


    /// <summary>
    /// For each state from 1 to 12, the hide list is applied before the show list, so an object
    /// placed in both ends up active.
    /// </summary>
    public GameObject[] _state1GameObjectsForActivivate;//state ==> 1
    static GameObject[] state1GameObjectsForActivivate;
    public GameObject[] _state1GameObjectsForDeActive;
    static GameObject[] state1GameObjectsForDeActive;


    public GameObject[] _state2GameObjectsForActivivate;//state ==> 2
    static GameObject[] state2GameObjectsForActivivate;
    public GameObject[] _state2GameObjectsForDeActive;
    static GameObject[] state2GameObjectsForDeActive;


    public GameObject[] _state3GameObjectsForActivivate;//state ==> 3
    static GameObject[] state3GameObjectsForActivivate;
    public GameObject[] _state3GameObjectsForDeActive;
    static GameObject[] state3GameObjectsForDeActive;


    public GameObject[] _state4GameObjectsForActivivate;//state ==> 4
    static GameObject[] state4GameObjectsForActivivate;
    public GameObject[] _state4GameObjectsForDeActive;
    static GameObject[] state4GameObjectsForDeActive;


    public GameObject[] _state5GameObjectsForActivivate;//state ==> 5
    static GameObject[] state5GameObjectsForActivivate;
    public GameObject[] _state5GameObjectsForDeActive;
    static GameObject[] state5GameObjectsForDeActive;


    public GameObject[] _state6GameObjectsForActivivate;//state ==> 6
    static GameObject[] state6GameObjectsForActivivate;
    public GameObject[] _state6GameObjectsForDeActive;
    static GameObject[] state6GameObjectsForDeActive;


    public GameObject[] _state7GameObjectsForActivivate;//state ==> 7
    static GameObject[] state7GameObjectsForActivivate;
    public GameObject[] _state7GameObjectsForDeActive;
    static GameObject[] state7GameObjectsForDeActive;


    public GameObject[] _state8GameObjectsForActivivate;//state ==> 8
    static GameObject[] state8GameObjectsForActivivate;
    public GameObject[] _state8GameObjectsForDeActive;
    static GameObject[] state8GameObjectsForDeActive;


    public GameObject[] _state9GameObjectsForActivivate;//state ==> 9
    static GameObject[] state9GameObjectsForActivivate;
    public GameObject[] _state9GameObjectsForDeActive;
    static GameObject[] state9GameObjectsForDeActive;


    public GameObject[] _state10GameObjectsForActivivate;//state ==> 10
    static GameObject[] state10GameObjectsForActivivate;
    public GameObject[] _state10GameObjectsForDeActive;
    static GameObject[] state10GameObjectsForDeActive;


    public GameObject[] _state11GameObjectsForActivivate;//state ==> 11
    static GameObject[] state11GameObjectsForActivivate;
    public GameObject[] _state11GameObjectsForDeActive;
    static GameObject[] state11GameObjectsForDeActive;

    public GameObject[] _state12GameObjectsForActivivate;//state ==> 12
    static GameObject[] state12GameObjectsForActivivate;
    public GameObject[] _state12GameObjectsForDeActive;
    static GameObject[] state12GameObjectsForDeActive;


    public Animator _cowAnimator;//cow animator



	/// <summary>
	/// The arrays and cowAnimator must be copied before the replay loop, because ActivateState
	/// reads only the static fields.
	/// </summary>
	void Start () {
        state0GameObjects = _state0GameObjects;
        cowAnimator = _cowAnimator;


        state1GameObjectsForActivivate = _state1GameObjectsForActivivate;
        state1GameObjectsForDeActive = _state1GameObjectsForDeActive;


        state2GameObjectsForActivivate = _state2GameObjectsForActivivate;
        state2GameObjectsForDeActive = _state2GameObjectsForDeActive;


        state3GameObjectsForActivivate = _state3GameObjectsForActivivate;
        state3GameObjectsForDeActive = _state3GameObjectsForDeActive;


        state4GameObjectsForActivivate = _state4GameObjectsForActivivate;
        state4GameObjectsForDeActive = _state4GameObjectsForDeActive;


        state5GameObjectsForActivivate = _state5GameObjectsForActivivate;
        state5GameObjectsForDeActive = _state5GameObjectsForDeActive;


        state6GameObjectsForActivivate = _state6GameObjectsForActivivate;
        state6GameObjectsForDeActive = _state6GameObjectsForDeActive;


        state7GameObjectsForActivivate = _state7GameObjectsForActivivate;
        state7GameObjectsForDeActive = _state7GameObjectsForDeActive;

        state8GameObjectsForActivivate = _state8GameObjectsForActivivate;
        state8GameObjectsForDeActive = _state8GameObjectsForDeActive;

        state9GameObjectsForActivivate = _state9GameObjectsForActivivate;
        state9GameObjectsForDeActive = _state9GameObjectsForDeActive;


        state10GameObjectsForActivivate = _state10GameObjectsForActivivate;
        state10GameObjectsForDeActive = _state10GameObjectsForDeActive;

        state11GameObjectsForActivivate = _state11GameObjectsForActivivate;
        state11GameObjectsForDeActive = _state11GameObjectsForDeActive;


        state12GameObjectsForActivivate = _state12GameObjectsForActivivate;
        state12GameObjectsForDeActive = _state12GameObjectsForDeActive;


        // Only the X position is restored, and Y and Z are kept. Missing keys fall back to X = 0
        // and the STATE_HAL_AND_KITCHEN camera state.
        if (IsActivateState(0)){
            float lastXPos = PlayerPrefs.GetFloat("lastXPosition", 0f);
            GameManagerScript.cameraScript.GoToState(PlayerPrefs.GetInt("lastState", CameraScript.STATE_HAL_AND_KITCHEN));
            GameManagerScript.characterScript.transform.position =
                new Vector3(lastXPos, GameManagerScript.characterScript.transform.position.y, GameManagerScript.characterScript.transform.position.z);
            GameManagerScript.characterScript.ReverceTarget();
        }
        else{
            // With no progress the character stays hidden until MahdiyarRoomMahdiyarSleepScript
            // re-enables it on touch.
            GameManagerScript.cameraScript.GoToMahdiyarRoom();
            GameManagerScript.characterScript.gameObject.SetActive(false);
        }



        // Replay stops at the first gap. If states 0, 1, 2 and 4 are saved but 3 is not, only 0 to
        // 2 are reapplied. Indices above 12 match no case and only rewrite their key.
        for (int i = 0; i < 100; i++){
            if (IsActivateState(i)){
                ActivateState(i, true);
            }
            else{
                break;
            }
        }

	}


    /// <summary>
    /// The key is written before the switch, so an index outside 0 to 12 is still recorded as
    /// complete but changes no objects. Calling this again for a finished state rewrites the same
    /// value and applies the same changes.
    /// </summary>
    public static void ActivateState(int index, bool isInFirstOfGame = false){
        PlayerPrefs.SetInt(IS_STATE_COMPLATE_VLNAME + index, 1);
        switch (index){
            case 0:
            ActiveGameObjectArray(state0GameObjects);
                break;
            case 1:
            DeActiveGameObjectArray(state1GameObjectsForDeActive);
            ActiveGameObjectArray(state1GameObjectsForActivivate);
                break;
            case 2:
            DeActiveGameObjectArray(state2GameObjectsForDeActive);
            ActiveGameObjectArray(state2GameObjectsForActivivate);
                break;
            case 3:
            DeActiveGameObjectArray(state3GameObjectsForDeActive);
            ActiveGameObjectArray(state3GameObjectsForActivivate);
                break;
            case 4:
            DeActiveGameObjectArray(state4GameObjectsForDeActive);
            ActiveGameObjectArray(state4GameObjectsForActivivate);
            // Besides its object lists, state 4 also switches the cow animation.
            cowAnimator.SetBool("IsCorrect", true);
            break;
            case 5:
            DeActiveGameObjectArray(state5GameObjectsForDeActive);
            ActiveGameObjectArray(state5GameObjectsForActivivate);
                break;
            case 6:
            DeActiveGameObjectArray(state6GameObjectsForDeActive);
            ActiveGameObjectArray(state6GameObjectsForActivivate);
                break;
            case 7:
            DeActiveGameObjectArray(state7GameObjectsForDeActive);
            ActiveGameObjectArray(state7GameObjectsForActivivate);
                break;
            case 8:
            DeActiveGameObjectArray(state8GameObjectsForDeActive);
            ActiveGameObjectArray(state8GameObjectsForActivivate);
                break;
            case 9:
            DeActiveGameObjectArray(state9GameObjectsForDeActive);
            ActiveGameObjectArray(state9GameObjectsForActivivate);
                break;
            case 10:
            DeActiveGameObjectArray(state10GameObjectsForDeActive);
            ActiveGameObjectArray(state10GameObjectsForActivivate);
            break;
            case 11:
            DeActiveGameObjectArray(state11GameObjectsForDeActive);
            ActiveGameObjectArray(state11GameObjectsForActivivate);
                break;
            case 12:
            DeActiveGameObjectArray(state12GameObjectsForDeActive);
            ActiveGameObjectArray(state12GameObjectsForActivivate);
                break;

        }
    }


    /// <summary>
    /// A missing key returns the default -1, so only an explicit stored 1 counts as complete.
    /// </summary>
    public static bool IsActivateState(int index){
        return (PlayerPrefs.GetInt(IS_STATE_COMPLATE_VLNAME + index, -1) == 1);
    }



    /// <summary>
    /// Every element must be assigned; a null slot throws and the remaining objects are left
    /// unchanged.
    /// </summary>
    static void ActiveGameObjectArray(GameObject[] gameObjects){
        for (int i = 0; i < gameObjects.Length; i++){
            gameObjects[i].SetActive(true);
        }
    }


    /// <summary>
    /// Same null rule as ActiveGameObjectArray, but each object is deactivated.
    /// </summary>
    static void DeActiveGameObjectArray(GameObject[] gameObjects){
        for (int i = 0; i < gameObjects.Length; i++){
            gameObjects[i].SetActive(false);
        }
    }

}
