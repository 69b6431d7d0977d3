/*
 * Console commands: DebugCMDScript calls these by method name through SendMessage, passing one
 * string argument.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugCMDFunctionsScript : MonoBehaviour {


	public void Print(string parameter) {
		print(parameter);
	}

	public void Log(string parameter) {
		DebugLogScript.Log(parameter);
	}

	public void LoadLevel(string parameter) {
		SceneManager.LoadScene(parameter);
	}

	/// <summary>
	/// The argument is ignored; this reloads the active scene by name.
	/// </summary>
	public void Reset(string parameter) {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

}
