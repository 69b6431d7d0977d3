/*
 * A piece of the puzzle run by Puzzle10ObjectManager; it can be dragged, turned by a tap and
 * checked against the other pieces, the box and the box ground. Each frame and on every drag move,
 * Checking tests its polygon collider against the shared colliders the manager publishes. The
 * result colours the white shadow red for a clash, green on the box ground and white otherwise,
 * and sets isInCorrectPlace to match. The manager reads isInCorrectPlace and isInDrag to decide
 * the win, and through checkForWin it locks movable pieces once it has.
 */
using UnityEngine;

public class Puzzle10ObjectItemScript : DraggableClass {

    public SpriteRenderer whiteShadowSpriteRenderer;
    /// <summary>
    /// Fixed pieces can never be dragged; movable ones follow the manager's checkForWin flag each
    /// frame.
    /// </summary>
    public bool isFixed;

    [HideInInspector]
    public bool isInCorrectPlace;
    [HideInInspector]
    public bool isInDrag;
    private SpriteRenderer spriteRenderer;
    private Vector3 firstPosition;
    [HideInInspector]
    public PolygonCollider2D polyginCollider2DComponent;

    void Start(){
        spriteRenderer = GetComponent<SpriteRenderer> ();
        polyginCollider2DComponent = GetComponent<PolygonCollider2D> ();
        canDragAndTouch = !isFixed;
    }

    void Update(){
        if (!isFixed) {
            // Once the manager clears checkForWin after a win, movable pieces stop responding to
            // drags.
            canDragAndTouch = Puzzle10ObjectManager.checkForWin;
        }
        Checking ();
    }

    protected override void OnTouch (int state)
    {
        base.OnTouch (state);
        if (state == 1) {
            // Each pickup raises the shared counter by 2, so the piece draws above every earlier
            // one and its shadow fits in the slot just below. From the starting 5, the first
            // pickup uses 7 and 6 and the next uses 9 and 8.
            Puzzle10ObjectManager.lastSortingID += 2;
            spriteRenderer.sortingOrder = Puzzle10ObjectManager.lastSortingID;
            whiteShadowSpriteRenderer.sortingOrder = Puzzle10ObjectManager.lastSortingID - 1;
            firstPosition = transform.position;
            isInDrag = true;
        } else if (state == 2) {
            // A moving piece is drawn at 70% opacity and rechecked, so the shadow colour follows
            // it during the drag.
            spriteRenderer.color = new Color (spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.7f);
            Checking ();
        } else if (state == 3) {
            isInDrag = false;
            spriteRenderer.color=new Color(spriteRenderer.color.r,spriteRenderer.color.g,spriteRenderer.color.b, 1);
            // A release with the position unchanged counts as a tap and turns the piece -90
            // degrees about z, then rechecks its place.
            if (transform.position == firstPosition) {
                transform.Rotate (0, 0, -90);
                Checking ();
            }
            // A piece dropped touching the out-of-bounds collider goes back to where this drag
            // began.
            if (polyginCollider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
                transform.position = firstPosition;
            }
        }
    }
    private void OnOverlapWithOther(Collider2D other){
        if (other.tag == "Puzzle10ObjectItemTag" || other.tag == "Puzzle10ObjectBoxTag") {
            whiteShadowSpriteRenderer.color = new Color (1, 0, 0);
            isInCorrectPlace = false;
        } else if (other.tag == "Puzzle10ObjectBoxGroundTag") {
            isInCorrectPlace = true;
            whiteShadowSpriteRenderer.color = new Color (0, 1, 0);
        }
    }
    /// <summary>
    /// Contact with another piece takes priority over the box, and the box over the box ground, so
    /// only the first match is reported. With no contact at all the shadow turns white and the
    /// piece counts as not in place.
    /// </summary>
    private void Checking(){
        bool changed = false;
        for (int i = 0; i < Puzzle10ObjectManager.puzzle10ObjectItemPolygonColliders.Length; i++) {
            // The shared array may hold this piece's own collider, which is skipped.
            if (polyginCollider2DComponent != Puzzle10ObjectManager.puzzle10ObjectItemPolygonColliders [i] && polyginCollider2DComponent.IsTouching (Puzzle10ObjectManager.puzzle10ObjectItemPolygonColliders [i])) {
                changed = true;
                OnOverlapWithOther(Puzzle10ObjectManager.puzzle10ObjectItemPolygonColliders [i]);
                break;
            }
        }
        if (!changed) {
            if (polyginCollider2DComponent.IsTouching(Puzzle10ObjectManager.boxPolygonCollider)) {
                changed = true;
                OnOverlapWithOther (Puzzle10ObjectManager.boxPolygonCollider);
            } else if (polyginCollider2DComponent.IsTouching(Puzzle10ObjectManager.boxGroundPolygonCollider)) {
                OnOverlapWithOther (Puzzle10ObjectManager.boxGroundPolygonCollider);
                changed = true;
            } else {
                whiteShadowSpriteRenderer.color = new Color (1, 1, 1);
                isInCorrectPlace = false;
            }
        }
    }
}
