/*
 * A door back to the area outside home. With shouldSetTarget it first becomes the level target and
 * acts on arrival; otherwise it acts on click. In both cases GoOutHome runs one fade and calls
 * GoToOutHome(1), guarded by wasWorked.
 */
using UnityEngine;

public class OutHomeComeToMorghPuzzleDoorUsableItemScript : UsableItemClass
{
    public bool shouldSetTarget;

    bool wasWorked = false;


    protected override void OnClick()
    {
        base.OnClick();

        if( shouldSetTarget )
        {
            GameManagerScript.SetLevelTarget( this, transform.position );
        }
        else
        {
            GoOutHome();
        }
    }

    protected override void OnInTarget()
    {
        base.OnInTarget();

        GoOutHome();
    }

    void GoOutHome()
    {
        if( !wasWorked )
        {
            wasWorked = true;

            GameManagerScript.cameraScript.FadeOutIn( () => { wasWorked = false; GameManagerScript.cameraScript.GoToOutHome( 1 ); } );
        }
    }
}
