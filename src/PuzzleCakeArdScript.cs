/*
 * Handles the first ingredient after the spoon's oil. Once StartUse unlocks it, dragging it onto
 * the shared cake container sets the container to state 2, hides the item's content sprite, ends
 * the touch, locks the item and unlocks the sugar. Reset shows the content again and locks the
 * item for a replay.
 */
using UnityEngine;

public class PuzzleCakeArdScript : DraggableItemClass
{
    public SpriteRenderer contentSpriteRendererComponent;
    public PuzzleCakeSugarScript sugarScript;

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
            // Copied from the item's renderer at these states, so the content stays in the same
            // layer at order plus one and draws above the item.
            FixContentSortingLayerAndOrder();
        }
        else if (state == 2)
        {
            // Success fires on the first state-2 call that overlaps the container. There is no
            // hold timer.
            if (collider2DComponents[activeColliderIndex].IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
            {
                Level1ManagerScript.puzzleCakeContainerScript.SetState(2);
                contentSpriteRendererComponent.gameObject.SetActive(false);
                OnTouch(Vector3.zero, TouchPhase.Ended);

                canDragAndTouch = false;
                sugarScript.StartUse();
            }
        }
        else
        {
            FixContentSortingLayerAndOrder();
        }
    }

    private void FixContentSortingLayerAndOrder()
    {
        contentSpriteRendererComponent.sortingLayerName = spriteRendererComponent.sortingLayerName;
        contentSpriteRendererComponent.sortingOrder = spriteRendererComponent.sortingOrder + 1;
    }

    public void Reset()
    {
        contentSpriteRendererComponent.gameObject.SetActive(true);
        canDragAndTouch = false;
    }
}
