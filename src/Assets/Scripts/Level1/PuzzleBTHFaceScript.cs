/*
 * The face in the face puzzle. Its Go methods set animator flags to true one way, and none of them
 * clears a flag. StartWaitForFirstWashing shows the highlight and arms the face. The first touch
 * after that hides the highlight, disarms it and calls StartCanUse on the hole script, while other
 * touches run only the base handling.
 */
using UnityEngine;

public class PuzzleBTHFaceScript : TouchableClass {
    public Animator faceAnimator;
    public GameObject shouldSelectParticleGameObject;
    public PuzzleBTHHoleScript holeScript;

    /// <summary>
    /// Armed by StartWaitForFirstWashing and cleared by the next touch, so StartCanUse runs once
    /// per arming.
    /// </summary>
    private bool isWaitForFirstWashing;

    void Start () {
	}

	void Update () {
	}
    public void StartWaitForFirstWashing(){
        shouldSelectParticleGameObject.SetActive (true);
        isWaitForFirstWashing = true;
    }
    public override void OnTouch (Vector3 touchPosition, TouchPhase touchPhase)
    {
        base.OnTouch (touchPosition, touchPhase);
        if (isWaitForFirstWashing) {
            shouldSelectParticleGameObject.SetActive (false);
            isWaitForFirstWashing = false;
            holeScript.StartCanUse ();
        }
    }
    public void GoWashState(){
        faceAnimator.SetBool ("FaceWashed", true);
    }
    public void GoBrushToothState(){
        faceAnimator.SetBool ("IsInBrushTooth", true);
    }
    public void GoBrushedToothState(){
        faceAnimator.SetBool ("ToothBrushed", true);
    }
    public void GoHairState1(){
        faceAnimator.SetBool ("HairIsInState1", true);
    }
    public void GoHairState2(){
        faceAnimator.SetBool ("HairIsInState2", true);
    }
    public void GoHairState3(){
        faceAnimator.SetBool ("HairIsInState3", true);
    }
    public void GoFinalState(){
        faceAnimator.SetBool ("IsFinal", true);
    }
}
