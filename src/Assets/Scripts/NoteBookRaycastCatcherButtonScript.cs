/*
 * Clicking the catcher button closes the notebook and sets isInPuzzleRoom from the notebook's
 * now-inactive state, which is false. It then calls ReverceTarget on the character.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteBookRaycastCatcherButtonScript : MonoBehaviour
{
    public Button button;
    public GameObject noteBookGameObject;

    void Start()
    {
        button.onClick.AddListener( ()=>
        {
            noteBookGameObject.SetActive( false );

            GameManagerScript.isInPuzzleRoom = noteBookGameObject.activeSelf;
            GameManagerScript.characterScript.ReverceTarget();
        } );
    }
}
