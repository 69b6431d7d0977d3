/*
 * Clicking makes this item the level target. Once it is reached, OnInTarget fades the camera and
 * moves it to the classroom, and wasWorked blocks another fade until the callback clears it.
 */
using UnityEngine;

public class ClassRoomUsableItemScript : UsableItemClass
{
    bool wasWorked = false;

    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.SetLevelTarget( this, transform.position );
    }

    protected override void OnInTarget()
    {
        base.OnInTarget();

        if( !wasWorked )
        {
            wasWorked = true;

            GameManagerScript.cameraScript.FadeOutIn( () =>
            {
                wasWorked = false;
                GameManagerScript.cameraScript.GoToClassRoom();
            } );
        }
    }
}
