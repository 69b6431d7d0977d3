/*
 * Lets the toothpaste be held against the toothbrush collider for pasteTime seconds once
 * StartForPushPaste unlocks it after the brush is placed. The timer advances by the frame delta
 * only while the two touch, driving the toothbrush loading bar and the use sound. When the total
 * reaches 2 seconds, the brush is switched to its washing mode and the paste deactivates itself.
 */
using UnityEngine;

public class PuzzleBTHToothPasteScript : DraggableItemClass
{
    public PuzzleBTHToothBrushScript toothBrushScript;
    public Collider2D toothBrushCollider2D;
    public AudioSource useAudioSource;

    /// <summary>
    /// curPasteTime is not reset when contact is lost, so partial pasting carries over between
    /// drags.
    /// </summary>
    private float pasteTime = 2;
    private float curPasteTime;

    protected override void OnStart()
    {
        base.OnStart();

        canDragAndTouch = false;
    }

    public void StartForPushPaste()
    {
        canDragAndTouch = true;

        shouldSelectParticleGameObject.SetActive(true);
    }

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 1)
        {
            // Tilts the tube to 108 degrees while state 1 holds. Any state other than 1 or 2 puts
            // it back to 0.
            transform.rotation = Quaternion.Euler(0, 0, 108);
        }
        else if (state == 2)
        {
            if (collider2DComponents[activeColliderIndex].IsTouching(toothBrushCollider2D))
            {
                Level1ManagerScript.puzzleBTHToothBrushInnerLoadingScript.gameObject.SetActive(true);
                if (!useAudioSource.isPlaying)
                {
                    useAudioSource.Play();
                }

                Level1ManagerScript.puzzleBTHToothBrushInnerLoadingScript.SetProgress(curPasteTime, pasteTime);
                curPasteTime += Time.deltaTime;
                if (curPasteTime >= pasteTime)
                {
                    toothBrushScript.StartForWashTooth();
                    // Passes Ended to the base class's touch entry before the object is disabled.
                    OnTouch(Vector3.zero, TouchPhase.Ended);
                    shouldSelectParticleGameObject.SetActive(false);

                    Level1ManagerScript.puzzleBTHToothBrushInnerLoadingScript.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }
            }
            else
            {
                useAudioSource.Stop();

                Level1ManagerScript.puzzleBTHToothBrushInnerLoadingScript.gameObject.SetActive(false);
            }
        }
        else
        {
            Level1ManagerScript.puzzleBTHToothBrushInnerLoadingScript.gameObject.SetActive(false);
            useAudioSource.Stop();

            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

}
