/*
 * Handles the final cake step. Once the spoon unlocks it, the mixer must be held over the cake
 * container for mixTime seconds. While it overlaps, the progress bar and sound run and the
 * container shows state 7. Reaching the time switches the container to state 8, ends the touch,
 * locks the mixer and schedules EndingThePuzzle half a second later. That call marks save state 5
 * and closes the puzzle.
 */
using UnityEngine;

public class PuzzleCakeMixerScript : DraggableItemClass
{
    public AudioSource useAudioSource;
    public PuzzleInnerLoadingProgressBarScript puzzleCakeLoadingProgressBar;

    private float mixTime = 2;
    private float curMixTime;

    // Use this for initialization
    protected override void OnStart()
    {
        base.OnStart();

        canDragAndTouch = false;
    }

    public void StartUse()
    {
        canDragAndTouch = true;
    }

    public void Reset()
    {
        curMixTime = 0;
        canDragAndTouch = false;
    }

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 1)
        {
            // Tilts the mixer around X by -25 degrees while held. Other states straighten it
            // again.
            transform.rotation = Quaternion.Euler(-25, 0, 0);
        }
        else if (state == 2)
        {
            if (collider2DComponents[activeColliderIndex].IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
            {
                // The bar shows the time before this frame's delta is added. Time already mixed is
                // kept if the mixer leaves the container.
                puzzleCakeLoadingProgressBar.SetProgress(curMixTime, mixTime);
                puzzleCakeLoadingProgressBar.gameObject.SetActive(true);
                if (!useAudioSource.isPlaying)
                {
                    useAudioSource.Play();
                }

                Level1ManagerScript.puzzleCakeContainerScript.SetState(7);
                curMixTime += Time.deltaTime;
                if (curMixTime >= mixTime)
                {
                    Level1ManagerScript.puzzleCakeContainerScript.SetState(8);
                    OnTouch(Vector3.zero, TouchPhase.Ended);

                    canDragAndTouch = false;

                    Invoke("EndingThePuzzle", 0.5f);
                    // Drops the timer to -10, so any further state-2 call in the half second
                    // before the ending would need 12 more seconds to reach mixTime. Reset sets
                    // the timer back to 0.
                    curMixTime = -10;
                }
            }
            else
            {
                useAudioSource.Stop();
                puzzleCakeLoadingProgressBar.gameObject.SetActive(false);
            }
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            puzzleCakeLoadingProgressBar.gameObject.SetActive(false);
            useAudioSource.Stop();
        }
    }

    public void EndingThePuzzle()
    {
        SaveManagerScript.ActivateState(5);
        GameManagerScript.StartOrEndPuzzleCake(false);
    }
}
