/*
 * Clicking this item makes its position the level target, and reaching it starts the audio device
 * puzzle.
 */
using UnityEngine;

public class PrayerRoomPuzzleAudioDeviceUsableItemScript : UsableItemClass {

    protected override void OnClick ()
    {
        base.OnClick ();
        GameManagerScript.SetLevelTarget (this, transform.position);
    }
    protected override void OnInTarget ()
    {
        base.OnInTarget ();
        GameManagerScript.StartOrEndPuzzleAudioDevice (true);
    }
}
