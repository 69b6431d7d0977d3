using UnityEngine;

public class MahdiyarRoomLibraryUsableItem : UsableItemClass {

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }

    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();
        GameManagerScript.StartOrEndPuzzleLibrary(true);
        GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(108);
    }


}
