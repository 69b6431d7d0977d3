/*
 * Acts as a one-shot trigger. The first touch in any phase hides the selection particle, plays the
 * wash sound and tells the face script to start waiting for the first washing.
 */
using UnityEngine;

public class PuzzleBTHTapScript : TouchableClass
{
    public GameObject shouldSelectParticleGameObject;
    public PuzzleBTHFaceScript faceScript;
    public AudioSource washAudioSource;

    private bool canTouch = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnTouch(Vector3 touchPosition, TouchPhase touchPhase)
    {
        base.OnTouch(touchPosition, touchPhase);

        if (canTouch)
        {
            shouldSelectParticleGameObject.SetActive(false);

            washAudioSource.Play();
            faceScript.StartWaitForFirstWashing();
            // Cleared after the first touch, so later touches reach only the base handler.
            canTouch = false;
        }
    }
}
