/*
 * A draggable piece that shows its finished sprite while it is more than 2.5 units right of its
 * start with a local y below 4. If it is released there (touch state 3) while the manager's
 * currentID equals its id, it snaps to its target, locks and advances currentID, so pieces must be
 * placed in id order; otherwise it returns to its start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleOloomDraggaleItemScript : DraggableClass {

	public SpriteRenderer spriteRendererComponent;
	public Sprite complateSprite;
	public Transform correctTransform;
	public int id;

	public Sprite firstSprite;

	public Vector3 firstPosition;

	private bool isInCorrectPlace = false;

	void Start()
	{
		firstPosition = transform.position;
		firstSprite = spriteRendererComponent.sprite;

	}

	void Update()
	{
		if(transform.position.x - firstPosition.x > 2.5f && transform.localPosition.y < 4)
		{
			spriteRendererComponent.sprite = complateSprite;
			isInCorrectPlace = true;
		}
		else
		{
			spriteRendererComponent.sprite = firstSprite;
			isInCorrectPlace = false;
		}
	}


	protected override void OnTouch (int state)
	{
		base.OnTouch (state);
		if(state == 3)
		{
			if(isInCorrectPlace && Level3ManagerScript.puzzleOloomManagerScript.currentID == id)
			{
				transform.position = correctTransform.position;
				canDragAndTouch = false;
				Level3ManagerScript.puzzleOloomManagerScript.currentID = id+1;
			}
			else
			{
				transform.position = firstPosition;
			}
		}
	}
	
	
	
	public void Reset()
	{
		spriteRendererComponent.sprite = firstSprite;
		transform.position = firstPosition;
		isInCorrectPlace = false;
		canDragAndTouch = true;
	}

}
