/*
 * Controls the library puzzle in two phases. Start copies inspector references into statics so
 * items can reach them, and records each item's start position. Update first waits until every
 * item is in a correct place and none is being dragged. It then sets shouldCatched so that
 * touching items collects the three books, and once all three are in, DoWin runs after 0.9 s. The
 * exit button puts the items back and resets all flags, and the hint button runs DoWin after 0.5
 * s.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleLibraryManagerScript : MonoBehaviour {
  public static BoxCollider2D[] puzzleLibraryItemBox2DColliders;
  public static PolygonCollider2D boxPolygonCollider2D;
  public static PolygonCollider2D boxGroundPolygonCollider;
  /// <summary>
  /// When true, items are no longer arranged and are collected on touch instead.
  /// </summary>
  public static bool shouldCatched;

  public BoxCollider2D[] _puzzleLibraryItemPolygonColliders;
  public PolygonCollider2D _boxGroundPolygonCollider;
  public PolygonCollider2D _boxPolygonCollider2D;

  public static GameObject bagBook1ImageGameObject;
  public static GameObject bagBook2ImageGameObject;
  public static GameObject bagBook3ImageGameObject;

  public GameObject _bagBook1ImageGameObject;
  public GameObject _bagBook2ImageGameObject;
  public GameObject _bagBook3ImageGameObject;

  public static Vector3[] firstPositions;

  public PuzzleLibraryItemScript[] puzzleLibraryItemScripts;

  public Text puzzleHelpText;

  private static bool book1Collected;
  private static bool book2Collected;
  private static bool book3Collected;
  private bool checkForWin = true;
  private bool checkForCorrectPlace = true;

  /// <summary>
  /// Top sorting order handed out to dragged items; Start resets it to 5.
  /// </summary>
  public static int lastSortingID = 0;

  private void Start() {
    lastSortingID = 5;
    shouldCatched = book1Collected = book2Collected = book3Collected = false;
    puzzleLibraryItemBox2DColliders = new BoxCollider2D[_puzzleLibraryItemPolygonColliders.Length];
    firstPositions = new Vector3[_puzzleLibraryItemPolygonColliders.Length];
    boxGroundPolygonCollider = _boxGroundPolygonCollider;
    boxPolygonCollider2D = _boxPolygonCollider2D;
    bagBook1ImageGameObject = _bagBook1ImageGameObject;
    bagBook2ImageGameObject = _bagBook2ImageGameObject;
    bagBook3ImageGameObject = _bagBook3ImageGameObject;
    for (int i = 0 ; i < _puzzleLibraryItemPolygonColliders.Length ; i++) {
      puzzleLibraryItemBox2DColliders[i] = _puzzleLibraryItemPolygonColliders[i];
      // Positions are read from each collider's transform, the same object the exit button moves
      // back.
      firstPositions[i] = puzzleLibraryItemBox2DColliders[i].transform.position;
    }
    // Puts every item back at its recorded position and makes it draggable again, with the bag
    // images and all flags cleared.
    GameManagerScript.puzzleExitButton.onClick.AddListener(()=>{
      for (int i = 0 ; i < puzzleLibraryItemBox2DColliders.Length ; i++) {
        puzzleLibraryItemBox2DColliders[i].transform.position = firstPositions[i];
        bagBook1ImageGameObject.SetActive(false);
        bagBook2ImageGameObject.SetActive(false);
        bagBook3ImageGameObject.SetActive(false);

        book1Collected = false;
        book2Collected = false;
        book3Collected = false;
        checkForWin = true;
        shouldCatched = false;
        checkForCorrectPlace = true;

        puzzleLibraryItemScripts[i].canDragAndTouch = true;
        puzzleLibraryItemScripts[i].isInCorrectPlace = false;

        puzzleHelpText.text = "ﻢﻨﮐ ﻞﻘﺘﻨﻣ ﭗﭼ ﺖﻤﺳ ﻪﺑ ﯽﺘﺳﺭﺩ ﻪﺑ ﺪﯾﺎﺑ ﻭﺭ ﺎﻫ ﺏﺎﺘﮐ\n" +
                              "ﻢﻧﻮﺨﺑ ﻮﻤﯿﺳﺭﺩ ﻪﻣﺎﻧﺮﺑ ﻢﻧﻮﺘﺑ ﺎﺗ";
      }
    });
    GameManagerScript.hintButton.onClick.AddListener(()=>{
      if (gameObject.activeSelf && HintButtonManagerScript.canHint) {
        HintButtonManagerScript.curPuzzleUseTime = 0f;
        // Invoked by method name, so DoWin must keep its name.
        Invoke("DoWin", 0.5f);
      }
    });
  }
  private void Update() {
    if (checkForWin) {
      // Phase one: scans the items until none is out of place or being dragged; any such item
      // keeps this flag set, so the scan repeats next frame.
      if (checkForCorrectPlace) {
        checkForCorrectPlace = false;
        for (int i = 0 ; i < puzzleLibraryItemScripts.Length ; i++) {
          if (!puzzleLibraryItemScripts[i].isInCorrectPlace ||
              puzzleLibraryItemScripts[i].isInDrag)
          {
            checkForCorrectPlace = true;
            break;
          }
        }
        if (!checkForCorrectPlace) {
          puzzleHelpText.text = "ﻡﺭﺍﺰﺑ ﻢﻔﯿﮐ ﻮﺗ ﻭﺭﺎﻫ ﺏﺎﺘﮐ ،ﯽﺳﺭﺩ ﻪﻣﺎﻧﺮﺑ ﻖﺒﻃ ﺪﯾﺎﺑ";
        }
      } else {
        // Phase two: this flag is set every frame until all three books are in.
        shouldCatched = true;
        if (book1Collected && book2Collected && book3Collected) {
          checkForWin = false;
          // checkForWin is cleared first so DoWin is scheduled only once from here.
          Invoke("DoWin", 0.9f);
        }
      }
    }
  }

  private void DoWin() {
    // Save state 8 guards the dialog and the puzzle end; it is marked after the puzzle ends.
    if (!SaveManagerScript.IsActivateState(8)) {
      GameManagerScript.dialogManagerScript.DisplayDialog("ﻩﺪﺸﻧ ﺮﯾﺩ ﺎﺗ ﻢﻧﻮﺳﺮﺑ ﻪﺳﺭﺪﻣ ﺲﯾﻭﺮﺳ ﻪﺑ ﻮﻣﺩﻮﺧ ﻭ ﻡﺭﺍﺩﺮﺑ ﻮﻤﻔﯿﮐ ﻩﺮﺘﻬﺑ ﺐﺧ",
                                                          DialogManagerScript.DEFAULT_DIALOG_TIME);
      GameManagerScript.StartOrEndPuzzleLibrary(false);
      SaveManagerScript.ActivateState(8, false);
    }
  }
  public static void CollectBook(int bookNumber) {
    // Book numbers other than 1 to 3 are ignored.
    switch (bookNumber) {
      case 1:
        bagBook1ImageGameObject.gameObject.SetActive(true);
        book1Collected = true;
        break;
      case 2:
        bagBook2ImageGameObject.gameObject.SetActive(true);
        book2Collected = true;
        break;
      case 3:
        bagBook3ImageGameObject.gameObject.SetActive(true);
        book3Collected = true;
        break;
    }
  }
}
