/*
 * Event handler that loads the game scene through the loading manager.
 */
using UnityEngine;

public class StartVideoScript : MonoBehaviour
{
	public void LoadGameEvent()
	{
		LoadingLevelManagerScript.LoadLevel("GameLevel");
	}
}
