/*
 * Cracks the egg into the cake. After the sugar unlocks it, a state-2 call that touches the
 * container sets the container to state 4, swaps in the broken sprite, unlocks the milk, ends the
 * touch and locks the egg. The starting sprite is captured in OnStart so Reset can restore it.
 */
using UnityEngine;

public class PuzzleCakeEggScript : DraggableItemClass
{
    public PuzzleCakeMilkScript milkScript;
    public Sprite brokenSprite;

    private Sprite firstEggSprite;

    protected override void OnStart()
    {
        base.OnStart();

        canDragAndTouch = false;

        // This capture must run before any swap to brokenSprite, or Reset would restore the broken
        // sprite.
        firstEggSprite = spriteRendererComponent.sprite;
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

        }
        else if (state == 2)
        {
            if (collider2DComponents[activeColliderIndex].IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
            {
                Level1ManagerScript.puzzleCakeContainerScript.SetState(4);
                spriteRendererComponent.sprite = brokenSprite;
                milkScript.StartUse();
                OnTouch(Vector3.zero, TouchPhase.Ended);

                canDragAndTouch = false;
            }
        }
        else
        {

        }
    }

    public void Reset()
    {
        spriteRendererComponent.sprite = firstEggSprite;
        canDragAndTouch = false;
    }
}
