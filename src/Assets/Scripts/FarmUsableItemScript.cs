/*
 * Hidden at start once notebook page 3 is recorded. Clicking makes it the level target, and
 * reaching it adds page 3 and hides the object.
 */
using UnityEngine;

public class FarmUsableItemScript : UsableItemClass
{
    protected override void OnStart()
    {
        base.OnStart();

        gameObject.SetActive( !NoteBookScript.IsPageAdded( 3 ) );
    }

    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.SetLevelTarget( this, transform.position );
    }

    protected override void OnInTarget()
    {
        base.OnInTarget();

        NoteBookScript.AddPage( 3 );
        gameObject.SetActive( false );
    }
}
