/*
 * Drop target for device pieces; a piece clears isEmpty when snapping here and sets it when
 * leaving.
 */
using UnityEngine;

public class PuzzleMilkDeviceDevicePlaceScript : MonoBehaviour {
  public Collider2D collider2DComponent;
  public int itemID;

  [HideInInspector]
  public bool isEmpty = true;
}
