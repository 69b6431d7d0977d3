/*
 * Clicking the door fades the camera out and in, then moves it to the school. wasWorked blocks
 * repeat clicks until the fade callback clears it.
 */
using UnityEngine;

public class ClassRoomDoorUsableItemScript : UsableItemClass
{
    bool wasWorked = false;

    protected override void OnClick()
    {
        base.OnClick();

        if( !wasWorked )
        {
            wasWorked = true;

            GameManagerScript.cameraScript.FadeOutIn( () =>
            {
                wasWorked = false;
                GameManagerScript.cameraScript.GoToSchool();
            } );
        }
    }
}
