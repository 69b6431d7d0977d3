/*
 * Runs the last tooth-brushing step. After StartGetWater unlocks it, the player drags the glass
 * onto the tap to fill it, then onto the face to drink. Each phase is timed by how long the drag
 * stays over its target, and both share Level1ManagerScript's comb loading bar for progress. The
 * water sprite is kept one sorting order below the glass. Finishing the drink calls
 * combScript.StartComb, moves the face script to its brushed-tooth state and deactivates the
 * glass.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleBTHGlassScript : DraggableItemClass
{
    public GameObject waterGameObject;
    public SpriteRenderer waterSpriteRendererComponent;
    public Collider2D tapCollider2D;
    public Collider2D faceCollider2D;
    public PuzzleBTHCombScript combScript;
    public AudioSource fillGlassAudioSource;

    /// <summary>
    /// Seconds the glass must be held on the tap. curFillTime accumulates toward it and is not
    /// cleared when the glass leaves the tap, so time already held carries over.
    /// </summary>
    private float fillTime = 1;
    private float curFillTime;
    /// <summary>
    /// Seconds the glass must be held on the face, following the same accumulation rule as
    /// fillTime.
    /// </summary>
    private float drinkTime = 2;
    private float curDrinkTime;
    private bool getedWater;

    protected override void OnStart()
    {
        base.OnStart();

        // Locked until StartGetWater, which the toothbrush calls once brushing finishes.
        canDragAndTouch = false;
    }

    public void StartGetWater()
    {
        shouldSelectParticleGameObject.SetActive(true);
        canDragAndTouch = true;
    }

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 1)
        {
            // Keeps the water in the glass's layer at order minus one, so it draws just behind the
            // glass while dragged.
            waterSpriteRendererComponent.sortingLayerName = spriteRendererComponent.sortingLayerName;
            waterSpriteRendererComponent.sortingOrder = spriteRendererComponent.sortingOrder - 1;
        }
        else if (state == 2)
        {
            // Filling happens only while the water is still hidden. Once the water shows, this
            // branch is skipped and the face check below takes over.
            if (collider2DComponents[activeColliderIndex].IsTouching(tapCollider2D) && !waterGameObject.activeSelf)
            {
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive(true);
                if (!fillGlassAudioSource.isPlaying)
                {
                    fillGlassAudioSource.Play();
                }

                // Progress is pushed before this frame's delta is added, so the bar shows the time
                // reached at the previous call. Example: with fillTime 1, the branch completes on
                // the first call where the summed deltas reach 1 second.
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress(curFillTime, fillTime);
                curFillTime += Time.deltaTime;
                if (curFillTime >= fillTime)
                {
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress(0, fillTime);
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive(false);

                    waterGameObject.SetActive(true);
                }

                // Returns so the face check never runs in the same call as filling.
                return;
            }


            if (waterGameObject.activeSelf && collider2DComponents[activeColliderIndex].IsTouching(faceCollider2D))
            {
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive(true);

                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress(curDrinkTime, drinkTime);
                curDrinkTime += Time.deltaTime;
                if (curDrinkTime >= drinkTime)
                {
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress(0, drinkTime);
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive(false);

                    combScript.StartComb();
                    // Passes Ended to the base class's touch entry so the drag closes before the
                    // object is deactivated.
                    OnTouch(Vector3.zero, TouchPhase.Ended);
                    shouldSelectParticleGameObject.SetActive(false);
                    Level1ManagerScript.puzzleBTHFaceScript.GoBrushedToothState();
                    gameObject.SetActive(false);
                }

                return;
            }

            // When the glass is over neither target, the shared bar is hidden and both timers keep
            // their values.
            Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive(false);
        }
        else
        {
            Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive(false);

            waterSpriteRendererComponent.sortingLayerName = spriteRendererComponent.sortingLayerName;
            waterSpriteRendererComponent.sortingOrder = spriteRendererComponent.sortingOrder - 1;
        }
    }
}
