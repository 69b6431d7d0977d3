/*
 * Shows one dialog text for a given number of seconds. Update counts the timer down and hides the
 * dialog object once the timer reaches zero, and each new DisplayDialog call restarts the timer.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogManagerScript : MonoBehaviour {
    public static float DEFAULT_DIALOG_TIME {
        get {
            return 3;
        }
    }

    public GameObject dialogGameObject;
    public Text dialogText;

    private float curDisplayTime;

    private void Update() {
        if (curDisplayTime > 0) {
            curDisplayTime -= Time.deltaTime;
        } else {
            dialogGameObject.SetActive(false);
        }
    }

    public void DisplayDialog(string text, float time) {
        dialogGameObject.SetActive(true);
        dialogText.text = text;
        curDisplayTime = time;
    }
}
