/*
 * Performs the spoon's two scoops in the cake puzzle, chosen by step. Step 1 is not locked by
 * OnStart. In it, touching the oil catches it, playing the pickup animation and showing an oil
 * sprite on the spoon. Touching the cake container then drops the oil, sets container state 1 and
 * unlocks the ard. The milk later calls StartStep2, which repeats the same catch-then-drop
 * sequence with cacao, ending in container state 6 and unlocking the mixer. Overlap is checked on
 * containerCollider2D rather than the active drag collider, and each state-2 call does at most one
 * action before returning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleCakeSpoonScript : DraggableItemClass
{
    public PuzzleCakeMixerScript mixerScript;
    public SpriteRenderer oilInContainerSpriteRenderer;
    public PuzzleCakeArdScript cakeArdScript;
    public SpriteRenderer cacaoInContainerSpriteRenderer;
    public Animator animatorComponent;
    public Collider2D containerCollider2D;
    public Collider2D oilCollider2D;
    public Collider2D cacaoCollider2D;

    /// <summary>
    /// Catch and drop flags for each ingredient. A drop is checked only after its catch, and Reset
    /// clears both flags.
    /// </summary>
    private bool oilCatched;
    private bool oilIsInContainer;

    private bool cacaoCatched;
    private bool cacaoIsInContainer;

    /// <summary>
    /// True between pickup and release, so the pickup coroutine knows which rotation to restore
    /// when it ends.
    /// </summary>
    private bool isInTouching;

    private int step = 1;
    /// <summary>
    /// Hash of the pickup state's name, compared with the animator's current state to detect when
    /// the pickup animation is over.
    /// </summary>
    private int pickupAnimationStateNameHash = Animator.StringToHash("PuzzleCakeSpoonPickupAnimationState");

    // Use this for initialization
    protected override void OnStart()
    {
        // Unlike the other cake items, the spoon does not lock itself here, since it performs the
        // first step.
        base.OnStart();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartStep2()
    {
        canDragAndTouch = true;
        step = 2;
    }

    public void Reset()
    {
        oilCatched = false;
        oilIsInContainer = false;

        cacaoCatched = false;
        cacaoIsInContainer = false;

        // Left unlocked because the spoon restarts the puzzle at step 1.
        canDragAndTouch = true;
        step = 1;

        oilInContainerSpriteRenderer.gameObject.SetActive(false);
        cacaoInContainerSpriteRenderer.gameObject.SetActive(false);
    }

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 1)
        {
            transform.rotation = Quaternion.Euler(0, 0, -25);
            FixContainerSpritesSortingLayerAndOrder();
            isInTouching = true;

            // Enlarges the spoon to 1.2 while held. State 3 returns it to 1.
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else if (state == 2)
        {
            if (step == 1)
            {
                if (!oilCatched)
                {
                    if (containerCollider2D.IsTouching(oilCollider2D))
                    {
                        StartPickUpAnimation();

                        oilInContainerSpriteRenderer.gameObject.SetActive(true);
                        oilCatched = true;
                    }

                    // Returns after the catch check, so the same call cannot also drop the oil
                    // into the container.
                    return;
                }

                if (!oilIsInContainer)
                {
                    if (containerCollider2D.IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
                    {
                        oilInContainerSpriteRenderer.gameObject.SetActive(false);
                        Level1ManagerScript.puzzleCakeContainerScript.SetState(1);
                        oilIsInContainer = true;

                        cakeArdScript.StartUse();
                        // Ends the touch through the base class, then locks the spoon until
                        // StartStep2.
                        OnTouch(Vector3.zero, TouchPhase.Ended);

                        canDragAndTouch = false;
                    }

                    return;
                }
            }
            else if (step == 2)
            {
                if (!cacaoCatched)
                {
                    if (containerCollider2D.IsTouching(cacaoCollider2D) && !cacaoCatched)
                    {
                        StartPickUpAnimation();

                        cacaoCatched = true;
                        cacaoInContainerSpriteRenderer.gameObject.SetActive(true);
                    }

                    return;
                }

                if (!cacaoIsInContainer)
                {
                    if (containerCollider2D.IsTouching(Level1ManagerScript.puzzleCakeContainerCollider2D))
                    {
                        Level1ManagerScript.puzzleCakeContainerScript.SetState(6);
                        cacaoIsInContainer = true;
                        cacaoInContainerSpriteRenderer.gameObject.SetActive(false);

                        mixerScript.StartUse();
                        OnTouch(Vector3.zero, TouchPhase.Ended);

                        canDragAndTouch = false;
                    }

                    return;
                }
            }
        }
        else if (state == 3)
        {
            // Undoes the pickup scale, rotation and touching flag, then re-syncs the scoop
            // sprites' sorting.
            transform.localScale = new Vector3(1, 1, 1);
            isInTouching = false;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            FixContainerSpritesSortingLayerAndOrder();
        }
    }

    private void FixContainerSpritesSortingLayerAndOrder()
    {
        // Both scoop sprites use the spoon's layer at order plus one, so whichever one is shown
        // draws above the spoon.
        cacaoInContainerSpriteRenderer.sortingLayerName = oilInContainerSpriteRenderer.sortingLayerName = spriteRendererComponent.sortingLayerName;
        oilInContainerSpriteRenderer.sortingOrder = cacaoInContainerSpriteRenderer.sortingOrder = spriteRendererComponent.sortingOrder + 1;
    }

    private void StartPickUpAnimation()
    {
        // The animator is enabled only for the pickup. The coroutine disables it again once the
        // animation is over.
        animatorComponent.enabled = true;
        animatorComponent.SetTrigger("PickupAnimationTrigger");

        CheckForDisableAnimator();
    }

    private void CheckForDisableAnimator()
    {
        StartCoroutine(CheckForDisableAnimatorIEnumerator());
    }

    private IEnumerator CheckForDisableAnimatorIEnumerator()
    {
        // Waits briefly so the trigger can move the animator into the pickup state before polling
        // starts.
        yield return new WaitForSeconds(0.1f);

        while (animatorComponent.enabled)
        {
            // Disables the animator once it has left the pickup state and is not mid-transition.
            // The loop then exits on its next check.
            if (animatorComponent.GetCurrentAnimatorStateInfo(0).shortNameHash != pickupAnimationStateNameHash && !animatorComponent.IsInTransition(0))
            {
                animatorComponent.enabled = false;
            }

            yield return null;
        }

        // Restores the tilt that matches whether the spoon is still held.
        if (isInTouching)
        {
            transform.rotation = Quaternion.Euler(0, 0, -25);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
