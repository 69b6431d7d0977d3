/*
 * Entry to the bath puzzle. On arrival it plays its sound and fades, and the camera switches
 * through GoToPuzzleBTH inside the fade callback.
 */
using UnityEngine;

public class HalAndKitchenPuzzleBTHUsableItemScript : UsableItemClass {

    public AudioSource audioSourceComponent;

    /// <summary>
    /// Set before the fade and cleared in its callback, so arrivals during the fade are ignored.
    /// </summary>
    bool wasWored = false;


    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        if (!wasWored){
            wasWored = true;
            audioSourceComponent.Play();
            GameManagerScript.cameraScript.FadeOutIn(delegate{
                wasWored = false;
                GameManagerScript.cameraScript.GoToPuzzleBTH();
            });
        }
        
    }
}
