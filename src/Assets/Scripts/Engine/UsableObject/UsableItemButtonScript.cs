/*
 * Turns UI pointer events on a button into click, long-click and cancel calls on the assigned
 * ITouchEventInterface. Update times a held press and fires the long-click after 0.7 seconds.
 * Release then reports either a long-click end or a plain click, followed in every case by a
 * click-up, while leaving the button cancels the press so the later release reports only the
 * click-up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UsableItemButtonScript : UIBehaviour ,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler{

    private const float longClickTimeWant=0.7f;
    /// <summary>
    /// Must be assigned before the first pointer event, since every handler calls it without a null
    /// check.
    /// </summary>
    public ITouchEventInterface iUsableGameObjectTouchEventInterface;
    private bool clickIsDown;
    private float curLongClickTime;
    private bool longClickIsDown;


    void Update(){
        if (clickIsDown) {
            curLongClickTime += Time.deltaTime;
            // The longClickIsDown guard makes the long-click fire once per press: holding 2
            // seconds gives one call at 0.7 s, then release sends IOnLongClickUp instead of
            // IOnClick.
            if (curLongClickTime >= longClickTimeWant&&!longClickIsDown) {
                longClickIsDown = true;
                iUsableGameObjectTouchEventInterface.IOnLongClickDown ();
                curLongClickTime = 0;
            }
        } else {
            curLongClickTime = 0;
        }
    }
    public void OnPointerDown(PointerEventData eventData){
        clickIsDown = true;
        iUsableGameObjectTouchEventInterface.IOnClickDown (eventData);
    }
    public void OnPointerExit(PointerEventData eventData){
        // Clearing both flags here means a release after leaving the button sends neither a click
        // nor a long-click end.
        if (clickIsDown || longClickIsDown){
            clickIsDown = false;
            longClickIsDown = false;
            curLongClickTime = 0;
            iUsableGameObjectTouchEventInterface.IOnCancleAllClick ();
        }

    }

    public void OnPointerUp(PointerEventData eventData){
        if (longClickIsDown) {
            iUsableGameObjectTouchEventInterface.IOnLongClickUp ();
        }else if (clickIsDown){
            iUsableGameObjectTouchEventInterface.IOnClick ();
        }
        longClickIsDown = false;
        clickIsDown = false;
        iUsableGameObjectTouchEventInterface.IOnClickUp (eventData);
    }
}
