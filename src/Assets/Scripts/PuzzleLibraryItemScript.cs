/*
 * A draggable book or object in the library puzzle. While items are being arranged, each frame it
 * checks what its collider touches. It tints itself green on ground, red on another item or a
 * forbidden area and white on nothing, and records isInCorrectPlace for the manager. Once the
 * manager sets shouldCatched, touching the item stops dragging, and an item with a nonzero
 * collectID is collected into the bag.
 */
using UnityEngine;

public class PuzzleLibraryItemScript : DraggableClass {
  public int collectID;
  [HideInInspector]
  public bool isInCorrectPlace;

  [HideInInspector]
  public bool isInDrag;
  private SpriteRenderer spriteRenderer;

  [HideInInspector]
  public BoxCollider2D box2DComponent;

  private Vector3 firstPositionInStartOfTouch;
  private void Start() {
    spriteRenderer = GetComponent<SpriteRenderer>();
    box2DComponent = GetComponent<BoxCollider2D>();
    // Default return point, replaced at the start of each drag.
    firstPositionInStartOfTouch = transform.position;
  }
  private void Update() {
    Checking();
  }
  protected override void OnTouch(int state) {
    base.OnTouch(state);
    if (!PuzzleLibraryManagerScript.shouldCatched) {
      // State 1 is handled as the start of a drag, 2 as drag movement and 3 as the release.
      if (state == 1) {
        // Each grabbed item gets a sorting order two above the last one handed out, so it draws
        // over items moved before it.
        PuzzleLibraryManagerScript.lastSortingID += 2;
        spriteRenderer.sortingOrder = PuzzleLibraryManagerScript.lastSortingID;
        firstPositionInStartOfTouch = transform.position;
        isInDrag = true;
      } else if (state == 2) {
        spriteRenderer.color = new Color(
          spriteRenderer.color.r,
          spriteRenderer.color.g,
          spriteRenderer.color.b,
          0.7f);
        Checking();
      } else if (state == 3) {
        isInDrag = false;
        spriteRenderer.color = new Color(
          spriteRenderer.color.r,
          spriteRenderer.color.g,
          spriteRenderer.color.b,
          1f);


        Checking();
        // An item dropped partly outside the camera area snaps back to where this drag began.
        if (box2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
          transform.position = firstPositionInStartOfTouch;
        }
      }
    } else {
      canDragAndTouch = false;
      if (collectID != 0) {
        PuzzleLibraryManagerScript.CollectBook(collectID);
        // Moves the collected item far away along x rather than disabling it.
        transform.position += new Vector3(100000f, 0f);
      }
    }
  }
  private void OnOverlapWithOther(Collider2D other) {
    if (other.tag == "PuzzleLibraryItemTag" ||
        other.tag == "PuzzleLibraryForbiddenTag")
    {
      spriteRenderer.color = new Color(1f, 0f, 0f);
      isInCorrectPlace = false;
    } else if (other.tag == "PuzzleLibraryGroundTag") {
      spriteRenderer.color = new Color(0f, 1f, 0f);
      isInCorrectPlace = true;
    }
  }

  private void Checking() {
    if (!PuzzleLibraryManagerScript.shouldCatched) {
      bool pass = false;
      // Compares hash codes to skip this item's own collider; the first other item it touches
      // decides the tint and ends the search.
      for (int i = 0; i < PuzzleLibraryManagerScript.puzzleLibraryItemBox2DColliders.Length; i++) {
        if (box2DComponent.GetHashCode() != PuzzleLibraryManagerScript.puzzleLibraryItemBox2DColliders[i].GetHashCode()) {
          if (box2DComponent.IsTouching(PuzzleLibraryManagerScript.puzzleLibraryItemBox2DColliders[i])) {
            pass = true;
            OnOverlapWithOther(PuzzleLibraryManagerScript.puzzleLibraryItemBox2DColliders[i]);
            break;
          }
        }
      }
      // With no item overlap, the box collider is tried before the ground collider; touching
      // neither clears the tint and the correct-place flag.
      if (!pass) {
        if (box2DComponent.IsTouching(PuzzleLibraryManagerScript.boxPolygonCollider2D)) {
          pass = true;
          OnOverlapWithOther(PuzzleLibraryManagerScript.boxPolygonCollider2D);
        } else if (box2DComponent.IsTouching(PuzzleLibraryManagerScript.boxGroundPolygonCollider)) {
          pass = true;
          OnOverlapWithOther(PuzzleLibraryManagerScript.boxGroundPolygonCollider);
        } else {
          pass = true;
          isInCorrectPlace = false;
          spriteRenderer.color = new Color(1f, 1f, 1f);
        }
      }
    } else {
      spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
    }
  }
}
