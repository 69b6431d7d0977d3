/*
 * A usable milk item. Clicking it adds inventory item 107, sets the level's milkIsCatched flag and
 * hides its button and sprites. One second later, OnUpdate fades the camera, calls GoToOutHome and
 * disables this object.
 */
using UnityEngine;

public class PuzzleMilkMilkUsableItemScript : UsableItemClass {
  public Sprite inventorySprite;
  public SpriteRenderer spriteRendereComponent;
  public SpriteRenderer childSpriteRendereComponent;

  private float curWinTime;
  private float winTime = 1f;
  protected override void OnUpdate() {
    base.OnUpdate();
    if (Level1ManagerScript.milkIsCatched) {
      curWinTime += Time.deltaTime;
      if (curWinTime >= winTime) {
        // Pushes the timer far below zero so the fade starts only once.
        curWinTime = -10000f;
        GameManagerScript.cameraScript.FadeOutIn(()=>{
          GameManagerScript.cameraScript.GoToOutHome(1);
          gameObject.SetActive(false);
        });
      }
    }
  }
  protected override void OnClick() {
    base.OnClick();
    InventoryContent curInventoryContent = new InventoryContent(107, inventorySprite, string.Empty);
    GameManagerScript.inventoryManagerScript.AddInventoryItem(curInventoryContent);

    Level1ManagerScript.milkIsCatched = true;
    usableGameObjectButton.gameObject.SetActive(false);
    spriteRendereComponent.enabled = false;
    childSpriteRendereComponent.enabled = false;
  }
}
