/*
 * Stores collected story pages in PlayerPrefs and shows one story object per page. Keys
 * noteBookPageIndex0, noteBookPageIndex1 and onward hold story indexes in the order they were
 * found. noteBookMaxNumber holds the count of pages, and noteBookLastPage holds the page being
 * viewed. AddPage appends a page and lights the glow, and the next enable jumps to the newest
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteBookScript : MonoBehaviour
{
    public Button nextButton;
    public Button preButton;
    public GameObject[] storyGameObjects;

    static string NOTE_BOOK_PAGE_INDEX = "noteBookPageIndex";
    static string NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME = "noteBookMaxNumber";
    static string NOTE_BOOK_LAST_PAGE_VLNAME = "noteBookLastPage";

    /// <summary>
    /// AddPage sets this and OnEnable clears it, so only the first opening after a new page jumps
    /// to that page. Being static, it is shared by every notebook instance.
    /// </summary>
    static bool hasNewPage;


    void Start()
    {
        // A saved viewed page at or past the count is reset to 0; for example, a last page of 3
        // with a count of 3 becomes 0.
        if( PlayerPrefs.GetInt( NOTE_BOOK_LAST_PAGE_VLNAME, 0 ) >= PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ) )
        {
            PlayerPrefs.SetInt( NOTE_BOOK_LAST_PAGE_VLNAME, 0 );
        }

        nextButton.onClick.AddListener( () => 
        {
            // Next moves forward only while the page is below count minus 1, so with 3 pages the
            // index stops at 2.
            if( PlayerPrefs.GetInt( NOTE_BOOK_LAST_PAGE_VLNAME ) < PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ) - 1 )
            {
                PlayerPrefs.SetInt( NOTE_BOOK_LAST_PAGE_VLNAME, PlayerPrefs.GetInt( NOTE_BOOK_LAST_PAGE_VLNAME ) + 1 );

                DisplayStoriyOfThisPage();
            }
        } );

        preButton.onClick.AddListener( () =>
        {
            if( PlayerPrefs.GetInt( NOTE_BOOK_LAST_PAGE_VLNAME ) > 0 )
            {
                PlayerPrefs.SetInt( NOTE_BOOK_LAST_PAGE_VLNAME, PlayerPrefs.GetInt( NOTE_BOOK_LAST_PAGE_VLNAME ) - 1 );

                DisplayStoriyOfThisPage();
            }
        } );

        DisplayStoriyOfThisPage();
    }

    void Update()
    {

    }

    void OnEnable()
    {
        if( hasNewPage )
        {
            PlayerPrefs.SetInt( NOTE_BOOK_LAST_PAGE_VLNAME, PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ) - 1 );
        }

        hasNewPage = false;
        GameManagerScript.noteBookGlowGameObject.SetActive( false );
        DisplayStoriyOfThisPage();
    }

    void DisplayStoriyOfThisPage()
    {
        DisableAllStories();

        // With no saved viewed page, index -1 builds the key noteBookPageIndex-1, which falls back
        // to -1, so no story is shown.
        int pageIndex = PlayerPrefs.GetInt( NOTE_BOOK_LAST_PAGE_VLNAME, -1 );

        if( PlayerPrefs.GetInt( NOTE_BOOK_PAGE_INDEX + pageIndex, -1 ) > -1 )
        {
            // The stored value indexes storyGameObjects, so every index passed to AddPage must be
            // below the length of that array.
            storyGameObjects[ PlayerPrefs.GetInt( NOTE_BOOK_PAGE_INDEX + pageIndex, 0 ) ].SetActive( true );
        }
    }

    void FixPosition()
    {
        if( GameManagerScript.puzzleCamera.isActiveAndEnabled )
        {
            transform.position = new Vector3( GameManagerScript.puzzleCamera.transform.position.x, GameManagerScript.puzzleCamera.transform.position.y, transform.position.z );
        }
        else
        {
            transform.position = new Vector3( GameManagerScript.cameraScript.transform.position.x, GameManagerScript.cameraScript.transform.position.y, transform.position.z );
        }
    }

    void DisableAllStories()
    {
        for( int a = 0; a < storyGameObjects.Length; a++ )
        {
            storyGameObjects[ a ].SetActive( false );
        }
    }

    public static void AddPage( int index )
    {
        if( IsPageAdded( index ) )
        {
            return;
        }

        hasNewPage = true;
        GameManagerScript.noteBookGlowGameObject.SetActive( true );
        // Writes at slot number count, then increments the count. For example, with 2 pages, index
        // 6 goes to noteBookPageIndex2 and the count becomes 3.
        PlayerPrefs.SetInt( NOTE_BOOK_PAGE_INDEX + PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ), index );
        PlayerPrefs.SetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ) + 1 );

        GameManagerScript.writeAudioSource.Play();
    }

    public static bool IsPageAdded( int index )
    {
        bool has = false;

        // Scans every stored slot and returns true if any slot holds this index.
        for ( int a = 0; a < PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ); a++ )
        {
            if( PlayerPrefs.GetInt( NOTE_BOOK_PAGE_INDEX + a, -1 ) == index )
            {
                has = true;
            }
        }

        return has;
    }

    static bool IsNoPageAdded()
    {
        return PlayerPrefs.GetInt( NOTE_BOOK_MAX_PAGE_NUMBER_VLNAME, 0 ) > 0;
    }
}
