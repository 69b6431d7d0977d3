/*
 * Room exit that stays closed until story state 1 is complete. Before that, arriving shows a
 * dialog; afterward it plays its sound and fades to the hall and kitchen.
 */
using UnityEngine;

public class MahdiyarRoomDoorUsableItemScript : UsableItemClass {

    public AudioSource audioSourceComponent;

    bool wasWorked = false;

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }

    protected override void OnInTarget(){
        base.OnInTarget();

        // PlayerPrefs is read on every arrival, so completing state 1 unlocks the door at once
        // without a reload.
        if (SaveManagerScript.IsActivateState(1)){
            if (!wasWorked){
                wasWorked = true;
                audioSourceComponent.Play();
                // wasWorked is cleared only inside this callback, so arrivals during the fade
                // start nothing.
                GameManagerScript.cameraScript.FadeOutIn(delegate {
                    GameManagerScript.cameraScript.GoToHalAndKitchen();
                    wasWorked = false;
                });
            }
        }
        else{
            GameManagerScript.dialogManagerScript.DisplayDialog("ﻩﺭﺍﺩﺭﺎﻛ ﺯﻮﻨﻫ ﺎﺠﻨﯾﺍ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        }
        
    }
}
