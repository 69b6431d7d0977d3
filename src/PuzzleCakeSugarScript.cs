/*
 * Pours sugar into the cake. After the ard unlocks it, the first state-2 call that overlaps the
 * cake container plays the use sound, sets container state 3, unlocks the egg, ends the touch and
 * locks the sugar. Reset only locks it again.
 */
using UnityEngine;

public class PuzzleCakeSugarScript : DraggableItemClass
{
    public AudioSource useAudioSource;
    public PuzzleCakeEggScript eggScript;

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

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 1)
        {
            // Tilts the sugar to 30 degrees locally while held. State 3 sets it back to 0.
            transform.localRotation = Quaternion.Euler(0, 0, 30);
        }
        else if (state == 2)
        {
            if (collider2DComponents[activeColliderIndex].IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
            {
                useAudioSource.Play();
                Level1ManagerScript.puzzleCakeContainerScript.SetState(3);
                eggScript.StartUse();
                OnTouch(Vector3.zero, TouchPhase.Ended);

                canDragAndTouch = false;
            }
        }
        else if (state == 3)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void Reset()
    {
        canDragAndTouch = false;
    }
}
