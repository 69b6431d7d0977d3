/*
 * The second tool of the face puzzle, undraggable until the comb calls StartAttar. While it is
 * dragged with its active collider on the face, it plays its sound and fills the shared progress
 * bar for one second of contact. Once that time is used up it stops the sound and sets
 * audioSourceIsPlayed. Update then sends a touch-ended call, hides the item and its highlight,
 * shows a dialog and schedules DoWin two seconds later; DoWin activates saved state 2 and moves
 * the camera.
 */
using UnityEngine;

public class PuzzleBTHAttarScript : DraggableItemClass {
    public Collider2D faceCollider2D;
    public AudioSource useAudioSource;
    /// <summary>
    /// Seconds of face contact needed; curAttarTime is never reset, so contact from separate
    /// strokes adds up.
    /// </summary>
    private float attarTime=1;
    private float curAttarTime;
    private bool audioSourceIsPlayed;
    private bool invoked;

    protected override void OnStart ()
    {
        base.OnStart ();
        canDragAndTouch = false;
    }

    void Update()
    {
        // useAudioSource was stopped when the time ran out, so this fires on the first Update
        // after that.
        if (audioSourceIsPlayed && !useAudioSource.isPlaying) {
            OnTouch (Vector3.zero, TouchPhase.Ended);
            shouldSelectParticleGameObject.SetActive (false);
            gameObject.SetActive (false);
            // invoked keeps the dialog and DoWin from being scheduled twice.
            if (!invoked) {
                GameManagerScript.dialogManagerScript.DisplayDialog ("ﻩﺮﺒﺧ ﻪﭼ ﻢﻨﯿﺒﺑ ﻪﻧﺎﺧﺰﭙﺷﺁ ﻪﺑ ﻡﺮﺑ ﺪﯾﺎﺑ ﻻﺎﺣ", DialogManagerScript.DEFAULT_DIALOG_TIME);
                Invoke ("DoWin", 2);
                invoked = true;
            }
        }
    }
    private void DoWin ()
    {
        SaveManagerScript.ActivateState (2, false);
        GameManagerScript.cameraScript.GoToHalAndKitchen ();
    }
    public void StartAttar ()
    {
        canDragAndTouch = true;
        shouldSelectParticleGameObject.SetActive (true);
    }
    protected override void OnTouch (int state)
    {
        base.OnTouch (state);
        if (state == 2) {
            // Tests the collider that DraggableItemClass enabled for the held state.
            if (collider2DComponents[activeColliderIndex].IsTouching (faceCollider2D)) {
                if (curAttarTime <= attarTime) {
                    if (!useAudioSource.isPlaying) {
                        useAudioSource.Play ();
                    }
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (true);
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress (curAttarTime, attarTime);
                    curAttarTime += Time.deltaTime;
                } else {
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (false);
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress (0, attarTime);
                    useAudioSource.Stop ();
                    audioSourceIsPlayed = true;
                }
            } else {
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (false);
            }
        } else if (state == 3) {
            Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (false);
        }
    }
}
