/*
 * An in-game text console drawn with immediate-mode GUI. Tab toggles a text field across the
 * bottom of the screen. Return parses the text as name(argument) and sends it by SendMessage to
 * the DebugCMDFunctionsScript on the same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugCMDScript : MonoBehaviour {

	int cmdHeight = 30;
	string cmdString = string.Empty;
	DebugCMDFunctionsScript debugCMDFunctionsScriptComponent;
	bool isShowCMD;
	GUIStyle textFieldGUIStyle;

	void Start () {
		debugCMDFunctionsScriptComponent = GetComponent<DebugCMDFunctionsScript>();
	}

	void OnGUI() {
		Event e = Event.current;
		if (e.type == EventType.KeyDown) {
			if (e.keyCode == KeyCode.Tab) {
				isShowCMD = !isShowCMD;
			} else if (e.keyCode == KeyCode.Return) {
				string functionName = string.Empty;
				string parameter = string.Empty;
				int firstParenthesesMarkIndex = cmdString.IndexOf("(") + 1;
				int cmdParameterLength = cmdString.IndexOf(")") - cmdString.IndexOf("(") - 1;
				// A "(" at index 0 means an empty name, so it is rejected along with a missing
				// "("; on rejection the text is kept for editing.
				if (cmdString.IndexOf("(") > 0) {
					functionName = cmdString.Substring(0, cmdString.IndexOf("("));
				} else {
					Debug.Log("SyntaxError");
					return;
				}
				if (cmdString.IndexOf(")") > 0) {
					parameter = cmdString.Substring(firstParenthesesMarkIndex, cmdParameterLength);
				} else {
					Debug.Log("SyntaxError");
					return;
				}
				debugCMDFunctionsScriptComponent.SendMessage(functionName, parameter);
				// The text is cleared only after a command is sent.
				cmdString = string.Empty;
			}
		}
		//------------------------------------------
		if (textFieldGUIStyle == null) {
			textFieldGUIStyle = new GUIStyle(GUI.skin.textField);
			textFieldGUIStyle.alignment = TextAnchor.MiddleLeft;
		}
		if (isShowCMD) {
			GUI.SetNextControlName("cmdTextField");
			cmdString = GUI.TextField(new Rect(0f, Screen.height - cmdHeight, Screen.width, cmdHeight), cmdString, textFieldGUIStyle);
			// Focus is forced on every GUI pass so keystrokes always go to the field.
			GUI.FocusControl("cmdTextField");
		}

	}

}
