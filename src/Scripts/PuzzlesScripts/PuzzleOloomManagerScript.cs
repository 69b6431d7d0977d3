/*
 * Drives a chain of seven stages keyed by currentID, which the draggable pieces advance one at a
 * time. Each stage runs once: it shows the previous stage's line and fades the previous figure and
 * its tool out while fading the next figure in. Stage 7 finishes the puzzle with a camera fade to
 * the classroom and save state 10. Exit and hint listeners are attached lazily from Update, and
 * Reset returns every stage, sprite and piece to the start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PuzzleOloomManagerScript : MonoBehaviour {


	[Header("Moalem")]
	public SpriteRenderer moalemSpriteRenderer;
	public SpriteRenderer moalemToolSpriteRenderer;
	public GameObject moalemLineGameObject;


	[Header("Keshavarz")]
	public SpriteRenderer keshavarzSpriteRenderer;
	public SpriteRenderer keshavarzToolSpriteRenderer;
	public GameObject keshavarzLineGameObject;


	[Header("Ghasab")]
	public SpriteRenderer ghasabSpriteRenderer;
	public SpriteRenderer ghasabToolSpriteRenderer;
	public GameObject ghasabLineGameObject;


	[Header("Mohandes")]
	public SpriteRenderer mohandesSpriteRenderer;
	public SpriteRenderer mohandesToolSpriteRenderer;
	public GameObject mohandesLineGameObject;


	[Header("Kargar")]
	public SpriteRenderer kargarSpriteRenderer;
	public SpriteRenderer kargarToolSpriteRenderer;
	public GameObject kargarLinGameObject;


	[Header("Khayat")]
	public SpriteRenderer khayatSpriteRenderer;
	public SpriteRenderer khayatToolSpriteRenderer;
	public GameObject khayatLineGameObject;

	[Header("")]
	public PuzzleOloomDraggaleItemScript[] puzzleOloomItems;

	/// <summary>
	/// Starts at 1; pieces compare against it and bump it to id+1 when placed.
	/// </summary>
	[HideInInspector]
	public int currentID;

	/// <summary>
	/// These per-stage flags make each stage start once, though currentID stays the same over many
	/// frames.
	/// </summary>
	private bool state1Started;
	private bool state2Started;
	private bool state3Started;
	private bool state4Started;
	private bool state5Started;
	private bool state6Started;
	private bool state7Started;
	private bool finished;
	private bool exitAndHintButtonSeted;

	void Start()
	{
		currentID = 1;
	}

	// Update is called once per frame
	void Update () 
	{
		if(!exitAndHintButtonSeted)
		{
			// The game manager's button may still be null on early frames, so registration waits
			// until it is assigned and then happens once.
			if(GameManagerScript.puzzleExitButton != null)
			{
				GameManagerScript.puzzleExitButton.onClick.AddListener (delegate(){
					Reset();
				});
				
				GameManagerScript.hintButton.onClick.AddListener (delegate(){
					// The hint skips straight to Finish only while this object is active, hints
					// are allowed, state 10 isn't saved and the camera is in the oloom puzzle
					// state.
					if(gameObject.activeSelf && HintButtonManagerScript.canHint && !SaveManagerScript.IsActivateState(10) && GameManagerScript.cameraScript.curState == CameraScript.STATE_PUZZLE_OLOOM)
					{
						HintButtonManagerScript.curPuzzleUseTime = 0;
						Finish ();
						
					}
				});
				
				exitAndHintButtonSeted = true;
			}
		}




		// Only one branch runs per frame; e.g. placing piece 1 sets currentID to 2, so the next
		// frame shows the first line and fades in the second figure.
		if(currentID == 1 && !state1Started)
		{
			state1Started = true;
			StartCoroutine(FadeInNewJobIEnumerator(null, null, moalemSpriteRenderer));
		}
		else if(currentID == 2 && !state2Started)
		{
			state2Started = true;
			moalemLineGameObject.SetActive(true);
			StartCoroutine(FadeInNewJobIEnumerator(moalemSpriteRenderer, moalemToolSpriteRenderer, keshavarzSpriteRenderer));
		}

		else if(currentID == 3 && !state3Started)
		{
			state3Started = true;
			keshavarzLineGameObject.SetActive(true);
			StartCoroutine(FadeInNewJobIEnumerator(keshavarzSpriteRenderer, keshavarzToolSpriteRenderer, ghasabSpriteRenderer));
		}
		else if(currentID == 4 && !state4Started)
		{
			state4Started = true;
			ghasabLineGameObject.SetActive(true);
			StartCoroutine(FadeInNewJobIEnumerator(ghasabSpriteRenderer, ghasabToolSpriteRenderer, mohandesSpriteRenderer));
		}
		else if(currentID == 5 && !state5Started)
		{
			state5Started = true;
			mohandesLineGameObject.SetActive(true);
			StartCoroutine(FadeInNewJobIEnumerator(mohandesSpriteRenderer, mohandesToolSpriteRenderer, kargarSpriteRenderer));
		}
		else if(currentID == 6 && !state6Started)
		{
			state6Started = true;
			kargarLinGameObject.SetActive(true);
			StartCoroutine(FadeInNewJobIEnumerator(kargarSpriteRenderer, kargarToolSpriteRenderer, khayatSpriteRenderer));
		}
		else if(currentID == 7 && !state7Started)
		{
			state7Started = true;
			khayatLineGameObject.SetActive(true);
			Finish();
		}
	}


	private IEnumerator FadeInNewJobIEnumerator(SpriteRenderer oldSpriteRenderer1, SpriteRenderer oldSpriteRenderer2, SpriteRenderer newSpriteRenderer)
	{
		// With a previous stage, this waits 0.7 s, then each 0.05 s step adds 0.05 alpha to the
		// new sprite and removes it from both old ones, about 20 steps from 0 to 1. Stage 1 has no
		// previous stage and only fades in.
		if(oldSpriteRenderer1 != null)
		{
			yield return new WaitForSeconds(0.7f);
			
			while(newSpriteRenderer.color.a < 1)
			{
				newSpriteRenderer.color += new Color(0,0,0,0.05f);
				oldSpriteRenderer1.color -= new Color(0,0,0,0.05f);
				oldSpriteRenderer2.color -= new Color(0,0,0,0.05f);
				
				yield return new WaitForSeconds(0.05f);
			}
		}
		else
		{
			
			while(newSpriteRenderer.color.a < 1)
			{
				newSpriteRenderer.color += new Color(0,0,0,0.05f);
				
				yield return new WaitForSeconds(0.05f);
			}
		}
	}








	void Finish()
	{
		// Both stage 7 and the hint can call this; the flag lets the fade and the save run only
		// once.
		if(!finished)
		{
			finished = true;
			GameManagerScript.cameraScript.FadeOutIn(()=>{
				GameManagerScript.cameraScript.GoToClassRoom();
				SaveManagerScript.ActivateState(10, false);
			});
		}

	}

	public void Reset()
	{
		// Clearing the stage flags makes the next Update rerun stage 1, because currentID is back
		// to 1.
		state1Started = false;
		state2Started = false;
		state3Started = false;
		state4Started = false;
		state5Started = false;
		state6Started = false;
		state7Started = false;
		finished = false;

	
		currentID = 1;
		moalemLineGameObject.SetActive(false);
		keshavarzLineGameObject.SetActive(false);
		ghasabLineGameObject.SetActive(false);
		mohandesLineGameObject.SetActive(false);
		kargarLinGameObject.SetActive(false);
		khayatLineGameObject.SetActive(false);
		
		// The first figure starts opaque, the later figures transparent, and every tool visible.
		moalemSpriteRenderer.color   = new Color(1,1,1,1);
		moalemToolSpriteRenderer.color   = new Color(1,1,1,1);
		keshavarzSpriteRenderer.color   = new Color(1,1,1,0);
		keshavarzToolSpriteRenderer.color   = new Color(1,1,1,1);
		ghasabSpriteRenderer.color   = new Color(1,1,1,0);
		ghasabToolSpriteRenderer.color   = new Color(1,1,1,1);
		mohandesSpriteRenderer.color   = new Color(1,1,1,0);
		mohandesToolSpriteRenderer.color   = new Color(1,1,1,1);
		kargarSpriteRenderer.color   = new Color(1,1,1,0);
		kargarToolSpriteRenderer.color   = new Color(1,1,1,1);
		khayatSpriteRenderer.color   = new Color(1,1,1,0);
		khayatToolSpriteRenderer.color   = new Color(1,1,1,1);


		for(int i = 0; i < puzzleOloomItems.Length; i++)
		{
			puzzleOloomItems[i].Reset();
		}
	}
	
}
