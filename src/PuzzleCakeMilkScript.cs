/*
 * Adds the milk. After the egg unlocks it, a state-2 overlap with the cake container hides the
 * milk's content sprite, sets the container to state 5 and moves the spoon to its cacao step. It
 * then ends the touch and locks the milk. Reset shows the content again and locks the milk.
 */
using UnityEngine;

public class PuzzleCakeMilkScript : DraggableItemClass
{
    public PuzzleCakeSpoonScript spoonScript;
    public SpriteRenderer contentSpriteRenderer;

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
            FixContentSortingLayerAndOrder();
        }
        else if (state == 2)
        {
            if (collider2DComponents[activeColliderIndex].IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
            {
                contentSpriteRenderer.gameObject.SetActive(false);
                Level1ManagerScript.puzzleCakeContainerScript.SetState(5);
                spoonScript.StartStep2();
                // Ends the touch through the base class after the spoon is switched, then locks
                // the milk.
                OnTouch(Vector3.zero, TouchPhase.Ended);

                canDragAndTouch = false;
            }
        }
        else
        {
            FixContentSortingLayerAndOrder();
        }
    }

    /// <summary>
    /// Keeps the content in the bottle's sorting layer at one order above it, refreshed at pickup
    /// and at release.
    /// </summary>
    private void FixContentSortingLayerAndOrder()
    {
        contentSpriteRenderer.sortingLayerName = spriteRendererComponent.sortingLayerName;
        contentSpriteRenderer.sortingOrder = spriteRendererComponent.sortingOrder + 1;
    }

    public void Reset()
    {
        contentSpriteRenderer.gameObject.SetActive(true);
        canDragAndTouch = false;
    }
}
