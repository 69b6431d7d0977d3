/*
 * Scene changes pass through a loading scene. LoadLevel saves the wanted scene name in PlayerPrefs
 * and opens LoadingLevel, whose Start loads that name asynchronously, falling back to MenuLevel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingLevelManagerScript : MonoBehaviour
{
    public static string curLoadWantLevelName = string.Empty;
    public static string lastLoadWantLevelName = string.Empty;


    IEnumerator Start()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync( PlayerPrefs.GetString( "LoadWantLevel", "MenuLevel" ) );
        yield return asyncOperation;
    }

    void Update()
    {

    }

    public static void LoadLevel( string levelName )
    {
        // The previous wanted name is recorded only after an earlier call has set a name longer
        // than one character.
        if( curLoadWantLevelName.Length > 1 )
        {
            lastLoadWantLevelName = PlayerPrefs.GetString( "LoadWantLevel" );
        }

        curLoadWantLevelName = levelName;

        PlayerPrefs.SetString( "LoadWantLevel", levelName );
        SceneManager.LoadScene( "LoadingLevel" );
    }
}
