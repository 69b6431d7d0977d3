/*
 * Opens the cake puzzle once all four ingredient flags in Level1ManagerScript are true. In that
 * case it starts the puzzle, sets isInPuzzle, removes four inventory items and adds notebook page
 * 0. If any flag is still false, it only shows a dialog.
 */
using UnityEngine;

public class HalAndKitchenDeskUsableItemScript : UsableItemClass {

    protected override void OnUpdate(){
        base.OnUpdate();
    }

    protected override void OnInTarget(){
        base.OnInTarget();

        if (Level1ManagerScript.ardIsCatched && Level1ManagerScript.oilIsCatched && Level1ManagerScript.eggIsCatched && Level1ManagerScript.milkIsCatched){
            GameManagerScript.StartOrEndPuzzleCake(true);
            GameManagerScript.isInPuzzle = true;
            GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(103);
            GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(104);
            GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(106);
            GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(107);
            NoteBookScript.AddPage(0);//Puzzle Cake Page 0
        }
        else{
            // Nothing changes here, so the player can gather the missing ingredients and return.
            GameManagerScript.dialogManagerScript.DisplayDialog("ﺖﺴﻫ ﺯﺎﯿﻧ ﻪﯿﻟﻭﺍ ﺩﺍﻮﻣ ﻪﺑ ﺯﻮﻨﻫ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        }
           
    }




    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }

}
