/*
 * The back button fades the camera out and in and returns to the classroom. wasWorked ignores
 * further clicks until the fade callback clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleOloomBackButtonScript : MonoBehaviour
{
    public Button button;

    bool wasWorked;


    void Start()
    {
        button.onClick.AddListener( () =>
        {
            if( !wasWorked )
            {
                wasWorked = true;

                GameManagerScript.cameraScript.FadeOutIn( () => { wasWorked = false; GameManagerScript.cameraScript.GoToClassRoom(); } );
            }
        } );
    }
}
