/*
 * Shows short-lived on-screen log lines. Static Log appends a message with a zero timer; Update
 * ages each entry and removes it after three seconds; OnGUI draws the remaining entries as stacked
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugLogScript : MonoBehaviour {

	/// <summary>
	/// Parallel static lists, shared by all instances and filled even before one exists; index i in
	/// both describes the same message.
	/// </summary>
	static List<string> logTextList = new List<string>();
	static List<float> logTextCurTimeList = new List<float>();
	GUIStyle textFieldGUIStyle;
	float maxLogTextTime = 3;		//in seconds

	void Update () {
		for (int i = 0; i<logTextList.Count; i++) {
			logTextCurTimeList[i] += Time.deltaTime;
			if (logTextCurTimeList[i] >= maxLogTextTime) {
				logTextCurTimeList[i] = 0;
				// Removing from both lists keeps them aligned, and the decrement stops the next
				// entry from being skipped.
				logTextList.RemoveAt(i);
				logTextCurTimeList.RemoveAt(i);
				i--;
			}
		}
	}

	void OnGUI() {
		if (textFieldGUIStyle == null) {
			textFieldGUIStyle = new GUIStyle(GUI.skin.box);
			textFieldGUIStyle.normal.background = null;
			textFieldGUIStyle.normal.textColor = new Color(1, 1, 1, 1);
			textFieldGUIStyle.fontStyle = FontStyle.Bold;
			textFieldGUIStyle.alignment = TextAnchor.MiddleLeft;
			textFieldGUIStyle.fontSize = 20;
		}
		for (int i = 0; i<logTextList.Count; i++) {
			// Each row is 30 pixels below the previous one, starting at y 15.
			GUI.Box(new Rect(27, (30*i)+15, Screen.width, 30), logTextList[i], textFieldGUIStyle);
		}
	}

	public static void Log(string logText) {
		logTextList.Add(logText);
		logTextCurTimeList.Add(0);
	}

}
