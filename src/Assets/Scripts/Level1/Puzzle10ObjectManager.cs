/*
 * Coordinates the puzzle. Start publishes the piece, box and box-ground colliders through static
 * fields for the pieces to read, records each piece's starting transform and hooks the exit and
 * hint buttons. Update watches until every piece is in place and none is being dragged, then
 * clears checkForWin and calls DoWin half a second later. DoWin acts only while saved state 1 is
 * inactive: it swaps the room objects, shows a dialog, closes the puzzle and activates state 1.
 */
using UnityEngine;

public class Puzzle10ObjectManager : MonoBehaviour {
    public GameObject puzzle10ObjectGameObject;

    /// <summary>
    /// Shared sorting-order counter raised by each piece pickup; reset to 5 in Start.
    /// </summary>
    public static int lastSortingID;
    public static PolygonCollider2D[] puzzle10ObjectItemPolygonColliders;
    public static PolygonCollider2D boxPolygonCollider;
    public static PolygonCollider2D boxGroundPolygonCollider;
    public PolygonCollider2D [] _puzzle10ObjectItemPolygonColliders;
    public PolygonCollider2D _boxGroundPolygonCollider;
    public PolygonCollider2D _boxPolygonCollider;
    public Puzzle10ObjectItemScript[] puzzle10ObjectItemScripts;
    public GameObject mahdiyarRoomBackgroundDirtGameObject;
    public GameObject mahdiyarRoomJaNamazGameObject;
    public GameObject usableItemButtonGameObject;

    public Vector3 [] firstItemPositions;
    public Quaternion [] firsItemtRotations;

    /// <summary>
    /// Static, so it keeps its value across scene loads; Start sets it back to true. While it is
    /// true, movable pieces can be dragged.
    /// </summary>
    public static bool checkForWin=true;

    void Start () {
        lastSortingID = 5;
        checkForWin = true;
        puzzle10ObjectItemPolygonColliders=new PolygonCollider2D[_puzzle10ObjectItemPolygonColliders.Length];
        boxGroundPolygonCollider = _boxGroundPolygonCollider;
        boxPolygonCollider = _boxPolygonCollider;
        firstItemPositions=new Vector3[puzzle10ObjectItemScripts.Length];
        firsItemtRotations=new Quaternion[puzzle10ObjectItemScripts.Length];
        // The loop indexes the collider array and the script array with the same i, so both must
        // have the same length and order.
        for (int i = 0; i < _puzzle10ObjectItemPolygonColliders.Length; i++) {
            puzzle10ObjectItemPolygonColliders [i] = _puzzle10ObjectItemPolygonColliders [i];
            firstItemPositions[i]=puzzle10ObjectItemScripts [i].transform.position;
            firsItemtRotations[i]=puzzle10ObjectItemScripts [i].transform.rotation;
        }
        // Leaving the puzzle puts every piece back at its recorded start and marks it out of
        // place.
        GameManagerScript.puzzleExitButton.onClick.AddListener (delegate {
            for (int i = 0; i < firstItemPositions.Length; i++) {
                puzzle10ObjectItemScripts[i].transform.position=firstItemPositions[i];
                puzzle10ObjectItemScripts[i].transform.rotation=firsItemtRotations[i];
                puzzle10ObjectItemScripts[i].isInCorrectPlace=false;
            }
        });
        GameManagerScript.hintButton.onClick.AddListener (delegate {
            // A hint while this puzzle is open resets the hint timer and goes straight to DoWin
            // after 0.5 s.
            if (gameObject.activeSelf && HintButtonManagerScript.canHint) {
                HintButtonManagerScript.curPuzzleUseTime=0;
                Invoke("DoWin",0.5f);
            }
        });
    }
    void Update(){
        if (checkForWin) {
            bool shouldWin=true;
            for (int i = 0; i < puzzle10ObjectItemScripts.Length; i++) {
                // A piece still being held blocks the win even if it sits in a correct spot.
                if (puzzle10ObjectItemScripts [i].isInCorrectPlace == false||puzzle10ObjectItemScripts[i].isInDrag) {
                    shouldWin = false;
                    break;
                }
            }
            if (shouldWin) {
                // Clearing the flag first stops later frames from scheduling DoWin again.
                checkForWin=false;
                Invoke ("DoWin", 0.5f);
            }
        }
    }
    private void DoWin(){
        if (!SaveManagerScript.IsActivateState (1)) {
            GameManagerScript.dialogManagerScript.DisplayDialog ("ﻢﻨﯿﺒﻧ ﺎﻫ ﺱﻮﺑﺎﮐ ﻥﻭﺍ ﺯﺍ ﻪﮕﯾﺩ ﻡﺭﺍﻭﺪﯿﻣﺍ ،ﺪﺷ ﻞﺒﻗ ﺯﺍ ﺮﺘﻬﺑ ﻢﻗﺎﺗﺍ ﻻﺎﺣ ﺐﺧ", DialogManagerScript.DEFAULT_DIALOG_TIME);
            mahdiyarRoomBackgroundDirtGameObject.SetActive(false);
            usableItemButtonGameObject.SetActive (false);
            mahdiyarRoomJaNamazGameObject.SetActive (true);
            GameManagerScript.StartOrEndPuzzle10Object (false);
            SaveManagerScript.ActivateState (1, false);
        }
    }
}
