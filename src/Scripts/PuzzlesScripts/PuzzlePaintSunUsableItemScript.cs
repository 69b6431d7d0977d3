/*
 * Clicking the sun while the paint manager hasn't freed it frees it, hides the button, opens the
 * clouds and fades the covers out.
 */
using UnityEngine;
using System.Collections;

public class PuzzlePaintSunUsableItemScript : UsableItemClass 
{
	public PuzzlePaintManagerScript puzzlePaintManager;
	public Animator cloudsAnimator;
	public SpriteRenderer[] covers;

	protected override void OnClick ()
	{
		base.OnClick ();

		if(!puzzlePaintManager.sunIsFree)
		{
			puzzlePaintManager.sunIsFree = true;
			usableGameObjectButton.gameObject.SetActive(false);
			
			cloudsAnimator.SetTrigger("Open");
			StartCoroutine(FadeCoverIEnumartor());
		}
	}

	IEnumerator FadeCoverIEnumartor()
	{
		while(covers[0].color.a > 0)
		{
			for(int i = 0; i<covers.Length; i++)
			{
				// Drops 0.015 alpha per 0.01 s step, about 67 steps, and resets the color to white
				// on each step.
				covers[i].color = new Color(1,1,1, covers[i].color.a - 0.015f);
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

}
