/*
 * One script serves two pickups, and isArd chooses both the Level1ManagerScript flag it sets and
 * the inventory id it adds. Clicking sends the character to it. On arrival it sets the flag, adds
 * an item with the inventory sprite and an empty name, and hides itself.
 */
using UnityEngine;

public class HalAndKitchenArdAndOilUsableItemScript : UsableItemClass {

    public bool isArd = true;

    public Sprite inventorySprite;

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        InventoryContent inventoryContent ;

        if (isArd){
            Level1ManagerScript.ardIsCatched = true;
            // The ids are offsets from MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX: 3 for ard and 4 for
            // oil.
            inventoryContent = new InventoryContent(3 + InventoryManagerScript.MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX, inventorySprite, string.Empty);
        }
        else{
            Level1ManagerScript.oilIsCatched = true;
            inventoryContent = new InventoryContent(4 + InventoryManagerScript.MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX, inventorySprite, string.Empty);
        }

        GameManagerScript.inventoryManagerScript.AddInventoryItem(inventoryContent);


        gameObject.SetActive(false);
    }

}
