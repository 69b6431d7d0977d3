/*
 * Hidden at start once notebook page 7 is recorded. Clicking makes it the level target, and
 * reaching it adds page 7 and hides the object.
 */
using UnityEngine;

public class WhiteBoardUsableItemScript : UsableItemClass
{
    protected override void OnStart()
    {
        base.OnStart();

        if( NoteBookScript.IsPageAdded( 7 ) )
        {
            gameObject.SetActive( false );
        }
    }

    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.SetLevelTarget( this, transform.position );
    }

    protected override void OnInTarget()
    {
        base.OnInTarget();

        NoteBookScript.AddPage( 7 );
        gameObject.SetActive( false );
    }
}
