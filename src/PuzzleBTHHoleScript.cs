/*
 * Handles an item that StartCanUse unlocks and that must then be held against the face for
 * washingTime seconds. Each held call advances the timer by the frame delta, drives the hole
 * loading bar and keeps the use sound playing. On completion it unlocks the toothbrush for paste,
 * switches the face to its wash state and deactivates itself.
 */
using UnityEngine;

public class PuzzleBTHHoleScript : DraggableItemClass
{
    public Collider2D faceCollider2D;
    public PuzzleBTHToothBrushScript toothBrushScript;
    public AudioSource useAudioSource;

    /// <summary>
    /// Seconds of contact needed. curWashingTime keeps its value when contact breaks, so washing
    /// resumes rather than restarts.
    /// </summary>
    private float washingTime = 3.5f;
    private float curWashingTime;

    protected override void OnStart()
    {
        base.OnStart();

        canDragAndTouch = false;
    }

    public void StartCanUse()
    {
        canDragAndTouch = true;

        shouldSelectParticleGameObject.SetActive(true);
    }

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 2)
        {
            if (collider2DComponents[activeColliderIndex].IsTouching(faceCollider2D))
            {
                Level1ManagerScript.puzzleBTHHoleInnerLoadingScript.gameObject.SetActive(true);
                if (!useAudioSource.isPlaying)
                {
                    useAudioSource.Play();
                }

                Level1ManagerScript.puzzleBTHHoleInnerLoadingScript.SetProgress(curWashingTime, washingTime);
                curWashingTime += Time.deltaTime;
                if (curWashingTime >= washingTime)
                {
                    toothBrushScript.StartForCatchToothPaste();
                    // Passes Ended to the base class's touch entry before the object is disabled,
                    // so the drag does not stay open.
                    OnTouch(Vector3.zero, TouchPhase.Ended);

                    Level1ManagerScript.puzzleBTHHoleInnerLoadingScript.SetProgress(0, washingTime);
                    Level1ManagerScript.puzzleBTHHoleInnerLoadingScript.gameObject.SetActive(false);

                    Level1ManagerScript.puzzleBTHFaceScript.GoWashState();
                    
                    gameObject.SetActive(false);
                }
            }
            else
            {
                // When the item is off the face, the sound stops and the bar hides, but the
                // accumulated time is kept.
                useAudioSource.Stop();

                Level1ManagerScript.puzzleBTHHoleInnerLoadingScript.gameObject.SetActive(false);
            }
        }
        else if (state == 3)
        {
            useAudioSource.Stop();

            Level1ManagerScript.puzzleBTHHoleInnerLoadingScript.gameObject.SetActive(false);
        }
    }
}
