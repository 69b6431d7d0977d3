/*
 * Main door into the hall and kitchen. On arrival it plays its sound and fades, moving the camera
 * through GoToHalAndKitchen inside the fade callback.
 */
using UnityEngine;

public class Level1ComeToHalAndKitchenMainDoorUsableItemScript : UsableItemClass {

    public AudioSource audioSourceComponent;


    /// <summary>
    /// Ignores arrivals until the fade callback resets it.
    /// </summary>
    bool wasWorked = false;
    

    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }

    protected override void OnInTarget(){
        base.OnInTarget();

        if (!wasWorked){
            wasWorked = true;
            audioSourceComponent.Play();
            GameManagerScript.cameraScript.FadeOutIn(delegate {
                wasWorked = false;
                GameManagerScript.cameraScript.GoToHalAndKitchen();
            });
        }
    }

}
