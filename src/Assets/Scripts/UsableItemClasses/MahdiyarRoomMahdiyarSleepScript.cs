/*
 * Touchable object present only while story state 0 is incomplete. The first touch that ends
 * starts a fade. Inside the fade it re-enables the character hidden by SaveManagerScript, hides
 * itself and moves the camera to the room.
 */
using UnityEngine;

public class MahdiyarRoomMahdiyarSleepScript : TouchableClass {

    bool wasClicked = false;


    void Start(){

        if (SaveManagerScript.IsActivateState(0))
            gameObject.SetActive(false);


    }


    public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase){

        // wasClicked is set only on the Ended phase, so earlier phases of the first touch still
        // reach the base handler. Every touch after that is ignored.
        if (!wasClicked){

            base.OnTouch(touchPosition, touchPhase);

            if (touchPhase == TouchPhase.Ended){
                wasClicked = true;
                GameManagerScript.cameraScript.FadeOutIn(delegate{

                    GameManagerScript.cameraScript.characterTransform.gameObject.SetActive(true);

                    gameObject.SetActive(false);
                    GameManagerScript.cameraScript.GoToMahdiyarRoom();
                });
            }


        }
        
    }


}
