/*
 * Pickup that adds an item at offset 5 from MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX. The item
 * reuses the renderer's current sprite and nameTextString, and the object then hides so it cannot
 * be taken twice.
 */
using UnityEngine;

public class HalAndKitchenWheatBagUsableItem : UsableItemClass {

    

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();
        GameManagerScript.inventoryManagerScript.AddInventoryItem(new InventoryContent(InventoryManagerScript.MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX + 5, graphicGameObjectSpriteRenderer.sprite, nameTextString));
        gameObject.SetActive(false);
    }

}
