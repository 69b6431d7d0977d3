/*
 * Runs a color-mixing puzzle: three buttons drop a base color into the next plate slot, and after
 * two drops the third slot shows their mix. Touched paint items take their color from GetColor.
 * Update waits for seven items to hold one exact color pattern, then opens the clouds and, two
 * seconds later, fades the camera to the school and saves state 12.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuzzlePaintManagerScript : MonoBehaviour {


	/// <summary>
	/// Shared with the sun item, which also sets it.
	/// </summary>
	[HideInInspector]
	public bool sunIsFree;
	

	public SpriteRenderer[] colorPlateSpriteRenderers;
	public PuzzlePaintItemScript[] puzzlePaintItems;
	public Animator cloudsAnimator;

	public Sprite blueColorPlateColorSprite;
	public Sprite yellowColorPlateColorSprite;
	public Sprite redColorPlateColorSprite;
	public Sprite pinkColorPlateColorSprite;
	public Sprite orangeColorPlateColorSprite;
	public Sprite greenColorPlateColorSprite;

	public Color blueColor;
	public Color yellowColor;
	public Color redColor;
	public Color greenColor;
	public Color orangeColor;
	public Color pinkColor;

	public UnityEngine.UI.Button blueButton;
	public UnityEngine.UI.Button redButton;
	public UnityEngine.UI.Button yellowButton;

	/// <summary>
	/// Index of the next plate slot a button fills; it goes 0, then 1, then back to 0 after a mix.
	/// </summary>
	private int curColorPlateColor = 0;

	/// <summary>
	/// Stays true until the first button press; until then GetColor returns white.
	/// </summary>
	private bool isFirstUse = true;
	private bool finished = false;
	private bool finishedWorked = false;

	void Start () 
	{
		// Each button writes its sprite into the current slot, advances the index and re-evaluates
		// the plate.
		blueButton.onClick.AddListener (delegate {

			colorPlateSpriteRenderers[curColorPlateColor].sprite = blueColorPlateColorSprite;
			curColorPlateColor++;

			CheckForResult();
		});

		yellowButton.onClick.AddListener (delegate {

			colorPlateSpriteRenderers[curColorPlateColor].sprite = yellowColorPlateColorSprite;
			curColorPlateColor++;

			CheckForResult();
		});

		redButton.onClick.AddListener (delegate {
			
			colorPlateSpriteRenderers[curColorPlateColor].sprite = redColorPlateColorSprite;
			curColorPlateColor++;

			CheckForResult();
		});
	}

	void Update()
	{
		// Item order matters: the pattern is blue, green, green, orange, blue, red, yellow for
		// items 0 to 6, compared by exact Color equality.
		if(puzzlePaintItems[0].spriteRenderer.color == blueColor &&
		   puzzlePaintItems[1].spriteRenderer.color == greenColor &&
		   puzzlePaintItems[2].spriteRenderer.color == greenColor &&
		   puzzlePaintItems[3].spriteRenderer.color == orangeColor &&
		   puzzlePaintItems[4].spriteRenderer.color == blueColor &&
		   puzzlePaintItems[5].spriteRenderer.color == redColor &&
		   puzzlePaintItems[6].spriteRenderer.color == yellowColor)
		{
			// The first solved frame opens the clouds and schedules SetFinishedTrue for 2 s later;
			// later solved frames wait for that flag before the one-time scene change.
			if( !sunIsFree )
			{
				sunIsFree = true;
				cloudsAnimator.SetTrigger("Open");
				// Invoke looks the method up by name, so renaming SetFinishedTrue breaks this
				// call.
				Invoke("SetFinishedTrue", 2);
			}
			else if(finished && !finishedWorked)
			{
				finishedWorked = true;
				GameManagerScript.cameraScript.FadeOutIn(()=>{
					GameManagerScript.cameraScript.GoToSchool();
					SaveManagerScript.ActivateState(12, false);
				});
			}
		}
	}

	private void SetFinishedTrue()
	{
		finished = true;
	}

	private void CheckForResult()
	{
		isFirstUse = false;
		
		// On the second drop, slot 2 gets the mix of slots 0 and 1 in either order: blue with
		// yellow gives green, blue with red gives pink, yellow with red gives orange, and a pair
		// of the same color keeps that color. The index then resets so the next press starts a new
		// pair.
		if(curColorPlateColor > 1)
		{
			if(colorPlateSpriteRenderers[0].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode()
			   && colorPlateSpriteRenderers[1].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode())
			{
				colorPlateSpriteRenderers[2].sprite = blueColorPlateColorSprite; 
			}
			else if((colorPlateSpriteRenderers[0].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode()
			   && colorPlateSpriteRenderers[1].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode())
			   ||(colorPlateSpriteRenderers[0].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode()
			     && colorPlateSpriteRenderers[1].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode()))
			{
				colorPlateSpriteRenderers[2].sprite = greenColorPlateColorSprite; 
			}
			else if((colorPlateSpriteRenderers[0].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode()
			        && colorPlateSpriteRenderers[1].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode())
			     ||(colorPlateSpriteRenderers[0].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode()
			      && colorPlateSpriteRenderers[1].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode()))
			{
				colorPlateSpriteRenderers[2].sprite = pinkColorPlateColorSprite; 
			}
			else if(colorPlateSpriteRenderers[0].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode()
			        && colorPlateSpriteRenderers[1].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode())
			{
				colorPlateSpriteRenderers[2].sprite = yellowColorPlateColorSprite; 
			}
			else if((colorPlateSpriteRenderers[0].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode()
			        && colorPlateSpriteRenderers[1].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode())
			     ||(colorPlateSpriteRenderers[0].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode()
			      && colorPlateSpriteRenderers[1].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode()))
			{
				colorPlateSpriteRenderers[2].sprite = orangeColorPlateColorSprite; 
			}
			else if(colorPlateSpriteRenderers[0].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode()
			        && colorPlateSpriteRenderers[1].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode())
			{
				colorPlateSpriteRenderers[2].sprite = redColorPlateColorSprite; 
			}
			
			curColorPlateColor = 0;
		}
		else 
		{
			// On the first drop, this clears the mix slot and slot 1 so only the new color remains
			// visible.
			colorPlateSpriteRenderers[2].sprite = null;
			
			if(curColorPlateColor == 1)
			{
				colorPlateSpriteRenderers[1].sprite = null;
			}
		}
	}

	public bool GetCanGetColor()
	{
		return !isFirstUse;
	}

	private bool HasResult()
	{
		// True right after a mix, when the index has been reset to 0.
		return(curColorPlateColor == 0 && !isFirstUse);
	}

	/// <summary>
	/// Returns white before any press, the mixed color from slot 2 after a completed pair, or the
	/// single color in slot 0 while a pair is half done. A slot 2 sprite that matches none of the
	/// six also yields white.
	/// </summary>
	public Color GetColor()
	{
		if(GetCanGetColor())
		{
			if(HasResult())
			{
				if(colorPlateSpriteRenderers[2].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode())
				{
					return blueColor;
				}
				else if(colorPlateSpriteRenderers[2].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode()) 
				{
					return yellowColor;
				}
				else if(colorPlateSpriteRenderers[2].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode()) 
				{
					return redColor;
				}
				else if(colorPlateSpriteRenderers[2].sprite.GetHashCode() == greenColorPlateColorSprite.GetHashCode()) 
				{
					return greenColor;
				}
				else if(colorPlateSpriteRenderers[2].sprite.GetHashCode() == orangeColorPlateColorSprite.GetHashCode()) 
				{
					return orangeColor;
				}
				else if(colorPlateSpriteRenderers[2].sprite.GetHashCode() == pinkColorPlateColorSprite.GetHashCode()) 
				{
					return pinkColor;
				}
			}
			else
			{
				if(colorPlateSpriteRenderers[0].sprite.GetHashCode() == blueColorPlateColorSprite.GetHashCode())
				{
					return blueColor;
				}
				else if(colorPlateSpriteRenderers[0].sprite.GetHashCode() == yellowColorPlateColorSprite.GetHashCode()) 
				{
					return yellowColor;
				}
				else if(colorPlateSpriteRenderers[0].sprite.GetHashCode() == redColorPlateColorSprite.GetHashCode()) 
				{
					return redColor;
				}
			}
		}
		
		
		return Color.white;
	}
	
	
}
