/*
 * A draggable device piece for the milk device puzzle, with the same snapping rules as the number
 * pieces. On release it takes a free place or its own, frees its old place when dropped elsewhere,
 * and returns to its drag-start position when dropped outside the camera area. While it is
 * dragged, it draws on the PuzzleForGround sorting layer.
 */
using UnityEngine;

public class PuzzleMilkDeviceDeviceScript : DraggableClass {
  public Collider2D collider2DComponent;
  public int itemID;

  [HideInInspector]
  public PuzzleMilkDeviceDevicePlaceScript lastTouchedDevicePlaceScript;

  public PuzzleMilkDeviceDevicePlaceScript[] devicePlaces;
  public SpriteRenderer spriteRendererComponent;

  /// <summary>
  /// Sorting layer read in Start and restored on each release.
  /// </summary>
  private string firstSortLayer;
  private Vector2 firstPositioninStartTouching;
  private void Start() {
    firstSortLayer = spriteRendererComponent.sortingLayerName;
  }
  private void Update() {

  }
  protected override void OnTouch(int state) {
    base.OnTouch(state);
    // Once the manager's puzzle-end flag is set, touches no longer change places or layers.
    if (PuzzleMilkDeviceManagerScript.isPuzzleEnd) {
      return;
    }
    PuzzleMilkDeviceDevicePlaceScript touchedPlace = null;
    for (int i = 0 ; i < devicePlaces.Length ; i++) {
      if (collider2DComponent.IsTouching(devicePlaces[i].collider2DComponent)) {
        touchedPlace = devicePlaces[i];
        break;
      }
    }
    if (state == 1) {
      firstPositioninStartTouching = transform.position;
      spriteRendererComponent.sortingLayerName = "PuzzleForGround";
    } else if (state == 3) {
      spriteRendererComponent.sortingLayerName = firstSortLayer;
      bool isPlaced = false;
      if (touchedPlace != null) {
        // Accepts an empty place or the one this piece already holds.
        if (touchedPlace.isEmpty ||
            (lastTouchedDevicePlaceScript != null &&
             lastTouchedDevicePlaceScript.GetHashCode() == touchedPlace.GetHashCode()))
        {
          if (lastTouchedDevicePlaceScript != null) {
            lastTouchedDevicePlaceScript.isEmpty = true;
          }
          transform.position = touchedPlace.transform.position;
          touchedPlace.isEmpty = false;
          lastTouchedDevicePlaceScript = touchedPlace;
          isPlaced = true;
        }
      }
      // Frees the old place only when the drop is inside the camera area; an out-of-bounds drop
      // keeps it, since the piece returns to its start.
      if (!isPlaced && lastTouchedDevicePlaceScript != null && !collider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
        lastTouchedDevicePlaceScript.isEmpty = true;
        lastTouchedDevicePlaceScript = null;
      }
      if (collider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
        transform.position = firstPositioninStartTouching;
      }
    }
  }
}
