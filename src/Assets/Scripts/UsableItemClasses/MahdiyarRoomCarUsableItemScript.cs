/*
 * Pickup that sets mahdiyarRoomCarCatched, which the box script requires. It then adds an item at
 * offset 1 from MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX with its sprite and name, and hides itself.
 */
using UnityEngine;

public class MahdiyarRoomCarUsableItemScript : UsableItemClass {

    public Sprite inventoryItemSprite;

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        Level1ManagerScript.mahdiyarRoomCarCatched = true;
        GameManagerScript.inventoryManagerScript.AddInventoryItem(new InventoryContent(InventoryManagerScript.MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX + 1, inventoryItemSprite, nameTextString));
        gameObject.SetActive(false);
    }
}
