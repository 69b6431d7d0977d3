/*
 * Clicking fades straight into the oloom puzzle without setting a level target. wasWorked blocks
 * repeats until the callback clears it.
 */
using UnityEngine;

public class PuzzleOloomUsableItemScript : UsableItemClass
{
    bool wasWorked = false;


    protected override void OnClick()
    {
        base.OnClick();

        if( !wasWorked )
        {
            wasWorked = true;
            GameManagerScript.cameraScript.FadeOutIn( () => { GameManagerScript.cameraScript.GoToPuzzleOloom(); wasWorked = false; } );
        }
    }
}
