/*
 * Wires the exit button so that pressing it moves the camera with GoToHalAndKitchen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PuzzleBTHExitButton : MonoBehaviour {
    public Button exitButton;

    void Start () {
        exitButton.onClick.AddListener (delegate {
            GameManagerScript.cameraScript.GoToHalAndKitchen ();
        });
    }
	void Update () {
	
	}
}
