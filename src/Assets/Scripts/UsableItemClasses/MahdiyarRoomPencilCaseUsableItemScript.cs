/*
 * Pickup that sets mahdiyarRoomPencilCaseCatched for the box check. It adds an item at offset 2
 * from MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX with its sprite and name, and hides itself.
 */
using UnityEngine;

public class MahdiyarRoomPencilCaseUsableItemScript : UsableItemClass {

    public Sprite inventoryItemSprite;

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        Level1ManagerScript.mahdiyarRoomPencilCaseCatched = true;
        GameManagerScript.inventoryManagerScript.AddInventoryItem(new InventoryContent(InventoryManagerScript.MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX + 2, inventoryItemSprite, nameTextString));
        gameObject.SetActive(false);
    }

}
