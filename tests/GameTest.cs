using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with a clean player, the example's scenes, no saved progress and the game's
// statics as at launch. PlayerPrefs go to a file of this test run's own.
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "mahdiyar-tests-" + Environment.ProcessId + ".json"));
    }

    protected GameTest()
    {
        Player.Reset();
        PlayerPrefs.DeleteAll();
        GameManagerScript.isInPuzzle = GameManagerScript.isInPuzzleRoom = GameManagerScript.haveLevelTarget = false;
        GameManagerScript.curItemSelected = null;
        LoadingLevelManagerScript.curLoadWantLevelName = LoadingLevelManagerScript.lastLoadWantLevelName = string.Empty;
        GameScenes.AddAll();
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Player.Frame();
        Player.Frame();
    }

    // Progress as SaveManagerScript stores it.
    protected static void Saved(params int[] states)
    {
        foreach (int state in states) PlayerPrefs.SetInt(SaveManagerScript.IS_STATE_COMPLATE_VLNAME + state, 1);
    }

    protected static void Tap(Vector3 world)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Player.MouseDown(screen);
        Player.Frame();
        Player.MouseUp(screen);
        Player.Frame();
    }
}
