/*
 * Tracks a single selected item. A begin selects this object only when nothing is selected, and an
 * end clears the selection only when the selected item's hash code matches this object's.
 */
using UnityEngine;

public class TouchableClass : MonoBehaviour
{
    public virtual void OnTouch( Vector3 touchPosition, TouchPhase touchPhase )
    {
        if( GameManagerScript.curItemSelected == null && touchPhase == TouchPhase.Began )
        {
            GameManagerScript.curItemSelected = this;
        }
        else if( GameManagerScript.curItemSelected != null && (GameManagerScript.curItemSelected.GetHashCode() == GetHashCode()) && touchPhase == TouchPhase.Ended )
        {
            GameManagerScript.curItemSelected = null;
        }
    }
}
