/*
 * Decides when the audio device puzzle is solved, shows the best-score object and, after a delay,
 * loads the end video level. Update runs CheckForEndPuzzle until isPuzzleEnd is set, either by
 * that check or by the hint button. It then counts 1.5 seconds before loading the level and
 * closing the puzzle.
 */
using UnityEngine;
public class PuzzleAudioDeviceManagerScript : MonoBehaviour
{
    public PuzzleAudioDeviceItemScript[] puzzleDeviceDeviceScripts;
    public GameObject bestScoreGameObject;
    public GameObject bestScore2GameObject;
    public static bool isPuzzleEnd = false;
    private float curClosePuzzleDelay = 0;
    private float closePuzzleDelay = 1.5f;
    void Start()
    {
        isPuzzleEnd = false;
        GameManagerScript.hintButton.onClick.AddListener(delegate
        {
            if (gameObject.activeSelf && HintButtonManagerScript.canHint)
            {
                isPuzzleEnd = true;
                bestScoreGameObject.SetActive(true);
            }
        });
    }

    void Update()
    {
        if (!isPuzzleEnd)
        {
            CheckForEndPuzzle();
            if (isPuzzleEnd)
            {
                bestScoreGameObject.SetActive(true);
            }
        }
        else
        {
            curClosePuzzleDelay += Time.deltaTime;
            if (curClosePuzzleDelay >= closePuzzleDelay)
            {
                LoadingLevelManagerScript.LoadLevel("EndVideoLevel");
                GameManagerScript.StartOrEndPuzzleAudioDevice(false);

                // Setting -10 means 11.5 more seconds must pass before this branch could fire
                // again.
                curClosePuzzleDelay = -10;
            }
        }
    }
    private void CheckForEndPuzzle()
    {
        for (int i = 0; i < puzzleDeviceDeviceScripts.Length; i++)
        {
            if (puzzleDeviceDeviceScripts [i].lastTouchedDevicePlaceScript!=null)
            {
                // && binds tighter than ||, so a piece fails when its slot ID differs or its z
                // angle lies strictly between 10 and 350. For example, 355 or 8 degrees counts as
                // upright, but 90 does not.
                if (puzzleDeviceDeviceScripts[i].itemID != puzzleDeviceDeviceScripts[i].lastTouchedDevicePlaceScript.itemID || puzzleDeviceDeviceScripts[i].gameObject.transform.rotation.eulerAngles.z > 10 && puzzleDeviceDeviceScripts[i].gameObject.transform.rotation.eulerAngles.z < 350)
                {
                    return;
                }
            }
            else
            {
                // Any piece not in a slot ends the check early and leaves the puzzle open.
                return;
            }
        }
        isPuzzleEnd = true;
    }
}
