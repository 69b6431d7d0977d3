/*
 * Base for clickable scene items. In Start it registers itself as the receiver of its button's
 * touch events, and each interface call is then forwarded to a virtual hook that subclasses
 * override. Release, long-press and cancel clear the shared item-name text. OnUpdate waits for
 * checkForIsInTarget and the game manager's isInLevelTarget to both be true, then calls OnInTarget
 * once. RemoveTheObject hides the button and fades the graphic before deactivating the item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UsableItemClass : MonoBehaviour,ITouchEventInterface {

    public UsableItemButtonScript usableGameObjectButton;
    public SpriteRenderer graphicGameObjectSpriteRenderer;
    public string nameTextString;
    [HideInInspector]
    public bool checkForIsInTarget;
    protected bool isCatched;

	void Start () {
        usableGameObjectButton.iUsableGameObjectTouchEventInterface = this;
        OnStart ();
    }
    void Update(){
        OnUpdate ();
    }

    #region implemented members of ITouchEventInterface

    public void IOnClick ()
    {
        OnClick ();
    }

    public void IOnCancleAllClick ()
    {
        OnCancleAllClick ();
    }

    /// <summary>
    /// The pointer data is dropped; the hooks take no arguments.
    /// </summary>
    public void IOnClickDown (PointerEventData pointerEventData)
    {
        OnClickDown ();
    }

    public void IOnClickUp (PointerEventData pointerEventData)
    {
        OnClickUp ();
    }

    public void IOnLongClickDown ()
    {
        OnLongClickDown ();
    }

    public void IOnLongClickUp ()
    {
    }

    #endregion

    protected virtual void OnClick (){
    }
    protected virtual void OnClickUp (){
        GameManagerScript.usableItemNameText.text=string.Empty;
    }
    protected virtual void OnClickDown (){
    }
    protected virtual void OnLongClickDown(){
        GameManagerScript.usableItemNameText.text=string.Empty;
    }
    protected virtual void OnCancleAllClick(){
        GameManagerScript.usableItemNameText.text=string.Empty;
    }
    protected virtual void OnStart(){
    }
    protected virtual void OnUpdate(){
        if (checkForIsInTarget) {
            if (GameManagerScript.isInLevelTarget) {
                // Cleared before the call so OnInTarget runs once even though isInLevelTarget may
                // stay true on later frames.
                checkForIsInTarget = false;
                OnInTarget ();
            }
        }
    }
    protected virtual void OnInTarget (){
    }

    protected virtual void RemoveTheObject(){
        usableGameObjectButton.gameObject.SetActive (false);
        FadeGraphicWithDisable ();
    }
    protected virtual void FadeGraphicWithDisable(){
        StartCoroutine (FadeGraphicWithDisableIEnumerator ());
    }
    /// <summary>
    /// Alpha drops by 3.5 per second, so a fully opaque sprite vanishes in about 0.29 s while its
    /// scale grows by deltaTime/5 per frame, roughly 0.06 on x and y over that time. If the
    /// renderer is null the loop is skipped and the item is deactivated at once.
    /// </summary>
    private IEnumerator FadeGraphicWithDisableIEnumerator(){
        while(graphicGameObjectSpriteRenderer!=null&&graphicGameObjectSpriteRenderer.color.a>0){
            graphicGameObjectSpriteRenderer.color -= new Color (0, 0, 0, Time.deltaTime * 3.5f);
            graphicGameObjectSpriteRenderer.gameObject.transform.localScale += new Vector3(Time.deltaTime/5, Time.deltaTime/5);
            yield return null;
        }
        gameObject.SetActive (false);
        yield return null;
    }
}
