/*
 * Extends the drag behaviour with a lifted look while held and a full reset on release. OnStart
 * caches the renderer and colliders and records the home position, sprite and sorting. OnTouch
 * then swaps the sprite, collider and sorting on state 1 and restores all of them, including
 * position, on state 3. Subclasses hook in through the virtual OnStart and can move the home point
 * with SetFirstPosition and SetFirstSprite.
 */
using UnityEngine;
public class DraggableItemClass  :DraggableClass  {
    public GameObject shouldSelectParticleGameObject;

    public Sprite inUseStateSprtie;
    protected SpriteRenderer spriteRendererComponent;
    /// <summary>
    /// Only indices 0 and 1 are ever switched: index 0 is the resting collider and index 1 the one
    /// used while held; any further colliders are left as they are.
    /// </summary>
    protected Collider2D [] collider2DComponents;
    /// <summary>
    /// Subclasses read this to test contacts against whichever of the two colliders is enabled; it
    /// stays 0 when there is a single collider.
    /// </summary>
    protected int activeColliderIndex;
    private Sprite firstSprite;
    private Vector3 firstPosition;
    private string firstSortingLayerName;
    private int firstSortingLayerOrder;
    private bool haveMultipleCollider2D;

    void Start (){
        OnStart ();
    }
    protected virtual void OnStart (){
        spriteRendererComponent = GetComponent <SpriteRenderer> ();
        collider2DComponents = GetComponents <Collider2D> ();
        // With two or more colliders the second starts disabled, so only the resting one is active
        // until state 1 swaps them.
        if (collider2DComponents.Length > 1) {
            collider2DComponents [1].enabled = false;
            haveMultipleCollider2D = true;
        }
        SetFirstPosition (transform.position);
        SetFirstSprite (spriteRendererComponent.sprite);
        firstSortingLayerName = spriteRendererComponent.sortingLayerName;
        firstSortingLayerOrder = spriteRendererComponent.sortingOrder;
    }
    protected override void OnTouch (int state)
    {
        base.OnTouch (state);
        if (state == 1) {
            offsetPosition = Vector3.zero;
            if (inUseStateSprtie != null) {
                spriteRendererComponent.sprite = inUseStateSprtie;
            }
            if (haveMultipleCollider2D) {
                collider2DComponents [0].enabled = false;
                collider2DComponents [1].enabled = true;
                activeColliderIndex = 1;
            }
            spriteRendererComponent.sortingOrder = 2;
            spriteRendererComponent.sortingLayerName = "PuzzleBeforForGround";
        } else if (state == 3) {
            // State 3 always puts the item back at the recorded home, not where it was let go.
            transform.position = firstPosition;
            spriteRendererComponent.sortingLayerName = firstSortingLayerName;
            spriteRendererComponent.sortingOrder = firstSortingLayerOrder;
            // The sprite is put back only when one was swapped in on state 1, matching the check
            // there.
            if (inUseStateSprtie != null) {
                spriteRendererComponent.sprite = firstSprite;
            }
            if (haveMultipleCollider2D) {
                collider2DComponents [0].enabled = true;
                collider2DComponents [1].enabled = false;
                activeColliderIndex = 0;
            }
        }
    }
    protected void SetFirstSprite(Sprite firstSprite){
        this.firstSprite = firstSprite;
    }
    protected void SetFirstPosition(Vector3 firstPosition){
        this.firstPosition = firstPosition;
    }
}
