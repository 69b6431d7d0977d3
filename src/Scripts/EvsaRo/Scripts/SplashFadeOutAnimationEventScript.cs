/*
 * Animation event handler that loads the menu scene through the loading manager.
 */
using UnityEngine;

public class SplashFadeOutAnimationEventScript : MonoBehaviour
{
	public void LoadMenuLevel()
	{
		LoadingLevelManagerScript.LoadLevel("MenuLevel");
	}
}
