/*
 * A draggable audio device piece that snaps into free slots, turns on a tap and returns to its
 * start when dropped out of bounds. On release it looks for the first slot in devicePlaces that
 * its collider touches. It moves onto that slot if the slot is empty or is the one it already
 * holds, keeping the slots' isEmpty flags in step. PuzzleAudioDeviceManagerScript reads
 * lastTouchedDevicePlaceScript and the rotation to judge the solution.
 */
using UnityEngine;

public class PuzzleAudioDeviceItemScript : DraggableClass {

    public Collider2D collider2DComponent;
    public int itemID;
    [HideInInspector]
    public PuzzleAudioDeviceItemPlaceScript lastTouchedDevicePlaceScript;
    public PuzzleAudioDeviceItemPlaceScript[] devicePlaces;
    public SpriteRenderer spriteRendererComponent;
    private string firstSortLayer;
    private Vector2 firstPositioninStartTouching;

    void Start(){
        firstSortLayer = spriteRendererComponent.sortingLayerName;
    }

    void Update(){
        
    }
    protected override void OnTouch (int state)
    {
        base.OnTouch (state);
        // Once the puzzle has ended, only the base touch handling still runs.
        if (PuzzleAudioDeviceManagerScript.isPuzzleEnd) {
            return;
        }
        PuzzleAudioDeviceItemPlaceScript itemPlaceScrip = null;
        // The slot search runs for every state, but only state 3 uses the result.
        for (int i = 0; i < devicePlaces.Length; i++) {
            if (collider2DComponent.IsTouching(devicePlaces[i].collider2DComponent)) {
                itemPlaceScrip = devicePlaces[i];
                break;
            }
        }
        if (state == 1) {
            firstPositioninStartTouching = transform.position;
            spriteRendererComponent.sortingLayerName="PuzzleForGround";
        } else if (state == 3) {
            spriteRendererComponent.sortingLayerName = firstSortLayer;
            // A release within 0.1 units of the start counts as a tap and turns the piece 90
            // degrees.
            if (Vector2.Distance (transform.position, firstPositioninStartTouching)<=0.1f) {
                transform.Rotate (0, 0, 90);
            }
            // Dropping back on its own slot is allowed even though that slot is marked full. The
            // old slot is freed before the new one is claimed, so moving from slot A to slot B
            // leaves A empty and B full.
            if (itemPlaceScrip!=null && (itemPlaceScrip.isEmpty || (lastTouchedDevicePlaceScript != null && lastTouchedDevicePlaceScript.GetHashCode () == itemPlaceScrip.GetHashCode ()))) {
                if (lastTouchedDevicePlaceScript != null) {
                    lastTouchedDevicePlaceScript.isEmpty = true;
                }
                transform.position = itemPlaceScrip.transform.position;
                itemPlaceScrip.isEmpty = false;
                lastTouchedDevicePlaceScript=itemPlaceScrip;
            } else {
                // A piece dropped off any free slot but inside bounds gives up the slot it held.
                // One touching the out-of-bounds collider keeps its slot and is sent back below.
                if (lastTouchedDevicePlaceScript != null && !collider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
                    lastTouchedDevicePlaceScript.isEmpty = true;
                    lastTouchedDevicePlaceScript = null;
                }
            }
            if (collider2DComponent.IsTouching(GameManagerScript.puzzleCameraOutBoundCollider2D)) {
                transform.position=firstPositioninStartTouching;
            }
        }
    }
}
