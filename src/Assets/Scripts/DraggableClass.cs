/*
 * Makes a touchable object follow the pointer. A touch that begins stores the offset and selects
 * the object, moves keep that offset, and an end clears the selection.
 */
using UnityEngine;

public class DraggableClass : TouchableClass
{
    protected Vector3 offsetPosition;

    public bool canDragAndTouch = true;


    public override void OnTouch( Vector3 touchPosition, TouchPhase touchPhase )
    {
        base.OnTouch( touchPosition, touchPhase );

        if( canDragAndTouch )
        {
            if( touchPhase == TouchPhase.Began )
            {
                // Keeping the offset stops the object's pivot from snapping to the pointer when
                // the drag starts.
                offsetPosition = transform.position - touchPosition;
                GameManagerScript.curItemSelected = this;
                OnTouch( 1 );
            }
            else if( touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Stationary )
            {
                transform.position = touchPosition + offsetPosition;
                OnTouch( 2 );
            }
            else if( touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled )
            {
                GameManagerScript.curItemSelected = null;
                OnTouch( 3 );
            }
        }
    }

    /// <summary>
    /// A hook for subclasses, called with 1 on begin, 2 on move or hold, and 3 on end or cancel,
    /// and only while canDragAndTouch is true.
    /// </summary>
    protected virtual void OnTouch( int state )
    {

    }
}
