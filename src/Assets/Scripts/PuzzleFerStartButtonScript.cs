/*
 * On the first frame of a touch, asks the clock puzzle manager to check the handles and plays the
 * button sound.
 */
using UnityEngine;

public class PuzzleFerStartButtonScript : TouchableClass {
  public PuzzleFerManagerScript puzzleFerManagerScript;
  public AudioSource audioSourceComponent;

  public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase) {
    base.OnTouch(touchPosition, touchPhase);
    if (touchPhase == TouchPhase.Began) {
      puzzleFerManagerScript.Checking();
      audioSourceComponent.Play();
    }
  }
}
