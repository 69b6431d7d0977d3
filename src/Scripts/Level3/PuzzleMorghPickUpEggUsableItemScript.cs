/*
 * Clicking the item once Level2ManagerScript.morghMoved is set swaps inventory item 105 for 106,
 * sets the shared eggIsCatched flag and hides the button and sprite. One second after that flag is
 * set, OnUpdate fades the camera, calls GoToOutHome and deactivates this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleMorghPickUpEggUsableItemScript : UsableItemClass
{
	
	public Sprite inventorySprite;
	public SpriteRenderer spriteRendererComponent;
	private float doWinTime = 1;
	private float curDoWinTime = 0;
	
	protected override void OnUpdate() 
	{
		base.OnUpdate();
		if(Level1ManagerScript.eggIsCatched)
		{
			curDoWinTime += Time.deltaTime;
			if(curDoWinTime >= doWinTime)
			{
				curDoWinTime = -100000;
				GameManagerScript.cameraScript.FadeOutIn(()=>{
					GameManagerScript.cameraScript.GoToOutHome(1);
					gameObject.SetActive(false);
				});

			}
		}
	}
	
	protected override void OnClick ()
	{
		base.OnClick ();
		if(Level2ManagerScript.morghMoved)
		{
			GameManagerScript.inventoryManagerScript.AddInventoryItem(new InventoryContent(106, inventorySprite, nameTextString));
			GameManagerScript.inventoryManagerScript.RemoveIntentoryItem(105);
			Level1ManagerScript.eggIsCatched = true;
			usableGameObjectButton.gameObject.SetActive(false);
			
			
			spriteRendererComponent.enabled = false;
		}
	}
}
