/*
 * On arrival it sets isInPuzzleRoom and shows the parent panel of bigTaghvimButton. The listener
 * added in OnStart undoes both steps when that button is pressed, so the button closes the view.
 */
using UnityEngine;
using UnityEngine.UI;
public class MahdiyarRoomTaghvimUsableItemScript : UsableItemClass
{

    public Button bigTaghvimButton;

    protected override void OnStart(){
        base.OnStart();

        // Registered once, in OnStart; adding it again elsewhere would run the close steps twice
        // per press.
        bigTaghvimButton.onClick.AddListener(() => {
            GameManagerScript.isInPuzzleRoom = false;
            bigTaghvimButton.transform.parent.gameObject.SetActive(false);
        });
    }

    protected override void OnClick()//Override OnClick Function
    {
        base.OnClick();
        GameManagerScript.SetLevelTarget(this , transform.position);
    }

    protected override void OnInTarget()//Override OnInTarget Function
    {
        base.OnInTarget();

        GameManagerScript.isInPuzzleRoom = true;
        bigTaghvimButton.transform.parent.gameObject.SetActive(true);
    }



}
