/*
 * Moves the toothbrush through two modes chosen by isNowSholdWashing. In the first mode, unlocked
 * by the hole item, the brush is dragged onto a place hint, and releasing it there snaps it into
 * place and unlocks the toothpaste. The toothpaste then calls StartForWashTooth, which swaps in
 * the pasted sprite and switches to the second mode. In that mode, holding the brush on the face
 * for washTime seconds fills the brushing bar and finally unlocks the glass. Both modes share one
 * state-based OnTouch that branches on the mode flag in every state.
 */
using UnityEngine;

public class PuzzleBTHToothBrushScript : DraggableItemClass
{
    public Collider2D placeHintCollider2D;
    public Collider2D faceCollider2D;
    public PuzzleBTHToothPasteScript toothPasteScript;
    public SpriteRenderer placeHintSpriteRenderer;
    public Sprite withPasteSprite;
    public PuzzleBTHGlassScript glassScript;
    public AudioSource audioSourceComponent;
    public AudioSource pickUpAudioSourceComponent;

    /// <summary>
    /// Seconds on the face needed to finish brushing. curWashTime keeps its value when contact
    /// breaks.
    /// </summary>
    private float washTime = 3;
    private float curWashTime;

    /// <summary>
    /// Recomputed on every state-2 call in placement mode from the current hint overlap, so its
    /// value at release decides whether the brush snaps in.
    /// </summary>
    private bool isInCorrectPlace;

    private bool isNowSholdWashing;

    protected override void OnStart()
    {
        base.OnStart();

        canDragAndTouch = false;

        // The place hint stays hidden until the brush is picked up in placement mode.
        placeHintCollider2D.gameObject.SetActive(false);
    }

    public void StartForCatchToothPaste()
    {
        canDragAndTouch = true;
        shouldSelectParticleGameObject.SetActive(true);
    }

    public void StartForWashTooth()
    {
        isNowSholdWashing = true;
        canDragAndTouch = true;
        shouldSelectParticleGameObject.SetActive(true);

        // Hands the pasted sprite and current position to the base class's SetFirstSprite and
        // SetFirstPosition and shows the new sprite right away, before the face moves to its
        // brushing state.
        SetFirstSprite(withPasteSprite);
        SetFirstPosition(transform.position);
        spriteRendererComponent.sprite = withPasteSprite;

        Level1ManagerScript.puzzleBTHFaceScript.GoBrushToothState();
    }

    protected override void OnTouch(int state)
    {
        base.OnTouch(state);

        if (state == 1)
        {
            if (!isNowSholdWashing)
            {
                // In placement mode the brush tilts to -75 degrees, reveals the hint and plays the
                // pickup sound. In washing mode it tilts to 50 degrees instead.
                transform.rotation = Quaternion.Euler(0, 0, -75);
                placeHintCollider2D.gameObject.SetActive(true);
                pickUpAudioSourceComponent.Play();
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, 50);
            }
        }
        else if (state == 2)
        {
            if (!isNowSholdWashing)
            {
                if (collider2DComponents[activeColliderIndex].IsTouching(placeHintCollider2D))
                {
                    // Tints the hint while the brush overlaps it and records the placement. Off
                    // the hint, the colour goes back to plain white at the same 0.47 alpha.
                    placeHintSpriteRenderer.color = new Color(0.231f, 0.866f, 0.258f, 0.47f);

                    isInCorrectPlace = true;
                }
                else
                {
                    placeHintSpriteRenderer.color = new Color(1, 1, 1, 0.47f);

                    isInCorrectPlace = false;
                }
            }
            else
            {
                if (collider2DComponents[activeColliderIndex].IsTouching(faceCollider2D))
                {
                    Level1ManagerScript.puzzleBTHToothBrushingInnerLoadingScript.gameObject.SetActive(true);

                    if (!audioSourceComponent.isPlaying)
                    {
                        audioSourceComponent.Play();
                    }

                    Level1ManagerScript.puzzleBTHToothBrushingInnerLoadingScript.SetProgress(curWashTime, washTime);
                    curWashTime += Time.deltaTime;
                    if (curWashTime >= washTime)
                    {
                        // Once brushing is done, this unlocks the glass, ends the touch through
                        // the base class, hides the particle, resets and hides the bar, and then
                        // disables the brush.
                        glassScript.StartGetWater();
                        OnTouch(Vector3.zero, TouchPhase.Ended);
                        shouldSelectParticleGameObject.SetActive(false);

                        Level1ManagerScript.puzzleBTHToothBrushingInnerLoadingScript.SetProgress(0, washTime);
                        Level1ManagerScript.puzzleBTHToothBrushingInnerLoadingScript.gameObject.SetActive(false);
                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    audioSourceComponent.Stop();

                    Level1ManagerScript.puzzleBTHToothBrushingInnerLoadingScript.gameObject.SetActive(false);
                }
            }
        }
        else if (state == 3)
        {
            audioSourceComponent.Stop();
            Level1ManagerScript.puzzleBTHToothBrushingInnerLoadingScript.gameObject.SetActive(false);

            // Also hides the paste loading bar, which the toothpaste fills while it touches this
            // brush.
            Level1ManagerScript.puzzleBTHToothBrushInnerLoadingScript.gameObject.SetActive(false);

            if (!isNowSholdWashing)
            {
                if (isInCorrectPlace)
                {
                    // Snaps the brush onto the hint and locks it, so the toothpaste step can use
                    // it in place.
                    transform.position = placeHintSpriteRenderer.transform.position;

                    canDragAndTouch = false;
                    shouldSelectParticleGameObject.SetActive(false);

                    toothPasteScript.StartForPushPaste();
                }
                else
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }

                placeHintCollider2D.gameObject.SetActive(false);
            }
            else
            {
                // In washing mode the brush rests at -75 degrees after release.
                transform.rotation = Quaternion.Euler(0, 0, -75);
            }
        }
    }
}
