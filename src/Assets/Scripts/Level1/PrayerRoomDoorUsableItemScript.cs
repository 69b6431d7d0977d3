/*
 * A door item: clicking it makes its position the level target, and on arrival it plays a sound,
 * fades the camera and sends it to the school view.
 */
using UnityEngine;
using UnityEngine.Events;

public class PrayerRoomDoorUsableItemScript : UsableItemClass {
    private bool wasWorked;
    public AudioSource audioSourceComponent;

    protected override void OnClick ()
    {
        base.OnClick ();
        GameManagerScript.SetLevelTarget (this, transform.position);
    }
    protected override void OnInTarget ()
    {
        base.OnInTarget ();
        // wasWorked blocks a second trigger while the fade runs; the fade callback clears it.
        if (!wasWorked)
        {
            wasWorked = true;
            audioSourceComponent.Play ();
            GameManagerScript.cameraScript.FadeOutIn (delegate
            {
                wasWorked = false;
                GameManagerScript.cameraScript.GoToSchool ();
            });
        }
    }
}
