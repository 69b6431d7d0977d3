/*
 * The first tool of the face puzzle, locked until StartComb. Combing means holding its active
 * collider on the face for four seconds in total, and the progress drives the shared loading bar
 * and the face's hair animation stages. At four seconds it unlocks the attar, sends a touch-ended
 * call, shows the final face state and deactivates itself. Leaving the face, or any state other
 * than 1 and 2, hides the bar and stops the sound.
 */
using UnityEngine;

public class PuzzleBTHCombScript : DraggableItemClass {

    public Collider2D faceCollider2D;
    public PuzzleBTHAttarScript attarScript;
    public AudioSource audioSourceComponent;
    private float combTime = 4;
    /// <summary>
    /// Never reset when contact breaks, so time from separate strokes adds up.
    /// </summary>
    private float curCombTime;

    protected override void OnStart ()
    {
        base.OnStart ();
        canDragAndTouch = false;
    }
    void Update () {
	}
    public void StartComb(){
        canDragAndTouch = true;
        shouldSelectParticleGameObject.SetActive (true);
    }
    protected override void OnTouch (int state)
    {
        base.OnTouch (state);
        if (state == 1) {
        } else if (state == 2) {
            if (collider2DComponents[activeColliderIndex].IsTouching (faceCollider2D)) {
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (true);
                if (!audioSourceComponent.isPlaying) {
                    audioSourceComponent.Play ();
                }
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress (curCombTime, combTime);
                curCombTime += Time.deltaTime;
                // With combTime 4 the stage equals the whole seconds elapsed: 1.2 s gives 1, 2.7 s
                // gives 2 and 3.9 s gives 3, while stages 0 and 4 trigger no hair state.
                switch ((int)(curCombTime * 4 / combTime)) {
                case 1:
                    Level1ManagerScript.puzzleBTHFaceScript.GoHairState1 ();
                    break;
                case 2:
                    Level1ManagerScript.puzzleBTHFaceScript.GoHairState2 ();
                    break;
                case 3:
                    Level1ManagerScript.puzzleBTHFaceScript.GoHairState3 ();
                    break;
                }
                // Checked after the increment, so the comb finishes on the same frame that reaches
                // four seconds.
                if (curCombTime >= combTime) {
                    attarScript.StartAttar ();
                    OnTouch (Vector3.zero, TouchPhase.Ended);
                    shouldSelectParticleGameObject.SetActive (false);
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.SetProgress (0, combTime);
                    Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (false);
                    Level1ManagerScript.puzzleBTHFaceScript.GoFinalState ();
                    gameObject.SetActive (false);
                }
            } else {
                Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (false);
                audioSourceComponent.Stop ();
            }
        } else {
            Level1ManagerScript.puzzleBTHCombInnerLoadingScript.gameObject.SetActive (false);
            audioSourceComponent.Stop ();
        }
    }
}
