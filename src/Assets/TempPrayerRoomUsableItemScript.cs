/*
 * Clicking the item makes it the level target; once it is reached, the camera moves to the prayer
 * room.
 */
using UnityEngine;

public class TempPrayerRoomUsableItemScript : UsableItemClass
{

    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.SetLevelTarget(this, transform.position);
    }


    protected override void OnInTarget()
    {
        base.OnInTarget();

        GameManagerScript.cameraScript.GoToPrayerRoom();
    }
}
