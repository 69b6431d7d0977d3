/*
 * Pickup for the cake on the table. On arrival it adds inventory item 108 with the inventory
 * sprite and completes story state 7, whose object lists hide or show scene objects. It does not
 * deactivate itself.
 */
using UnityEngine;

public class HalAndKitchenCakeOnTableUsableItem : UsableItemClass {

    public Sprite inventorySprite;

    /// <summary>
    /// Static copy set in OnStart so other code can show the cake sprite without a reference; it
    /// stays null until this item has started.
    /// </summary>
    public static Sprite staticCakeInventorySprite; 


    protected override void OnStart(){
        base.OnStart();
        staticCakeInventorySprite = inventorySprite;
    }


    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        InventoryContent inventoryContent = new InventoryContent(108, inventorySprite, string.Empty);
        GameManagerScript.inventoryManagerScript.AddInventoryItem(inventoryContent);
        SaveManagerScript.ActivateState(7, false);
    }
}
