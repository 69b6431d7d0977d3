/*
 * Keeps one ambient audio source in step with the camera's current location state, checked every
 * frame on the shared camera script. Each of the three known states has its own clip, and any
 * other state stops playback and clears the clip.
 */
using UnityEngine;

public class AtmospherManagerScript : MonoBehaviour
{
    public AudioSource audioSourceComponent;
    public AudioClip outHomeAtmospherAudioClip;
    public AudioClip schoolAtmospherAudioClip;
    public AudioClip classRoomAtmospherAudioClip;

    void Start()
    {

    }

    void Update()
    {
        // The current clip is compared before it is assigned, so Play runs only when the state
        // changes rather than restarting the clip every frame.
        if( GameManagerScript.cameraScript.curState == CameraScript.STATE_OUT_HOME )
        {
            if( audioSourceComponent.clip != outHomeAtmospherAudioClip )
            {
                audioSourceComponent.clip = outHomeAtmospherAudioClip;
                audioSourceComponent.Play();
            }
        }
        else if( GameManagerScript.cameraScript.curState == CameraScript.STATE_SCHOOL )
        {
            if( audioSourceComponent.clip != schoolAtmospherAudioClip )
            {
                audioSourceComponent.clip = schoolAtmospherAudioClip;
                audioSourceComponent.Play();
            }
        }
        else if( GameManagerScript.cameraScript.curState == CameraScript.STATE_CLASS_ROOM )
        {
            if( audioSourceComponent.clip != classRoomAtmospherAudioClip )
            {
                audioSourceComponent.clip = classRoomAtmospherAudioClip;
                audioSourceComponent.Play();
            }
        }
        else
        {
            audioSourceComponent.Stop();
            audioSourceComponent.clip = null;
        }
    }
}
