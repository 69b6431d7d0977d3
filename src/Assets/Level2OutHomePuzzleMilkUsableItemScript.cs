/*
 * A click makes the milk item the level target; on arrival the camera fades and switches to the
 * milk puzzle.
 */
using UnityEngine;

public class Level2OutHomePuzzleMilkUsableItemScript : UsableItemClass
{
    private bool wasWorked;

    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.SetLevelTarget(this, transform.position);
    }


    protected override void OnInTarget()
    {
        base.OnInTarget();

        // wasWorked blocks repeat triggers until the fade callback clears it and enters the
        // puzzle.
        if (!wasWorked)
        {
            wasWorked = true;

            GameManagerScript.cameraScript.FadeOutIn(delegate {

                wasWorked = false;
                GameManagerScript.cameraScript.GoToPuzzleMilk();
            });
        }
    }
}
