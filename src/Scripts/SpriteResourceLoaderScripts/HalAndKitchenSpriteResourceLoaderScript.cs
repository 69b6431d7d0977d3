/*
 * Loads the sprites under its path while the camera is in the hall and kitchen state, and unloads
 * them in any other state.
 */
using UnityEngine;

public class HalAndKitchenSpriteResourceLoaderScript : ResourceLoaderScript 
{
	private string path = "Sprites/Level1/HalAndKitchen/";



	public override void OnStart ()
	{

	}


	public override void OnUpdate ()
	{
		base.OnUpdate();
		if(GameManagerScript.cameraScript.curState == CameraScript.STATE_HAL_AND_KITCHEN)
		{
			if(!isLoaded)
				LoadFromArray(path);
		}
		else
			UnLoadFromArray();
	}
}
