/*
 * Runs two hint cooldowns: 120 s while a puzzle is open or the camera is in STATE_PUZZLE_OLOOM,
 * and 60 s elsewhere. Only the active timer advances. It stops at its limit, sets canHint to true
 * there, and drives onImage.fillAmount; for example, 30 s into the 60 s timer fills half. The hint
 * button is shown only in the puzzle case.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintButtonManagerScript : MonoBehaviour {
    public Image onImage;

    private float publicUseTime = 60;
    private float puzzleUseTime = 120;

    public static float curPublicUseTime = 0;
    /// <summary>
    /// Public and static, so other scripts can read canHint or restart a timer by setting it back
    /// to 0.
    /// </summary>
    public static float curPuzzleUseTime;
    public static bool canHint;

    private void Update() {
        if (GameManagerScript.isInPuzzle || GameManagerScript.cameraScript.curState == CameraScript.STATE_PUZZLE_OLOOM) {
            if (!GameManagerScript.hintButton.gameObject.activeSelf) {
                GameManagerScript.hintButton.gameObject.SetActive(true);
            }

            if (curPuzzleUseTime < puzzleUseTime) {
                canHint = false;
                curPuzzleUseTime += Time.deltaTime;
            } else {
                canHint = true;
                curPuzzleUseTime = puzzleUseTime;
            }

            onImage.fillAmount = curPuzzleUseTime / puzzleUseTime;
        } else {
            if (GameManagerScript.hintButton.gameObject.activeSelf) {
                GameManagerScript.hintButton.gameObject.SetActive(false);
            }

            if (curPublicUseTime < publicUseTime) {
                canHint = false;
                curPublicUseTime += Time.deltaTime;
            } else {
                canHint = true;
                curPublicUseTime = publicUseTime;
            }

            onImage.fillAmount = curPublicUseTime / publicUseTime;
        }
    }
}
