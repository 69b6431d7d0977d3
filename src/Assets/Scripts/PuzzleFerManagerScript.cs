/*
 * Runs the clock puzzle. Two touch-driven handles set a minute and a second value, and the start
 * button calls Checking, which accepts only 20 minutes and 40 seconds with neither handle held. On
 * success it locks the handles, and Update waits two seconds before starting DoWinIEnumerator,
 * which plays the fire, swaps the cake objects, shows two dialogs and ends the puzzle. A wrong
 * setting blinks the error sprite instead. The exit button resets both handles to zero, and the
 * hint button jumps straight to the win sequence.
 */
using System.Collections;
using UnityEngine;

public class PuzzleFerManagerScript : MonoBehaviour {
  public GameObject startSpriteGameObject;

  public PuzzleFerSecondDegreeHandleScript puzzleFerSecondDegreeHandleScript;
  public PuzzleFerMinutDegreeHandleScript puzzleFerMinutDegreeHandleScript;
  public GameObject cakeState1GameObject;
  public GameObject cakeState2GameObject;
  public GameObject fireGameObject;
  public GameObject errorSpriteGameObject;

  /// <summary>
  /// Seconds between an accepted answer and the start of the win sequence.
  /// </summary>
  private float closePuzzleDelayTime = 2f;
  private float curClosePuzzleDelayTime;
  private bool shouldCountTimeForClosePuzzle;
  /// <summary>
  /// Cleared when the win sequence starts, which stops both Update's timer and any further checks.
  /// </summary>
  private bool canCheck = true;
  private void Start() {
    // Exit puts both handles back to zero rotation, shows 00 on both texts and turns them red.
    GameManagerScript.puzzleExitButton.onClick.AddListener(()=>{
      puzzleFerMinutDegreeHandleScript.curMinut = 0;
      puzzleFerMinutDegreeHandleScript.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
      puzzleFerMinutDegreeHandleScript.secondTextMesh.text = "00";

      puzzleFerSecondDegreeHandleScript.curSecond = 0;
      puzzleFerSecondDegreeHandleScript.gameObject.transform.rotation =
          Quaternion.Euler(0f, 0f, 0f);
      puzzleFerSecondDegreeHandleScript.secondTextMesh.text = "00";

      puzzleFerMinutDegreeHandleScript.secondTextMesh.color = Color.red;
      puzzleFerSecondDegreeHandleScript.secondTextMesh.color = Color.red;
    });

    GameManagerScript.hintButton.onClick.AddListener(() => {
      // Acts only while this puzzle's object is active, hints are allowed and a puzzle is open; it
      // also resets the hint use timer.
      if (gameObject.activeSelf) {
        if (HintButtonManagerScript.canHint) {
          if (GameManagerScript.isInPuzzle) {
            HintButtonManagerScript.curPuzzleUseTime = 0f;
            StartCoroutine(DoWinIEnumerator());
          }
        }
      }
    });
  }
  private void Update() {
    if (canCheck) {
      if (shouldCountTimeForClosePuzzle) {
        curClosePuzzleDelayTime += Time.deltaTime;
        if (curClosePuzzleDelayTime >= closePuzzleDelayTime) {
          canCheck = false;
          StartCoroutine(DoWinIEnumerator());
          // Pushes the timer far below the delay so it cannot reach it again soon.
          curClosePuzzleDelayTime = -1000f;
        }
      }
    }
  }
  private IEnumerator DoWinIEnumerator() {
    // Save state 6 guards the win; it is marked before the first yield, so a second start while
    // the first waits already sees it set.
    if (!SaveManagerScript.IsActivateState(6)) {
      SaveManagerScript.ActivateState(6, false);
      fireGameObject.SetActive(true);
      puzzleFerMinutDegreeHandleScript.secondTextMesh.color = Color.green;
      puzzleFerSecondDegreeHandleScript.secondTextMesh.color = Color.green;
      yield return new WaitForSeconds(4f);
      fireGameObject.SetActive(false);
      cakeState1GameObject.SetActive(false);
      cakeState2GameObject.SetActive(true);

      GameManagerScript.dialogManagerScript.DisplayDialog("ﻢﺸﺑ ﻪﺳﺭﺪﻣ ﻪﺑ ﻦﺘﻓﺭ ﻩﺩﺎﻣﺁ ﻭ ﻡﺭﺍﺩﺮﺑ ﻭﺭ ﮏﯿﮐ ﻩﺮﺘﻬﺑ ﻻﺎﺣ",
                                                   DialogManagerScript.DEFAULT_DIALOG_TIME);
      // Waits 0.05 s less than the dialog time so the second line appears just before the first
      // would time out.
      yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - 0.05f);
      GameManagerScript.dialogManagerScript.DisplayDialog("ﻢﻨﮐ ﻩﺩﺎﻣﺁ ﻮﻤﯿﺳﺭﺩ ﻪﻣﺎﻧﺮﺑ ﺪﯾﺎﺑ",
                                                   DialogManagerScript.DEFAULT_DIALOG_TIME);
      GameManagerScript.StartOrEndPuzzleFer(false);
    }
  }
  public void Checking() {
    if (canCheck) {
      if (puzzleFerSecondDegreeHandleScript.curSecond == 40 &&
          puzzleFerMinutDegreeHandleScript.curMinut == 20)
      {
        if (!puzzleFerMinutDegreeHandleScript.isInTouch &&
            !puzzleFerSecondDegreeHandleScript.isInTouch)
        {
          startSpriteGameObject.SetActive(true);
          shouldCountTimeForClosePuzzle = true;
          // Locks both handles so the accepted time cannot change while the close timer runs.
          puzzleFerSecondDegreeHandleScript.canChangeDegree = puzzleFerMinutDegreeHandleScript.canChangeDegree = false;
        } else {
          StartCoroutine(ErrorIEnumerator());
        }
      } else {
        StartCoroutine(ErrorIEnumerator());
      }
    }
  }
  private IEnumerator ErrorIEnumerator() {
    // Five blinks of 0.1 s on and 0.1 s off, about one second in all.
    for (int i = 0; i < 5; i++) {
      errorSpriteGameObject.gameObject.SetActive(true);
      yield return new WaitForSeconds(0.1f);
      errorSpriteGameObject.gameObject.SetActive(false);
      yield return new WaitForSeconds(0.1f);
    }
  }
}
