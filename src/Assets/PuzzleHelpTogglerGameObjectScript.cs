/*
 * Flips a help object's visibility each time a touch on this touchable ends, ignoring every other
 * touch phase.
 */
using UnityEngine;

public class PuzzleHelpTogglerGameObjectScript : TouchableClass
{
    public GameObject helpGameObject;

    public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase)
    {
        base.OnTouch(touchPosition, touchPhase);

        if (touchPhase == TouchPhase.Ended)
        {
            helpGameObject.SetActive(!helpGameObject.activeSelf);
        }

    }
    
}
