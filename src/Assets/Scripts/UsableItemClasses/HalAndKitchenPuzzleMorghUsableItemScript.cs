using UnityEngine;

public class HalAndKitchenPuzzleMorghUsableItemScript : UsableItemClass {

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        GameManagerScript.cameraScript.GoToPuzzleMorgh();
        
    }
}
