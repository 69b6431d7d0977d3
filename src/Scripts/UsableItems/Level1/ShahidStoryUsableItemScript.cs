/*
 * A notebook pickup for page 1, or for page 2 when isShahid2 is set. It is hidden if that page
 * already exists; clicking makes it the level target, and reaching it adds the page and hides it.
 */
using UnityEngine;

public class ShahidStoryUsableItemScript : UsableItemClass
{
	public bool isShahid2 = false;

	protected override void OnStart ()
	{
		base.OnStart ();
		if(isShahid2)
		{
			if(NoteBookScript.IsPageAdded(2))
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			if(NoteBookScript.IsPageAdded(1))
			{
				gameObject.SetActive(false);
			}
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
		
		if(isShahid2)
		{
			NoteBookScript.AddPage(2);
		}
		else
		{
			NoteBookScript.AddPage(1);
		}
		gameObject.SetActive(false);
	}
}
