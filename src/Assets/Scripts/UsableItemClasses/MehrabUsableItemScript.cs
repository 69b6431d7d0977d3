using UnityEngine;

public class MehrabUsableItemScript : UsableItemClass {

    /// <summary>
    /// Hidden at start if page 4 is already collected, so it does not come back after a reload.
    /// </summary>
    protected override void OnStart(){
        base.OnStart();
        gameObject.SetActive(!NoteBookScript.IsPageAdded(4));


    }


    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }




    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();
        NoteBookScript.AddPage(4);
        gameObject.SetActive(false);
    }
}
