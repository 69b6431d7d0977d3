/*
 * Clicking this usable item opens the milk device puzzle.
 */
using UnityEngine;

public class PuzzleMilkPuzzleMilkDeviceUsableItem : UsableItemClass {
  protected override void OnClick() {
    base.OnClick();
    GameManagerScript.StartOrEndPuzzleMilkDevice(true);
  }
}
