/*
 * A draggable number or operator piece. On release it snaps onto a free place, keeping one place
 * marked as occupied at a time, and it returns to its drag-start position if dropped outside the
 * camera area.
 */
using UnityEngine;

public class PuzzleMathNumberOrCommandScript : DraggableClass{
  public Collider2D collider2DComponent;
  public int itemID;

  [HideInInspector]
  public PuzzleMathNumberPlaceScript lastTouchedNumberPlaceScript;

  public PuzzleMathNumberPlaceScript[] numberPlaces;

  private Vector3 lastPositionInOutOfOutBound;

  private void Start() {
    lastPositionInOutOfOutBound = transform.position;
  }
  private void Update() {

  }
  protected override void OnTouch(int state) {
    base.OnTouch(state);
    PuzzleMathNumberPlaceScript touchedPlace = null;
    // Only the first place in numberPlaces that the collider touches counts.
    for (int i = 0 ; i < numberPlaces.Length ; i++) {
      if (collider2DComponent.IsTouching(numberPlaces[i].collider2DComponent)) {
        touchedPlace = numberPlaces[i];
        break;
      }
    }
    if (state == 1) {
      lastPositionInOutOfOutBound = transform.position;
    } else if (state == 3) {
      bool isPlaced = false;
      if (touchedPlace != null) {
        // A place is accepted when it is empty or is the one this piece already holds, so a piece
        // can be dropped back on its own place.
        if (touchedPlace.isEmpty ||
            (lastTouchedNumberPlaceScript != null &&
             lastTouchedNumberPlaceScript.GetHashCode() == touchedPlace.GetHashCode()))
        {
          if (lastTouchedNumberPlaceScript != null) {
            lastTouchedNumberPlaceScript.isEmpty = true;
          }
          transform.position = touchedPlace.transform.position;
          touchedPlace.isEmpty = false;
          lastTouchedNumberPlaceScript = touchedPlace;
          isPlaced = true;
        }
      }
      // A piece dropped on no acceptable place inside the camera area frees its old place and
      // stays where dropped; for example, moving from place A onto occupied place B leaves A
      // empty.
      if (!isPlaced && lastTouchedNumberPlaceScript != null && !collider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
        lastTouchedNumberPlaceScript.isEmpty = true;
        lastTouchedNumberPlaceScript = null;
      }
      // A piece dropped out of bounds goes back to where the drag began and keeps its place link.
      if (collider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
        transform.position = lastPositionInOutOfOutBound;
      }
    }
  }
}
