/*
 * Turns a touch around the handle's pivot into a minute value from 0 to 55 in steps of 5, turning
 * the handle to point at the touch and showing the value.
 */
using UnityEngine;

public class PuzzleFerMinutDegreeHandleScript : TouchableClass {
  public TextMesh secondTextMesh;

  [HideInInspector]
  public int curMinut;
  [HideInInspector]
  public bool isInTouch;
  [HideInInspector]
  public bool canChangeDegree = true;

  public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase) {
    base.OnTouch(touchPosition, touchPhase);
    // isInTouch stays true until the touch ends or is cancelled, and the manager refuses an answer
    // while it is set.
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
      // The angle runs clockwise from straight up at 6 degrees per minute. For example, raw 118
      // becomes 123; 123/6 = 20.5, which truncates to 20 and stays 20 after rounding down to a
      // multiple of 5.
      curMinut = (int)((angle / 90f * 15f) % 60);
      curMinut -= curMinut % 5;
      secondTextMesh.text = curMinut.ToString("00");
    }
  }
  private float LookAtAndGetAngle(Vector3 targetPosition) {
    Vector3 dir = targetPosition - transform.position;
    float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
    transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
    return angle;
  }
}
