/*
 * On start, sets an inventory slot's minimum size to a square based on screen width.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemScript : MonoBehaviour
{
    public LayoutElement layoutElementComponent;

    private void Start()
    {
        // Integer division drops the remainder: a 1080-pixel-wide screen gives 72 before the value
        // is assigned.
        layoutElementComponent.minWidth = Screen.width / 15;
        layoutElementComponent.minHeight = Screen.width / 15;
    }

    private void Update()
    {

    }
}
