/*
 * Loads the game level through the loading manager when LoadGameLevel is called.
 */
using UnityEngine;

public class VanDemoFadeSpriteAnimationEventScript : MonoBehaviour {

    public void LoadGameLevel()
    {
        LoadingLevelManagerScript.LoadLevel("GameLevel");
    }
}
