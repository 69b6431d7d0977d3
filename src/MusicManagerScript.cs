/*
 * Keeps one music manager alive across scene loads and chooses between the base and puzzle music
 * objects from GameManagerScript.isInPuzzle. It also keeps the screen from sleeping. A second copy
 * arriving with a later scene finds the first one and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class MusicManagerScript : MonoBehaviour {
    public GameObject baseMusicGameObject;
    public GameObject puzzleMusicGameObject;

    /// <summary>
    /// Starts true so the first frame in a game scene outside a puzzle turns the base music on; it
    /// is set back to true outside those scenes for the same reason.
    /// </summary>
    private bool isInPuzzleMusic = true;

    private void Start() {    
        DontDestroyOnLoad(gameObject);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (FindObjectsOfType<MusicManagerScript>().Length > 1) {
            Destroy(gameObject);
        }
    }

    private void Update() {
        string curSceneName = SceneManager.GetActiveScene().name;
        // Music plays in "GameLevel" or "VanDemoLevel", and also while LoadingLevelManagerScript
        // reports a load toward them.
        if (curSceneName == "GameLevel" || curSceneName == "VanDemoLevel" || 
            (LoadingLevelManagerScript.curLoadWantLevelName == "VanDemoLevel" || 
            (LoadingLevelManagerScript.curLoadWantLevelName == "GameLevel" && 
            LoadingLevelManagerScript.lastLoadWantLevelName == "VanDemoLevel"))) {
            if (!isInPuzzleMusic && GameManagerScript.isInPuzzle) {
                baseMusicGameObject.SetActive(false);
                puzzleMusicGameObject.SetActive(true);
                isInPuzzleMusic = true;
            } else if (isInPuzzleMusic && !GameManagerScript.isInPuzzle) {
                baseMusicGameObject.SetActive(true);
                puzzleMusicGameObject.SetActive(false);
                isInPuzzleMusic = false;
            }
        } else {
            baseMusicGameObject.SetActive(false);
            puzzleMusicGameObject.SetActive(false);
            isInPuzzleMusic = true;
        }
    }
}
