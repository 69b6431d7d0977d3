/*
 * Clicking sends the character here; on arrival it starts the fer puzzle and marks the game as in
 * a puzzle.
 */
using UnityEngine;

public class HalAndKitchenFerUsableItemScript : UsableItemClass{

    protected override void OnUpdate(){
        base.OnUpdate();
    }

    protected override void OnInTarget(){
        base.OnInTarget();
        GameManagerScript.StartOrEndPuzzleFer(true);
        GameManagerScript.isInPuzzle = true;
    }




    protected override void OnClick()//Override OnClick Function
    {
        base.OnClick();
        GameManagerScript.SetLevelTarget(this , transform.position);
    }


}
