/*
 * Exit to outside the home. On arrival it plays its sound and fades, and inside the fade callback
 * it calls GoToOutHome(0).
 */
using UnityEngine;

public class HalAndKitchenOutHomeUsableItemScript : UsableItemClass {

    public AudioSource audioSourceComponent;

    /// <summary>
    /// Blocks a repeat fade until the callback clears it.
    /// </summary>
    bool wasWorked = false;

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();

        if (!wasWorked){
            audioSourceComponent.Play();
            wasWorked = true;
            GameManagerScript.cameraScript.FadeOutIn(delegate{
                wasWorked = false;
                GameManagerScript.cameraScript.GoToOutHome(0);
            });
        }


    }
}
