/*
 * Declares callbacks for pointer down and up, click, long-press down and up, and cancelling all
 * clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public interface ITouchEventInterface
{
    void IOnClickDown(PointerEventData pointerEventData);
    void IOnClickUp(PointerEventData pointerEventData);
    void IOnClick();
    void IOnLongClickDown();
    void IOnLongClickUp();
    void IOnCancleAllClick();
}
