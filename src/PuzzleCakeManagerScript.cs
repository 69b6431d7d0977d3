/*
 * Wires the cake puzzle to the global buttons. The hint button solves the puzzle at once when
 * hints are allowed and save state 5 is not yet set. The exit button walks the reference chain
 * from the ard item through sugar, egg, milk, spoon and mixer, resetting each one. It then clears
 * the container back to state 0 so the puzzle can be replayed from the start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuzzleCakeManagerScript : MonoBehaviour
{
    public PuzzleCakeArdScript puzleCakeAradScript;

	// Use this for initialization
	void Start ()
    {
        GameManagerScript.hintButton.onClick.AddListener(() =>
        {
            if (HintButtonManagerScript.canHint && !SaveManagerScript.IsActivateState(5))
            {
                HintButtonManagerScript.curPuzzleUseTime = 0;

                SaveManagerScript.ActivateState(5);
                GameManagerScript.StartOrEndPuzzleCake(false);
            }
        });

        GameManagerScript.puzzleExitButton.onClick.AddListener(() =>
        {
            // Each of these Reset calls locks its item, except the spoon's, which unlocks it for
            // the first step.
            puzleCakeAradScript.Reset();
            puzleCakeAradScript.sugarScript.Reset();
            puzleCakeAradScript.sugarScript.eggScript.Reset();
            puzleCakeAradScript.sugarScript.eggScript.milkScript.Reset();
            puzleCakeAradScript.sugarScript.eggScript.milkScript.spoonScript.Reset();
            puzleCakeAradScript.sugarScript.eggScript.milkScript.spoonScript.mixerScript.Reset();

            Level1ManagerScript.puzzleCakeContainerScript.SetState(0);
        });
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
