using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with a clean player, the example's scenes, no saved progress and the game's
// statics as at launch. PlayerPrefs go to a file of this test run's own.
public abstract class GameTest
{
    /// <summary>
    /// Set before any PlayerPrefs use. The process id keeps concurrent test runs on separate files.
    /// Within a run, tests go one at a time because the player and the game's statics are shared.
    /// </summary>
    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "mahdiyar-tests-" + Environment.ProcessId + ".json"));
    }

    protected GameTest()
    {
        // Reset keeps PlayerPrefs, so they are deleted next. The statics below outlive Reset and
        // scene loads, so they are set back to their launch values here.
        Player.Reset();
        PlayerPrefs.DeleteAll();
        GameManagerScript.isInPuzzle = GameManagerScript.isInPuzzleRoom = GameManagerScript.haveLevelTarget = false;
        GameManagerScript.curItemSelected = null;
        // This field is private, hence reflection.
        typeof(GameManagerScript).GetField("isInPuzzleEnding", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Level1ManagerScript.mahdiyarRoomCarCatched = Level1ManagerScript.mahdiyarRoomPencilCaseCatched = Level2ManagerScript.morghMoved = false;
        HintButtonManagerScript.curPublicUseTime = HintButtonManagerScript.curPuzzleUseTime = 0;
        Puzzle10ObjectManager.checkForWin = true;
        PuzzleLibraryManagerScript.shouldCatched = PuzzleMilkDeviceManagerScript.isPuzzleEnd = PuzzleAudioDeviceManagerScript.isPuzzleEnd = false;
        LoadingLevelManagerScript.curLoadWantLevelName = LoadingLevelManagerScript.lastLoadWantLevelName = string.Empty;
        // Registered after Reset, which forgets every scene.
        GameScenes.AddAll();
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Two frames, so the new scene has run before the test reads it.
        Player.Frame();
        Player.Frame();
    }

    // Progress as SaveManagerScript stores it.
    protected static void Saved(params int[] states)
    {
        foreach (int state in states) PlayerPrefs.SetInt(SaveManagerScript.IS_STATE_COMPLATE_VLNAME + state, 1);
    }

    // A usable item as the rooms hold them: the item, its button and its graphic.
    protected static T Item<T>(string name, float x, float y = -2.5f) where T : UsableItemClass
    {
        GameObject go = GameScenes.Make(name, Find("Game"), x, y);
        // Kept inactive while its fields are wired; Activate turns it on.
        go.SetActive(false);
        var item = go.AddComponent<T>();
        item.usableGameObjectButton = GameScenes.Make<UsableItemButtonScript>(name + "Button", go, x, y);
        item.graphicGameObjectSpriteRenderer = GameScenes.Make<SpriteRenderer>(name + "Graphic", go, x, y);
        item.graphicGameObjectSpriteRenderer.sprite = GameScenes.Art(name);
        item.nameTextString = name;
        return item;
    }

    protected static void Activate(params Component[] items)
    {
        foreach (Component item in items) item.gameObject.SetActive(true);
    }

    // The dialog lines shown, each once, while the frames of those seconds run.
    protected static System.Collections.Generic.List<string> Lines(float seconds)
    {
        var lines = new System.Collections.Generic.List<string>();
        // A text equal to the one just recorded is skipped. 0.6 seconds runs about 36 frames.
        for (float t = 0; t < seconds; t += Player.FrameTime)
        {
            Player.Frame();
            DialogManagerScript dialog = GameManagerScript.dialogManagerScript;
            if (dialog.dialogGameObject.activeSelf && (lines.Count == 0 || lines[lines.Count - 1] != dialog.dialogText.text))
                lines.Add(dialog.dialogText.text);
        }
        return lines;
    }

    // Awake in his room, as waking up leaves the game.
    protected static void WokenUp()
    {
        Saved(0);
        PlayerPrefs.SetInt("lastState", CameraScript.STATE_MAHDIYAR_ROOM);
    }

    protected static void Tap(Vector3 world)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        // Positions go in as screen pixels. Press and release get a frame each.
        Player.MouseDown(screen);
        Player.Frame();
        Player.MouseUp(screen);
        Player.Frame();
    }
}
