/*
 * When clicked while the inventory holds item 105, this plays a sound and shows the wheat. During
 * a fade it then moves the morgh three units right, notifies the level manager and hides this
 * object.
 */
using UnityEngine;

public class PuzzleMorghPutWheatUsableItemScript : UsableItemClass
{
    public GameObject wheatGameObject;
    public AudioSource movedAudioSource;

    bool worked;


    protected override void OnClick()
    {
        base.OnClick();

        if( !worked && GameManagerScript.inventoryManagerScript.HasItem( 105 ) )
        {
            movedAudioSource.Play();

            wheatGameObject.SetActive( true );
            // Nothing resets worked, so the action runs at most once per instance.
            worked = true;

            GameManagerScript.cameraScript.FadeOutIn( () =>
            {
                Level2ManagerScript.morghGameObject.transform.position += new Vector3( 3, 0 );
                Level2ManagerScript.MorghMoved();

                gameObject.SetActive( false );
            } );
        }
    }
}
