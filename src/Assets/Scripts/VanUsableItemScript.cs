/*
 * Clicking makes the van the level target. On arrival it plays a sound, and during one fade it
 * moves the character 1000 units up, calls ActivateState(9, false), switches the camera to school
 * and loads VanDemoLevel.
 */
using UnityEngine;

public class VanUsableItemScript : UsableItemClass
{
    public Animator vanAnimator;
    public AudioSource audioSourceComponent;

    bool worked = false;


    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.SetLevelTarget( this, transform.position );
    }

    protected override void OnInTarget()
    {
        base.OnInTarget();

        if( !worked )
        {
            // Nothing resets worked, so the ride starts once per instance.
            worked = true;

            audioSourceComponent.Play();
            GameManagerScript.cameraScript.FadeOutIn( ()=>
            {
                GameManagerScript.characterScript.gameObject.transform.position += new Vector3( 0,1000 );

                SaveManagerScript.ActivateState( 9, false );

                GameManagerScript.cameraScript.GoToSchool();
                LoadingLevelManagerScript.LoadLevel( "VanDemoLevel" );
            } );
        }
    }

    void StartVan()
    {
        vanAnimator.SetTrigger( "Start" );

        // GoToSchool is called by name after 4 seconds, so renaming that method breaks the delayed
        // call.
        Invoke( "GoToSchool", 4 );
    }

    void GoToSchool()
    {
        GameManagerScript.cameraScript.FadeOutIn( () =>
        {
            GameManagerScript.cameraScript.GoToSchool();
            SaveManagerScript.ActivateState( 9, false );
        } );
    }
}
