/*
 * StartWheel enables the first two wheel animators, so wheelAnimators needs at least two entries.
 */
using UnityEngine;

public class VanAnimationEventsScript : MonoBehaviour
{
    public Animator[] wheelAnimators;

    public void StartWheel()
    {
        wheelAnimators[ 0 ].enabled = true;
        wheelAnimators[ 1 ].enabled = true;
    }
}
