/*
 * Shows picked-up items as icons in a timed inventory panel and answers lookups by item id for
 * other scripts. AddInventoryItem opens a closed panel, creates an icon from the prefab and stores
 * the entry. Removing and replacing act on the first entry with a matching id. Update closes an
 * open panel closeTime seconds after it was last toggled, and clears the shared item-name text
 * deactiveNameTextTime seconds after an add.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManagerScript : MonoBehaviour
{
    public AudioSource audioSourceComponent;
    public AudioSource inventoryItemSFXAudioSource;
    public RectTransform inventoryContentPanelRectTransform;
    public RectTransform inventoryItemRectTransformPrefab;
    public GameObject inventoryPanelGameObject;
    public Sprite openInventoryButtonSprite;
    public Sprite closeInventoryButtonSprite;
    public Button backwardInventoryButton;
    public Button forwardInventoryButton;

    public static int MAHDIYAR_ROOM_INVENTORY_ID_START_INDEX = 100;

    /// <summary>
    /// Counts seconds since the last toggle, or since an add that opened the panel. Adding to an
    /// already open panel does not extend this time.
    /// </summary>
    float curCloseTime = 0;
    /// <summary>
    /// Counts seconds since the last add. Once the name text has been cleared, this is pushed past
    /// twice deactiveNameTextTime so the clear runs only once.
    /// </summary>
    float curDeactiveNameTextTime = 0;

    float closeTime = 5;
    float deactiveNameTextTime = 1;

    List<InventoryContent> inventoryItemList = new List<InventoryContent>();



    void Start()
    {
        // Both buttons call ReverceTarget on the character as well as toggling the panel.
        forwardInventoryButton.onClick.AddListener( () => { GameManagerScript.characterScript.ReverceTarget(); ToggleInventory(); } );
        backwardInventoryButton.onClick.AddListener( () => { GameManagerScript.characterScript.ReverceTarget(); ToggleInventory(); } );
    }

    void Update()
    {
        // Once the timer reaches closeTime it stops counting; ToggleInventory sets it back to zero
        // when the panel is opened again.
        if( curCloseTime >= closeTime )
        {
            if( inventoryPanelGameObject.activeSelf )
            {
                ToggleInventory();
            }
        }
        else
        {
            curCloseTime += Time.deltaTime;
        }

        if( curDeactiveNameTextTime < deactiveNameTextTime )
        {
            curDeactiveNameTextTime += Time.deltaTime;

        }
        else if( curDeactiveNameTextTime < deactiveNameTextTime * 2 )
        {
            // With deactiveNameTextTime 1: after one second the value jumps to 3, which fails both
            // tests, so the text is cleared once and the timer idles until the next add.
            curDeactiveNameTextTime = (deactiveNameTextTime * 2) + 1;
            GameManagerScript.usableItemNameText.text = string.Empty;
        }
    }

    public void AddInventoryItem( InventoryContent inventoryContent )
    {
        inventoryItemSFXAudioSource.Play();

        if( !inventoryPanelGameObject.activeSelf )
        {
            ToggleInventory();
            curCloseTime = 0;
        }

        // Each entry owns its instantiated icon, and RemoveIntentoryItem destroys the icon
        // together with the list entry.
        inventoryContent.rectTransform = Instantiate( inventoryItemRectTransformPrefab );
        inventoryContent.rectTransform.GetComponent<Image>().sprite = inventoryContent.sprite;
        inventoryContent.rectTransform.SetParent( inventoryContentPanelRectTransform );

        inventoryItemList.Add( inventoryContent );

        GameManagerScript.usableItemNameText.text = string.Empty;
        curDeactiveNameTextTime = 0;
    }

    void UnNameUsableItemNameText()
    {
        GameManagerScript.usableItemNameText.text = string.Empty;
    }

    /// <summary>
    /// Only the first entry with this id is removed; an unknown id changes nothing.
    /// </summary>
    public void RemoveIntentoryItem( int id )
    {
        for( int a = 0; a < inventoryItemList.Count; a++ )
        {
            if( inventoryItemList[ a ].id == id )
            {
                Destroy( inventoryItemList[ a ].rectTransform.gameObject );
                inventoryItemList.RemoveAt( a );
                break;
            }
        }
    }

    /// <summary>
    /// Swaps the sprite and id of the first match in place, so the icon keeps its slot in the
    /// panel. The passed object itself is not stored.
    /// </summary>
    public void ReplaceInventoryItem( int id, InventoryContent inventoryContent )
    {
        for( int a = 0; a < inventoryItemList.Count; a++ )
        {
            if( inventoryItemList[ a ].id == id )
            {
                inventoryItemList[ a ].rectTransform.GetComponent<Image>().sprite = inventoryContent.sprite;
                inventoryItemList[ a ].id = inventoryContent.id;
                break;
            }
        }
    }

    public bool HasItem( int id )
    {
        for( int a = 0; a < inventoryItemList.Count; a++ )
        {
            if( inventoryItemList[ a ].id == id )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The forward button is shown only while the panel is open, and the backward button's sprite
    /// follows the open state.
    /// </summary>
    void ToggleInventory()
    {
        inventoryPanelGameObject.SetActive( !inventoryPanelGameObject.activeSelf );
        forwardInventoryButton.gameObject.SetActive( inventoryPanelGameObject.activeSelf );
        curCloseTime = 0;

        if( inventoryPanelGameObject.activeSelf )
        {
            backwardInventoryButton.image.sprite = openInventoryButtonSprite;
        }
        else
        {
            backwardInventoryButton.image.sprite = closeInventoryButtonSprite;
        }

        audioSourceComponent.Play();
    }
}

public class InventoryContent
{
    public int id;
    public string name = string.Empty;
    public Sprite sprite;
    public RectTransform rectTransform;

    public InventoryContent( int id, Sprite sprite, string name )
    {
        this.id = id;
        this.sprite = sprite;
        this.name = name;
    }
}
