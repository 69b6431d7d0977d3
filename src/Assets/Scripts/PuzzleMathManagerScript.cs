/*
 * Ends the number puzzle once every piece sits on the place with its own itemID. It then shows the
 * best-score object, and 1.5 s later it marks save state 11 and closes the puzzle. The hint button
 * closes the puzzle at once.
 */
using UnityEngine;

public class PuzzleMathManagerScript : MonoBehaviour {
  public PuzzleMathNumberOrCommandScript[] puzzleMathNumberOrCommandScripts;
  public GameObject bestScoreGameObject;

  private float closePuzzleDelay = 1.5f;
  private float curClosePuzzleDelay;
  private bool isPuzzleEnd;
  private void Start() {
    GameManagerScript.hintButton.onClick.AddListener(()=>{
      if (gameObject.activeSelf && HintButtonManagerScript.canHint) {
        HintButtonManagerScript.curPuzzleUseTime = 0f;
        SaveManagerScript.ActivateState(11, false);
        GameManagerScript.StartOrEndPuzzleMath(false);
      }
    });
  }
  private void Update() {
    if (!isPuzzleEnd) {
      CheckForEndPuzzle();
      if (isPuzzleEnd) {
        bestScoreGameObject.SetActive(true);
      }
    } else {
      curClosePuzzleDelay += Time.deltaTime;
      if (curClosePuzzleDelay >= closePuzzleDelay) {
        if (!SaveManagerScript.IsActivateState(11)) {
          SaveManagerScript.ActivateState(11, false);
          GameManagerScript.StartOrEndPuzzleMath(false);
          // Sets the timer back so it needs 11.5 s more before it passes the delay again.
          curClosePuzzleDelay = -10f;
        }
      }
    }
  }

  private void CheckForEndPuzzle() {
    // Returns at the first piece that is unplaced or sits on a place with another itemID; with an
    // empty array, the puzzle ends at once.
    for (int i = 0 ; i < puzzleMathNumberOrCommandScripts.Length ; i++) {
      if (puzzleMathNumberOrCommandScripts[i].lastTouchedNumberPlaceScript != null) {
        if (puzzleMathNumberOrCommandScripts[i].itemID != puzzleMathNumberOrCommandScripts[i].lastTouchedNumberPlaceScript.itemID) {
          return;
        }
      } else {
        return;
      }
    }
    isPuzzleEnd = true;
  }
}
