/*
 * Turns a touch around the handle's pivot into a seconds value in steps of 5, turning the handle
 * toward the touch and showing the value.
 */
using UnityEngine;

public class PuzzleFerSecondDegreeHandleScript : TouchableClass {
  public TextMesh secondTextMesh;

  [HideInInspector]
  public int curSecond;
  [HideInInspector]
  public bool isInTouch;
  [HideInInspector]
  public bool canChangeDegree = true;

  public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase) {
    base.OnTouch(touchPosition, touchPhase);
    // Set for as long as a touch lasts; the manager accepts an answer only once this is false.
    if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled) {
        isInTouch = false;
    } else {
        isInTouch = true;
    }
    if (canChangeDegree) {
      float angle = LookAtAndGetAngle(touchPosition);
      if (angle < 0) {
        angle += 360;
      }
      angle += 5f;
      angle %= 360f;
      // Six degrees per unit, measured clockwise from up. For example, raw 240 becomes 245; 245/6
      // = 40.8, which truncates to 40, the value the manager expects.
      curSecond = (int)((angle / 90f * 15f) % 59);
      curSecond -= curSecond % 5;
      secondTextMesh.text = curSecond.ToString("00");
    }
  }
  private float LookAtAndGetAngle(Vector3 targetPosition) {
    Vector3 dir = targetPosition - transform.position;
    float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
    transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
    return angle;
  }
}
