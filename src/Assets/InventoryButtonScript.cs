/*
 * Each click of the inventory button flips the panel, the two open objects and the close object
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryButtonScript : MonoBehaviour
{
    public Button inventoryButton;
    public GameObject openGameObject1;
    public GameObject openGameObject2;
    public GameObject inventoryPanelGameObject;
    public GameObject closeGameObject;

    private void Start()
    {
        inventoryButton.onClick.AddListener(delegate
        {
            // Each object is flipped independently of the others, so they stay consistent only if
            // their starting active states already match the intended closed or open layout.
            openGameObject1.SetActive(!openGameObject1.activeSelf);
            openGameObject2.SetActive(!openGameObject2.activeSelf);
            closeGameObject.SetActive(!closeGameObject.activeSelf);
            inventoryPanelGameObject.SetActive(!inventoryPanelGameObject.activeSelf);
        });
    }
}
