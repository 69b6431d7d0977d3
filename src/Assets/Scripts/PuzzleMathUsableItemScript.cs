/*
 * Clicking starts the math puzzle through the game manager, passing true.
 */
using UnityEngine;

public class PuzzleMathUsableItemScript : UsableItemClass
{
    protected override void OnClick()
    {
        base.OnClick();

        GameManagerScript.StartOrEndPuzzleMath( true );
    }
}
