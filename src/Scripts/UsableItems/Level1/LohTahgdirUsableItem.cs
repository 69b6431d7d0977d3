/*
 * Hidden once notebook page 5 exists; clicking makes it the level target, and reaching it adds
 * page 5 and hides it.
 */
using UnityEngine;

public class LohTahgdirUsableItem : UsableItemClass
{
	protected override void OnStart ()
	{
		base.OnStart ();

		if(NoteBookScript.IsPageAdded(5))
		{
			gameObject.SetActive(false);
		}
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		
		GameManagerScript.SetLevelTarget(this, transform.position);
	}
	
	protected override  void OnInTarget ()
	{
		base.OnInTarget ();
		
		NoteBookScript.AddPage(5);
		gameObject.SetActive(false);
	}
}
