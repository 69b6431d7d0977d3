/*
 * Registers a hint-button listener. While this object is active and hints are allowed, the
 * listener resets the puzzle use time and ends the cake puzzle half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuzzleCakeHintManagerScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameManagerScript.hintButton.onClick.AddListener(() =>
        {
            if (gameObject.activeSelf && HintButtonManagerScript.canHint)
            {
                HintButtonManagerScript.curPuzzleUseTime = 0;

                Invoke("EndingThePuzzle", 0.5f);
            }
        });
    }

    public void EndingThePuzzle()
    {
        // Guarded by save state 5, so a delayed call does nothing once the puzzle is already
        // marked solved.
        if(!SaveManagerScript.IsActivateState(5))
        {
            SaveManagerScript.ActivateState(5);
            GameManagerScript.StartOrEndPuzzleCake(false);
        }
    }
}
