/*
 * Clicking sends the character here; on arrival it opens the math puzzle and hides the notebook
 * object.
 */
using UnityEngine;

public class MahdiyarRoomMathNoteBookUsableItemScript : UsableItemClass {

    protected override void OnUpdate(){
        base.OnUpdate();
    }

    protected override void OnInTarget(){
        base.OnInTarget();

        GameManagerScript.StartOrEndPuzzleMath(true);
        gameObject.SetActive(false);
    }




    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }

}
