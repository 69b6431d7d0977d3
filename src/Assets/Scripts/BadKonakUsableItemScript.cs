/*
 * A one-shot pickup: clicking adds notebook page 8 and hides the object, and on start it stays
 * hidden once that page is recorded.
 */
using UnityEngine;

public class BadKonakUsableItemScript : UsableItemClass
{
    protected override void OnStart()
    {
        base.OnStart();

        if( NoteBookScript.IsPageAdded( 8 ) )
        {
            gameObject.SetActive( false );
        }
    }

    protected override void OnClick()
    {
        base.OnClick();

        NoteBookScript.AddPage( 8 );
        gameObject.SetActive( false );
    }
}
