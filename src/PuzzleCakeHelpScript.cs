/*
 * Flips isOpen on each touch that ends and sets the animator's Delete trigger on either branch.
 * The same trigger is also set each time the object is enabled.
 */
using UnityEngine;

public class PuzzleCakeHelpScript : TouchableClass
{
    public Animator animatorComponent;

    private bool isOpen;

    public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase)
    {
        base.OnTouch(touchPosition, touchPhase);

        if (touchPhase == TouchPhase.Ended)
        {
            if (isOpen)
            {
                animatorComponent.SetTrigger("Delete");
            }
            else
            {
                animatorComponent.SetTrigger("Delete");
            }

            isOpen = !isOpen;
        }
    }

    private void OnEnable()
    {
        animatorComponent.SetTrigger("Delete");
    }
}
