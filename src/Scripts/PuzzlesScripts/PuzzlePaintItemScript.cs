/*
 * A paintable area that takes its sprite color from the paint manager's current color when a touch
 * on it ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzlePaintItemScript : TouchableClass {

	public PuzzlePaintManagerScript paintManager;
	public SpriteRenderer spriteRenderer;

	public override void OnTouch (Vector3 touchPosition, TouchPhase touchPhase)
	{
		base.OnTouch (touchPosition, touchPhase);

		if(touchPhase == TouchPhase.Ended)
		{
			spriteRenderer.color = paintManager.GetColor();
		}
	}

}
