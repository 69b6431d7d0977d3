/*
 * Starts the 10-object puzzle only after both the car and the pencil case are caught. It first
 * removes inventory items 101 and 102, then starts the puzzle and sets isInPuzzle. If either flag
 * is false, it only shows a dialog.
 */
using UnityEngine;

public class MahdiyarRoomBoxUsableItemScript : UsableItemClass {

    protected override void OnUpdate(){
        base.OnUpdate();
    }

    protected override void OnInTarget(){
        base.OnInTarget();

        if (Level1ManagerScript.mahdiyarRoomCarCatched && Level1ManagerScript.mahdiyarRoomPencilCaseCatched){
            GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(101);
            GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(102);
            GameManagerScript.StartOrEndPuzzle10Object(true);
            GameManagerScript.isInPuzzle = true;
        }
        else{
            // The flags stay as they are, so the box can be used again once both items are
            // collected.
            GameManagerScript.dialogManagerScript.DisplayDialog("ﻩﺪﻧﻮﻣ ﯼﺯﺎﺑ ﺵﺎﺗ ﺪﻨﭼ ﺯﻮﻨﻫ ،ﻢﻨﮐ ﻊﻤﺟ ﻭﺭ ﻞﺋﺎﺳﻭ ﻪﻤﻫ ﺪﯾﺎﺑ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        }

           
    }




    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }

}
