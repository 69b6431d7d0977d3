/*
 * Turns touches on Android, and the left mouse button elsewhere, into OnTouch calls on touchable
 * objects. Each pointer position is converted to world space with the puzzle camera while a puzzle
 * is open, or with the main camera otherwise. A begin goes to every hit collider carrying one of
 * three tags, and later phases go only to the item in curItemSelected.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    void Update()
    {
        if( Application.platform == RuntimePlatform.Android )
        {
            for( int a = 0; a < Input.touchCount; a++ )
            {
                // Storing the world point in a Vector2 drops z, so OnTouch always receives z = 0.
                Vector2 touchPosition;

                if( GameManagerScript.isInPuzzle )
                {
                    touchPosition = GameManagerScript.puzzleCamera.ScreenToWorldPoint( Input.touches[ a ].position );
                }
                else
                {
                    touchPosition = Camera.main.ScreenToWorldPoint( Input.touches[ a ].position );
                }

                // Collects every 2D collider along a 0.1-unit upward cast from the point, so
                // overlapping items all receive the begin.
                RaycastHit2D[] res = Physics2D.RaycastAll( touchPosition, Vector2.up, 0.1f );

                for( int b = 0; b < res.Length; b++ )
                {
                    if( Input.touches[ a ].phase == TouchPhase.Began )
                    {
                        // Any collider with one of these tags must carry a TouchableClass, because
                        // the GetComponent result is used directly.
                        if( res[ b ].collider.tag == "Puzzle10ObjectItemTag" || res[ b ].collider.tag == "PuzzleLibraryItemTag" || res[b].collider.tag == "TouchableGameObjectTag" )
                        {
                            res[ b ].collider.gameObject.GetComponent<TouchableClass>().OnTouch( touchPosition, TouchPhase.Began );
                        }
                    }
                }

                // Moved, stationary, ended and cancelled phases go only to the selected item, so a
                // drag continues after the pointer leaves the object.
                if( Input.touches[ a ].phase != TouchPhase.Began )
                {
                    if( GameManagerScript.curItemSelected != null )
                    {
                        GameManagerScript.curItemSelected.OnTouch( touchPosition, Input.touches[ a ].phase );
                    }
                }
            }
        }
        else
        {
            // This mirrors the touch path: a press is a begin sent to the raycast hits, a held
            // button is reported as Moved, and a release as Ended.
            if( Input.GetMouseButtonDown( 0 ) )
            {
                Vector2 touchPosition;

                if( GameManagerScript.isInPuzzle )
                {
                    touchPosition = GameManagerScript.puzzleCamera.ScreenToWorldPoint( Input.mousePosition );
                }
                else
                {
                    touchPosition = Camera.main.ScreenToWorldPoint( Input.mousePosition );
                }

                RaycastHit2D[] res = Physics2D.RaycastAll( touchPosition, Vector2.up, 0.1f );

                for( int a = 0; a < res.Length; a++ )
                {

                    if( res[ a ].collider.tag == "Puzzle10ObjectItemTag" || res[ a ].collider.tag == "PuzzleLibraryItemTag" || res[ a ].collider.tag == "TouchableGameObjectTag" )
                    {
                        res[ a ].collider.gameObject.GetComponent<TouchableClass>().OnTouch( touchPosition, TouchPhase.Began );
                    }
                }
            }
            else if( Input.GetMouseButton( 0 ) )
            {
                Vector2 touchPosition;

                if( GameManagerScript.isInPuzzle )
                {
                    touchPosition = GameManagerScript.puzzleCamera.ScreenToWorldPoint( Input.mousePosition );
                }
                else
                {
                    touchPosition = Camera.main.ScreenToWorldPoint( Input.mousePosition );
                }

                if( GameManagerScript.curItemSelected != null )
                {
                    // A held button reports Moved every frame even without motion; there is no
                    // Stationary phase here.
                    GameManagerScript.curItemSelected.OnTouch( touchPosition, TouchPhase.Moved );
                }
            }
            else if( Input.GetMouseButtonUp( 0 ) )
            {
                Vector2 touchPosition;

                if( GameManagerScript.isInPuzzle )
                {
                    touchPosition = GameManagerScript.puzzleCamera.ScreenToWorldPoint( Input.mousePosition );
                }
                else
                {
                    touchPosition = Camera.main.ScreenToWorldPoint( Input.mousePosition );
                }

                if( GameManagerScript.curItemSelected != null )
                {
                    GameManagerScript.curItemSelected.OnTouch( touchPosition, TouchPhase.Ended );
                }
            }
        }
    }
}
